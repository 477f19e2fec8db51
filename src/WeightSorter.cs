using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using VelnetoForms;
using Win_PMA_Utils;

namespace PaperManagementApplication
{
    /// <summary>
    /// Orders values by their integer value, so "80" sorts before "120", which string order would
    /// reverse.
    /// </summary>
    public class WeightSorter : IComparer
    {
        string lAppName = "";
        string lCatalogName = "";
        // constructor
        public WeightSorter(string AppName, string CatalogName)
        {
            lAppName = AppName;
            lCatalogName = CatalogName;
        }

        int IComparer.Compare(object x, object y)
        {
            int x1 = 0;
            int y1 = 0;

            try
            {
                // Values that parse as int are ordered by number; see the catch for the others.
                x1 = int.Parse(x.ToString());
                y1 = int.Parse(y.ToString());

                if (x1 < y1)
                {
                    return -1;
                }
                else if (x1 > y1)
                {
                    return 1;
                }
                else return 0;
            }
            catch
            {
                // A value that is not a whole number (empty, or text read from a catalog file)
                // sorts after the numbers, and among its kind by text.
                bool xIsNumber = int.TryParse(x.ToString(), out x1);
                bool yIsNumber = int.TryParse(y.ToString(), out y1);
                if (xIsNumber != yIsNumber)
                    return xIsNumber ? -1 : 1;
                return String.Compare(x.ToString(), y.ToString());
            }
        }
    }
}
