/*
 * Shows an About dialog filled from localized labels and assembly information. The constructor
 * sizes the form around an optional logo.bmp. It shifts each label and the OK button by the same
 * offset and starts a timer with a 10000 ms interval. While the OK button is hidden, a click on
 * the form or on any of its controls, or a timer tick, closes the form. The form registers with
 * MessageManager when created and unregisters when closed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Win_PMA_Utils;

namespace PaperManagementApplication
{
    public class FormAbout : System.Windows.Forms.Form
    {
        public bool showOKbutton
        {
            get { return buttonOK.Visible; }
            set { buttonOK.Visible = value; }
        }

        public FormAbout()
        {
            InitializeComponent();
            // This call is paired with Unregister in FormAbout_FormClosed.
            MessageManager.instance.Register(this);
            timerClose.Start();
            this.Text = StrResource.GetLabel("eLabel_AboutPMU");
            labelBuildVer.Text = StrResource.GetLabel("eLabel_Build") + " " + AssemblyInfo.Version;
            labelReleaseVer.Text = StrResource.GetLabel("eVersion") + " " + AssemblyInfo.VersionMajorMinorRevision;
            labelAppName.Text = AssemblyInfo.Product;
            labelCopyright.Text = AssemblyInfo.Copyright;

            int heightAdjustment = 0;

            if (System.IO.File.Exists(AppDomain.CurrentDomain.BaseDirectory + "logo.bmp"))
            {
                Image logo = Image.FromFile(Application.StartupPath + "\\logo.bmp");
                pictureBoxLogo.BackgroundImage = logo;
                // The form grows or shrinks by the logo height minus the box's designed 94 pixels,
                // so a 150-pixel logo adds 56.
                heightAdjustment = logo.Height - pictureBoxLogo.Height;
            }
            else
            {
                // Without a logo, the picture box collapses to zero height and everything below it
                // moves up by 94 pixels.
                heightAdjustment = -pictureBoxLogo.Size.Height;
            }

            this.Height += heightAdjustment;

            // The same offset moves each control below the logo, so the spacing between them is
            // kept.
            pictureBoxLogo.Height += heightAdjustment;
            labelBuildVer.Location = new System.Drawing.Point(labelBuildVer.Location.X, labelBuildVer.Location.Y + heightAdjustment);
            labelReleaseVer.Location = new System.Drawing.Point(labelReleaseVer.Location.X, labelReleaseVer.Location.Y + heightAdjustment);
            labelAppName.Location = new System.Drawing.Point(labelAppName.Location.X, labelAppName.Location.Y + heightAdjustment);
            labelCopyright.Location = new System.Drawing.Point(labelCopyright.Location.X, labelCopyright.Location.Y + heightAdjustment);
            buttonOK.Location = new System.Drawing.Point(buttonOK.Location.X, buttonOK.Location.Y + heightAdjustment);

            this.BackColor = Constants.ColorHdLightBlue;

            // add handler for clicking labels
            foreach (Control c in this.Controls)
            {
                // Only the form's direct child controls get the handler, and Close_Click closes
                // the form only while OK is hidden.
                c.Click += new EventHandler(Close_Click);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose( bool disposing )
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The logo read in the constructor.
                if (pictureBoxLogo.BackgroundImage != null)
                {
                    // This disposes the logo image loaded by the constructor, together with the
                    // file it was read from.
                    pictureBoxLogo.BackgroundImage.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormAbout));
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelBuildVer = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.labelReleaseVer = new System.Windows.Forms.Label();
            this.labelAppName = new System.Windows.Forms.Label();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.timerClose = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(240, 256);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 0;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = false;
            // 
            // labelBuildVer
            // 
            this.labelBuildVer.Location = new System.Drawing.Point(136, 112);
            this.labelBuildVer.Name = "labelBuildVer";
            this.labelBuildVer.Size = new System.Drawing.Size(288, 23);
            this.labelBuildVer.TabIndex = 9;
            this.labelBuildVer.Text = "labelBuildVer";
            this.labelBuildVer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelCopyright
            // 
            this.labelCopyright.Location = new System.Drawing.Point(136, 208);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new System.Drawing.Size(288, 23);
            this.labelCopyright.TabIndex = 8;
            this.labelCopyright.Text = "labelCopyright";
            this.labelCopyright.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelReleaseVer
            // 
            this.labelReleaseVer.Location = new System.Drawing.Point(136, 144);
            this.labelReleaseVer.Name = "labelReleaseVer";
            this.labelReleaseVer.Size = new System.Drawing.Size(288, 23);
            this.labelReleaseVer.TabIndex = 7;
            this.labelReleaseVer.Text = "labelReleaseVer";
            this.labelReleaseVer.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // labelAppName
            // 
            this.labelAppName.Location = new System.Drawing.Point(136, 176);
            this.labelAppName.Name = "labelAppName";
            this.labelAppName.Size = new System.Drawing.Size(288, 23);
            this.labelAppName.TabIndex = 6;
            this.labelAppName.Text = "labelAppName";
            this.labelAppName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureBoxLogo.Location = new System.Drawing.Point(0, 0);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(548, 94);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxLogo.TabIndex = 5;
            this.pictureBoxLogo.TabStop = false;
            this.pictureBoxLogo.Tag = "";
            // 
            // timerClose
            // 
            this.timerClose.Interval = 10000;
            this.timerClose.Tick += new System.EventHandler(this.timerClose_Tick);
            // 
            // FormAbout
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(548, 304);
            this.Controls.Add(this.labelBuildVer);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelReleaseVer);
            this.Controls.Add(this.labelAppName);
            this.Controls.Add(this.pictureBoxLogo);
            this.Controls.Add(this.buttonOK);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormAbout";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Tag = "";
            this.Text = "About Paper Management Utility";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormAbout_FormClosed);
            this.Click += new System.EventHandler(this.Close_Click);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.ResumeLayout(false);
        }

        private void Close_Click(object sender, System.EventArgs e)
        {
            if (!this.showOKbutton)
                this.Close();
        }


        private void FormAbout_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
        {
            MessageManager.instance.Unregister(this);
        }

        private void timerClose_Tick(object sender, System.EventArgs e)
        {
            // The timer keeps ticking every ten seconds, and the form closes on a tick only while
            // OK is hidden.
            if (!this.showOKbutton)
                this.Close();
        }

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelBuildVer;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.Label labelReleaseVer;
        private System.Windows.Forms.Label labelAppName;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Timer timerClose;
        private System.ComponentModel.IContainer components;
    }
}
