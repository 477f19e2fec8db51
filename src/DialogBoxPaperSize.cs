// SHAPE ONLY: to be replaced (issue "paper size control").
using System.Windows.Forms;
namespace PaperManagementApplication
{
    public class DialogBoxPaperSize : Form { public PaperSize papersizeEntered; }
}
