// Stand-in for the host's Codice.Update assembly: the update server interface, and in place of
// the server's proxy a replacement that serves the files kept under a folder.
using System.IO;

namespace Codice.Update
{
    public interface IUpdateServer
    {
        string GetFileContent(string machineName, string relativePath);
    }

    public class FolderUpdateServer : IUpdateServer
    {
        public FolderUpdateServer(string folder)
        {
            mFolder = folder;
        }

        /// <summary>
        /// The backslashes of the relative path are folder separators; a missing file gives null.
        /// </summary>
        public string GetFileContent(string machineName, string relativePath)
        {
            string path = Path.Combine(mFolder,
                relativePath.Replace('\\', Path.DirectorySeparatorChar));
            if (!File.Exists(path))
                return null;

            return File.ReadAllText(path);
        }

        string mFolder;
    }
}
