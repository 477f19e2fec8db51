// SHAPE ONLY: to be replaced by the VelnetoForms stand-in.
using System;
using System.Drawing;
using System.Windows.Forms;
namespace VelnetoForms
{
    public class VelnetoSplashForm : Form
    {
        public static void ShowSplash(string version, string copyright, string status, Image background) { }
        public static VelnetoSplashForm Instance { get { return null; } }
        public string LoadStatus { set { } }
        public bool LoadComplete { set { } }
    }
    public class VelnetoAboutForm : Form
    {
        public string SubBrand { get; set; }
        public string Version { get; set; }
        public string EulaStatement { get; set; }
        public string EulaLinkText { get; set; }
        public string EulaFile { get; set; }
        public string LegalStatement { get; set; }
    }
}
