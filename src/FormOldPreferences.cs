using System;
using System.Drawing;
using System.Windows.Forms;

using Win_PMA_Utils;

namespace PaperManagementApplication
{
    /// <summary>
    /// Preferences for the brands other than Velneto: only the monochrome startup files, with no
    /// General or M series parts. Works like FormNewPreferences on a copy of the preferences.
    /// </summary>
    public class FormOldPreferences : Form
    {
        private Button btnCancel;
        private Button btnOk;
        private MonoPreferences monopref;
        private System.Timers.Timer timerShowError;
        internal Properties.Preferences prefsTemp;

        public FormOldPreferences()
        {
            InitializeComponent();
            BackColor = Constants.ColorHdLightBlue;

            // Form
            Text = StrResource.GetLabel("eLabel_Preferences");
            // Localize
            btnOk.Text = StrResource.GetLabel("eOKButtonResNum");
            btnCancel.Text = StrResource.GetLabel("eCancelButtonLabel");
        }


        private void InitializeComponent()
        {
            btnOk = new Button();
            btnCancel = new Button();
            monopref = new MonoPreferences();
            timerShowError = new System.Timers.Timer();
            ((System.ComponentModel.ISupportInitialize)timerShowError).BeginInit();
            SuspendLayout();
            // 
            // monopref
            // 
            monopref.Location = new System.Drawing.Point(20, 20);
            monopref.Name = "monopref";
            monopref.TabIndex = 0;
            monopref.Validating += new System.ComponentModel.CancelEventHandler(monopref_Validating);
            // 
            // btnOk
            // 
            btnOk.BackColor = SystemColors.Control;
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new System.Drawing.Point(520, 388);
            btnOk.Name = "btnOk";
            btnOk.Size = new Size(92, 23);
            btnOk.TabIndex = 1;
            btnOk.Text = "OK";
            btnOk.UseVisualStyleBackColor = false;
            btnOk.Click += new EventHandler(buttonOK_Click);
            // 
            // btnCancel
            // 
            btnCancel.BackColor = SystemColors.Control;
            btnCancel.CausesValidation = false;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(618, 388);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(92, 23);
            btnCancel.TabIndex = 2;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = false;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // timerShowError
            // 
            timerShowError.AutoReset = false;
            timerShowError.Interval = 200d;
            timerShowError.SynchronizingObject = this;
            timerShowError.Elapsed += new System.Timers.ElapsedEventHandler(timerShowError_Elapsed);
            // 
            // FormOldPreferences
            // 
            CancelButton = btnCancel;
            ClientSize = new Size(730, 423);
            Controls.Add(monopref);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormOldPreferences";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Preferences";
            VisibleChanged += new EventHandler(FormOldPreferences_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)timerShowError).EndInit();
            ResumeLayout(false);
        }


        private void FormOldPreferences_VisibleChanged(object sender, EventArgs e)
        {
            if (this.Visible)
            {
                // Registered with MessageManager only while shown.
                MessageManager.instance.Register(this);

                // Make local copy for manipulation until OK button clicked; the page reads it as
                // soon as it becomes visible, which follows this handler.
                prefsTemp = new Properties.Preferences();
                prefsTemp.Initialize(
                    Properties.Preferences.Default.Context,
                    Properties.Preferences.Default.Properties,
                    Properties.Preferences.Default.Providers );
                monopref.prefsTarget = prefsTemp;
            }
            else
            {
                MessageManager.instance.Unregister(this);
            }
        }


        /// <summary>
        /// Copy the working values into Default, then Save, then Close.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Properties.Preferences.Default.CloneFrom(prefsTemp);
            Properties.Preferences.Default.Save();
            Close();
        }


        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }


        private void monopref_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling keeps focus on the page, so OK cannot close the dialog until the file is
            // specified; the popup is deferred until focus has settled.
            if (monopref.FileNotSpecified)
            {
                e.Cancel = true;
                timerShowError.Start();
            }
        }


        /// <summary>
        /// Escape cancels with auto-validation off, so a missing file does not block leaving.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (keyData.Equals(Keys.Escape))
            {
                AutoValidate = AutoValidate.Disable;
                this.btnCancel.PerformClick();
                AutoValidate = AutoValidate.Inherit;
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }


        private void timerShowError_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_FilesNotSpecified"));
        }
    }
}
