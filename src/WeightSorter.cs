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
                // Both values must parse as int; any other input, including null, shows the
                // catalog error and ends the whole process with exit code 0.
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
                int ErrorCode = -1;

                string szMsg = StrResource.GetMessage("msg_PaperCatalogAccessError");
                szMsg = szMsg.Replace("%d", ErrorCode.ToString());
                szMsg = szMsg + "\n" + lCatalogName;

                MessageManager.instance.ShowWarningMessage(szMsg);
                MessageManager.instance.ShowWarningMessage(StrResource.GetMessage("msg_AppTerminating"));
                System.Environment.Exit(0);
                // Never reached, since Exit does not return; it is needed only because the method
                // must return a value.
                return 0;
            }
        }
    }
}
