// SHAPE ONLY: to be replaced (issue "merge").
using System.Windows.Forms;
namespace PaperManagementApplication
{
    public class FormMERGETOOL : Form
    {
        public FormMERGETOOL(FormMain parent) { }
        public bool HasIncompleteMerges { get { return false; } }
        public bool PromptToCompleteMerges() { return true; }
    }
}
