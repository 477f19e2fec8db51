// SHAPE ONLY: to be replaced by the real classes.
using System;
using System.Windows.Forms;
namespace PaperManagementApplication
{
    public class UserControlPaperSize : UserControl
    {
        public string SizeName { get; set; }
        public Unit SizeWidth { get; set; }
        public Unit SizeLength { get; set; }
        public Type TypeOfUnit { get; set; }
        public string PpdEncoding { get; set; }
        public PaperSize GetPaperSize() { return null; }
        public event EventHandler DataChanged;
    }
    public class DialogBoxPaperSize : Form { public PaperSize papersizeEntered; }
    public class DialogAuthentication : Form { public string UserName { get { return ""; } } public string Password { get { return ""; } } }
    public class FormOldPreferences : Form { }
    public class FormMERGETOOL : Form
    {
        public FormMERGETOOL(FormMain parent) { }
        public bool HasIncompleteMerges { get { return false; } }
        public bool PromptToCompleteMerges() { return true; }
    }
}
