/*
 * Builds, caches and drives the settings panel of an extension, while subclasses supply the raw
 * panel, the configuration type, the file name and the connection test. The first call to
 * GetConfigurationPanel creates the panel, wires its test button and fills it from the stored
 * configuration. Later calls return the cached panel. Saving and testing both read the settings
 * back from that panel, so either one creates the panel on demand if it does not exist yet. Errors
 * during a test are shown in message boxes rather than thrown.
 */
using System;

using System.Windows.Forms;

using Codice.Utils;
using Codice.CM.Common;

namespace Codice.Client.Extension
{
    public abstract class BaseGuiConfiguration : IExtensionConfiguration
	{
        public BaseConfigurationPanel GetConfigurationPanel()
        {
            // Once a panel exists it is returned unchanged, without reloading the stored
            // configuration.
            if (mPanel != null)
                return mPanel;

            // If the subclass returns null, nothing is cached and the next call tries again; the
            // stored configuration is still loaded but has no panel to fill.
            mPanel = GetRawConfigurationPanel();
            if (mPanel != null)
            {
                mPanel.testConnectionButton.Click += new System.EventHandler(testConnectionButton_Click);
            }

            BaseExtensionConfiguration config = LoadExistingConfiguration();
            if (config != null)
            {
                if (mPanel != null)
                {
                    mPanel.SetConfiguration(config);
                }
            }

            return mPanel;
        }

		protected BaseExtensionConfiguration LoadExistingConfiguration()
		{
            // Gives null when nothing was loaded or when the loaded object does not derive from
            // BaseExtensionConfiguration.
            object result = ExtensionServices.LoadConfig(GetConfigFileName(), GetConfigurationType());

            return result as BaseExtensionConfiguration;
		}

        protected virtual void TestConnection()
        {
            BaseExtensionConfiguration config = null;
            // A failure while reading the panel is reported, and the test stops before any
            // connection is attempted.
            try
            {
                config = GetConfiguration();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Plastic SCM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            try
            {
                // A null configuration, as when there is no panel, ends the test silently with no
                // success message.
                if (config == null)
                    return;

                TestConnection(config);

                MessageBox.Show(Localization.GetString("TEST_CONNECTION_SUCCESS"), "Plastic SCM", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Localization.GetString("TEST_CONNECTION_FAILED"), ex.Message), "Plastic SCM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        public virtual void SaveConfiguration()
        {
            BaseExtensionConfiguration config = GetConfiguration();
            // Nothing is written when there is no panel to read from.
            if (config == null)
                return;

            ExtensionServices.SaveConfig(GetConfigFileName(), config);
        }

        protected virtual BaseExtensionConfiguration GetConfiguration()
        {
            BaseConfigurationPanel panel = GetConfigurationPanel();
            if (panel == null)
                return null;

            return panel.GetConfiguration();
        }

        private void testConnectionButton_Click(object sender, EventArgs e)
        {
            TestConnection();
        }

        protected abstract BaseConfigurationPanel GetRawConfigurationPanel();
        protected abstract Type GetConfigurationType();
        protected abstract void TestConnection(BaseExtensionConfiguration configuration);
        protected abstract string GetConfigFileName();

        /// <summary>
        /// Joins the base help address with the subclass's relative page. The result is null when
        /// the subclass supplies no page, which is the default.
        /// </summary>
        public virtual string GetHelpURI()
        {
            string relativeUri = GetRelativeHelpURI();
            if (relativeUri == null)
                return null;

            return BASE_HELP_URL + relativeUri;
        }

        protected virtual string GetRelativeHelpURI()
        {
            return null;
        }

        protected const string EXTENSIONS_RELATIVE_URI = "ExtensionsGuide-EN.htm";

        private const string BASE_HELP_URL = "http://docs.vendor.example/releases/manuals-html/";

        private BaseConfigurationPanel mPanel = null;

	}
}
