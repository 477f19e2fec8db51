/*
 * Shows a fixed dialog with a user name box, a masked password box and OK and Cancel buttons. Both
 * buttons close the dialog through their DialogResult, and Enter and Esc map to them through
 * AcceptButton and CancelButton. The UserName and Password properties read the text boxes
 * directly, so they are read after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Win_PMA_Utils;

namespace PaperManagementApplication
{
    /// <summary>
    /// Asks for the user name and password of a device that refuses an anonymous connection. OK
    /// means "try these credentials"; the values are read back after the dialog closes and are
    /// never null.
    /// </summary>
    public class DialogAuthentication : Form
    {
        private Label lblUserName;
        private Label lblPassword;
        private TextBox txtboxUserName;
        private TextBox txtboxPassword;
        private Button btnOk;
        private Button btnCancel;

        public string UserName
        {
            // Returns the live box text, which is empty rather than null when nothing was typed.
            get { return txtboxUserName.Text; }
        }

        public string Password
        {
            get { return txtboxPassword.Text; }
        }

        public DialogAuthentication()
        {
            // Must come first: the controls are created here, and the lines below write to them.
            InitializeComponent();
            BackColor = Constants.ColorHdLightBlue;

            // Assign Labels from String Table
            Text = StrResource.GetLabel("eLabel_Authentication");
            // Replaces the designer's placeholder texts with string-table labels.
            lblUserName.Text = StrResource.GetLabel("eLabel_UserName");
            lblPassword.Text = StrResource.GetLabel("eLabel_Password");
            btnOk.Text = StrResource.GetLabel("eOKButtonResNum");
            btnCancel.Text = StrResource.GetLabel("eCancelButtonLabel");
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.lblUserName = new Label();
            this.lblPassword = new Label();
            this.txtboxUserName = new TextBox();
            this.txtboxPassword = new TextBox();
            this.btnOk = new Button();
            this.btnCancel = new Button();
            this.SuspendLayout();
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Location = new System.Drawing.Point(12, 15);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new Size(63, 13);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "User Name:";
            // 
            // txtboxUserName
            // 
            this.txtboxUserName.Location = new System.Drawing.Point(100, 12);
            this.txtboxUserName.Name = "txtboxUserName";
            this.txtboxUserName.Size = new Size(180, 20);
            this.txtboxUserName.TabIndex = 1;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(12, 45);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new Size(56, 13);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "Password:";
            // 
            // txtboxPassword
            // 
            this.txtboxPassword.Location = new System.Drawing.Point(100, 42);
            this.txtboxPassword.Name = "txtboxPassword";
            this.txtboxPassword.Size = new Size(180, 20);
            this.txtboxPassword.TabIndex = 3;
            this.txtboxPassword.UseSystemPasswordChar = true;
            // 
            // btnOk
            // 
            this.btnOk.BackColor = SystemColors.Control;
            this.btnOk.DialogResult = DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(112, 78);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(80, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = false;
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = SystemColors.Control;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(200, 78);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(80, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            // 
            // DialogAuthentication
            // 
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(292, 113);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtboxUserName);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtboxPassword);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogAuthentication";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Authentication";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
