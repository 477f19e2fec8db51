// SHAPE ONLY: to be replaced (issue "Win_PMA_Utils").
using System.Windows.Forms;
namespace Win_PMA_Utils
{
    public class pmuTextBox : TextBox
    {
        public int ByteCountMax { get; set; }
        public JSEmanaged.JSE_IsCategoryNumType CategoryNum { get; set; }
        public string RegexToMatch { get; set; }
    }
}
