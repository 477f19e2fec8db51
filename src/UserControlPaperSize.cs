using System;
using System.Text;
using System.Windows.Forms;
using Win_PMA_Utils;

namespace PaperManagementApplication
{
    /// <summary>
    /// Edits one paper size: its name, and its width and length shown in the unit of TypeOfUnit
    /// (millimetres unless it is Inch). Values set from code are kept as given while their text
    /// is unchanged, so a size set in points comes back unrounded. Text the user has changed is
    /// read in the shown unit and must lie within FormPCU.PaperSizeMin and PaperSizeMax.
    /// </summary>
    public class UserControlPaperSize : UserControl
    {
        private System.Windows.Forms.Label labelSizeName;
        private System.Windows.Forms.Label labelWidth;
        private System.Windows.Forms.Label labelLength;
        private Win_PMA_Utils.pmuTextBox textBoxSizeName;
        private System.Windows.Forms.TextBox textBoxWidth;
        private System.Windows.Forms.TextBox textBoxLength;

        private Type typeOfUnit;
        private Unit width, length;                 // the values set from code
        private string widthShown, lengthShown;     // and the texts that show them
        private string textOnEnter;                 // text of the box being edited when it got the focus

        /// <summary>
        /// Raised when the user leaves a box whose text he changed and the boxes then hold a size
        /// that can be added. Values set from code do not raise it.
        /// </summary>
        public event EventHandler DataChanged;

        public UserControlPaperSize()
        {
            InitializeComponent();
            this.labelSizeName.Text = StrResource.GetLabel("eLabel_SizeName");
            this.TypeOfUnit = null;
        }

        public string SizeName
        {
            get { return textBoxSizeName.Text; }
            set { textBoxSizeName.Text = value; }
        }

        /// <summary>
        /// Null while the box is empty, or holds text that is not a number or is outside the limits.
        /// </summary>
        public Unit SizeWidth
        {
            get { return ValueOf(textBoxWidth, widthShown, width, FormPCU.PaperSizeMin.Width, FormPCU.PaperSizeMax.Width); }
            set
            {
                width = value;
                textBoxWidth.Text = widthShown = (value == null) ? "" : InShownUnit(value).ToString();
            }
        }

        public Unit SizeLength
        {
            get { return ValueOf(textBoxLength, lengthShown, length, FormPCU.PaperSizeMin.Length, FormPCU.PaperSizeMax.Length); }
            set
            {
                length = value;
                textBoxLength.Text = lengthShown = (value == null) ? "" : InShownUnit(value).ToString();
            }
        }

        /// <summary>
        /// typeof(Inch) shows inches; anything else, null included, shows millimetres. The values
        /// already entered are shown again in the new unit.
        /// </summary>
        public Type TypeOfUnit
        {
            get { return typeOfUnit; }
            set
            {
                Unit widthNow = SizeWidth;
                Unit lengthNow = SizeLength;
                typeOfUnit = value;
                bool inch = (typeOfUnit == typeof(Inch));
                this.labelWidth.Text = StrResource.GetLabel(inch ? "eLabel_Width_inches" : "eLabel_Width_mm");
                this.labelLength.Text = StrResource.GetLabel(inch ? "eLabel_Length_inches" : "eLabel_Length_mm");
                SizeWidth = widthNow;
                SizeLength = lengthNow;
            }
        }

        /// <summary>
        /// The language encoding of the open PPD. Its sizes go through the library's plain
        /// (ANSI) call when it names ISOLatin1, so the name is then kept to that character set.
        /// </summary>
        public string PpdEncoding { get; set; }

        /// <summary>
        /// A new size of the name, width and length, both in the shown unit.
        /// </summary>
        public PaperSize GetPaperSize()
        {
            return new PaperSize(SizeName, InShownUnit(SizeWidth), InShownUnit(SizeLength));
        }

        /// <summary>
        /// True when the name can be read back from the size's text by PaperSize(string) (not
        /// empty, no space, no "("), fits the catalog's limit, and both values are valid.
        /// </summary>
        internal bool SizeComplete
        {
            get
            {
                string name = SizeName;
                if (name == "" || name.IndexOfAny(new char[] { ' ', '(' }) != -1 ||
                    Encoding.UTF8.GetByteCount(name) > Constants.MAX_NUM_SIZENAME_CHARS)
                    return false;
                if (PpdEncoding != null && PpdEncoding.IndexOf("ISOLatin1") != -1)
                {
                    foreach (char c in name)
                        if (c > '\u00FF')
                            return false;
                }
                return SizeWidth != null && SizeLength != null;
            }
        }

        private Unit InShownUnit(Unit value)
        {
            if (value == null)
                return null;
            if (typeOfUnit == typeof(Inch))
                return new Inch(value);
            return new Millimeter(value);
        }

        /// <summary>
        /// The value set from code while its text is shown unchanged; otherwise the typed number in
        /// the shown unit, or null when it is not a number or lies outside min and max.
        /// </summary>
        private Unit ValueOf(TextBox box, string shown, Unit valueSet, Unit min, Unit max)
        {
            decimal number;
            if (box.Text == shown)
                return valueSet;
            if (!decimal.TryParse(box.Text, out number))
                return null;
            Unit typed = (typeOfUnit == typeof(Inch)) ? (Unit)new Inch(number) : new Millimeter(number);
            if (typed < min || typed > max)
                return null;
            return typed;
        }

        private void textBox_Enter(object sender, EventArgs e)
        {
            textOnEnter = ((Control)sender).Text;
        }

        private void textBox_Leave(object sender, EventArgs e)
        {
            Control box = (Control)sender;
            if (box.Text == textOnEnter)
                return;
            // A typed number that is refused beeps, as the program's other boxes do, and the box
            // takes back its text, so that a size once reported complete stays valid.
            if (box != textBoxSizeName && box.Text != "" &&
                (box == textBoxWidth ? SizeWidth : SizeLength) == null)
            {
                System.Console.Beep();
                box.Text = textOnEnter;
            }
            else if (SizeComplete && DataChanged != null)
                DataChanged(this, EventArgs.Empty);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.labelSizeName = new System.Windows.Forms.Label();
            this.textBoxSizeName = new Win_PMA_Utils.pmuTextBox();
            this.labelWidth = new System.Windows.Forms.Label();
            this.textBoxWidth = new System.Windows.Forms.TextBox();
            this.labelLength = new System.Windows.Forms.Label();
            this.textBoxLength = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // labelSizeName
            // 
            this.labelSizeName.Location = new System.Drawing.Point(0, 11);
            this.labelSizeName.Name = "labelSizeName";
            this.labelSizeName.Size = new System.Drawing.Size(180, 20);
            this.labelSizeName.TabIndex = 0;
            this.labelSizeName.Text = "Size Name";
            // 
            // textBoxSizeName
            // 
            this.textBoxSizeName.ByteCountMax = Constants.MAX_NUM_SIZENAME_CHARS;
            this.textBoxSizeName.CategoryNum = JSEmanaged.JSE_IsCategoryNumType.Number_1Alpha;
            this.textBoxSizeName.Location = new System.Drawing.Point(188, 8);
            this.textBoxSizeName.MaxLength = Constants.MAX_NUM_SIZENAME_CHARS;
            this.textBoxSizeName.Name = "textBoxSizeName";
            this.textBoxSizeName.RegexToMatch = "[ (]";
            this.textBoxSizeName.Size = new System.Drawing.Size(200, 20);
            this.textBoxSizeName.TabIndex = 1;
            this.textBoxSizeName.Enter += new System.EventHandler(this.textBox_Enter);
            this.textBoxSizeName.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelWidth
            // 
            this.labelWidth.Location = new System.Drawing.Point(0, 47);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(180, 20);
            this.labelWidth.TabIndex = 2;
            this.labelWidth.Text = "Width (mm)";
            // 
            // textBoxWidth
            // 
            this.textBoxWidth.Location = new System.Drawing.Point(188, 44);
            this.textBoxWidth.Name = "textBoxWidth";
            this.textBoxWidth.Size = new System.Drawing.Size(200, 20);
            this.textBoxWidth.TabIndex = 3;
            this.textBoxWidth.Enter += new System.EventHandler(this.textBox_Enter);
            this.textBoxWidth.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // labelLength
            // 
            this.labelLength.Location = new System.Drawing.Point(0, 83);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new System.Drawing.Size(180, 20);
            this.labelLength.TabIndex = 4;
            this.labelLength.Text = "Length (mm)";
            // 
            // textBoxLength
            // 
            this.textBoxLength.Location = new System.Drawing.Point(188, 80);
            this.textBoxLength.Name = "textBoxLength";
            this.textBoxLength.Size = new System.Drawing.Size(200, 20);
            this.textBoxLength.TabIndex = 5;
            this.textBoxLength.Enter += new System.EventHandler(this.textBox_Enter);
            this.textBoxLength.Leave += new System.EventHandler(this.textBox_Leave);
            // 
            // UserControlPaperSize
            // 
            this.Controls.Add(this.labelSizeName);
            this.Controls.Add(this.textBoxSizeName);
            this.Controls.Add(this.labelWidth);
            this.Controls.Add(this.textBoxWidth);
            this.Controls.Add(this.labelLength);
            this.Controls.Add(this.textBoxLength);
            this.Name = "UserControlPaperSize";
            this.Size = new System.Drawing.Size(392, 120);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
