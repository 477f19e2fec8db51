// SHAPE ONLY: to be replaced (issue "press").
using System.Windows.Forms;
namespace PaperManagementApplication
{
    public class DialogAuthentication : Form { public string UserName { get { return ""; } } public string Password { get { return ""; } } }
}
