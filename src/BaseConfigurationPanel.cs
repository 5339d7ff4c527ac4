/*
 * A WinForms user control that lets the user pick a working mode (task on branch or task on
 * changeset) and a branch prefix, and announces edits through the ConfigurationDirty event. Edits
 * to the prefix text and both radio buttons all lead to OnConfigurationDirty, which raises the
 * event only when someone has subscribed. SetConfiguration pushes a stored configuration into the
 * controls, and FillCommonFields and ValidateFields read them back. GetConfiguration returns a
 * fresh empty object here and is virtual so derived panels can supply their own.
 */
using System;
using System.Windows.Forms;

using Codice.CM.Common;

namespace Codice.Client.Extension
{
    public class BaseConfigurationPanel : System.Windows.Forms.UserControl
    {
        protected const char mPasswordChar = '●';

        public BaseConfigurationPanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Throws with the localized FIELD_EMPTY text, formatted with fieldName, when the value is
        /// null or empty. Whitespace-only values pass.
        /// </summary>
        protected void CheckField(string fieldName, string fieldValue)
        {
            if (fieldValue == null || fieldValue == string.Empty)
            {
                throw new Exception(string.Format(
                    Localization.GetString("FIELD_EMPTY"), fieldName));
            }
        }

        /// <summary>
        /// Copies the selected mode and the prefix text into the given object. A null object is
        /// ignored without error.
        /// </summary>
        protected void FillCommonFields(BaseExtensionConfiguration configObject)
        {
            if (configObject == null)
                return;
            configObject.WorkingMode = ExtensionWorkinMode;
            configObject.BranchPrefix = BranchPrefix;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BaseConfigurationPanel));
            this.topPanel = new Codice.I3.I3Panel();
            this.separatorLabel = new System.Windows.Forms.Label();
            this.i3Label1 = new Codice.I3.I3Label();
            this.branchPrefixTextBox = new Codice.I3.I3TextBox();
            this.taskOnChangesetRadioButton = new Codice.I3.I3RadioButton();
            this.taskOnBranchRadioButton = new Codice.I3.I3RadioButton();
            this.testConnectionButton = new Codice.I3.I3Button();
            this.mediumPanel = new Codice.I3.I3Panel();
            this.i3Button1 = new Codice.I3.I3Button();
            this.topPanel.SuspendLayout();
            this.mediumPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // topPanel
            // 
            this.topPanel.AccessibleDescription = resources.GetString("topPanel.AccessibleDescription");
            this.topPanel.AccessibleName = resources.GetString("topPanel.AccessibleName");
            this.topPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("topPanel.Anchor")));
            this.topPanel.AutoScroll = ((bool)(resources.GetObject("topPanel.AutoScroll")));
            this.topPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("topPanel.AutoScrollMargin")));
            this.topPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("topPanel.AutoScrollMinSize")));
            this.topPanel.BackColor = System.Drawing.Color.White;
            this.topPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("topPanel.BackgroundImage")));
            this.topPanel.Controls.Add(this.separatorLabel);
            this.topPanel.Controls.Add(this.i3Label1);
            this.topPanel.Controls.Add(this.branchPrefixTextBox);
            this.topPanel.Controls.Add(this.taskOnChangesetRadioButton);
            this.topPanel.Controls.Add(this.taskOnBranchRadioButton);
            this.topPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("topPanel.Dock")));
            this.topPanel.Enabled = ((bool)(resources.GetObject("topPanel.Enabled")));
            this.topPanel.Font = ((System.Drawing.Font)(resources.GetObject("topPanel.Font")));
            this.topPanel.ForeColor = System.Drawing.Color.White;
            this.topPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("topPanel.ImeMode")));
            this.topPanel.Location = ((System.Drawing.Point)(resources.GetObject("topPanel.Location")));
            this.topPanel.Name = "topPanel";
            this.topPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("topPanel.RightToLeft")));
            this.topPanel.Size = ((System.Drawing.Size)(resources.GetObject("topPanel.Size")));
            this.topPanel.TabIndex = ((int)(resources.GetObject("topPanel.TabIndex")));
            this.topPanel.Text = resources.GetString("topPanel.Text");
            this.topPanel.Visible = ((bool)(resources.GetObject("topPanel.Visible")));
            // 
            // separatorLabel
            // 
            this.separatorLabel.AccessibleDescription = resources.GetString("separatorLabel.AccessibleDescription");
            this.separatorLabel.AccessibleName = resources.GetString("separatorLabel.AccessibleName");
            this.separatorLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("separatorLabel.Anchor")));
            this.separatorLabel.AutoSize = ((bool)(resources.GetObject("separatorLabel.AutoSize")));
            this.separatorLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.separatorLabel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("separatorLabel.Dock")));
            this.separatorLabel.Enabled = ((bool)(resources.GetObject("separatorLabel.Enabled")));
            this.separatorLabel.Font = ((System.Drawing.Font)(resources.GetObject("separatorLabel.Font")));
            this.separatorLabel.Image = ((System.Drawing.Image)(resources.GetObject("separatorLabel.Image")));
            this.separatorLabel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("separatorLabel.ImageAlign")));
            this.separatorLabel.ImageIndex = ((int)(resources.GetObject("separatorLabel.ImageIndex")));
            this.separatorLabel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("separatorLabel.ImeMode")));
            this.separatorLabel.Location = ((System.Drawing.Point)(resources.GetObject("separatorLabel.Location")));
            this.separatorLabel.Name = "separatorLabel";
            this.separatorLabel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("separatorLabel.RightToLeft")));
            this.separatorLabel.Size = ((System.Drawing.Size)(resources.GetObject("separatorLabel.Size")));
            this.separatorLabel.TabIndex = ((int)(resources.GetObject("separatorLabel.TabIndex")));
            this.separatorLabel.Text = resources.GetString("separatorLabel.Text");
            this.separatorLabel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("separatorLabel.TextAlign")));
            this.separatorLabel.Visible = ((bool)(resources.GetObject("separatorLabel.Visible")));
            // 
            // i3Label1
            // 
            this.i3Label1.AccessibleDescription = resources.GetString("i3Label1.AccessibleDescription");
            this.i3Label1.AccessibleName = resources.GetString("i3Label1.AccessibleName");
            this.i3Label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("i3Label1.Anchor")));
            this.i3Label1.AutoSize = ((bool)(resources.GetObject("i3Label1.AutoSize")));
            this.i3Label1.AutoWidth = false;
            this.i3Label1.BackColor = System.Drawing.Color.Transparent;
            this.i3Label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("i3Label1.Dock")));
            this.i3Label1.Enabled = ((bool)(resources.GetObject("i3Label1.Enabled")));
            this.i3Label1.Font = ((System.Drawing.Font)(resources.GetObject("i3Label1.Font")));
            this.i3Label1.ForeColor = System.Drawing.Color.Black;
            this.i3Label1.Image = ((System.Drawing.Image)(resources.GetObject("i3Label1.Image")));
            this.i3Label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("i3Label1.ImageAlign")));
            this.i3Label1.ImageIndex = ((int)(resources.GetObject("i3Label1.ImageIndex")));
            this.i3Label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("i3Label1.ImeMode")));
            this.i3Label1.Location = ((System.Drawing.Point)(resources.GetObject("i3Label1.Location")));
            this.i3Label1.Name = "i3Label1";
            this.i3Label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("i3Label1.RightToLeft")));
            this.i3Label1.Size = ((System.Drawing.Size)(resources.GetObject("i3Label1.Size")));
            this.i3Label1.TabIndex = ((int)(resources.GetObject("i3Label1.TabIndex")));
            this.i3Label1.Text = resources.GetString("i3Label1.Text");
            this.i3Label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("i3Label1.TextAlign")));
            this.i3Label1.Visible = ((bool)(resources.GetObject("i3Label1.Visible")));
            // 
            // branchPrefixTextBox
            // 
            this.branchPrefixTextBox.AccessibleDescription = resources.GetString("branchPrefixTextBox.AccessibleDescription");
            this.branchPrefixTextBox.AccessibleName = resources.GetString("branchPrefixTextBox.AccessibleName");
            this.branchPrefixTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("branchPrefixTextBox.Anchor")));
            this.branchPrefixTextBox.AutoSize = ((bool)(resources.GetObject("branchPrefixTextBox.AutoSize")));
            this.branchPrefixTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("branchPrefixTextBox.BackgroundImage")));
            this.branchPrefixTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.branchPrefixTextBox.DelayedTextChangedMilliseconds = 250;
            this.branchPrefixTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("branchPrefixTextBox.Dock")));
            this.branchPrefixTextBox.Enabled = ((bool)(resources.GetObject("branchPrefixTextBox.Enabled")));
            this.branchPrefixTextBox.Font = ((System.Drawing.Font)(resources.GetObject("branchPrefixTextBox.Font")));
            this.branchPrefixTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("branchPrefixTextBox.ImeMode")));
            this.branchPrefixTextBox.Location = ((System.Drawing.Point)(resources.GetObject("branchPrefixTextBox.Location")));
            this.branchPrefixTextBox.MaxLength = ((int)(resources.GetObject("branchPrefixTextBox.MaxLength")));
            this.branchPrefixTextBox.Multiline = ((bool)(resources.GetObject("branchPrefixTextBox.Multiline")));
            this.branchPrefixTextBox.Name = "branchPrefixTextBox";
            this.branchPrefixTextBox.PasswordChar = ((char)(resources.GetObject("branchPrefixTextBox.PasswordChar")));
            this.branchPrefixTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("branchPrefixTextBox.RightToLeft")));
            this.branchPrefixTextBox.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("branchPrefixTextBox.ScrollBars")));
            this.branchPrefixTextBox.Size = ((System.Drawing.Size)(resources.GetObject("branchPrefixTextBox.Size")));
            this.branchPrefixTextBox.TabIndex = ((int)(resources.GetObject("branchPrefixTextBox.TabIndex")));
            this.branchPrefixTextBox.Text = resources.GetString("branchPrefixTextBox.Text");
            this.branchPrefixTextBox.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("branchPrefixTextBox.TextAlign")));
            this.branchPrefixTextBox.Visible = ((bool)(resources.GetObject("branchPrefixTextBox.Visible")));
            this.branchPrefixTextBox.WordWrap = ((bool)(resources.GetObject("branchPrefixTextBox.WordWrap")));
            this.branchPrefixTextBox.TextChanged += new System.EventHandler(this.OnConfigurationDirty);
            // 
            // taskOnChangesetRadioButton
            // 
            this.taskOnChangesetRadioButton.AccessibleDescription = resources.GetString("taskOnChangesetRadioButton.AccessibleDescription");
            this.taskOnChangesetRadioButton.AccessibleName = resources.GetString("taskOnChangesetRadioButton.AccessibleName");
            this.taskOnChangesetRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("taskOnChangesetRadioButton.Anchor")));
            this.taskOnChangesetRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("taskOnChangesetRadioButton.Appearance")));
            this.taskOnChangesetRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.taskOnChangesetRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("taskOnChangesetRadioButton.BackgroundImage")));
            this.taskOnChangesetRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("taskOnChangesetRadioButton.CheckAlign")));
            this.taskOnChangesetRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("taskOnChangesetRadioButton.Dock")));
            this.taskOnChangesetRadioButton.Enabled = ((bool)(resources.GetObject("taskOnChangesetRadioButton.Enabled")));
            this.taskOnChangesetRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("taskOnChangesetRadioButton.FlatStyle")));
            this.taskOnChangesetRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("taskOnChangesetRadioButton.Font")));
            this.taskOnChangesetRadioButton.ForeColor = System.Drawing.Color.Black;
            this.taskOnChangesetRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("taskOnChangesetRadioButton.Image")));
            this.taskOnChangesetRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("taskOnChangesetRadioButton.ImageAlign")));
            this.taskOnChangesetRadioButton.ImageIndex = ((int)(resources.GetObject("taskOnChangesetRadioButton.ImageIndex")));
            this.taskOnChangesetRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("taskOnChangesetRadioButton.ImeMode")));
            this.taskOnChangesetRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("taskOnChangesetRadioButton.Location")));
            this.taskOnChangesetRadioButton.Name = "taskOnChangesetRadioButton";
            this.taskOnChangesetRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("taskOnChangesetRadioButton.RightToLeft")));
            this.taskOnChangesetRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("taskOnChangesetRadioButton.Size")));
            this.taskOnChangesetRadioButton.TabIndex = ((int)(resources.GetObject("taskOnChangesetRadioButton.TabIndex")));
            this.taskOnChangesetRadioButton.Text = resources.GetString("taskOnChangesetRadioButton.Text");
            this.taskOnChangesetRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("taskOnChangesetRadioButton.TextAlign")));
            this.taskOnChangesetRadioButton.Visible = ((bool)(resources.GetObject("taskOnChangesetRadioButton.Visible")));
            this.taskOnChangesetRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // taskOnBranchRadioButton
            // 
            this.taskOnBranchRadioButton.AccessibleDescription = resources.GetString("taskOnBranchRadioButton.AccessibleDescription");
            this.taskOnBranchRadioButton.AccessibleName = resources.GetString("taskOnBranchRadioButton.AccessibleName");
            this.taskOnBranchRadioButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("taskOnBranchRadioButton.Anchor")));
            this.taskOnBranchRadioButton.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("taskOnBranchRadioButton.Appearance")));
            this.taskOnBranchRadioButton.BackColor = System.Drawing.Color.Transparent;
            this.taskOnBranchRadioButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("taskOnBranchRadioButton.BackgroundImage")));
            this.taskOnBranchRadioButton.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("taskOnBranchRadioButton.CheckAlign")));
            this.taskOnBranchRadioButton.Checked = true;
            this.taskOnBranchRadioButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("taskOnBranchRadioButton.Dock")));
            this.taskOnBranchRadioButton.Enabled = ((bool)(resources.GetObject("taskOnBranchRadioButton.Enabled")));
            this.taskOnBranchRadioButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("taskOnBranchRadioButton.FlatStyle")));
            this.taskOnBranchRadioButton.Font = ((System.Drawing.Font)(resources.GetObject("taskOnBranchRadioButton.Font")));
            this.taskOnBranchRadioButton.ForeColor = System.Drawing.Color.Black;
            this.taskOnBranchRadioButton.Image = ((System.Drawing.Image)(resources.GetObject("taskOnBranchRadioButton.Image")));
            this.taskOnBranchRadioButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("taskOnBranchRadioButton.ImageAlign")));
            this.taskOnBranchRadioButton.ImageIndex = ((int)(resources.GetObject("taskOnBranchRadioButton.ImageIndex")));
            this.taskOnBranchRadioButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("taskOnBranchRadioButton.ImeMode")));
            this.taskOnBranchRadioButton.Location = ((System.Drawing.Point)(resources.GetObject("taskOnBranchRadioButton.Location")));
            this.taskOnBranchRadioButton.Name = "taskOnBranchRadioButton";
            this.taskOnBranchRadioButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("taskOnBranchRadioButton.RightToLeft")));
            this.taskOnBranchRadioButton.Size = ((System.Drawing.Size)(resources.GetObject("taskOnBranchRadioButton.Size")));
            this.taskOnBranchRadioButton.TabIndex = ((int)(resources.GetObject("taskOnBranchRadioButton.TabIndex")));
            this.taskOnBranchRadioButton.TabStop = true;
            this.taskOnBranchRadioButton.Text = resources.GetString("taskOnBranchRadioButton.Text");
            this.taskOnBranchRadioButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("taskOnBranchRadioButton.TextAlign")));
            this.taskOnBranchRadioButton.Visible = ((bool)(resources.GetObject("taskOnBranchRadioButton.Visible")));
            this.taskOnBranchRadioButton.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // testConnectionButton
            // 
            this.testConnectionButton.AccessibleDescription = resources.GetString("testConnectionButton.AccessibleDescription");
            this.testConnectionButton.AccessibleName = resources.GetString("testConnectionButton.AccessibleName");
            this.testConnectionButton.ActiveColor = System.Drawing.Color.Empty;
            this.testConnectionButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("testConnectionButton.Anchor")));
            this.testConnectionButton.BackColor = System.Drawing.Color.Transparent;
            this.testConnectionButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("testConnectionButton.BackgroundImage")));
            this.testConnectionButton.ButtonStyle = Codice.I3.I3ButtonStyle.Link;
            this.testConnectionButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.testConnectionButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("testConnectionButton.Dock")));
            this.testConnectionButton.Enabled = ((bool)(resources.GetObject("testConnectionButton.Enabled")));
            this.testConnectionButton.Font = ((System.Drawing.Font)(resources.GetObject("testConnectionButton.Font")));
            this.testConnectionButton.ForeColor = System.Drawing.Color.Black;
            this.testConnectionButton.Image = ((System.Drawing.Image)(resources.GetObject("testConnectionButton.Image")));
            this.testConnectionButton.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("testConnectionButton.ImageDisabled")));
            this.testConnectionButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("testConnectionButton.ImeMode")));
            this.testConnectionButton.Location = ((System.Drawing.Point)(resources.GetObject("testConnectionButton.Location")));
            this.testConnectionButton.Name = "testConnectionButton";
            this.testConnectionButton.Padding = 0;
            this.testConnectionButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("testConnectionButton.RightToLeft")));
            this.testConnectionButton.Size = ((System.Drawing.Size)(resources.GetObject("testConnectionButton.Size")));
            this.testConnectionButton.TabIndex = ((int)(resources.GetObject("testConnectionButton.TabIndex")));
            this.testConnectionButton.Text = resources.GetString("testConnectionButton.Text");
            this.testConnectionButton.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.testConnectionButton.TooltipText = resources.GetString("testConnectionButton.TooltipText");
            this.testConnectionButton.Visible = ((bool)(resources.GetObject("testConnectionButton.Visible")));
            // 
            // mediumPanel
            // 
            this.mediumPanel.AccessibleDescription = resources.GetString("mediumPanel.AccessibleDescription");
            this.mediumPanel.AccessibleName = resources.GetString("mediumPanel.AccessibleName");
            this.mediumPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("mediumPanel.Anchor")));
            this.mediumPanel.AutoScroll = ((bool)(resources.GetObject("mediumPanel.AutoScroll")));
            this.mediumPanel.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("mediumPanel.AutoScrollMargin")));
            this.mediumPanel.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("mediumPanel.AutoScrollMinSize")));
            this.mediumPanel.BackColor = System.Drawing.Color.White;
            this.mediumPanel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("mediumPanel.BackgroundImage")));
            this.mediumPanel.Controls.Add(this.testConnectionButton);
            this.mediumPanel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("mediumPanel.Dock")));
            this.mediumPanel.Enabled = ((bool)(resources.GetObject("mediumPanel.Enabled")));
            this.mediumPanel.Font = ((System.Drawing.Font)(resources.GetObject("mediumPanel.Font")));
            this.mediumPanel.ForeColor = System.Drawing.Color.White;
            this.mediumPanel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("mediumPanel.ImeMode")));
            this.mediumPanel.Location = ((System.Drawing.Point)(resources.GetObject("mediumPanel.Location")));
            this.mediumPanel.Name = "mediumPanel";
            this.mediumPanel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mediumPanel.RightToLeft")));
            this.mediumPanel.Size = ((System.Drawing.Size)(resources.GetObject("mediumPanel.Size")));
            this.mediumPanel.TabIndex = ((int)(resources.GetObject("mediumPanel.TabIndex")));
            this.mediumPanel.Text = resources.GetString("mediumPanel.Text");
            this.mediumPanel.Visible = ((bool)(resources.GetObject("mediumPanel.Visible")));
            // 
            // i3Button1
            // 
            this.i3Button1.AccessibleDescription = resources.GetString("i3Button1.AccessibleDescription");
            this.i3Button1.AccessibleName = resources.GetString("i3Button1.AccessibleName");
            this.i3Button1.ActiveColor = System.Drawing.Color.Empty;
            this.i3Button1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("i3Button1.Anchor")));
            this.i3Button1.BackColor = System.Drawing.Color.Black;
            this.i3Button1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("i3Button1.BackgroundImage")));
            this.i3Button1.ButtonStyle = Codice.I3.I3ButtonStyle.Link;
            this.i3Button1.DialogResult = System.Windows.Forms.DialogResult.None;
            this.i3Button1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("i3Button1.Dock")));
            this.i3Button1.Enabled = ((bool)(resources.GetObject("i3Button1.Enabled")));
            this.i3Button1.Font = ((System.Drawing.Font)(resources.GetObject("i3Button1.Font")));
            this.i3Button1.ForeColor = System.Drawing.Color.White;
            this.i3Button1.Image = ((System.Drawing.Image)(resources.GetObject("i3Button1.Image")));
            this.i3Button1.ImageDisabled = ((System.Drawing.Image)(resources.GetObject("i3Button1.ImageDisabled")));
            this.i3Button1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("i3Button1.ImeMode")));
            this.i3Button1.Location = ((System.Drawing.Point)(resources.GetObject("i3Button1.Location")));
            this.i3Button1.Name = "i3Button1";
            this.i3Button1.Padding = 0;
            this.i3Button1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("i3Button1.RightToLeft")));
            this.i3Button1.Size = ((System.Drawing.Size)(resources.GetObject("i3Button1.Size")));
            this.i3Button1.TabIndex = ((int)(resources.GetObject("i3Button1.TabIndex")));
            this.i3Button1.Text = resources.GetString("i3Button1.Text");
            this.i3Button1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.i3Button1.TooltipText = resources.GetString("i3Button1.TooltipText");
            this.i3Button1.Visible = ((bool)(resources.GetObject("i3Button1.Visible")));
            // 
            // BaseConfigurationPanel
            // 
            this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
            this.AccessibleName = resources.GetString("$this.AccessibleName");
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.mediumPanel);
            this.Controls.Add(this.topPanel);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "BaseConfigurationPanel";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.topPanel.ResumeLayout(false);
            this.mediumPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Keeps the prefix box enabled only while task-on-branch is checked, then reports the
        /// change as a configuration edit.
        /// </summary>
        void RadioButton_CheckedChanged(object sender, System.EventArgs e)
        {
            branchPrefixTextBox.Enabled = taskOnBranchRadioButton.Checked;
            OnConfigurationDirty(sender, e);
        }

        /// <summary>
        /// Checks the prefix only in task-on-branch mode, so an empty prefix passes in
        /// task-on-changeset mode.
        /// </summary>
        protected virtual void ValidateFields()
        {
            if (taskOnBranchRadioButton.Checked &&
                branchPrefixTextBox.Text == string.Empty)
            {
                throw new Exception(Localization.GetString("BRANCH_PREFIX_MISSING"));
            }
        }

        public virtual BaseExtensionConfiguration GetConfiguration() 
        {
            return new BaseExtensionConfiguration();
        }

        /// <summary>
        /// A null configuration leaves the controls unchanged. A None mode leaves both radio
        /// buttons unchecked.
        /// </summary>
        public virtual void SetConfiguration(BaseExtensionConfiguration configuration)
        {
            if (configuration == null)
                return;

            taskOnBranchRadioButton.Checked = (configuration.WorkingMode == ExtensionWorkingMode.TaskOnBranch);
            taskOnChangesetRadioButton.Checked = (configuration.WorkingMode == ExtensionWorkingMode.TaskOnChangeset);
            branchPrefixTextBox.Text = configuration.BranchPrefix;
        }

        protected void OnConfigurationDirty(System.Object sender, System.EventArgs e) 
        {
            if (ConfigurationDirty != null)
            {
                ConfigurationDirty();
            }
        }

        public event ConfigurationDirtyDelegate ConfigurationDirty;

        /// <summary>
        /// Branch takes precedence if both buttons are checked. None is returned when neither is
        /// checked, for example after loading a None mode.
        /// </summary>
        protected ExtensionWorkingMode ExtensionWorkinMode
        {
            get
            {
                if (taskOnBranchRadioButton.Checked)
                    return ExtensionWorkingMode.TaskOnBranch;
                
                if (taskOnChangesetRadioButton.Checked)
                    return ExtensionWorkingMode.TaskOnChangeset;

                return ExtensionWorkingMode.None;
            }
        }

        protected string BranchPrefix
        {
            get { return branchPrefixTextBox.Text; }
        }
        
        protected Codice.I3.I3Panel topPanel;
        protected Codice.I3.I3Panel mediumPanel;
        protected Codice.I3.I3RadioButton taskOnBranchRadioButton;
        protected Codice.I3.I3Label i3Label1;
        protected Codice.I3.I3RadioButton taskOnChangesetRadioButton;
        protected Codice.I3.I3TextBox branchPrefixTextBox;
        protected Codice.I3.I3Button i3Button1;
        public Codice.I3.I3Button testConnectionButton;
        protected System.Windows.Forms.Label separatorLabel;
        
		/// <summary>
		/// Stays null because InitializeComponent never assigns it, which is why Dispose checks it
		/// before use.
		/// </summary>
		private System.ComponentModel.Container components = null;
    }
}
