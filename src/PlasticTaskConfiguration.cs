/*
 * Plain data holder linking a numeric task id to a branch prefix and repository name.
 */
namespace Codice.Client.Extension
{
	public class PlasticTaskConfiguration
	{
		public long TaskId;
		public string PlasticPrefix;
		public string ReposiotyName = null;
	}
}
