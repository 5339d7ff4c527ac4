/*
 * Sets the update server to an "updateserver" folder next to the executable, then works in one of
 * two ways. With "--configure" it shows the settings panel in a window and saves the settings when
 * OK closes it. With branch names it loads the saved settings, prints each branch's task id and
 * title, and checks in one changeset on the first branch.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using Codice.Client.Extension;
using Codice.Update;

namespace Example
{
    /// <summary>
    /// Drives the sample extension the way the host does.
    /// </summary>
    class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // This runs before any settings are loaded, because loading also reads global settings
            // from this server, as the settings tests show.
            ExtensionServices.InitUpdateServer(new FolderUpdateServer(
                Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "updateserver")));

            // The flag counts only when it is the sole argument; alongside other arguments it is
            // treated as a branch name.
            if (args.Length == 1 && args[0] == "--configure")
            {
                Configure();
                return;
            }

            if (args.Length == 0)
            {
                Console.WriteLine("Usage: Example.exe BRANCH... | --configure");
                return;
            }

            // If LoadConfig returns null, the SampleExtension constructor keeps the base class's
            // default configuration.
            SampleExtension extension = new SampleExtension((BaseExtensionConfiguration)
                ExtensionServices.LoadConfig(SampleConfiguration.CONFIG_FILE, typeof(BaseExtensionConfiguration)));

            // The table has a key for every branch asked for, with null where no task is found.
            // For example, with the prefix "scm" the branch "/main/scm2" maps to "Export the
            // report as CSV". Since args is not empty here, the table itself is not null.
            Hashtable titles = extension.GetTasksForBranches(args, REPOSITORY);
            foreach (string branch in args)
            {
                // The as-cast turns a missing entry into null, so both cases print "no task".
                string title = titles[branch] as string;
                if (title == null)
                    Console.WriteLine("{0}: no task", branch);
                else
                    Console.WriteLine("{0}: {1} - {2}", branch, extension.GetTaskIdForBranch(branch, REPOSITORY), title);
            }

            // One changeset on the first branch is checked in. Passing null as the linked tasks
            // leaves the branch as the only source of a task; the tests show that changeset mode
            // logs nothing in that case.
            PlasticChangeset changeset = new PlasticChangeset();
            changeset.Id = 1;
            changeset.Branch = args[0];
            changeset.Repository = REPOSITORY;
            changeset.Comment = "First checkin";
            extension.Checkin(new PlasticChangeset[] { changeset }, null);
        }

        /// <summary>
        /// Shows the settings panel and saves what it holds when the window is closed with OK.
        /// </summary>
        static void Configure()
        {
            SampleConfiguration configuration = new SampleConfiguration();

            Form form = new Form();
            form.Text = "Sample extension settings";
            form.ClientSize = new System.Drawing.Size(400, 190);

            // The panel comes back already filled from the saved settings file, as the panel tests
            // show.
            BaseConfigurationPanel panel = configuration.GetConfigurationPanel();
            panel.Dock = DockStyle.Fill;
            Button okButton = new Button();
            okButton.Text = "OK";
            okButton.Dock = DockStyle.Bottom;
            // The OK button's DialogResult closes the form with OK, which is what the FormClosing
            // handler checks; closing the window any other way saves nothing.
            okButton.DialogResult = DialogResult.OK;
            form.Controls.Add(panel);
            form.Controls.Add(okButton);

            // Saving happens while the form is closing, so a failure can still cancel the close
            // and keep the panel's values for correction.
            form.FormClosing += delegate(object sender, FormClosingEventArgs e)
            {
                if (form.DialogResult != DialogResult.OK)
                    return;
                try
                {
                    configuration.SaveConfiguration();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, form.Text);
                    // Cancelling the close leaves the dialog open after the error message.
                    e.Cancel = true;
                }
            };

            form.ShowDialog();
        }

        /// <summary>
        /// Every call to the extension uses this repository name.
        /// </summary>
        const string REPOSITORY = "sample";
    }
}
