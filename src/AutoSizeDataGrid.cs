using System;
using System.Windows.Forms;
using System.Text;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using JSEmanaged;
using System.Text.RegularExpressions;

namespace PaperManagementApplication
{
    /// <summary>
    /// Raised after a dragged row has been dropped and the table rebuilt in its new order.
    /// </summary>
    public delegate void DragDropCompleted();
	/// <summary>
    /// This control derives from System.Windows.Forms.DataGrid and implements logic to provide the DataGrid with Microsoft Excel like behavior.
    /// AutoSizing is performed to provide the control with an appearance consistent with the size of the parent form. The AutoSizing widens 
    /// all visible columns proportionally when the grid is resized, but never makes a column narrower than its initial width.
    /// Rows can optionally be reordered by dragging their row headers, and text pasted into a cell is checked before it is accepted.
    /// </summary>
	/// 
    
    #region CLASS: AutoSizeDataGrid Class
	public class AutoSizeDataGrid : DataGrid
	{
        private bool doAutoSizing = true;
		protected const int	NoTableStyleErr = -1;		// error to return if table style is missing
		private DataGridTableStyle	currentStyle;			// holds the style that was active when the grid was sized
		private int	numOfCols;							// holds the number of columns in the active grid (for resizing)
		private int	gridWidth;							// holds calculated grid width given current column widths and row header 
		private int[]	initialSumColWidths;				// holds a set of original column widths used to restore widths when resizing
		private bool	cellIsSelected;						// holds state of whether any cell in the active grid is selected or not
		private DataGridCell theSelectedCell;				// keeps track of which cell is currently selected
		/// <summary>
		/// Set from outside only. Nothing reads it.
		/// </summary>
		private bool	overrideAutoWidth;					// keeps track of when user has manually triggered an autosize event
		/// <summary>
		/// Read as a regular expression. A paste is rejected when any part of the clipboard text
		/// matches it.
		/// </summary>
		private string	keysToIgnore;						// used for tracking keys to ignore within pastes
		private JSE_IsCategoryNumType	categoryNum;		// used by string category verifier object for filtering illegal character entries
		/// <summary>
		/// Length limit for the cell after a paste. Zero or less turns off all length checks. It
		/// counts characters in the KeysToIgnore branch and UTF-8 bytes in the category branch.
		/// </summary>
		private int 	maxByteCnt;							// stores the max count of bytes to be pasted into the cell
		private bool	disableRowResizing = false;			// to disable row resizing on a row captions via mouse dragging
		/// <summary>
		/// -1 means no row-header press is waiting to become a drag. OnMouseMove checks for it.
		/// </summary>
		private int dndMouseDownRow;
		private int dndMouseDownCol;
		/// <summary>
		/// Copy of the dragged row's view, taken when the drag starts and read back on drop.
		/// </summary>
		private DataRowView theRow;
		private bool dragStarted = false;
		private int fromRow;
        private Rectangle dragBoxFromMouseDown;
        private bool allowDragAndDrop = false;
        private DragDropCompleted _dragDropWasDone;

        /// <summary>
        /// Snapshot of the view in display order, taken at drag start and again on drop. Its row
        /// indices match the grid rows that fromRow and the drop target refer to.
        /// </summary>
        private DataTable newTable;

        #region PROPERTY:	OverrideAutoWidth Property
		public bool OverrideAutoWidth
		{
			get { return overrideAutoWidth; }
			set	{ overrideAutoWidth = value; }
        }

        #endregion

        #region PROPERTY:	DoAutoSizing Property
        [DefaultValue(true), RefreshProperties(RefreshProperties.Repaint), Category("Auto Sizing"), Bindable(true), Description("Determines wether the control autosizes it's rows and columns.")]
        public bool DoAutoSizing
        {
            get
            {
                return doAutoSizing;
            }

            set
            {
                doAutoSizing = value;
            }
        }

        #endregion

        #region PROPERTY:	KeysToIgnore Property
        public string KeysToIgnore
		{
			get { return keysToIgnore; }
			set	{ keysToIgnore = value; }
        }

        #endregion

        #region PROPERTY:	CategoryNum Property
        public JSE_IsCategoryNumType CategoryNum
		{
			get { return categoryNum; }
			set	{ categoryNum = value; }
        }

        #endregion

        #region PROPERTY:	MaxByteCnt Property
        public int MaxByteCnt
		{
			get { return maxByteCnt; }
			set	{ maxByteCnt = value; }
        }

        #endregion

        #region PROPERTY:	DisableRowResizing Property
        [DefaultValue(false)]
		public bool DisableRowResizing
		{
			get	{ return disableRowResizing; }
			set	{ disableRowResizing = value; }
        }

        #endregion

        #region PROPERTY:	AllowDragAndDrop Property
        [DefaultValue(false)]
		public bool AllowDragAndDrop
		{
			get	{ return allowDragAndDrop; }
			set	{ allowDragAndDrop = value; }
        }

        #endregion

        #region PROPERTY:	DragDropWasDone Property
        /// <summary>
        /// Write-only. Each assignment adds another handler to the delegate and never replaces one,
        /// so assigning null leaves it unchanged.
        /// </summary>
        public DragDropCompleted DragDropWasDone 
        { 
            set
            { 
                _dragDropWasDone += value; 
            }
        }

        #endregion

        #region PROP:Member Variables

        private UTF8Encoding utf8 = new UTF8Encoding();

        #endregion

        #region CTOR:	AutoSizeDataGrid Method

        public AutoSizeDataGrid()
        {
            currentStyle = new DataGridTableStyle();
        }

        #endregion

        /// <summary>
        /// A handler passed here replaces any earlier one. Later DragDropWasDone assignments add to
        /// it.
        /// </summary>
        public AutoSizeDataGrid(DragDropCompleted dragDropWasDone)
        {
            currentStyle = new DataGridTableStyle();
            _dragDropWasDone = dragDropWasDone; 
        }
        #region METHOD:		start Method
		/// <summary>
		/// Order matters. Column widths must be measured and padded before StoreOriginalWidths, so
		/// the stored floor widths include the padding. Returns false with no handlers attached
		/// when there is no table style. Each successful call attaches every handler again.
		/// </summary>
		public bool start()
		{
			currentStyle = GetCurrentTableStyle();
			if (currentStyle == null)
			{
				return false;
			}

			// Must run before CalculatePadding divides by it and before StoreOriginalWidths sizes
			// its array. At least one visible column is required.
			numOfCols = GetNumVisibleColumns();

			InitialColumnWidths();

			gridWidth = GetGridWidth();
			if (gridWidth == NoTableStyleErr)
			{
				return false;
			}

			CalculatePadding(gridWidth);
			StoreOriginalWidths();

			Resize += new EventHandler(AutoSizeDataGrid_Resize);
			SizeChanged += new EventHandler(AutoSizeDataGrid_SizeChanged);
			DataSourceChanged +=new EventHandler(AutoSizeDataGrid_DataSourceChanged);
			MouseDown += new MouseEventHandler(AutoSizeDataGrid_MouseDown);
			CurrentCellChanged +=new EventHandler(AutoSizeDataGrid_CurrentCellChanged);
			VertScrollBar.VisibleChanged += new EventHandler(VertScrollBar_VisibleChanged);

			// These come from an application-wide issuer. Each handler acts only when this grid
			// holds focus on a selected cell.
			MultiCastEventIssuer.cutToClipBrdEvent += new CutToClipBrdDelegate(this.MultiCastEventIssuer_cutToClipBrdEvent);
			MultiCastEventIssuer.copyToClipBrdEvent += new CopyToClipBrdDelegate(this.MultiCastEventIssuer_copyToClipBrdEvent);
			MultiCastEventIssuer.pasteFromClipBrdEvent += new PasteFromClipBrdDelegate(this.MultiCastEventIssuer_pasteFromClipBrdEvent);

			// Drag handlers are wired only if AllowDragAndDrop is already true when start() runs.
			// Setting it later has no effect here.
			if ( allowDragAndDrop == true )
			{
				this.DragDrop += new System.Windows.Forms.DragEventHandler(this.AutoSizeDataGrid_DragDrop);
				this.DragEnter += new System.Windows.Forms.DragEventHandler(this.AutoSizeDataGrid_DragEnter);
				this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.AutoSizeDataGrid_MouseUp);
				this.DragLeave += new System.EventHandler(this.AutoSizeDataGrid_DragLeave);
				this.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.AutoSizeDataGrid_QueryContinueDrag);
			}

			if ( allowDragAndDrop == true )
				this.AllowDrop = true;

			return true;
		}

        #endregion

        #region METHOD:		ResizeGrid Method
        public void ResizeGrid()
		{
			AutoSizeDataGrid_SizeChanged(this, new EventArgs());
        }

        #endregion

        #region METHOD:		GetNumVisibleColumns Method
        //grid functions
		int GetNumVisibleColumns()
		{
			// A column counts as visible only when its width is non-zero. Every loop that follows
			// uses the same rule.
			int	numVisibleCols = 0;
			foreach(DataGridColumnStyle col in currentStyle.GridColumnStyles)
			{
				if (col.Width != 0)
				{
					numVisibleCols++;
				}
			}
			return numVisibleCols;
        }

        #endregion

        #region METHOD:		InitialColumnWidths Method
        /// <summary>
        /// Sets each visible column to the width of its widest text, header included. Example: a
        /// header of 60 px and cells up to 85 px give 85. Hidden columns stay at 0. DataSource must
        /// be a DataView, or the cast throws.
        /// </summary>
        void InitialColumnWidths()
		{
			int		stringWidth = 0;
			int		maxColWidth = 0;
			foreach(DataColumn colMapping in ((DataView) this.DataSource).Table.Columns)
			{
				stringWidth = 0;
				maxColWidth = 0;

				if (currentStyle.GridColumnStyles[colMapping.ColumnName.ToString()].Width != 0)
				{
					stringWidth = MeasureStringWidth(currentStyle.GridColumnStyles[colMapping.ColumnName.ToString()].HeaderText.ToString());
					if (stringWidth > maxColWidth)
					{
						maxColWidth = stringWidth;
					}

                    foreach (DataRow thisRow in ((DataView)this.DataSource).Table.Rows)
                    {
                        // Deleted rows are skipped, since reading their current values throws.
                        if (thisRow.RowState != DataRowState.Deleted)
                        {
                            stringWidth = 0;
                            stringWidth = MeasureStringWidth(thisRow[colMapping].ToString());
                            if (stringWidth > maxColWidth)
                            {
                                maxColWidth = stringWidth;
                            }
                        }
                    }

					currentStyle.GridColumnStyles[colMapping.ColumnName.ToString()].Width = maxColWidth;
				}
			}
        }

        #endregion

        #region METHOD:		MeasureStringWidth Method
        int MeasureStringWidth(string stringToMeasure)
		{
			int returnWidth = 0;
			//using Graphics object of this.DataGrid because graphics object of columnstyle is null ?!?!?    
			Graphics myGraphic = this.CreateGraphics();
			// The float width is truncated, and 2 px of margin is added so the text does not touch
			// the cell border.
			returnWidth = (int)myGraphic.MeasureString(stringToMeasure, this.Font).Width + 2;
			myGraphic.Dispose();
			return returnWidth;
        }
        #endregion

        #region METHOD:		CalculatePadding Method
        /// <summary>
        /// Spreads spare client width evenly over visible columns, and the division remainder goes
        /// to the last visible column. Example: client 600, grid 450, 4 columns. Each column gets
        /// 37, and the leftover 2 goes to the last one. Nothing changes when the grid already fills
        /// or exceeds the client area.
        /// </summary>
        void CalculatePadding(int totalGridWidth)
		{
			int widthPerColumn = 0;
			int extraGridWidth = 0;
			Size s = this.ClientSize;
			if (s.Width > totalGridWidth)
			{
				extraGridWidth = this.ClientSize.Width - totalGridWidth;
				widthPerColumn = extraGridWidth / numOfCols;
				foreach(DataColumn colMapping in ((DataView) DataSource).Table.Columns)
				{	
					if (currentStyle.GridColumnStyles[colMapping.ColumnName.ToString()].Width != 0)
					{
						currentStyle.GridColumnStyles[colMapping.ColumnName.ToString()].Width += widthPerColumn;
						extraGridWidth -= widthPerColumn;
					}
				}
				//After a division, truncation needs to be taken care of
				for (int i = currentStyle.GridColumnStyles.Count-1; i >=0; i--)
				{
					if (currentStyle.GridColumnStyles[i].Width > 0)
					{
						currentStyle.GridColumnStyles[i].Width += extraGridWidth;
						break;
					}
				}
			}
        }

        #endregion

        #region METHOD:		GetCurrentTableStyle Method
        /// <summary>
        /// Returns null when there is no source. A DataTable or DataView is looked up by its table
        /// name, and anything else by DataMember.
        /// </summary>
        DataGridTableStyle GetCurrentTableStyle()
		{
			if (this.TableStyles == null || this.DataSource == null)
			{
				return null;
			}
			if (this.DataSource is DataTable)
			{
				return this.TableStyles[((DataTable)this.DataSource).TableName];
			}
			else if (this.DataSource is DataView)
			{
				return this.TableStyles[((DataView)this.DataSource).Table.TableName];
			}
			return this.TableStyles[this.DataMember];
        }

        #endregion

        #region METHOD:		GetGridWidth Method
        int GetGridWidth()
		{
			if (currentStyle != null)
			{
				int	width = 0;
				foreach(DataGridColumnStyle col in currentStyle.GridColumnStyles)
				{
					width += col.Width;
				}

				try 
				{
					// The X of the first cell is the row-header width. Adding 2 covers the border.
					width += GetCellBounds(0,0).X + 2;
				}
				catch
				{
					//with no data a cell bounds cannot be determined?!
					width += 39;  
				}

				if (VertScrollBar.Visible)
				{
					width += VertScrollBar.Width;
				}
				return width;
			}
			return NoTableStyleErr;
        }

        #endregion

        #region METHOD:		StoreOriginalWidths Method
        void StoreOriginalWidths()
		{
			// Indexed by position among visible columns only. This matches the loops in
			// AutoSizeDataGrid_SizeChanged that skip zero-width columns.
			initialSumColWidths = new int[numOfCols];
			int index = 0;

			foreach(DataGridColumnStyle col in currentStyle.GridColumnStyles)
			{
				if (col.Width != 0)
				{
					initialSumColWidths[index] = col.Width;
					index++;
				}
			}
        }

        #endregion

        #region METHOD:		GetSumColWidths Method
        int GetSumColWidths()
		{
			int	retVal = 0;

			foreach(DataGridColumnStyle col in currentStyle.GridColumnStyles)
			{
				retVal += col.Width;
			}

			return retVal;
        }

        #endregion

        #region LUNCHER EVENT HANDLER:		AutoSizeDataGrid_DataSourceChanged Method
        void AutoSizeDataGrid_DataSourceChanged(object sender, EventArgs e)
		{
			AutoSizeDataGrid_SizeChanged(sender, e);
        }

        #endregion

        #region LUNCHER EVENT HANDLER:		AutoSizeDataGrid_SizeChanged Method
        /// <summary>
        /// Recomputes widths on each size change. The extra width may be negative, so columns
        /// shrink too, but never below the widths stored by start(). Example: client 500, grid 540,
        /// 4 columns gives -10 each. A column stored at 120 and now 125 ends at 120, not 115.
        /// </summary>
        void AutoSizeDataGrid_SizeChanged(object sender, EventArgs e)
		{
			int			width;
			int			widthPerColumn;
			int			extraGridWidth;
			int			index;
			bool		notMinimized = true;
			string		str;

			// While the form or its parent form is minimized, no sizing is done. Only the current
			// cell is restored, and only for the grid captioned "Paper Catalog".
			if (Parent.FindForm().Parent.FindForm().WindowState == FormWindowState.Minimized  || Parent.FindForm().WindowState == FormWindowState.Minimized)  
			{
				notMinimized = false;

				this.Update();
				this.Focus();

				str = this.CaptionText.ToString();

				if (str == "Paper Catalog")
				{
					// Moving to column 0 first makes the next assignment a real cell change, so
					// the selected cell is entered again.
					this.CurrentCell = new DataGridCell(theSelectedCell.RowNumber, 0);
					this.CurrentCell = theSelectedCell;
				}
			}

			if (this.DoAutoSizing == true)
			{
				if (notMinimized == true)
				{
					currentStyle = GetCurrentTableStyle();
					if ((currentStyle != null) && (currentStyle.GridColumnStyles.Count > 0))
					{
						width = GetGridWidth();
						if (width == NoTableStyleErr)
						{
							return;
						}
						extraGridWidth = this.ClientSize.Width - width;
						// numOfCols comes from start(). It is not recounted when columns are shown
						// or hidden later.
						widthPerColumn = extraGridWidth / numOfCols;
						index = 0;

						foreach(DataGridColumnStyle col in currentStyle.GridColumnStyles)
						{
							if (col.Width != 0)
							{
								col.Width += widthPerColumn;
								if (col.Width < initialSumColWidths[index])
								{
									col.Width = initialSumColWidths[index];
								}
								index++;
								extraGridWidth -= widthPerColumn;
							}
						}

						//After a division, truncation needs to be taken care of
						for (int i = currentStyle.GridColumnStyles.Count-1; i >=0; i--)
						{
							if (currentStyle.GridColumnStyles[i].Width > 0)
							{
								currentStyle.GridColumnStyles[i].Width += extraGridWidth;
								// The last visible column is floored by the last stored width. The
								// loops skip the same zero-width columns, so this is that column's
								// own stored width.
								if (currentStyle.GridColumnStyles[i].Width < initialSumColWidths[initialSumColWidths.Length -1])
								{
									currentStyle.GridColumnStyles[i].Width = initialSumColWidths[initialSumColWidths.Length -1];
								}
								break;
							}
						}
					}
					//now restore the current cell if it had one
					if ((this.ContainsFocus == true) && (this.cellIsSelected == true))
					{
						this.Update();
						this.Focus();
						this.CurrentCell = new DataGridCell(theSelectedCell.RowNumber, 0);
						this.CurrentCell = theSelectedCell;
					}
				}
			}
        }

        #endregion

        #region LUNCHER EVENT HANDLER:		AutoSizeDataGrid_MouseDown Method
        void AutoSizeDataGrid_MouseDown(object sender, MouseEventArgs e)
		{
			HitTestInfo hitTestResult = this.HitTest(e.X, e.Y);
			// Kept so sizing and focus changes can put the user back on the same cell.
			this.theSelectedCell = new DataGridCell(hitTestResult.Row, hitTestResult.Column);
			
			
			
			if ( allowDragAndDrop == true )
			{
				if ( hitTestResult.Type == DataGrid.HitTestType.RowHeader )
				{
					dndMouseDownRow = hitTestResult.Row;
					dndMouseDownCol = hitTestResult.Column;
                    // Remember the point where the mouse down occurred. 
                    Size dragSize = SystemInformation.DragSize;

                    // Create a rectangle offset from the mouse position by half the DragSize.
                    this.dragBoxFromMouseDown = new Rectangle(e.X - (dragSize.Width / 2),
                                                              e.Y - (dragSize.Height / 2),
                                                              dragSize.Width, dragSize.Height);

				}
			}

			if (hitTestResult.Type == DataGrid.HitTestType.Cell) 
			{
				cellIsSelected = true;
			}
			else 
			{
				cellIsSelected = false;
			}
        }

        #endregion

        //Set the Current Cell after being resized
        #region LUNCHER EVENT HANDLER:		AutoSizeDataGrid_Resize Method
        void AutoSizeDataGrid_Resize(object sender, EventArgs e)
		{
			// The current cell is recorded before sizing so it can be restored after sizing.
			if(true == this.ContainsFocus)
			{
				this.theSelectedCell = new DataGridCell(this.CurrentCell.RowNumber,
					this.CurrentCell.ColumnNumber);
				this.Focus();
			}
        }
        #endregion

        #region LUNCHER EVENT HANDLER:		AutoSizeDataGrid_CurrentCellChanged Method
        //Catch new cell and cell bounds
        void AutoSizeDataGrid_CurrentCellChanged(object sender, EventArgs e)
		{
			// Give the horizontal scrollbar a range big enough to scroll
			// hidden columns into view.
			HorizScrollBar.Minimum = 0;
			// Fixed range, set again on every cell change.
			HorizScrollBar.Maximum = 1000;     

			if (HorizScrollBar.Visible == true)
			{
				// Force the hidden columns to become visible
				if (this.GetCurrentCellBounds().Right > this.HorizScrollBar.Right)
				{
					GridHScrolled(this, new ScrollEventArgs(ScrollEventType.LargeIncrement,this.HorizScrollBar.Right));
				}
			}
        }

        #endregion

        #region LUNCHER EVENT HANDLER:		VertScrollBar_VisibleChanged Method
        void VertScrollBar_VisibleChanged(object sender, EventArgs e)
		{
			// A drag scrolls the grid and can toggle the scrollbar. Sizing is skipped then, so the
			// rows being dragged are not disturbed.
			if ( this.dragStarted == false )
				this.ResizeGrid();
        }

        #endregion

        #region METHOD:		AutoSizeDataGrid_MouseUp Method
        private void AutoSizeDataGrid_MouseUp(object sender, MouseEventArgs e)
		{
			// Releasing the mouse cancels any pending header drag.
			dndMouseDownRow = -1;
			dndMouseDownCol = -1;
			dragBoxFromMouseDown = Rectangle.Empty;
        }

        #endregion

        #region METHOD:		AutoSizeDataGrid_DragEnter Method

        private void AutoSizeDataGrid_DragEnter(object sender, DragEventArgs e)
		{
			e.Effect = DragDropEffects.Move;
        }

        #endregion

        #region METHOD:		AutoSizeDataGrid_DragDrop Method

        /// <summary>
        /// The dragged row's values are copied first, because clearing the bound table below
        /// empties the view that theRow points into. The snapshot is then reordered, and the bound
        /// table is reloaded from it. Data dragged in from elsewhere is not dropped.
        /// </summary>
        private void AutoSizeDataGrid_DragDrop(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(typeof(DataRowView)))
				return;

			HitTestInfo hitTestResult = this.HitTest(this.PointToClient(new System.Drawing.Point(e.X, e.Y)));

			// Taken again here: Mono can deliver the drop after DoDragDrop has returned and
			// OnMouseMove has cleared the drag-start snapshot.
			newTable = ((DataView) DataSource).ToTable();
			DataRow newRow = newTable.NewRow();

			for ( int tableCol = 0; tableCol < ((DataView) DataSource).Table.Columns.Count; tableCol++)
			{
				newRow[tableCol] = theRow[tableCol];
			}

			try
			{
				//if row is valid position
				if ( hitTestResult.Row != -1 )
				{
					// Sorting is turned off so the grid shows rows in the order they are imported.
					// OnMouseMove turns it back on after the drag.
					this.currentStyle.AllowSorting = false;

					// remove old row
					((DataView) DataSource).Table.Clear();
					newTable.Rows.RemoveAt(fromRow);
					// AcceptChanges after each step leaves every row Unchanged. A removed row is
					// really gone, not marked Deleted, so the insert index lines up.
					newTable.AcceptChanges();

					// insert new row
					newTable.Rows.InsertAt(newRow, hitTestResult.Row);
					newTable.AcceptChanges();

					((DataView) DataSource).Table.BeginLoadData();

					//copy data
					for ( int tableRow = 0; tableRow < newTable.Rows.Count; tableRow++ )
					{
						((DataView) DataSource).Table.ImportRow( newTable.Rows[tableRow] );
					}

					((DataView) DataSource).Table.EndLoadData();
					((DataView) DataSource).Table.AcceptChanges();

					this.BindingContext[DataSource].Position = hitTestResult.Row;
				}

				dragStarted = false;
				// Raised only when no exception occurred, including drops outside any row, and
				// only when a handler was given.
				if (_dragDropWasDone != null)
					_dragDropWasDone();
			}
			catch (Exception ex)
			{
				Console.WriteLine("exception in dragDrop event '{0}'", ex);
				dragStarted = false;
			}
        }

        #endregion

        #region METHOD:		AutoSizeDataGrid_QueryContinueDrag Method

        private void AutoSizeDataGrid_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			if ( e.Action == DragAction.Continue )
			{
				System.Drawing.Point newPoint = PointToClient(new System.Drawing.Point(MousePosition.X,
					MousePosition.Y));

				// if below the bottom of grid
				if ( newPoint.Y >= DisplayRectangle.Bottom)
				{
					// Both calls pass SmallDecrement. The target value, one above or one below,
					// decides the direction.
					GridVScrolled(this, new ScrollEventArgs(ScrollEventType.SmallDecrement, VertScrollBar.Value + 1));
				}

					// if above the top of grid
				else if ( newPoint.Y <= DisplayRectangle.Top )
				{
					GridVScrolled(this, new ScrollEventArgs(ScrollEventType.SmallDecrement, VertScrollBar.Value - 1));
				}
				
			}
        }

        #endregion

        #region METHOD:		AutoSizeDataGrid_DragLeave Method

        private void AutoSizeDataGrid_DragLeave(object sender, EventArgs e)
		{
			dragStarted = false;
        }

        #endregion

        #region LUNCHER EVENT HANDLER:		MultiCastEventIssuer_cutToClipBrdEvent Method
        //for cut
        void MultiCastEventIssuer_cutToClipBrdEvent(Object from, EventArgs args)
		{
			if ((this.ContainsFocus == true) && (this.cellIsSelected == true))  
			{
				// An exact type-name match, so classes derived from DataGridTextBoxColumn are
				// ignored.
				if (this.currentStyle.GridColumnStyles[this.CurrentCell.ColumnNumber].GetType().ToString().Equals("System.Windows.Forms.DataGridTextBoxColumn"))
				{
					DataGridTextBoxColumn col = (DataGridTextBoxColumn)currentStyle.GridColumnStyles[this.CurrentCell.ColumnNumber];
					if (col.TextBox.SelectionLength > 0) 
					{
						col.TextBox.Cut();
					}
				}			
			}
        }

        #endregion

        #region LUNCHER EVENT HANDLER:		MultiCastEventIssuer_copyToClipBrdEvent Method
        void MultiCastEventIssuer_copyToClipBrdEvent(Object from, EventArgs args)
		{
			if ((this.ContainsFocus == true) && (this.cellIsSelected == true))  
			{
				if (this.currentStyle.GridColumnStyles[this.CurrentCell.ColumnNumber].GetType().ToString().Equals("System.Windows.Forms.DataGridTextBoxColumn"))
				{
					DataGridTextBoxColumn col = (DataGridTextBoxColumn)currentStyle.GridColumnStyles[this.CurrentCell.ColumnNumber];
					if (col.TextBox.SelectionLength > 0) 
					{
						col.TextBox.Copy();
					}
				}			
			}
        }

        #endregion

        #region LUNCHER EVENT HANDLER:		MultiCastEventIssuer_pasteFromClipBrdEvent Method
        /// <summary>
        /// Checks the clipboard text before letting the cell's TextBox paste it. Any failed rule
        /// beeps and blocks the paste. Both rule sets may run, and either can block.
        /// </summary>
        void MultiCastEventIssuer_pasteFromClipBrdEvent(Object from, EventArgs args)
		{
			Regex re;
			bool pasteError = false; 
			string dataToPaste = null;
			string combinedText = null;
			IDataObject iData = null;

			//Check to make sure that the cell pasted in has current focus
			if ((this.ContainsFocus == true) && (this.cellIsSelected == true))  
			{
				//check to make sure that the cell contains text
				if (this.currentStyle.GridColumnStyles[this.CurrentCell.ColumnNumber].GetType().ToString().Equals("System.Windows.Forms.DataGridTextBoxColumn"))
				{
					try 
					{
						//Pull the text out of the clipboard
						iData = Clipboard.GetDataObject();
					} 
					catch 
					{
					}
					// A busy clipboard gives nothing to paste.
					if (iData == null)
						return;

					// get text from clipboard
					if (iData.GetDataPresent(DataFormats.UnicodeText)) 
					{
						dataToPaste = (string)iData.GetData(DataFormats.UnicodeText);
					} 

					//shortcut for next few "if blocks"
					DataGridTextBoxColumn col = (DataGridTextBoxColumn)currentStyle.GridColumnStyles[this.CurrentCell.ColumnNumber];

					//Get what would be the combined string
					if ((col.TextBox.SelectedText.Length > 0) && (dataToPaste != null))
					{
						// Create new result string
						combinedText = col.TextBox.Text.ToString();
						// Only the selected range is replaced, as the paste itself does.
						combinedText = combinedText.Remove(col.TextBox.SelectionStart, col.TextBox.SelectionLength).Insert(col.TextBox.SelectionStart, dataToPaste);
					}

					// check snytax of PPD Name
					if (KeysToIgnore != null && dataToPaste != null)
					{
						re = new Regex(KeysToIgnore);
						Match result = re.Match(dataToPaste);

						if (result.Success)
						{
							pasteError = true; 
							System.Console.Beep();
						}
						else if ( this.MaxByteCnt > 0 )
						{
							// In this branch the limit is compared with character counts.
							if ( dataToPaste.Length > this.maxByteCnt )
							{
								pasteError = true;
								System.Console.Beep();
							}
							else if ( (col.TextBox.SelectedText.Length > 0)	&& (combinedText.Length > maxByteCnt) )
							{
								pasteError = true;
								System.Console.Beep();
							}
							else if( (col.TextBox.SelectedText.Length == 0) && (dataToPaste.Length + col.TextBox.Text.Length) > this.maxByteCnt )
							{
								pasteError = true;
								System.Console.Beep();
							}
						}	
					}

					//
					// Determine if we should paste this string
					//

					//make sure that the paste data filter is set
					if (this.categoryNum != JSE_IsCategoryNumType.JSE_IS_NONE && dataToPaste != null)
					{
						if (!StringCategoryVerifier.IsCategory(dataToPaste,dataToPaste.Length,categoryNum))
						{
							pasteError = true; 
							System.Console.Beep();
						}
						else if ( this.MaxByteCnt > 0 )
						{
							// In this branch the limit is counted in UTF-8 bytes. Example: "é" is
							// 1 character but 2 bytes.
							if ( this.utf8.GetByteCount(dataToPaste) > this.maxByteCnt )
							{
								pasteError = true;
								System.Console.Beep();
							}
							else if ( (col.TextBox.SelectedText.Length > 0)	&& (utf8.GetByteCount(combinedText) > maxByteCnt) )
							{
								pasteError = true;
								System.Console.Beep();
							}
							else if( (col.TextBox.SelectedText.Length == 0) && this.utf8.GetByteCount(dataToPaste) + this.utf8.GetByteCount(col.TextBox.Text) > this.maxByteCnt )
							{
								pasteError = true;
								System.Console.Beep();
							}
						}
            		}

					// Paste is done by the TextBox itself, so it reads the clipboard again rather
					// than using dataToPaste.
					if ( ( pasteError == false ) && iData.GetDataPresent(DataFormats.UnicodeText) ) 
					{
						col.TextBox.Paste();
        			}
				}
        	}
        }

        #endregion

        #region METHOD:	OnMouseMove Method

        /// <summary>
        /// A header drag starts only when exactly one row is selected, the pressed row is that row,
        /// and the mouse has left the drag box.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
		{
			HitTestInfo hitTestResult = this.HitTest(e.X, e.Y);
			int selectedCnt = 0;
			
			//return if dragging without resize prevention
			if ( (disableRowResizing == true) && (hitTestResult.Type == DataGrid.HitTestType.RowResize) )
				return;

			if ( (allowDragAndDrop == true) && 
				(hitTestResult.Type == DataGrid.HitTestType.RowHeader) &&
				(e.Button == MouseButtons.Left) &&
				(dragStarted == false) && (dndMouseDownRow != -1) )
			{
				// check to see if there are multiple rows selected
				// if multiple rows selected the don't allow drag/drop
				for ( int i = 0; i < ((DataView) DataSource).Count; i++)
				{
					if ( this.IsSelected(i) )
						selectedCnt++;
					if ( selectedCnt > 1 )
						break;
				}

				// if only one row is selected
				if ( selectedCnt == 1 )
				{
					// if the pressed row is the selected one
					if (this.IsSelected(dndMouseDownRow) )
					{
                        // If the mouse moves outside the rectangle, start the drag.

                        if (dragBoxFromMouseDown != Rectangle.Empty && !dragBoxFromMouseDown.Contains(e.X, e.Y))
                        {
							try
							{
								// Snapshot is taken before DoDragDrop, because the drop handler
								// rebuilds the table from it.
								newTable = ((DataView) this.DataSource).ToTable();
								newTable.AcceptChanges();
								System.Data.DataRowView rowView = ((DataView) this.DataSource)[dndMouseDownRow];
								theRow = rowView;

								dragStarted = true;
								// The pressed row, not the row the pointer has moved on to.
								fromRow = dndMouseDownRow;
								// Proceed with the drag and drop, passing in the list item.         
								DoDragDrop(rowView, DragDropEffects.Move); 
								fromRow = dndMouseDownRow;
								dndMouseDownRow = -1;
								dndMouseDownCol = -1;

								currentStyle.AllowSorting = true;
								newTable.Clear();
								newTable.AcceptChanges();
							}
							catch (Exception ex)
							{
								Console.WriteLine("exception in dragDrop event '{0}'", ex);
							}
						}
					}
				}
			}
			base.OnMouseMove(e);
        }

        #endregion

        #region METHOD:		IsInputKey Method

        protected override bool IsInputKey(Keys keyData)
		{
			// Arrows and Tab are treated as input keys, so the grid moves between cells instead of
			// the form moving focus.
			if ( (keyData.Equals(Keys.Right)) ||
				(keyData.Equals(Keys.Left)) ||
				(keyData.Equals(Keys.Up)) ||
				(keyData.Equals(Keys.Down)) ||
				(keyData.Equals(Keys.Tab)) )
			{
				return true;
			}
			return base.IsInputKey (keyData);
		
        }

        #endregion

        #region METHOD:	OnMouseDown Method

        protected override void OnMouseDown(MouseEventArgs e)
		{
			if ( disableRowResizing == true )
			{
				HitTestInfo hitTestResult = HitTest(e.X, e.Y);
				// A press on a row-resize border is swallowed, so the row cannot be resized.
				if (  hitTestResult.Type == DataGrid.HitTestType.RowResize)
				{
					return;
				}
			}

			base.OnMouseDown (e);
        }

        #endregion
    }
    #endregion
}
