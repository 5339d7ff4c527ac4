// Stand-in for UserConfigFolder and AssemblyLocation of the host's Codice.Utils assembly: where
// configuration files and assemblies lie.
using System;
using System.IO;
using System.Reflection;

namespace Codice.Utils
{
    public class UserConfigFolder
    {
        /// <summary>
        /// The path of the file in this library's folder under the user's application data
        /// folder; the folder is made when missing.
        /// </summary>
        public static string GetConfigFile(string name)
        {
            string folder = Path.Combine(Environment.GetFolderPath(
                Environment.SpecialFolder.ApplicationData), FOLDER_NAME);
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, name);
        }

        const string FOLDER_NAME = "extensioncommon";
    }

    public class AssemblyLocation
    {
        public static string GetAssemblyDirectory(Assembly assembly)
        {
            return Path.GetDirectoryName(assembly.Location);
        }
    }
}
