/*
 * Connects the sample to the settings GUI base class by supplying its panel, the settings type,
 * the file name and a connection test. The base class uses these to show, validate and save the
 * settings.
 */
using System;

using Codice.Client.Extension;

namespace Example
{
    public class SampleConfiguration : BaseGuiConfiguration
    {
        /// <summary>
        /// The file lies in the user's configuration folder, which the tests reach through
        /// UserConfigFolder.GetConfigFile.
        /// </summary>
        public const string CONFIG_FILE = "sampleextension.conf";

        protected override BaseConfigurationPanel GetRawConfigurationPanel()
        {
            return new SamplePanel();
        }

        protected override Type GetConfigurationType()
        {
            return typeof(BaseExtensionConfiguration);
        }

        /// <summary>
        /// The sample's tracker answers when its first task is found through the settings.
        /// </summary>
        protected override void TestConnection(BaseExtensionConfiguration configuration)
        {
            // The test builds an extension over the settings being tested, not the saved ones. It
            // asks for the branch made of the prefix plus "1", with no repository, so a prefix
            // that yields no task id for that branch makes the test fail.
            if (new SampleExtension(configuration).GetTaskForBranch(configuration.BranchPrefix + "1", null) == null)
                throw new Exception("task 1 can't be found through the branch prefix");
        }

        protected override string GetConfigFileName()
        {
            return CONFIG_FILE;
        }
    }

    public class SamplePanel : BaseConfigurationPanel
    {
        public override BaseExtensionConfiguration GetConfiguration()
        {
            // Validation throws before anything is built; for example, an empty prefix in branch
            // mode gives "The branch prefix is missing."
            ValidateFields();

            BaseExtensionConfiguration config = new BaseExtensionConfiguration();
            // This copies the panel's branch prefix and working mode into the new configuration.
            FillCommonFields(config);
            return config;
        }
    }
}
