/*
 * Text column whose Edit override is empty, so clicking a cell never opens its text box.
 */
using System.Windows.Forms;
using System.Drawing;

namespace PaperManagementApplication
{
    public class DataGridTextBoxColumnNoSelect : DataGridTextBoxColumn {
        protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string instantText, bool cellIsVisible)
        {
        }
    }
}
