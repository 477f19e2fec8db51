// Stand-in for the maker's VelnetoForms library (VelnetoAboutForm), which cannot be had: a plain
// About box, written from the program's calls (PMUVelnetoAboutForm).
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace VelnetoForms
{
    /// <summary>
    /// An About box showing the product, its version, the legal statement and the licence
    /// statement, whose link opens EulaFile. A subclass sets the BackgroundImage.
    /// </summary>
    public class VelnetoAboutForm : Form
    {
        private Label labelSubBrand = new Label();
        private Label labelVersion = new Label();
        private Label labelLegal = new Label();
        private Label labelEula = new Label();
        private LinkLabel linkEula = new LinkLabel();
        private Button buttonOK = new Button();

        public VelnetoAboutForm()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(400, 250);
            BackgroundImageLayout = ImageLayout.Stretch;
            int y = 20;
            foreach (Label label in new Label[] { labelSubBrand, labelVersion, labelLegal, labelEula, linkEula })
            {
                label.SetBounds(20, y, 360, 20);
                y += 30;
                Controls.Add(label);
            }
            linkEula.LinkClicked += delegate { OpenEulaFile(); };
            buttonOK.Text = "OK";
            buttonOK.DialogResult = DialogResult.OK;
            buttonOK.SetBounds(305, 210, 75, 25);
            Controls.Add(buttonOK);
            AcceptButton = buttonOK;
        }

        public string SubBrand
        {
            get { return labelSubBrand.Text; }
            set { labelSubBrand.Text = value; Text = value; }
        }

        public string Version
        {
            get { return labelVersion.Text; }
            set { labelVersion.Text = value; }
        }

        public string LegalStatement
        {
            get { return labelLegal.Text; }
            set { labelLegal.Text = value; }
        }

        public string EulaStatement
        {
            get { return labelEula.Text; }
            set { labelEula.Text = value; }
        }

        public string EulaLinkText
        {
            get { return linkEula.Text; }
            set { linkEula.Text = value; }
        }

        public string EulaFile { get; set; }

        /// <summary>
        /// Opens EulaFile in the program the desktop has for it. Mono's shell start of a document
        /// does not find that program, so outside Windows it goes to xdg-open, with the Windows
        /// path separators the caller writes mapped.
        /// </summary>
        private void OpenEulaFile()
        {
            if (Environment.OSVersion.Platform != PlatformID.Unix)
            {
                Process.Start(EulaFile);
                return;
            }
            ProcessStartInfo psi = new ProcessStartInfo("xdg-open", "\"" + EulaFile.Replace('\\', '/') + "\"");
            psi.UseShellExecute = false;
            Process.Start(psi);
        }
    }
}
