using System;
using System.Collections.Generic;
using Win_PMA_Utils;

namespace PaperManagementApplication
{
    /// <summary>
    /// Orders catalogue tree nodes. Children of "Weight (gsm)" sort numerically; all other nodes
    /// sort by culture-sensitive text comparison.
    /// </summary>
    public class NodeSorter : System.Collections.IComparer
    {
        string lAppName = "";
        string lCatalogName = "";

        public NodeSorter(string AppName, string CatalogName)
        {
            lAppName = AppName;
            lCatalogName = CatalogName;

        }
        public int Compare(object x, object y)
        {
            System.Windows.Forms.TreeNode tx;
            System.Windows.Forms.TreeNode ty;

            tx = x as System.Windows.Forms.TreeNode;
            ty = y as System.Windows.Forms.TreeNode;

            //case of root
            if (tx.Parent == null)
            {
                // A node with no parent always sorts after y, whatever y is.
                return 1;
            }

            //WEIGHT
            if ((tx.Parent.Text == "Weight (gsm)") && (tx.Text.ToString() != "*") && (ty.Text.ToString() != "*"))
            {
                // "*" entries skip numeric parsing and fall through to text comparison.
                // Numerically 80 sorts before 100; as text, "100" would sort first.
                try
                {
                    int dx = int.Parse(tx.Text.ToString());
                    int dy = int.Parse(ty.Text.ToString());

                    if (dx > dy) return 1;
                    else if (dx < dy) return -1;
                    else return 0;
                }
                catch
                {
                    // A weight that is not a whole number (text read from a catalog file) sorts
                    // as in the weight list: after the numbers, and among its kind by text.
                    return ((System.Collections.IComparer)new WeightSorter(lAppName, lCatalogName)).Compare(tx.Text, ty.Text);
                }
            }

            else    
            {
                string xText = tx.Text;
                string yText = ty.Text;

                // String.Compare(string, string) uses the current culture.
                return String.Compare(xText, yText);
            }
        }
        
    }
}
