using System;
using System.Windows.Forms;
using System.Drawing;
using Win_PMA_Utils;
using JSEmanaged;
using System.Runtime.InteropServices;

namespace PaperManagementApplication
{
    /// <summary>
    /// A DataGridTextBoxColumn with built-in combo-box to aid in data entry.
    /// To use, construct an instance, populate it with one or more strings
    /// using the ColumnComboBox.Items.Add() method, then attach this class
    /// object to one of the tables in 'TableStyles'.
    /// </summary>
    public class DataGridComboBoxColumn : DataGridTextBoxColumn
    {
        protected const int stringNotFound = -1;
        protected const int Frequency = 500;
        protected const int Duration = 100;

        public NoKeyUpCombo ColumnComboBox;
        // Memento style values capturing the transient state
        // when the column starts an edit with real/"instant" text 
        // or with transient text. The values will be used during  
        // the implementation of Commit/Abort.
        protected CurrencyManager _source;
        protected int _rowNum;
        protected Rectangle _bounds;
        protected bool _readOnly;
        protected string _instantText;
        protected bool _cellIsVisible = true;
        /// <summary>
        /// Starts as an empty string so the comparison in ColumnComboBox_SelectedIndexChanged can
        /// call ToString before any Enter has stored a cell value.
        /// </summary>
        protected object valueWhenEntered = "";
        /// <summary>
        /// True if the focus is in the combo box, otherwise false.
        /// </summary>
        protected bool _isEditing;
        protected string keysToIgnore;
        protected bool allowEmptyCell;
        /// <summary>
        /// True only while scrolling has hidden the combo box because its cell passed the scrollbar
        /// edge. DataGrid_Scroll shows it again only in that state.
        /// </summary>
        private bool justHidden = false;
        protected JSE_IsCategoryNumType categoryNum;

        public string KeysToIgnore
        {
            get { return keysToIgnore; }
            set { keysToIgnore = value; }
        }

        /// <summary>
        /// Whether or not we are allowed to have an empty cell value
        /// </summary>
        public bool AllowEmptyCell
        {
            set { allowEmptyCell = value; }
        }

        /// <summary>
        /// The category that we should use to validate this cell's contents
        /// </summary>
        public JSE_IsCategoryNumType CategoryNum
        {
            set { categoryNum = value; }
        }


        protected int maxByteCnt;
        public int MaxByteCnt
        {
            get { return maxByteCnt; }
            set { maxByteCnt = value; }
        }
        protected SetGridState _newSetGridState;

        /// <summary>This allows us to use a beep to let the user know they have typed in an invalid value.</summary>
        [DllImport("Kernel32.dll")]
        public static extern bool Beep(uint frequency, uint duration);

        //constructor
        public DataGridComboBoxColumn(SetGridState newSetGridState)
        {
            ColumnComboBox = new NoKeyUpCombo();
            ColumnComboBox.Enter += new EventHandler(ColumnComboBox_Enter);
            ColumnComboBox.Leave += new EventHandler(ColumnComboBox_Leave);
            ColumnComboBox.SelectionChangeCommitted += new EventHandler(ColumnComboBox_SelectionChangeCommitted);
            // These are static events, so every column instance receives every cut and copy
            // request. Each instance acts only when its own combo box has focus.
            MultiCastEventIssuer.cutToClipBrdEvent += new CutToClipBrdDelegate(MultiCastEventIssuer_cutToClipBrdEvent);
            MultiCastEventIssuer.copyToClipBrdEvent += new CopyToClipBrdDelegate(MultiCastEventIssuer_copyToClipBrdEvent);
            _newSetGridState = newSetGridState;
        }

        // Gets the combo box value and sets the cell value so 
        // that it will be 'selected' blue and ready for a 
        // double-click for an actual edit with instant value.
        // Since that value will be set for a single cell in the grid,
        // we need to have access to the Grid's CurrencyManager. There's
        // no direct reference, but the Grid is readily available
        // from the DataGridTableStyle with the DataGridTableStyle.DataGrid property.
        protected override void Edit(CurrencyManager source,int rowNum,Rectangle bounds,bool readOnly,string instantText,bool cellIsVisible)
        {
            // display the custom editor preferentially.
            if (this.DataGridTableStyle.DataGrid.GetCurrentCellBounds().Right
                < NoShowComboBoxLocation())
            {
                
                // Failures of the base editor are logged and ignored so the combo box still takes
                // over the cell.
                try
                {
                    base.Edit(source, rowNum, bounds, readOnly, instantText, cellIsVisible);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Caught exception in Edit method '{0}'",
                            e);
                }
              
                // Name the parameters here so we can use them
                // in later methods.
                _rowNum = rowNum;
                // Enter and Leave read and write the cell through these saved values, so they must
                // be set before the combo box gets focus below.
                _source = source;
                _bounds = bounds;
                _readOnly = readOnly;
                _instantText = instantText;
                _cellIsVisible = cellIsVisible;

                int index = -1;

                // Remove our SelectedIndexChanged event handler temporarily.
                ColumnComboBox.SelectedIndexChanged -= new EventHandler(ColumnComboBox_SelectedIndexChanged);

                // Copy the parent, location, and size to the editor control.
                ColumnComboBox.Parent = this.TextBox.Parent;
                // Mono's ResumeBinding leaves the box's items as they were: fill it again from the
                // list, which the tool may have changed since.
                if (ColumnComboBox.DataSource != null)
                    ((CurrencyManager)ColumnComboBox.BindingContext[ColumnComboBox.DataSource]).Refresh();
                ColumnComboBox.Location = this.TextBox.Location;

                // Only the width follows the cell; the combo box keeps its own height.
                ColumnComboBox.Size = new Size(this.TextBox.Size.Width, ColumnComboBox.Size.Height);
                ColumnComboBox.Text = this.TextBox.Text;

                this.TextBox.Visible = false;
                ColumnComboBox.Visible = true;

                // FindStringExact ignores case, so the loop below selects an item only when the
                // case also matches. With text "a4" and only an item "A4", no item is selected.
                index = ColumnComboBox.FindStringExact(this.TextBox.Text);

                // set the combo box to the index of the found string
                if (index != stringNotFound)
                {
                    foreach (object o in this.ColumnComboBox.Items)
                    {
                        if (String.Compare(o.ToString(), this.TextBox.Text.ToString(), false) == 0)
                        {
                            ColumnComboBox.SelectedIndex = this.ColumnComboBox.Items.IndexOf(o);
                            break;
                        }
                    }
                }

                // reattach the event handler
                ColumnComboBox.SelectedIndexChanged += new EventHandler(ColumnComboBox_SelectedIndexChanged);
                // The handler is attached only after the selection above, so restoring the cell's
                // own value never reports the grid as changed.
                ColumnComboBox.BringToFront();
                ColumnComboBox.Focus();
                

                // The combo box is showing again, so a later scroll may hide it.
                justHidden = false;
            }

            // Removed first, so that each Edit leaves one handler, not one more.
            this.DataGridTableStyle.DataGrid.Scroll -= new EventHandler(DataGrid_Scroll);
            this.DataGridTableStyle.DataGrid.Scroll +=new EventHandler(DataGrid_Scroll);
        } //end Edit
		
		// This should only be called when the cell loses focus.	
        // In other words, when this combo box editor is visible, this is 
        // probably totally unnecessary ... except for the scenario where
        // the cell was entered and double-clicked quickly so that a live
        // text box editor was displayed instead of this editor.
        protected override bool Commit(CurrencyManager dataSource, int rowNum)
        {
            // For the purposes of this example, we won't bother
            // making sure the cell being committed really is 
            // this cell for this editor. In reality, you might 
            // not care about that anyway.
            if (this._isEditing)
            {
                // Cleared before the write so a Leave that follows does not write the text a
                // second time.
                this._isEditing = false;
                // Call the evaluated string expression SetColumnValueAtRow 
                // to commit the value in the currency manager.
                try
                {
                    this.SetColumnValueAtRow(dataSource, rowNum, ColumnComboBox.Text);
                }
                catch
                {
                    // A failed write is reported to the grid, not taken as saved.
                    return false;
                }
            }
            return true;

        } //end Commit


        /// <summary>
        /// Returns the x coordinate past which a cell counts as hidden. That is the left edge of a
        /// visible vertical scrollbar, or else the right edge of the grid's display area.
        /// </summary>
        private int NoShowComboBoxLocation()
        {
            int noShowLoc = this.DataGridTableStyle.DataGrid.DisplayRectangle.Right;
            // The probe sits 5 pixels left of the right edge and 75 above the bottom. For a
            // display area whose right is 600 and bottom is 400, it is (595, 325).
            System.Drawing.Point FifthToTheBottomRight = new System.Drawing.Point(this.DataGridTableStyle.DataGrid.DisplayRectangle.Right - 5, this.DataGridTableStyle.DataGrid.DisplayRectangle.Bottom - 75);
            //get the child control at the in question spot
            Control childAtProbe = null;
            childAtProbe = this.DataGridTableStyle.DataGrid.GetChildAtPoint(FifthToTheBottomRight);
            //if it is not null, need to see if it is the vertical scrollbar which is what we are looking for
            //otherwise leave the thing alone
            if (childAtProbe != null)
            {
                Type type = childAtProbe.GetType();
                // The full type name is compared, so a control derived from VScrollBar does not
                // match.
                if ((type.ToString() == "System.Windows.Forms.VScrollBar") && (childAtProbe.Visible == true))
                {
                    noShowLoc = childAtProbe.Left;
                }
            }
            return noShowLoc;
        }

        /////////////////////////////////////////////EVENTS/////////////////////////////////////////////
        protected void ColumnComboBox_Enter(Object sender, EventArgs e)
        {
            try
            {
                _isEditing = true;
                // SelectedIndexChanged compares against this value on entry to decide whether the
                // user changed anything.
                valueWhenEntered = GetColumnValueAtRow(_source, _rowNum);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Caught GetColumnValueAtRow exception in enter event '{0}'",
                        ex);
            }
        }

        protected virtual void ColumnComboBox_Leave(Object sender, EventArgs e)
        {
            // Call the evaluated string expression SetColumnValueAtRow 
            // to commit the value in the currency manager.
            if (_isEditing)
            {
                try
                {
                    // Writes back to the row saved by the last Edit call, not to the grid's
                    // current row.
                    SetColumnValueAtRow(_source, _rowNum, ColumnComboBox.Text);
                }
                catch (Exception einLeave)
                {
                    Console.WriteLine("Caught SetColumnValueAtRow exception in enter event '{0}'",
                        einLeave);
                }
                _isEditing = false;
                // Repaints the cell so it shows the committed text once the combo box is hidden.
                this.Invalidate();
            }

            // Making sure the combo box is hidden is critical
            // to our combo box editor's impression of "simplicity."
            ColumnComboBox.Hide();
        }

        protected virtual void ColumnComboBox_SelectionChangeCommitted(Object sender, EventArgs e)
        {
            // Assume anything that can be selected is OK to commit when it
            // is selected. Warning: This just makes VERY clear that an 
            // interactive selection was made to anyone watching!
            _isEditing = true;
            // Tells the grid an edit is under way so it will call Commit for this cell.
            ColumnStartedEditing((Control)sender);

        }

        protected virtual void ColumnComboBox_SelectedIndexChanged(Object sender, EventArgs e)
        {
            Object selectedItem = ColumnComboBox.SelectedItem;
            // The comparison is by string form, so a stored value and an item with the same text
            // count as unchanged. Only the first change in an edit session is reported: the
            // handler removes itself, and only the next Edit attaches it again.
            if ((selectedItem != null) && (selectedItem.ToString() != valueWhenEntered.ToString()))
            {
             
                    // The fact that the event just fired on the combo box means 
                    // that most likely someone actually changed the value.
                    _newSetGridState(true);
                    // Temporarily remove this event handler to avoid an infinite loop
                    // triggered through the Leave event, which can call SelectedIndexChanged again.
                    ColumnComboBox.SelectedIndexChanged -= new EventHandler(ColumnComboBox_SelectedIndexChanged);
                 
            }
            
        }

        protected void DataGrid_Scroll(Object sender, EventArgs e)
        {
            if (this.ColumnComboBox.Visible)
            {
                Rectangle cellBounds = this.DataGridTableStyle.DataGrid.GetCurrentCellBounds();
                
                // Hides the combo box once its cell's right edge passes the scrollbar edge. The
                // return keeps the block below from showing it again in the same call.
                if (cellBounds.Right > NoShowComboBoxLocation() && !justHidden)
                {
                    this.ColumnComboBox.Hide();
                    justHidden = true;
                    return;
                }              
            }

            if (!this.ColumnComboBox.Visible)
            {
                // Shows the combo box again only if scrolling hid it, not if Leave did. This way
                // focus is not pulled back into a cell the user has left.
                if (this.DataGridTableStyle.DataGrid.GetCurrentCellBounds().Right < NoShowComboBoxLocation() && justHidden)
                {
                    this.TextBox.Visible = false;
                    this.ColumnComboBox.Visible = true;
                    this.ColumnComboBox.BringToFront();
                    this.ColumnComboBox.Focus();
                    justHidden = false;
                }
            }
        }

        protected virtual void MultiCastEventIssuer_cutToClipBrdEvent(Object from, EventArgs args)
        {
            if (ColumnComboBox.ContainsFocus)
            {
                // Cut only copies the combo box text; the text stays in the box.
                Clipboard.SetDataObject(ColumnComboBox.Text);
            }
        }
        protected virtual void MultiCastEventIssuer_copyToClipBrdEvent(Object from, EventArgs args)
        {
            if (ColumnComboBox.ContainsFocus)
            {
                Clipboard.SetDataObject(ColumnComboBox.Text);
            }
        }
    } //end class DataGridComboBoxColumn
} //end ns
