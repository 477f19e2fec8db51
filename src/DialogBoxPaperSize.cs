/*
 * Hosts a UserControlPaperSize whose unit follows the region. OK has no DialogResult of its own,
 * so its click handler decides whether the dialog closes. Cancel has CausesValidation false, so it
 * closes without validating the entry.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Win_PMA_Utils;

namespace PaperManagementApplication
{
    /// <summary>
    /// Asks for a new paper size, in millimetres where the region is metric and in inches
    /// otherwise. It closes with OK only on a size that can be added, and can be shown again
    /// with the earlier input kept.
    /// </summary>
    public class DialogBoxPaperSize : Form
    {
        /// <summary>
        /// The size entered, set when the dialog closes with OK.
        /// </summary>
        public PaperSize papersizeEntered;

        private UserControlPaperSize userControlPaperSize;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;

        public DialogBoxPaperSize()
        {
            InitializeComponent();

            // Sets the unit before the dialog is shown: metric regions get millimetres, others
            // inches.
            if (RegionInfo.CurrentRegion.IsMetric)
                this.userControlPaperSize.TypeOfUnit = typeof(Millimeter);
            else
                this.userControlPaperSize.TypeOfUnit = typeof(Inch);
            // Drops the trailing dots of the ellipsis label, so "Add Size..." becomes "Add Size".
            this.Text = StrResource.GetLabel("eLabel_AddSizeWithEllipsis").TrimEnd('.');
            this.buttonOK.Text = StrResource.GetLabel("eOKButtonResNum");
            this.buttonCancel.Text = StrResource.GetLabel("eCancelButtonLabel");
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Enter accepts without leaving the last box, so the size is checked here too.
            if (!this.userControlPaperSize.SizeComplete)
            {
                // Leaves DialogResult unset, so the dialog stays open with the entry kept.
                System.Console.Beep();
                return;
            }
            // Stored before closing, so the caller reads papersizeEntered only after an OK result.
            papersizeEntered = this.userControlPaperSize.GetPaperSize();
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.userControlPaperSize = new UserControlPaperSize();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // userControlPaperSize
            // 
            this.userControlPaperSize.Location = new System.Drawing.Point(8, 8);
            this.userControlPaperSize.Name = "userControlPaperSize";
            this.userControlPaperSize.Size = new System.Drawing.Size(392, 120);
            this.userControlPaperSize.TabIndex = 0;
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOK.Location = new System.Drawing.Point(208, 136);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(92, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = false;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.SystemColors.Control;
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(308, 136);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(92, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            // 
            // DialogBoxPaperSize
            // 
            this.AcceptButton = this.buttonOK;
            this.BackColor = System.Drawing.Color.Silver;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(408, 168);
            this.Controls.Add(this.userControlPaperSize);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogBoxPaperSize";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Add Size";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
