// SHAPE ONLY: to be replaced (issue "start").
using System.Windows.Forms;
namespace PaperManagementApplication
{
    public class FormOldPreferences : Form { }
}
