/*
 * Runs a modal preferences dialog that edits a working copy of the application settings and
 * commits it only when OK is clicked. Each time the form becomes visible it registers with
 * MessageManager, builds prefsTemp from the default settings' context, properties and providers,
 * and refreshes the General tab from it. The constructor adds the monochrome and M series tabs
 * only when the stored defaults enable them. Their Validating handlers block leaving a tab whose
 * file is not specified and start a one-shot timer that shows the error afterwards. OK copies
 * prefsTemp into the defaults and saves them, while Cancel and Escape just close.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Diagnostics;
using Win_PMA_Utils;

namespace PaperManagementApplication
{
    public class FormNewPreferences : Form
    {
        private System.ComponentModel.IContainer components;
        private Button btnCancel;
        private Button btnOk;
        private TabControl tabControlPreferences;
        private TabPage tabpageGeneral;
        private GroupBox grpboxDevices;
        private CheckBox chkboxMonochrome;
        private System.Timers.Timer timerShowError;
        private TabPage tabpageMonochrome;
        /// <summary>
        /// Stays null when the monochrome tab is not created, which is why the visibility handler
        /// checks it before use.
        /// </summary>
        private MonoPreferences monopref;
        private TabPage tabpageMseries;
        private MseriesPreferences mseriespref;
        /// <summary>
        /// Replaced with a fresh copy every time the form becomes visible, so edits from an earlier
        /// showing that were not confirmed with OK are dropped.
        /// </summary>
        internal Properties.Preferences prefsTemp;

        public FormNewPreferences()
        {
            InitializeComponent();
            BackColor = Constants.ColorHdLightBlue;

            // Form
            Text = StrResource.GetLabel("eLabel_Preferences");
            // Localize
            btnOk.Text = StrResource.GetLabel("eOKButtonResNum");
            btnCancel.Text = StrResource.GetLabel("eCancelButtonLabel");

            // General tab
            tabpageGeneral.BackColor = Constants.ColorHdLightBlue;
            tabpageGeneral.Text = StrResource.GetLabel("eLabel_General");

            // Monochrome tab
            if (Properties.Preferences.Default.General_MonochromeEnabled )
            {
                tabpageMonochrome = new TabPage();
                tabpageMonochrome.Text = StrResource.GetLabel("eLabel_MonochromePrinter");
                tabpageMonochrome.BackColor = Constants.ColorHdLightBlue;
                tabControlPreferences.TabPages.Add(tabpageMonochrome);
                monopref = new MonoPreferences();
                tabpageMonochrome.Controls.Add(monopref);
                // The handler reads monopref without a null check, which holds because it is
                // attached only in this branch where monopref is created.
                tabpageMonochrome.Validating += new System.ComponentModel.CancelEventHandler(tabpageMonochrome_Validating);
            }

            // M series tab
            if (Properties.Preferences.Default.General_MseriesEnabled)
            {
                tabpageMseries = new TabPage();
                tabpageMseries.Text = StrResource.GetLabel("eLabel_MSeriesPress");
                tabpageMseries.BackColor = Constants.ColorHdLightBlue;
                tabControlPreferences.TabPages.Add(tabpageMseries);
                mseriespref = new MseriesPreferences();
                tabpageMseries.Controls.Add(mseriespref);
                tabpageMseries.Validating += new System.ComponentModel.CancelEventHandler(tabpageMseries_Validating);
            }

        }


        /// <summary>
        /// The monochrome checkbox has AutoCheck off, so clicking it never changes its state by
        /// itself; only UpdateControls sets it. Cancel has CausesValidation off so a failing tab
        /// does not block it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNewPreferences));
            btnOk = new Button();
            btnCancel = new Button();
            tabControlPreferences = new TabControl();
            tabpageGeneral = new TabPage();
            grpboxDevices = new GroupBox();
            chkboxMonochrome = new CheckBox();
            timerShowError = new System.Timers.Timer();
            tabControlPreferences.SuspendLayout();
            tabpageGeneral.SuspendLayout();
            grpboxDevices.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)timerShowError).BeginInit();
            SuspendLayout();
            // 
            // btnOk
            // 
            btnOk.Anchor = AnchorStyles.Bottom;
            btnOk.BackColor = SystemColors.Control;
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new System.Drawing.Point(536, 433);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(92, 23);
            btnOk.TabIndex = 1;
            btnOk.Text = "OK";
            btnOk.UseVisualStyleBackColor = false;
            btnOk.Click += new EventHandler(buttonOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.BackColor = SystemColors.Control;
            btnCancel.CausesValidation = false;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(634, 433);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(92, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // tabControlPreferences
            // 
            tabControlPreferences.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tabControlPreferences.Controls.Add(tabpageGeneral);
            tabControlPreferences.ItemSize = new Size(46, 18);
            tabControlPreferences.Location = new System.Drawing.Point(0, 0);
            tabControlPreferences.Name = "tabControlPreferences";
            tabControlPreferences.SelectedIndex = 0;
            tabControlPreferences.Size = new Size(738, 425);
            tabControlPreferences.TabIndex = 0;
            // 
            // tabpageGeneral
            // 
            tabpageGeneral.Controls.Add(grpboxDevices);
            tabpageGeneral.Location = new System.Drawing.Point(4, 22);
            tabpageGeneral.Name = "tabpageGeneral";
            tabpageGeneral.Padding = new Padding(20);
            tabpageGeneral.Size = new Size(730, 399);
            tabpageGeneral.TabIndex = 1;
            tabpageGeneral.Text = "General";
            tabpageGeneral.UseVisualStyleBackColor = true;
            // 
            // grpboxDevices
            // 
            grpboxDevices.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            grpboxDevices.Controls.Add(chkboxMonochrome);
            grpboxDevices.Location = new System.Drawing.Point(23, 23);
            grpboxDevices.Name = "grpboxDevices";
            grpboxDevices.Padding = new Padding(10);
            grpboxDevices.Size = new Size(684, 79);
            grpboxDevices.TabIndex = 0;
            grpboxDevices.TabStop = false;
            grpboxDevices.Text = StrResource.GetLabel("eLabel_Device");
            // 
            // chkboxMonochrome
            // 
            chkboxMonochrome.AutoCheck = false;
            chkboxMonochrome.AutoSize = true;
            chkboxMonochrome.Location = new System.Drawing.Point(13, 26);
            chkboxMonochrome.Name = "chkboxMonochrome";
            chkboxMonochrome.Size = new Size(121, 17);
            chkboxMonochrome.TabIndex = 1;
            chkboxMonochrome.Text = StrResource.GetLabel("eLabel_MonochromePrinter");
            chkboxMonochrome.UseVisualStyleBackColor = true;
            chkboxMonochrome.Click += new EventHandler(chkboxMonochrome_Click);
            // 
            // timerShowError
            // 
            timerShowError.AutoReset = false;
            timerShowError.Interval = 200d;
            timerShowError.SynchronizingObject = this;
            timerShowError.Elapsed += new System.Timers.ElapsedEventHandler(timerShowError_Elapsed);
            // 
            // FormNewPreferences
            // 
            AutoScaleBaseSize = new Size(5, 13);
            CancelButton = btnCancel;
            ClientSize = new Size(738, 468);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            Controls.Add(tabControlPreferences);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormNewPreferences";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Preferences";
            Shown += new EventHandler(FormNewPreferences_Shown);
            VisibleChanged += new EventHandler(FormNewPreferences_VisibleChanged);
            FormClosed += new FormClosedEventHandler(FormNewPreferences_FormClosed);
            tabControlPreferences.ResumeLayout(false);
            tabpageGeneral.ResumeLayout(false);
            grpboxDevices.ResumeLayout(false);
            grpboxDevices.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)timerShowError).EndInit();
            ResumeLayout(false);
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Update controls according to the modification
        /// </summary>
        private void UpdateControls()
        {
            // Only the monochrome flag is shown on the General tab.
            chkboxMonochrome.Checked = prefsTemp.General_MonochromeEnabled;
        }


        private void FormNewPreferences_Shown(object sender, EventArgs e)
        {

        }


        private void FormNewPreferences_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Paired with Unregister in the else branch, so the form stays registered only
                // while it is shown.
                MessageManager.instance.Register(this);

                // Make local copy for manipulation until OK button clicked
                prefsTemp = new Properties.Preferences();
                // The copy is initialized from the default's context, properties and providers, so
                // it reads the same stored values until it is changed.
                prefsTemp.Initialize(
                    Properties.Preferences.Default.Context,
                    Properties.Preferences.Default.Properties,
                    Properties.Preferences.Default.Providers );
                // The monochrome page is pointed at the working copy; the M series page reads it
                // from its parent form.
                if (monopref!= null) monopref.prefsTarget = prefsTemp;

                UpdateControls();
            }
            else
            {
                MessageManager.instance.Unregister(this);
            }
        }


        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Accept new values
            Properties.Preferences.Default.CloneFrom(prefsTemp);
            // Save updated user.config
            Properties.Preferences.Default.Save();
            // Close and validate
            Close();
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }


        private void chkboxMonochrome_Click(object sender, EventArgs e)
        {
            string mss;
            // Best effort to ensure machines exist
            if (prefsTemp.General_MonochromeEnabled && !prefsTemp.General_MseriesEnabled)
            {
                mss = StrResource.GetMessage("eMessage_18029");
                MessageManager.instance.ShowErrorMessage(mss);
                return; // do not proceed to next
            }

            // Click
            prefsTemp.General_MonochromeEnabled = !prefsTemp.General_MonochromeEnabled;

            // Update controls
            UpdateControls();

            // Finally popup message of following
            mss = StrResource.GetMessage("eMessage_18030");
            // The message's %s placeholder is filled with the product name.
            string s = mss.Replace("%s", AssemblyInfo.Product);
            MessageManager.instance.ShowWarningMessage(s);
        }


        /// <summary>
        /// Works like the monochrome handler with the flags swapped: it refuses when M series is on
        /// and monochrome is off, and otherwise toggles M series and warns.
        /// </summary>
        private void chkboxMseries_Click(object sender, EventArgs e)
        {
            string mss;
            // Best effort to ensure machines exist
            if (prefsTemp.General_MseriesEnabled && !prefsTemp.General_MonochromeEnabled)
            {
                mss = StrResource.GetMessage("eMessage_18029");
                MessageManager.instance.ShowErrorMessage(mss);
                return; // do not proceed to next
            }

            // click
            prefsTemp.General_MseriesEnabled = !prefsTemp.General_MseriesEnabled;

            // Update controls
            UpdateControls();

            // Finally popup message of following
            mss = StrResource.GetMessage("eMessage_18030");
            string s = mss.Replace("%s", AssemblyInfo.Product);

            MessageManager.instance.ShowWarningMessage(s);
        }


        private void tabpageMonochrome_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (monopref.FileNotSpecified)
            {
                e.Cancel = true; // do not validate; this is shown in control text box
                // The timer fires once after 200 ms because AutoReset is off. This lets the
                // Validating event finish before the popup appears.
                timerShowError.Start(); // required to popup message 
            }
        }


        private void tabpageMseries_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (mseriespref.FileNotSpecified)
            {
                e.Cancel = true; // do not validate; this is shown in control text box
                timerShowError.Start(); // required to popup message 
            }
        }


        /// <summary>
        /// Process special keys, particularly the ESC key
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            // With AutoValidate disabled, a tab whose file is missing cannot cancel the close
            // triggered by Escape. The setting is restored afterwards so that OK still validates.
            if (keyData.Equals(Keys.Escape))
            {
                // Skip validation so Cancel is not blocked
                AutoValidate = AutoValidate.Disable;
                // PerformClick runs btnCancel_Click, which closes the form without copying
                // prefsTemp.
                this.btnCancel.PerformClick();
                // Re-enable auto-validation to effect OK click
                AutoValidate = AutoValidate.Inherit;
                // Event handled
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        /// <summary>
        /// Trigger popup due to bad validation
        /// </summary>
        private void timerShowError_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Because the timer's SynchronizingObject is the form, this runs on the UI thread and
            // can show a message box.
            MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_FilesNotSpecified"));
        }

        private void FormNewPreferences_FormClosed(object sender, FormClosedEventArgs e)
        {

        }
    }
}
