/*
 * Checks that saved settings load back, that a missing file loads as null with a failure flag, and
 * how global settings from the update server merge under the local file.
 */
using System;
using System.IO;

using Codice.Update;
using Codice.Utils;
using Xunit;

namespace Codice.Client.Extension.Tests
{
    public class SettingsTests
    {
        static BaseExtensionConfiguration Load(string file)
        {
            return (BaseExtensionConfiguration)ExtensionServices.LoadConfig(file, typeof(BaseExtensionConfiguration));
        }

        [Fact]
        public void SavedSettingsLoadBack()
        {
            string file = Guid.NewGuid() + ".conf";
            try
            {
                ExtensionServices.SaveConfig(file, new BaseExtensionConfiguration {
                    BranchPrefix = "bug", WorkingMode = ExtensionWorkingMode.TaskOnChangeset,
                    AttributePrefix = "task", FieldMappings = new[] { FieldMappingTests.Map("Summary", "Title") } });

                BaseExtensionConfiguration loaded = Load(file);
                Assert.Equal("bug", loaded.BranchPrefix);
                Assert.Equal(ExtensionWorkingMode.TaskOnChangeset, loaded.WorkingMode);
                Assert.Equal("task", loaded.AttributePrefix);
                Assert.Equal("Summary", loaded.FieldMappings[0].From);

                bool success;
                // The overload with the out flag returns null and false for a file that doesn't
                // exist.
                Assert.Null(ExtensionServices.LoadConfig("missing-" + file, typeof(BaseExtensionConfiguration), out success));
                Assert.False(success);
            }
            finally
            {
                File.Delete(UserConfigFolder.GetConfigFile(file));
            }
        }

        [Fact]
        public void GlobalSettingsLieUnderTheLocalFile()
        {
            string file = Guid.NewGuid() + ".conf";
            // A temporary folder plays the update server. The global file lies under
            // server/config/extensions with the same name as the local file.
            string server = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string extensions = Path.Combine(server, "server", "config", "extensions");
            Directory.CreateDirectory(extensions);
            File.WriteAllText(Path.Combine(extensions, file),
                "<BaseExtensionConfiguration><BranchPrefix>glob</BranchPrefix>" +
                "<AttributePrefix>gattr</AttributePrefix><FieldMappings>" +
                "<Map from=\"G1\" to=\"Title\" /><Map from=\"G2\" to=\"Status\" /></FieldMappings>" +
                "</BaseExtensionConfiguration>");
            ExtensionServices.InitUpdateServer(new FolderUpdateServer(server));
            try
            {
                // With no local file, the global values are used.
                Assert.Equal("glob", Load(file).BranchPrefix);

                ExtensionServices.SaveConfig(file, new BaseExtensionConfiguration {
                    BranchPrefix = "loc", FieldMappings = new[] { FieldMappingTests.Map("L1", "Title"), FieldMappingTests.Map("L3", "Owner") } });

                // The local BranchPrefix wins, and the AttributePrefix the local file doesn't set
                // falls back to "gattr". Field mappings merge by target: L1 replaces G1 for Title,
                // G2 stays for Status, and L3 for Owner comes after them.
                BaseExtensionConfiguration merged = Load(file);
                Assert.Equal("loc", merged.BranchPrefix);
                Assert.Equal("gattr", merged.AttributePrefix);
                Assert.Equal(new[] { "L1>Title", "G2>Status", "L3>Owner" },
                    Array.ConvertAll(merged.FieldMappings, m => m.From + ">" + m.To));
            }
            finally
            {
                // The update server is reset so that later loads don't read the deleted temporary
                // folder.
                ExtensionServices.InitUpdateServer(null);
                File.Delete(UserConfigFolder.GetConfigFile(file));
                Directory.Delete(server, true);
            }
        }
    }
}
