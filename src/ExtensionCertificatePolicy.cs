using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace Codice.Client.Extension
{
	/// <summary>
	///    Certificate policy that accepts only certificates without validation problems.
	/// </summary>
	public class ExtensionCertificatePolicy : ICertificatePolicy
	{
		/// <summary>
		/// Any nonzero problem code rejects the certificate.
		/// </summary>
		public bool CheckValidationResult(ServicePoint sp, X509Certificate cert,
			WebRequest request, int problem)
		{
			return problem == 0;
		}

		string GetProblemMessage(int problem)
		{
			return "Certificateproblem: " + problem;
		}
	}
}
