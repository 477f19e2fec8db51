/*
 * Paper-size combo box column in which entry 0 adds a new size and the other entries select
 * existing ones. Picking entry 0 opens a size dialog and rejects sizes that clash by name or size
 * through the check callback. A new size is then reported, its text is written into the cell and
 * the edit is reopened, while cancelling restores the previous pick. Other picks are remembered
 * and written to the row's paperDefIndex field, shifted down by one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace PaperManagementApplication
{
    public class DataGridPaperSizeComboBoxColumn : DataGridComboBoxColumn
    {
        ComboValueAdded _newComboEntryAdded;
        CheckSizeDup _newCheckSize;
        /// <summary>
        /// Holds the last non-zero pick, which is restored when adding a size is cancelled; the
        /// constructor overwrites the initial 1.
        /// </summary>
        int previousIndex = 1;

        public DataGridPaperSizeComboBoxColumn(
            ComboValueAdded  newComboEntryAdded,
            CheckSizeDup newCheckSize,
            SetGridState newSetGridState) : base(newSetGridState)
        {
            _newComboEntryAdded = newComboEntryAdded;
            _newCheckSize = newCheckSize;
            ColumnComboBox.Enter += new EventHandler(ColumnComboBox_Enter);
            ColumnComboBox.Leave += new EventHandler(ColumnComboBox_Leave);
            ColumnComboBox.SelectedIndexChanged += new EventHandler(ColumnComboBox_SelectedIndexChanged);
            previousIndex = ColumnComboBox.SelectedIndex;
        }

        protected void ColumnComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (ColumnComboBox.SelectedIndex == 0)
            {
                // The first Edit gives the box a parent, which binds its list and selects entry 0
                // before the box has the focus; only a pick in the box asks for a size.
                if (!ColumnComboBox.ContainsFocus) return;
                DialogBoxPaperSize dlgPaperSize = new DialogBoxPaperSize();
                DialogResult result;
                bool SizeNameDup = true;
                result = dlgPaperSize.ShowDialog();
                // The dialog is shown again after each warning, until the entry passes the
                // duplicate check or the user closes it with a result other than OK.
                while (SizeNameDup && result == DialogResult.OK)
                {
                    PaperSize papSizeToAdd = dlgPaperSize.papersizeEntered;
                    SizeNameDup = _newCheckSize(papSizeToAdd, PMA_SizeCheckType.SizeOrName);
                    if (SizeNameDup)
                    {
                        MessageManager.instance.ShowWarningMessage(Win_PMA_Utils.StrResource.GetMessage("msg_SizeAlreadyExists"));
                        result = dlgPaperSize.ShowDialog();
                    }
                }
                if (result == DialogResult.OK)
                {
                    _newComboEntryAdded(dlgPaperSize.papersizeEntered.ToString());

                    this.SetColumnValueAtRow(_source, _rowNum, dlgPaperSize.papersizeEntered.ToString());
                    _isEditing = false;
                    Edit(_source, _rowNum, _bounds, _readOnly, _instantText, _cellIsVisible);
                    _newSetGridState(true);
                }
                else
                {
                    ColumnComboBox.SelectedIndex = previousIndex;
                }
            }
            else
            {
                previousIndex = ColumnComboBox.SelectedIndex;
                // Skipped when the bound list is empty, since there is no row to update.
                if (_source.List.Count > 0)
                {
                    DataRowView rowView = (DataRowView)_source.List[_rowNum];
                    // Entry 0 is the add-new item, so combo entry 3 stores paperDefIndex 2.
                    rowView["paperDefIndex"] = ColumnComboBox.SelectedIndex - 1;
                }
            }
        }
    }
} //end namespace PaperManagementApplication
