// SHAPE ONLY: to be replaced (issue "paper size control").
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
}
