/*
 * TestPanel exposes the base panel's prefix box and mode buttons, and TestGuiConfiguration gives
 * each instance its own settings file. The tests cover three things: the panel showing saved
 * settings, the panel changing with the mode, and the panel's values being saved and validated.
 * They also check how the help link is formed from a relative page.
 */
using System;
using System.IO;

using Codice.I3;
using Codice.Utils;
using Xunit;

namespace Codice.Client.Extension.Tests
{
    public class PanelTests
    {
        class TestPanel : BaseConfigurationPanel
        {
            public I3TextBox Prefix { get { return branchPrefixTextBox; } }
            public I3RadioButton OnBranch { get { return taskOnBranchRadioButton; } }
            public I3RadioButton OnChangeset { get { return taskOnChangesetRadioButton; } }

            public override BaseExtensionConfiguration GetConfiguration()
            {
                ValidateFields();
                BaseExtensionConfiguration config = new BaseExtensionConfiguration();
                FillCommonFields(config);
                return config;
            }
        }

        class TestGuiConfiguration : BaseGuiConfiguration
        {
            /// <summary>
            /// A new Guid per instance keeps test runs from sharing a settings file.
            /// </summary>
            public string File = Guid.NewGuid() + ".conf";
            public string HelpPage;

            protected override BaseConfigurationPanel GetRawConfigurationPanel() { return new TestPanel(); }
            protected override Type GetConfigurationType() { return typeof(BaseExtensionConfiguration); }
            protected override void TestConnection(BaseExtensionConfiguration configuration) { }
            protected override string GetConfigFileName() { return File; }
            protected override string GetRelativeHelpURI() { return HelpPage; }
        }

        [Fact]
        public void PanelShowsAndSavesTheSettings()
        {
            TestGuiConfiguration gui = new TestGuiConfiguration();
            try
            {
                // The settings are saved first, so the panel has something to show when it is
                // built.
                ExtensionServices.SaveConfig(gui.File, new BaseExtensionConfiguration {
                    BranchPrefix = "bug", WorkingMode = ExtensionWorkingMode.TaskOnChangeset });

                TestPanel panel = (TestPanel)gui.GetConfigurationPanel();
                Assert.Equal("bug", panel.Prefix.Text);
                Assert.True(panel.OnChangeset.Checked);
                // In changeset mode the prefix box is disabled.
                Assert.False(panel.Prefix.Enabled);

                int dirty = 0;
                panel.ConfigurationDirty += delegate { dirty++; };
                // Switching to branch mode enables the prefix box and raises ConfigurationDirty.
                panel.OnBranch.Checked = true;
                Assert.True(panel.Prefix.Enabled);
                Assert.True(dirty > 0);

                panel.Prefix.Text = "task";
                // SaveConfiguration takes its values from the panel and writes them to the file.
                gui.SaveConfiguration();
                BaseExtensionConfiguration saved = (BaseExtensionConfiguration)ExtensionServices.LoadConfig(
                    gui.File, typeof(BaseExtensionConfiguration));
                Assert.Equal("task", saved.BranchPrefix);
                Assert.Equal(ExtensionWorkingMode.TaskOnBranch, saved.WorkingMode);

                // In branch mode an empty prefix fails validation; in changeset mode the same
                // empty prefix saves without error.
                panel.Prefix.Text = "";
                Assert.Equal("The branch prefix is missing.",
                    Assert.Throws<Exception>(() => gui.SaveConfiguration()).Message);
                panel.OnChangeset.Checked = true;
                gui.SaveConfiguration();
            }
            finally
            {
                // Saved settings lie under the user's configuration folder, so that is the file
                // deleted.
                File.Delete(UserConfigFolder.GetConfigFile(gui.File));
            }
        }

        [Fact]
        public void HelpUriFollowsTheRelativePage()
        {
            TestGuiConfiguration gui = new TestGuiConfiguration();
            // Without a relative page there is no help URI; with one, the page is appended to the
            // manuals address.
            Assert.Null(gui.GetHelpURI());
            gui.HelpPage = "ExtensionsGuide-EN.htm";
            Assert.Equal("http://docs.vendor.example/releases/manuals-html/ExtensionsGuide-EN.htm", gui.GetHelpURI());
        }
    }
}
