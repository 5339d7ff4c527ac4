/*
 * Static helpers for extensions: reading task numbers and names from branch names, loading and
 * saving XML settings, and small text and mapping utilities. Settings can exist in two places. One
 * is a local file, found next to the executing assembly or in the user config folder; the other is
 * a global copy fetched from the update server set by InitUpdateServer. Loading merges the two,
 * and local values that differ from the defaults win. Saving keeps only the values that differ
 * from the global copy, and both paths first check that the settings type survives an XML round
 * trip.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using System.Reflection;

using System.Collections;

using System.Net.Security;
using Codice.Update;
using System.Windows.Forms;

using Codice.Client.Commands;

using Codice.CM.Common;
using Codice.Utils;

namespace Codice.Client.Extension
{
    public class ExtensionServices
    {
        /// <summary>
        /// Without this call no global settings are loaded, and saving keeps every value locally.
        /// </summary>
        public static void InitUpdateServer(IUpdateServer proxy)
        {
            mUpdateServer = proxy;
        }

        /// <summary>
        /// Only the last path segment is used, the prefix match ignores case, and the rest must
        /// parse as an int. For prefix "scm", "/main/SCM042" gives 42, while "/main/scm" and
        /// "/main/scmx1" give -1.
        /// </summary>
        public static int GetTaskNumberFromBranch(string branchName, string branchPrefix)
        {
            int forwardSlashIdx = branchName.LastIndexOf("/");
            if (forwardSlashIdx > -1)
                branchName = branchName.Substring(forwardSlashIdx + 1);

            // Requiring the name to be longer than the prefix guarantees at least one character
            // after it.
            if (branchName.Length > branchPrefix.Length)
            {
                if (branchName.ToLower().StartsWith(branchPrefix.ToLower()))
                {
                    string taskNumber = branchName.Substring(branchPrefix.Length);
                    try
                    {
                        return int.Parse(taskNumber);
                    }
                    catch
                    {
                    }
                }
            }

            return -1;
        }


        private const string PLASTIC_VERSION_STRING = "Plastic version:";
        /// <summary>
        /// The last path segment; a name with no slash is its own last segment.
        /// </summary>
        public static string GetTaskNameFromBranch(string branchName)
        {
            int forwardSlashIdx = branchName.LastIndexOf("/");
            return branchName.Substring(forwardSlashIdx + 1);
        }

        /// <summary>
        /// bSuccess is true only when a configuration came back, and any exception during loading
        /// or merging yields null. The serializability check runs outside the try, so it can still
        /// throw.
        /// </summary>
        public static object LoadConfig(string configfile, Type type, out bool bSuccess)
        {
            // Runs first, so an unusable settings type fails with the ASSEMBLY_DIFFERENT_LOCATION
            // message rather than giving a null result.
            CheckInvalidExtension(type);
            bSuccess = false;
            try
            {
                object configLocal = LoadLocalConfig(configfile, type);
                object configGlobal = LoadGlobalConfig(configfile, type);
                object config = null;
                if (configGlobal == null)
                {
                    config = configLocal;
                }
                else
                {
                    // The merger needs key fields to match array elements, so the descriptors are
                    // taken from the global object before merging. A global object not derived
                    // from BaseExtensionConfiguration keeps whatever descriptors were set last.
                    BaseExtensionConfiguration baseGlobal = configGlobal as BaseExtensionConfiguration;
                    if (baseGlobal != null)
                        ObjectMerger.SetDescriptors(baseGlobal.GetSubDescriptors());
                    // In Merge(global, local), a local field that differs from the type's default
                    // wins; otherwise the global value is kept. A null local returns the global
                    // copy itself.
                    config = ObjectMerger.Merge(configGlobal, configLocal);
                }

                if (config != null)
                    bSuccess = true;

                return config;
            }
            catch
            {
                return null;
            }
        }

        static object LoadLocalConfig(string configfile, Type type)
        {
            // Null comes back when no file is found, and also when reading or parsing fails.
            string configFilePath = GetConfigFileName(configfile);
            if (configFilePath == null || !File.Exists(configFilePath))
                return null;

            StreamReader configReader = null;
            try
            {
                configReader = new StreamReader(configFilePath);
                return DeserializeConfig(type, configReader);
            }
            catch
            {
                return null;
            }
            finally
            {
                if (configReader != null)
                    configReader.Close();
            }
        }

        private static object DeserializeConfig(Type configType, TextReader reader)
        {
            XmlSerializer serializer = new XmlSerializer(configType);

            XmlReaderSettings settings = new XmlReaderSettings();
            // Document type definitions are rejected and no external resources are resolved while
            // reading.
            settings.DtdProcessing = DtdProcessing.Prohibit;
            settings.XmlResolver = null;

            using (XmlReader xmlReader = XmlReader.Create(reader, settings))
            {
                return serializer.Deserialize(xmlReader);
            }
        }

        public static object LoadConfig(string configfile, Type type)
        {
            bool bSuccess;
            return LoadConfig(configfile, type, out bSuccess);
        }

        static object LoadGlobalConfig(string configfile, Type configType)
        {
            // Null is returned when there is no server, when the server returns no content, or
            // when any error occurs. The file is requested under this machine's name at a
            // server-relative path.
            if (mUpdateServer == null)
                return null;

            StringReader configReader = null;
            try
            {
                string serverRelFilePath = "server\\config\\extensions\\" + configfile;
                
                string configFileContents = mUpdateServer.GetFileContent(Environment.MachineName, serverRelFilePath);
                if (configFileContents == null)
                    return null;

                configReader = new StringReader(configFileContents);
                return DeserializeConfig(configType, configReader);
            }
            catch
            {           
                return null;
            }
            finally
            {
                if (configReader != null)
                    configReader.Close();
            }
        }

        /// <summary>
        /// Without a global copy the configuration is saved whole. Otherwise Merge(default,
        /// current, global) keeps current values that differ from the global copy and resets those
        /// equal to it to the type's defaults. For example, if both have BranchPrefix "task", the
        /// saved value falls back to "scm".
        /// </summary>
        static BaseExtensionConfiguration GetLocalConfigForSaving(string configFile, BaseExtensionConfiguration currentConfig)
        {
            Type type = currentConfig.GetType();
            object configGlobal = LoadGlobalConfig(configFile, type);
            if (configGlobal == null)
                return currentConfig;

            object configDefault = ObjectMerger.ConstructObject(type);
            ObjectMerger.SetDescriptors(currentConfig.GetSubDescriptors());
            return ObjectMerger.Merge(configDefault, currentConfig, configGlobal) as BaseExtensionConfiguration;
        }

        public static void SaveConfig(string configfile, BaseExtensionConfiguration configuration)
        {
            if (configuration == null)
                return;

            CheckInvalidExtension(configuration.GetType());

            bool bDeleteConfigFile = false;

            // The file next to the executing assembly takes precedence over the user config
            // folder, the same order GetConfigFileName uses when loading.
            string configFile = GetConfigFileNameFromAssemblyIfExists(configfile);

            if (configFile == null)
                configFile = UserConfigFolder.GetConfigFile(configfile);

            if (configFile == null)
                return;

            FileStream fs = null;
            BaseExtensionConfiguration localConfiguration = GetLocalConfigForSaving(configfile, configuration);
            if (localConfiguration != null)
            {
                try
                {
                    fs = new FileStream(configFile, FileMode.Create, FileAccess.Write, FileShare.ReadWrite);
                    // The serializer is built for the runtime type, so subclass fields are written
                    // too.
                    XmlSerializer serializer = new XmlSerializer(configuration.GetType());
                    serializer.Serialize(fs, localConfiguration);
                }
                catch
                {
                    // On a write failure the partly written file is deleted, so a later load finds
                    // no file instead of broken XML.
                    bDeleteConfigFile = true;
                }
                finally
                {
                    if (fs != null)
                        fs.Close();
                }

                if (bDeleteConfigFile)
                    File.Delete(configFile);
            }
        }

        public static string GetConfigFileName(string configfile)
        {
            string configFile = GetConfigFileNameFromAssemblyIfExists(configfile);
            if (configFile != null)
                return configFile;

            // Unlike SaveConfig, this returns null when the user-folder file does not exist.
            configFile = UserConfigFolder.GetConfigFile(configfile);
            if (!File.Exists(configFile))
                return null;

            return configFile;
        }

        /// <summary>
        /// The extension configuration class MUST be serializable without throwing an exception
        /// </summary>
        static void CheckInvalidExtension(Type type)
        {
            XmlSerializer serializer = new XmlSerializer(type);

            MemoryStream ms = new MemoryStream();
            object obj = null;

            try
            {
                // The round trip with a fresh instance needs a public parameterless constructor
                // and serializable fields. Any failure is reported with the file name expected
                // beside the executing assembly.
                obj = Activator.CreateInstance(type);
                serializer.Serialize(ms, obj);
                ms.Position = 0;
                obj = serializer.Deserialize(ms);
            }
            catch
            {
                string tempAssemblyFile = type.Assembly.Location;

                string assemblyFileName = Path.GetFileName(tempAssemblyFile);
                string currentExecutingAssemblyFile = Path.Combine(AssemblyLocation.GetAssemblyDirectory(
                    Assembly.GetExecutingAssembly()), assemblyFileName);

                throw new Exception(string.Format(
                    Localization.GetString("ASSEMBLY_DIFFERENT_LOCATION"), 
                    assemblyFileName, currentExecutingAssemblyFile));
            }
            finally
            {
                ms.Close();
            }
        }

        static string GetConfigFileNameFromAssemblyIfExists(string configfile)
        {
            // this is useful for testing a "default" configuration file. Simply put one in executing assembly dir
            // and it will load it by default from there.
            string currentDir = AssemblyLocation.GetAssemblyDirectory(Assembly.GetExecutingAssembly());
            string filePath = Path.Combine(currentDir, configfile);

            if (!File.Exists(filePath))
                return null;

            return filePath;
        }

        /// <summary>
        /// Null entries are skipped and the trailing separator is removed. {"3", null, "7"} gives
        /// "3,7", and an empty or all-null array gives an empty string.
        /// </summary>
        public static string ConcatTaskIds(string[] ids)
        {
            string result = string.Empty;

            for (int i = 0; i < ids.Length; i++)
            {
                if (ids[i] == null)
                    continue;

                result += ids[i];
                result += TASK_SEPARATOR;
            }

            if (result.EndsWith(TASK_SEPARATOR))
            {
                return result.Substring(0, result.Length - TASK_SEPARATOR.Length);
            }

            return result;
        }

        /// <summary>
        /// Keeps input order, and null input gives null. Every element must be a PlasticTask, or
        /// the cast in the loop throws.
        /// </summary>
        public static IList GetTaskIds(IList linkedTasks)
        {
            if (linkedTasks == null)
                return null;

            IList ids = new ArrayList();

            foreach (PlasticTask task in linkedTasks)
            {
                ids.Add(task.Id);
            }

            return ids;
        }

        public static string DecodeHTMLSpecialChars(string text)
        {
            // HtmlDecode replaces character references such as &amp; with the characters they
            // stand for.
            System.IO.StringWriter writer = new System.IO.StringWriter();
            try
            {
                System.Web.HttpUtility.HtmlDecode(text, writer);
                return writer.ToString();
            }
            finally
            {
                writer.Close();
            }
        }

        /// <summary>
        /// The version is what follows the marker, wherever the marker stands in the response.
        /// </summary>
        public static bool GetConfigServer(string response, out string version)
        {
            version = string.Empty;
            if (response == null)
                return false;

            // For "ok Plastic version:  abc ", version becomes "abc" and true is returned. Without
            // the marker, version stays empty.
            int markerIdx = response.IndexOf(PLASTIC_VERSION_STRING);
            if (markerIdx != -1)
            {
                version = response.Substring(markerIdx + PLASTIC_VERSION_STRING.Length);
                version = version.Trim();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each mapping copies the value named by From on the source to the member named by To on
        /// the task. Mappings with a null or empty From or To are skipped, and a failing mapping is
        /// ignored so the rest still apply.
        /// </summary>
        public static void MapTaskFields(object from, PlasticTask to, BaseExtensionConfiguration config)
        {
            if (config.FieldMappings == null)
                return;

            foreach (ExtensionFieldMapping map in config.FieldMappings)
            {
                if (map == null)
                    continue;

                if (map.From == null || map.From == string.Empty)
                    continue;

                if (map.To == null || map.To == string.Empty)
                    continue;

                try
                {
                    object value = ObjectSolver.GetValue(from, map.From);
                    ObjectSolver.SetValue(to, map.To, value);
                }
                catch (Exception)
                {
                }
            }
        }

        private const string TASK_SEPARATOR = ",";

        /// <summary>
        /// Static, so every caller in the process shares it, and it stays null until
        /// InitUpdateServer runs.
        /// </summary>
        static Codice.Update.IUpdateServer mUpdateServer;
    }
}
