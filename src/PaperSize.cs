using System;
using System.Windows.Forms;
using System.Windows;
using VelnetoForms;
using DevcapsLib;
using JSEmanaged;

namespace PaperManagementApplication
{
    public class PaperSize
    {
        string sName;           // to hold the name of the paper size
        Unit width, length;     // to hold the width and length of the paper size
        public bool usedInCatalog;

        /// <summary>
        /// Both units must be non-null, positive and of the same concrete type, so width and length
        /// can always be compared without conversion.
        /// </summary>
        public PaperSize(string nameIn, Unit widthIn, Unit lengthIn)
        {
            if (widthIn == null || lengthIn == null)
                throw new System.ArgumentException("Width and Length cannot be null.");
            // Zero is rejected as well as negative values.
            if (widthIn.ToDecimal() <= 0 || lengthIn.ToDecimal() <= 0)
                throw new System.ArgumentOutOfRangeException("Width and Length must be greater than 0.");
            if (widthIn.GetType() != lengthIn.GetType())
                throw new System.ArgumentException("Width and Length must be in the same units.");

            TypeOfUnit = widthIn.GetType();
            this.Name = nameIn;
            this.Width = widthIn;
            this.Length = lengthIn;
        }
        
        /// <summary>
        /// Expects text like "A4 (210x297mm)": the name before " (" (or before the parenthesis), then
        /// width, "x", length and a unit symbol inside the parentheses.
        /// </summary>
        public PaperSize(string s)      // constructor that constructs a paper size, for a given string of size name (width x length + units)
        {
            string sWidth;         // to hold the string version of width
            string sLength;        // to hold the string version of length
            string sUnit;          // to remember the units in which the measurement is defined in the string 
            string sName;          // to remember the name of the paper size

            string teststr = s;
            int paperTypeEndParen;  // indicates the end of the paper size type (e.g. "A4", "Long", etc.) description in the input string 
            int startOfNumPart;     // indicates the start of the part of the string for the numbers to be parsed (e.g. 218.0x504.0 mm)
            int paperNameEndIndex;  // indicates the end of the paper name in the input string
            // With no "(" the index is -1, so startOfNumPart becomes 0 and the whole string is
            // searched for the numbers.
            paperTypeEndParen = teststr.IndexOf("(");
            startOfNumPart = paperTypeEndParen + 1;
            if (paperTypeEndParen > 0)
                sName = teststr.Substring(0, paperTypeEndParen);
            else
                sName = teststr;

            // The space before "(" is dropped, so "US Letter (8.5x11\")" gives the name "US Letter".
            if (sName.EndsWith(" "))
                sName = sName.Substring(0, sName.Length - 1);
            this.Name = sName;
            teststr = teststr.Substring(startOfNumPart, s.Length - startOfNumPart);
            
            paperNameEndIndex = teststr.IndexOf("x");   // now locate the "x" which separates width and length.
            if (paperNameEndIndex > 0) // if the separator exists
                sWidth = teststr.Substring(0, paperNameEndIndex);
            else                
                sWidth = "8.5";
            
            // Skips the "x" alone; a space after it, as in "8.5 x 11\"", is let through by
            // decimal.Parse.
            startOfNumPart = paperNameEndIndex + 1;
            paperTypeEndParen = teststr.IndexOf(")");
            if (paperTypeEndParen > 0) // if the closing parenthesis exists
                sLength = teststr.Substring(startOfNumPart, paperTypeEndParen - startOfNumPart);
            else
                sLength = "11.0";
            
            paperNameEndIndex = sLength.IndexOf("mm");
            if (paperNameEndIndex > 0)
            {
                sUnit = "mm";
                paperNameEndIndex = sLength.IndexOf("mm");  // now locate the unit symbol which follows the length.
                if (paperNameEndIndex > 0) // if the unit symbol exists
                    sLength = sLength.Substring(0, paperNameEndIndex);
            }
            else
            {
                // Any length without "mm" is taken as inches, so the "pt" branch below is never
                // reached from this parser.
                sUnit = "\"";
                paperNameEndIndex = sLength.IndexOf("\"");  // now locate the unit symbol which follows the length.
                if (paperNameEndIndex > 0) // if the unit symbol exists
                    sLength = sLength.Substring(0, paperNameEndIndex);
            }

            if (sUnit == "mm")
            {
                this.TypeOfUnit = typeof(Millimeter);
                this.Width = new Millimeter(decimal.Parse(sWidth));
                this.Length = new Millimeter(decimal.Parse(sLength));
            }
            else if (sUnit == "\"")
            {
                this.TypeOfUnit = typeof(Inch);
                this.Width = new Inch(decimal.Parse(sWidth));
                this.Length = new Inch(decimal.Parse(sLength));
            }
            else if (sUnit == "pt")
            {
                this.TypeOfUnit = typeof(Point);
                this.Width = new Point(decimal.Parse(sWidth));
                this.Length = new Point(decimal.Parse(sLength));
            }
            else
                throw new System.ArgumentException("Invalid string format.");
        }

        /// <summary>
        /// Numbers are parsed with decimal.Parse, so they follow the current culture's decimal
        /// separator and throw on text that is not a number.
        /// </summary>
        public PaperSize(string nameIn, string sWidthIn, string sLengthIn, JSE_Namespace jseUnitIn)
        {
            this.Name = nameIn;
            if (jseUnitIn == JSE_Namespace.MilliMeters)
            {
                this.TypeOfUnit = typeof(Millimeter);
                this.Width = new Millimeter(decimal.Parse(sWidthIn));
                this.Length = new Millimeter(decimal.Parse(sLengthIn));
            }
            else if (jseUnitIn == JSE_Namespace.Inches)
            {
                this.TypeOfUnit = typeof(Inch);
                this.Width = new Inch(decimal.Parse(sWidthIn));
                this.Length = new Inch(decimal.Parse(sLengthIn));
            }
            else if (jseUnitIn == JSE_Namespace.Points)
            {
                this.TypeOfUnit = typeof(Point);
                this.Width = new Point(decimal.Parse(sWidthIn));
                this.Length = new Point(decimal.Parse(sLengthIn));
            }
            else
                throw new System.ArgumentException("Invalid JSE Measure Unit.");
        }

        /// <summary>
        /// With no name, one is built from the sizes, e.g. 210.0 and 297.0 give "210 x 297".
        /// </summary>
        public string Name
        {
            get 
            {
                if (string.IsNullOrEmpty(this.sName))
                    return this.Width.ToString("0.##") + " x " + this.Length.ToString("0.##");
                else
                    return sName; 
            }
            set { sName = value; }
        }
        public Unit Width
        {
            get { return width; }
            // Set copies into the existing unit object, so width must already exist before this
            // setter runs.
            set { width.Set(value); }
        }
        public Unit Length
        {
            get { return length; }
            set { length.Set(value); }
        }
        /// <summary>
        /// The getter reads the width's runtime type; the setter converts both values to the
        /// requested unit and ignores any other type.
        /// </summary>
        public Type TypeOfUnit
        {
            get
            {
                return this.Width.GetType();
            }
            set
            {
                if (value == typeof(Millimeter))
                {
                    width = new Millimeter(width);
                    length = new Millimeter(length);
                }
                else if (value == typeof(Inch))
                {
                    width = new Inch(width);
                    length = new Inch(length);
                }
                else if (value == typeof(Point))
                {
                    width = new Point(width);
                    length = new Point(length);
                }
            }
        }
        
        /// <summary>
        /// Any unit other than millimetres or inches is reported as points.
        /// </summary>
        public JSE_Namespace JseUnit
        {
            get
            {
                if (this.TypeOfUnit == typeof(Millimeter))
                    return JSE_Namespace.MilliMeters;
                else if (this.TypeOfUnit == typeof(Inch))
                    return JSE_Namespace.Inches;
                else
                    return JSE_Namespace.Points;
            }
        }

        public override string ToString()
        {
            return this.Name + " (" + this.Width + " x " + this.Length + this.Width.Symbol + ")";
        }

        /// <summary>
        /// Both sizes are converted to points before comparing, so sizes stored in different units
        /// can still match.
        /// </summary>
        public bool IsEqualTo(PaperSize papsizeToCompare, PMA_SizeCheckType checkType)
        {
            bool nameMatch = this.Name.Equals(papsizeToCompare.Name);
            decimal absWdthDif = Math.Abs((new Point(Width)).ToDecimal() - (new Point(papsizeToCompare.Width)).ToDecimal());
            decimal absLenDif = Math.Abs((new Point(Length)).ToDecimal() - (new Point(papsizeToCompare.Length)).ToDecimal());
            // A tolerance of 5 pts is used here.
            bool sizeMatch = ((absWdthDif <= 5m) && (absLenDif <= 5m));

            if (checkType == PMA_SizeCheckType.NameOnly)
            {
                if (nameMatch)
                    return true;
            }
            else if (checkType == PMA_SizeCheckType.SizeOnly)
            {
                if (sizeMatch)
                    return true;
            }
            else if (checkType == PMA_SizeCheckType.SizeOrName)
            {
                if (nameMatch || sizeMatch)
                    return true;
            }
            else if (checkType == PMA_SizeCheckType.SizeAndName)
            {
                if (sizeMatch && nameMatch)
                    return true;
            }
            // not matching at all
            return false;
        }
    }
}
