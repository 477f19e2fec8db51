// Stand-in for the maker's VelnetoForms library (VelnetoSplashForm), which cannot be had: a
// plain splash screen, written from the program's calls (FormMain, MessageManager).
using System;
using System.Drawing;
using System.Windows.Forms;

namespace VelnetoForms
{
    /// <summary>
    /// A splash screen shown while the program builds its windows. Instance is set while it shows
    /// and null once it closes.
    /// </summary>
    public class VelnetoSplashForm : Form
    {
        private static volatile VelnetoSplashForm instance;
        private Label labelStatus = new Label();

        public static VelnetoSplashForm Instance
        {
            get { return instance; }
        }

        private VelnetoSplashForm(string version, string copyright, string status, Image background)
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            TopMost = true;
            BackColor = Color.White;
            BackgroundImage = background;
            ClientSize = background != null ? background.Size : new Size(400, 250);
            Label labelVersion = new Label();
            labelVersion.Text = version;
            labelVersion.BackColor = Color.Transparent;
            labelVersion.SetBounds(10, ClientSize.Height - 70, ClientSize.Width - 20, 20);
            Label labelCopyright = new Label();
            labelCopyright.Text = copyright;
            labelCopyright.BackColor = Color.Transparent;
            labelCopyright.SetBounds(10, ClientSize.Height - 50, ClientSize.Width - 20, 20);
            labelStatus.Text = status;
            labelStatus.BackColor = Color.Transparent;
            labelStatus.SetBounds(10, ClientSize.Height - 30, ClientSize.Width - 20, 20);
            Controls.AddRange(new Control[] { labelVersion, labelCopyright, labelStatus });
        }

        /// <summary>
        /// Shows the splash on the calling thread and returns once it is painted and Instance is
        /// set. (Mono's Windows Forms is not safe with a second UI thread building windows.)
        /// </summary>
        public static void ShowSplash(string version, string copyright, string status, Image background)
        {
            VelnetoSplashForm splash = new VelnetoSplashForm(version, copyright, status, background);
            splash.Show();
            splash.Refresh();
            foreach (Control c in splash.Controls) c.Refresh();     // Mono's Refresh paints no child window
            instance = splash;
        }

        public string LoadStatus
        {
            set { labelStatus.Text = value; labelStatus.Refresh(); }
        }

        /// <summary>
        /// True closes the splash; Instance is null from then on.
        /// </summary>
        public bool LoadComplete
        {
            set
            {
                if (value)
                {
                    instance = null;
                    Close();
                }
            }
        }
    }
}
