/*
 * Finds the control that really has focus inside the main window and runs or tests cut, copy and
 * paste on it. The public Try methods run a command and the Can methods only test it, but both go
 * through the same private method for that command, chosen by a CommandMode. Because of this, the
 * enabled state of a menu item always matches what running the command would do. Text boxes
 * support all three commands. Combo boxes, tree views, DataGrid and DataGridView support copy
 * only, and every other control, or null, gives false.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;

namespace PaperManagementApplication
{
    class CutCopyPaste
    {

        /// <summary>
        /// Walks down from the given container to the control that finally holds the focus. In an
        /// MDI container it switches to the active child's active control. It steps up from a
        /// hidden grid cell editor to the grid itself. Whenever the result is again a container,
        /// such as a child Form or UserControl, it recurses until it reaches a non-container.
        /// </summary>
        public static Control GetActualActiveControl(ContainerControl cc)
        {
            Control activeControl = cc.ActiveControl;
            if ((cc is Form) && ((Form)cc).IsMdiContainer)
            {
                activeControl = ((Form)cc).ActiveMdiChild.ActiveControl;
            }
            // Mono leaves the focus in a data grid's hidden cell editor once a row is selected.
            if (activeControl is DataGridTextBox && !activeControl.Visible)
            {
                activeControl = activeControl.Parent;
            }
            if (activeControl is ContainerControl)
            {
                activeControl = GetActualActiveControl((ContainerControl)activeControl);
            }

            // This can be null when a container has no active control; every Cut, Copy and Paste
            // check then fails, so null gives false.
            return activeControl;
        }

        public static bool TryCut(Control control)
        {
            // Each of the six wrappers returns true exactly when the command applies to the
            // control; in Execute mode, the command has also been performed by then.
            return Cut(control, CommandMode.Execute);
        }
        public static bool TryCopy(Control control)
        {
            return Copy(control, CommandMode.Execute);
        }
        public static bool TryPaste(Control control)
        {
            return Paste(control, CommandMode.Execute);
        }
        public static bool CanCut(Control control)
        {
            return Cut(control, CommandMode.TestOnly);
        }
        public static bool CanCopy(Control control)
        {
            return Copy(control, CommandMode.TestOnly);
        }
        public static bool CanPaste(Control control)
        {
            return Paste(control, CommandMode.TestOnly);
        }

        /// <summary>
        /// Both the menu-enabling test and the real command share one code path, so the two can
        /// never disagree.
        /// </summary>
        enum CommandMode
        {
            TestOnly,   // Determines if the command can be performed.
            Execute     // Performs the command.
        }



        /// <summary>
        /// Cut needs a writable text box with a non-empty selection; anything else returns false
        /// and leaves the clipboard alone.
        /// </summary>
        private static bool Cut(Control control, CommandMode mode)
        {
            bool canCut = false;

            if (control is TextBoxBase)
            {
                if (!((TextBoxBase)control).ReadOnly && ((TextBoxBase)control).SelectionLength > 0)
                {
                    if (mode == CommandMode.Execute)
                    {
                        ((TextBoxBase)control).Cut();
                    }
                    canCut = true;
                }


            }
            return canCut;
        }


        /// <summary>
        /// Each supported control type has its own branch, and only the first matching type is
        /// handled.
        /// </summary>
        private static bool Copy(Control control, CommandMode mode)
        {
            bool canCopy = false;


            if (control is TextBoxBase)
            {
                if (((TextBoxBase)control).SelectionLength > 0)
                {
                    if (mode == CommandMode.Execute)
                    {
                        ((TextBoxBase)control).Copy();
                    }
                    canCopy = true;
                }

            }
            else if (control is ComboBox)
            {
                // A combo box counts as copyable only while an item is selected.
                if (((ComboBox)control).SelectedItem != null)
                {
                    if (mode == CommandMode.Execute)
                    {
                        Clipboard.SetDataObject(((ComboBox)control).SelectedItem, true);
                    }
                    canCopy = true;
                }
            }
            else if (control is TreeView)
            {
                if (((TreeView)control).SelectedNode != null)
                {
                    if (mode == CommandMode.Execute)
                    {
                        Clipboard.SetDataObject(((TreeView)control).SelectedNode.Text, true);
                    }
                    canCopy = true;
                }

            }
            else if (control is DataGrid)
            {
                DataGrid dg = (DataGrid)control;
                // The grid's data source must be a DataView, whose order (sorted or filtered) is the
                // grid's row order. Every column of each selected row is copied, not only the
                // visible ones.
                DataView rows = (DataView)dg.DataSource;
                StringBuilder txt = new StringBuilder();
                bool firstVal = true;
                // In TestOnly mode the loop still visits every row but builds no text. canCopy
                // becomes true at the first selected row.
                for (int rnum = 0; rnum < rows.Count; rnum++)
                {
                    if (dg.IsSelected(rnum))
                    {
                        if (mode == CommandMode.Execute)
                        {
                            // A newline goes before each row after the first, and firstVal is
                            // reset so that tabs appear only between values. For example, selected
                            // rows (1,"A") and (2,"B") give "1\tA" + NewLine + "2\tB".
                            if (txt.Length > 0)
                            {
                                txt.Append(Environment.NewLine);
                                firstVal = true;
                            }
                            foreach (object obj in rows[rnum].Row.ItemArray)
                            {
                                if (!firstVal)
                                    txt.Append("\t");
                                else
                                    firstVal = false;
                                // DBNull values come out as empty text, so their tab separators
                                // are kept.
                                txt.Append(obj.ToString());
                            }
                        }
                        canCopy = true;
                    }
                }
                // The clipboard is written only when at least one row was selected, so an empty
                // selection leaves it unchanged.
                if (mode == CommandMode.Execute && canCopy)
                {
                    Clipboard.SetText(txt.ToString());
                }
            }
                //Copy for DataGridView
            else if (control is DataGridView)
            {
                // Copyable only while cells are selected; the grid gives no content otherwise.
                if (((DataGridView)control).SelectedCells.Count > 0)
                {
                    if (mode == CommandMode.Execute)
                    {
                        DataGridView dgv = (control as System.Windows.Forms.DataGridView);
                        // GetClipboardContent formats only the selected cells, in the grid's own
                        // clipboard layout.
                        Clipboard.SetDataObject(dgv.GetClipboardContent().GetText());
                    }
                    canCopy = true;
                }
            }
            return canCopy;
        }

        private static bool Paste(Control control, CommandMode mode)
        {
            bool canPaste = false;
            // Pasting needs text on the clipboard and a writable text box target; every other
            // control reports false.
            // Mono gives no data object at all while the clipboard is empty.
            IDataObject data = Clipboard.GetDataObject();
            // A data object is present only if it offers text; the target must also be a writable
            // text box before paste counts as possible.
            if (data != null && data.GetDataPresent(DataFormats.Text))
            {
                if (control is TextBoxBase && !((TextBoxBase)control).ReadOnly)
                {
                    if (mode == CommandMode.Execute)
                    {
                        ((TextBoxBase)control).Paste();
                    }
                    canPaste = true;
                }

            }


            return canPaste;
        }
    }
}
