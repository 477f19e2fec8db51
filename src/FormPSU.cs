/*
 * Hosts the paper-size editor for one PPD file as a borderless child of the main window. A file is
 * loaded into the native PpdLib, and its sizes are copied into two places: a decimal DataTable
 * bound to the grid, and the parallel list lpapsizePpd, which is published to other tools through
 * PPDChanged events after loads and edits. Adds from the editor control, deletions from the grid
 * and requests from the static merge event change only the table and two pending lists of added
 * and removed sizes. Nothing reaches a file until Save or Save As replays those lists into the
 * library and writes it. Load must create the table before any fill, delete or merge, and it
 * attaches the RowDeleting handler that records removals.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using Win_PMA_Utils;

namespace PaperManagementApplication
{
    public partial class FormPSU : Form
    {
        #region Constructors
        /// <summary>
        /// Builds the form as a borderless child filling the main window, adds its toolbar button
        /// to the parent's tool strip with this form in the button's Tag, and picks the startup
        /// file and the display unit. The parent must already expose tstripPma. The merge handler
        /// goes on a static event, so the issuer's event keeps a reference to this form.
        /// </summary>
        public FormPSU(FormMain parent)
        {
            InitializeComponent();

            this.MdiParent = parent;
            this.TopLevel = false;
            this.Dock = DockStyle.Fill;

            //Register tool button for Size Tool.
            System.IO.Stream img_stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PaperManagementApplication.MainForms.Resources.SizeTool.tif");
            // The resource name must match the embedded file's full manifest name, or no stream is
            // returned to build the image from.
            Image img = Image.FromStream(img_stream);
            this.tsbPsu = new ToolStripButton();
            this.tsbPsu.ToolTipText = StrResource.GetLabel("eLabel_ManageSizesButtonTip");
            this.tsbPsu.Tag = this;
            this.tsbPsu.AutoSize = false;
            // Fixed 39 by 36 size with no image scaling, so the icon is drawn at its own size
            // inside the button.
            this.tsbPsu.Size = new System.Drawing.Size(39, 36);
            this.tsbPsu.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbPsu.Image = img;
            parent.tstripPma.Items.Add(tsbPsu);

            // The field is written directly here, not through PpdFileName, so Save As is left as
            // it is; Load repeats this choice with a file-existence check and then sets the
            // property.
            if (PaperManagementApplication.Properties.Preferences.Default.Monochrome_Startup_PsuStartupMode == PSU_Startup_Mode.LastOpenedFile)
                ppdFileName = PaperManagementApplication.Properties.Settings.Default.PsuLastOpenedFile;
            else if (PaperManagementApplication.Properties.Preferences.Default.Monochrome_Startup_PsuStartupMode == PSU_Startup_Mode.UseDefaultFile)
                ppdFileName = PaperManagementApplication.Properties.Preferences.Default.Monochrome_Startup_PsuUserDefFile;
            else
                ppdFileName = ""; // PSU_Startup_Mode.NoPPDStartupFile

            // The setter ignores the assigned value and recomputes Save from the file name and the
            // pending lists, which are both empty here, so Save starts disabled.
            PaperSizesChanged = false; //the Save menu item stays disabled

            // Metric regions get millimetres in the size editor, others inches; sizes are
            // converted to points before they are stored as pending additions.
            if (RegionInfo.CurrentRegion.IsMetric)
                this.userControlPaperSize.TypeOfUnit = typeof(Millimeter);
            else
                this.userControlPaperSize.TypeOfUnit = typeof(Inch);

            //register static multicast event handler.
            MultiCastEventIssuer.mergePPDSizesEvent += new mergePPDSizesEventHandler(MultiCastEventIssuer_mergePPDSizesEvent);

            //Strings from .resources
            tsmiFile.Text = StrResource.GetLabel("eLabel_File");
            tsmiSave.Text = StrResource.GetLabel("eWindowMenu_Save");
            tsmiSaveAs.Text = StrResource.GetLabel("eWindowMenu_SaveAs");
            tsmiOpen.Text = StrResource.GetLabel("eWindowMenu_Open");

            groupBoxPPDFile.Text = StrResource.GetLabel("eLabel_Path");
            labelPPDFile.Text = StrResource.GetLabel("eLabel_PPDFile");
            buttonAddSize.Text = StrResource.GetLabel("eLabel_Add");
            buttonDeleteSize.Text = StrResource.GetLabel("eDeleteLabel");
            grpboxPaperSizeAttributes.Text = StrResource.GetLabel("eLabel_PaperSizeAttributes");
            lblPpdFileGrid.Text = StrResource.GetLabel("eLabel_PPDFileSingle");

            // Dialog filter in the form "label (*.ppd)|*.ppd", so PPD files are the ones listed.
            openFileDialogPPD.Filter = StrResource.GetLabel("eLabel_PPDFiles") + " (*.ppd)|*.ppd";
            openFileDialogPPD.Title = StrResource.GetLabel("eLabel_SelectPPDFile");

            toolTipPSU.SetToolTip(this.buttonOpenPPDFile, StrResource.GetLabel("eLabel_SelectPPDFile") + "...");
            toolTipPSU.SetToolTip(this.buttonAddSize, StrResource.GetLabel("eLabel_PSUAddButtonTip"));
            toolTipPSU.SetToolTip(this.buttonDeleteSize, StrResource.GetLabel("eLabel_PSUDeleteButtonTip"));
        }
        #endregion

        #region Public Methods & Properties
        /// <summary>
        /// Current PPD path, empty when no file is open. Setting it enables Save As only for a
        /// non-empty path; for example, Load sets it to "" for a startup file with no sizes, which
        /// disables Save As.
        /// </summary>
        public string PpdFileName
        {
            get
            {
                return ppdFileName;
            }
            set
            {
                ppdFileName = value;
                this.tsmiSaveAs.Enabled = !string.IsNullOrEmpty(PpdFileName);
            }
        }

        /// <summary>
        /// True while any size is waiting to be written, that is, while either pending list is
        /// non-empty. Adding a size and then deleting that same size empties the add list again, so
        /// the flag can drop back to false without a save.
        /// </summary>
        public bool PaperSizesChanged
        {
            get
            {
                if (lpapsizeUnsavedAdded.Count != 0 ||
                    alpapsizeUnsavedDeleted.Count != 0)
                    return true;
                else return false;
            }
            // Any assignment only refreshes Save: it is enabled when a file is open and changes
            // are pending. The value passed in is not read.
            private set
            {
                tsmiSave.Enabled = !string.IsNullOrEmpty(PpdFileName) && PaperSizesChanged;
            }
        }

        /// <summary>
        /// Sizes added in the grid or by a merge since the last write, kept in points;
        /// WriteSizesToFile sends them to the library and clears the list.
        /// </summary>
        private List<PaperSize> lpapsizeUnsavedAdded = new List<PaperSize>();
        /// <summary>
        /// Sizes removed since the last write; WriteSizesToFile sends them as removals before any
        /// additions.
        /// </summary>
        private List<PaperSize> alpapsizeUnsavedDeleted = new List<PaperSize>();
        /// <summary>
        /// Instance used to publish PPDChanged with the current size list after loads, adds,
        /// deletes and Save As.
        /// </summary>
        private MultiCastEventIssuer issueMultiCastEventPSU = new MultiCastEventIssuer();

        /// <summary>
        /// Enables File->Save menu item when PaperSizesChanged is true.
        /// </summary>
        public void UpdateFileMenu()
        {
            // Unlike the PaperSizesChanged setter, this ignores the file name, so Save follows the
            // pending lists alone.
            if (PaperSizesChanged)
                this.tsmiSave.Enabled = true;
            else this.tsmiSave.Enabled = false;
        }

        /// <summary>
        /// Calls WriteSizesToFile and updates the file menu.
        /// </summary>
        public void SavePPD()
        {
            // Pending changes go to the current file. WriteSizesToFile empties both lists, so the
            // following UpdateFileMenu disables Save.
            Cursor.Current = Cursors.WaitCursor;

            this.WriteSizesToFile(this.PpdFileName);
            UpdateFileMenu();

            Cursor.Current = Cursors.Default;
        }
        #endregion

        #region Private und Protected Members
        /// <summary>
        /// Empties the editor and disables Add and Delete; used after a deletion so the editor no
        /// longer shows a size that is gone.
        /// </summary>
        private void ClearMediaSizeControl()
        {
            userControlPaperSize.SizeName = "";
            userControlPaperSize.SizeWidth = null;
            userControlPaperSize.SizeLength = null;

            buttonAddSize.Enabled = false;
            buttonDeleteSize.Enabled = false;
        }

        /// <summary>
        /// Second view over the size table. The grid binds to the table itself; this view supplies
        /// the AllowDelete flag and the row count used by the merge handler.
        /// </summary>
        private DataView dataViewPaperSizes;
        private DataTable dataTablePaperSize;
        /// <summary>
        /// This tool's button in the parent's strip; it is checked when the form is activated.
        /// </summary>
        private ToolStripButton tsbPsu;
        /// <summary>
        /// Number of RowDeleting events still to come in a multi-row delete. While it is above 1,
        /// the handler only counts down instead of publishing.
        /// </summary>
        private int numRowsToDeleted;
        /// <summary>
        /// Startup flags set in Load and reported in FormPSU_Shown, once the form is on screen.
        /// </summary>
        private bool PPDLastOpenedFileNotFound;
        private bool PPDDefaultFileNotFound;
        private bool PPDHasNoSizes;

        /// <summary>
        /// Sizes currently in the grid, kept in step with the table rows; this is the list that
        /// PPDChanged publishes to other tools.
        /// </summary>
        private List<PaperSize> lpapsizePpd = new List<PaperSize>();
        private string ppdFileName = "";

        /// <summary>
        /// Provides the Yes/No/Cancel prompt for saving edit changes before closing. Called from Form_Main.cs
        /// </summary>
        /// <returns>The user cancel action should be ignored by the calling program.</returns>
        public bool PromptForUnsavedChanges()
        {
            // Yes saves, No discards and Cancel keeps everything. On Yes or No both pending lists
            // end up empty. On Cancel they stay and true is returned, so the caller can abort its
            // close or open.
            bool cancel = false;
            DialogResult dialogResult = MessageBox.Show(StrResource.GetMessage("msg_UnsavedPSUChanges"),
                                                    AssemblyInfo.Product,
                                                    MessageBoxButtons.YesNoCancel,
                                                    MessageBoxIcon.Exclamation);
            if (dialogResult == DialogResult.Yes)
                SavePPD();
            else if (dialogResult == DialogResult.Cancel)
                cancel = true;

            if (!cancel)
            {
                this.alpapsizeUnsavedDeleted.Clear();
                this.lpapsizeUnsavedAdded.Clear();
            }
            return cancel; //Call code should ignore
        }

        /// <summary>
        /// Replays the pending edits into the PPD held by the library, then writes it to fileName.
        /// Removals run first, and the removal call gets only width and length, so a size removed
        /// and added back with the same dimensions in one session still ends up in the file.
        /// Convert.ToInt32 rounds point values to whole points, with halves going to even: 612.5
        /// becomes 612 and 595.28 becomes 595.
        /// </summary>
        private void WriteSizesToFile(string fileName)
        {
            foreach (PaperSize etSize in this.alpapsizeUnsavedDeleted)
            {
                PpdLib.PPD_Interface_RemoveMediaSize(Convert.ToInt32(new Point(etSize.Width).ToDecimal()),
                                           Convert.ToInt32(new Point(etSize.Length).ToDecimal()));
            }

            foreach (PaperSize etSize in this.lpapsizeUnsavedAdded)
            {
                // PPDs whose encoding string contains ISOLatin1 use the plain add call; any other
                // encoding goes through the Unicode-charset call. The size name fills both name
                // arguments.
                if (PpdLib.LangEncoding.IndexOf("ISOLatin1") != -1)
                    PpdLib.PPD_Interface_AddMediaSize(etSize.Name,
                                            etSize.Name,
                                            Convert.ToInt32(new Point(etSize.Width).ToDecimal()),
                                            Convert.ToInt32(new Point(etSize.Length).ToDecimal()));
                else
                    PpdLib.PPD_Interface_AddMediaSizeUniCharset(etSize.Name,
                                                      etSize.Name,
                                                      Convert.ToInt32(new Point(etSize.Width).ToDecimal()),
                                                      Convert.ToInt32(new Point(etSize.Length).ToDecimal()));
            }

            // The lists are cleared only after the write call returns, so a write that throws
            // leaves the pending edits in place.
            PpdLib.PPD_Interface_WriteToFile(fileName);
            this.lpapsizeUnsavedAdded.Clear();
            this.alpapsizeUnsavedDeleted.Clear();
        }

        /// <summary>
        /// Shared by the Delete button, the Delete key and the row context menu. Each deleted row
        /// goes through dataTablePaperSize_RowDeleting, which does the bookkeeping; afterwards the
        /// remaining list is published once more.
        /// </summary>
        private void DeleteSelectedRows()
        {
            // AllowDelete is set true in CreateSizeDataTable; if it were false, nothing would be
            // deleted or published.
            if (dataViewPaperSizes.AllowDelete)
            {
                foreach (DataGridViewRow etRow in dgvPaperSizes.SelectedRows)
                {
                    // Deleting the row's bound DataRow raises dataTablePaperSize_RowDeleting, which
                    // records the pending deletion and takes the row's size out of the parallel
                    // list, and removes the grid row.
                    ((DataRowView)etRow.DataBoundItem).Delete();
                }
                // The editor is loaded from the selection that is left once the rows are gone.
                dgvPaperSizes_SelectionChanged(dgvPaperSizes, EventArgs.Empty);

                PPDChangedEventArgs exEventArgs = new PPDChangedEventArgs();
                exEventArgs.PPDSizes = this.lpapsizePpd;
                this.issueMultiCastEventPSU.onPPDChangedEvent(this, exEventArgs);
            }
        }

        /// <summary>
        /// Returns false when the chosen PPD has no sizes, leaving the grid, the path and the size
        /// list untouched. The library has still been initialised with that file, so the caller
        /// reloads the previous file to restore it.
        /// </summary>
        private bool LoadNewPpd(string ppdFile)
        {
            PpdLib.PPD_Interface_Init(ppdFile);
            PpdLib.PPD_Interface_ReportLastError();
            if (1 > PpdLib.PPD_Interface_GetNumOfPaperSizes())
            {
                MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_PPDMustHaveOneEntry"));
                return false;
            }

            // The path box and PpdFileName change only after the size check passes; setting
            // PpdFileName also enables Save As.
            this.textBoxPPDFile.Text = ppdFile;
            this.PpdFileName = ppdFile;
           
            //DataGridView refreshed after this new DataTable.

            this.dataTablePaperSize.Clear();
            // The table and the list are emptied together, so the list stays in step with the rows
            // that PopulatePapSizeDataTable adds back.
            this.lpapsizePpd.Clear();
            this.PopulatePapSizeDataTable();

            return true;
        }

        /// <summary>
        /// Reads each size the library reports for the loaded PPD, adds one row and one list entry
        /// per size, then publishes the list. The grid is unbound while rows are added and bound
        /// again at the end, which raises DataBindingComplete to resize the columns and clear the
        /// selection. With zero sizes the table stays empty and the grid ends up disabled.
        /// </summary>
        private void PopulatePapSizeDataTable()
        {
            StringBuilder sizeWidth = new StringBuilder(1024);
            StringBuilder sizeLength = new StringBuilder(1024);
            StringBuilder nameStr = new StringBuilder(1024);
            StringBuilder sizeName = new StringBuilder(1024);
            float widthIn = 0.0f, lengthIn = 0.0f, widthMM = 0.0f, lengthMM = 0.0f;
            uint numberOfSizes = 0;

            this.dgvPaperSizes.DataSource = null;
            numberOfSizes = (uint)PpdLib.PPD_Interface_GetNumOfPaperSizes();

            for (uint i = 0; i < numberOfSizes; i++)  //populate rows
            {
                PpdLib.PPD_Interface_GetMediaSizes(i, sizeWidth, sizeLength, nameStr, sizeName,
                            ref widthIn, ref lengthIn, ref widthMM, ref lengthMM);
                // The library reports sizes in points as text, with a dot as decimal point
                // whatever the current culture.
                PaperSize etPpSize = new PaperSize(sizeName.ToString(),
                                            new Point(decimal.Parse(sizeWidth.ToString(), CultureInfo.InvariantCulture)),
                                            new Point(decimal.Parse(sizeLength.ToString(), CultureInfo.InvariantCulture)));

                // The columns are decimal, so each unit string is converted on assignment. All six
                // values derive from the one point size, so the inch, millimetre and point columns
                // describe the same size.
                DataRow newRow = this.dataTablePaperSize.NewRow();
                newRow["Size Name"] = etPpSize.Name;
                newRow["Width (inch)"] = new Inch(etPpSize.Width).ToString();
                newRow["Length (inch)"] = new Inch(etPpSize.Length).ToString();
                newRow["Width (mm)"] = new Millimeter(etPpSize.Width).ToString();
                newRow["Length (mm)"] = new Millimeter(etPpSize.Length).ToString();
                newRow["Width (points)"] = new Point(etPpSize.Width).ToString();
                newRow["Length (points)"] = new Point(etPpSize.Length).ToString();
                this.dataTablePaperSize.Rows.Add(newRow);
                // The list entry keeps the size in points, matching what RowDeleting and the merge
                // handler compare against.
                this.lpapsizePpd.Add(etPpSize);
            }
            this.dgvPaperSizes.DataSource = dataTablePaperSize;

            PPDChangedEventArgs exEventArgs1 = new PPDChangedEventArgs();
            exEventArgs1.PPDSizes = this.lpapsizePpd;
            this.issueMultiCastEventPSU.onPPDChangedEvent(this, exEventArgs1);
        }

        /// <summary>
        /// Builds the size table with seven columns whose names are the keys used for rows, grid
        /// columns and header labels, so renaming one means changing every lookup. The columns are
        /// created as strings and switched to decimal while the table is still empty, since
        /// DataColumn refuses a type change once it holds data. This must run before any fill,
        /// delete or merge, because it creates both the table and the view.
        /// </summary>
        private void CreateSizeDataTable()
        {
            // Create a new DataTable.
            dataTablePaperSize = new DataTable("PaperSize");
            // Declare DataColumn variables.
            DataColumn columnEnglishWidth;
            DataColumn columnEnglishLength;
            DataColumn columnMetricWidth;
            DataColumn columnMetricLength;
            DataColumn columnPointsWidth;
            DataColumn columnPointsLength;
            DataColumn columnSizeName;

            //PaperSize/Name
            columnSizeName = new DataColumn("Size Name", typeof(System.String));

            //Width
            columnEnglishWidth = new DataColumn("Width (inch)", typeof(System.String));
            columnMetricWidth = new DataColumn("Width (mm)", typeof(System.String));
            columnPointsWidth = new DataColumn("Width (points)", typeof(System.String));

            //Length
            columnEnglishLength = new DataColumn("Length (inch)", typeof(System.String));
            columnMetricLength = new DataColumn("Length (mm)", typeof(System.String));
            columnPointsLength = new DataColumn("Length (points)", typeof(System.String));

            // Add the columns to the DataColumnCollection.
            dataTablePaperSize.Columns.Add(columnSizeName);
            dataTablePaperSize.Columns.Add(columnEnglishWidth);
            dataTablePaperSize.Columns.Add(columnEnglishLength);
            dataTablePaperSize.Columns.Add(columnMetricWidth);
            dataTablePaperSize.Columns.Add(columnMetricLength);
            dataTablePaperSize.Columns.Add(columnPointsWidth);
            dataTablePaperSize.Columns.Add(columnPointsLength);

            dataTablePaperSize.Columns["Width (points)"].DataType = typeof(decimal);
            dataTablePaperSize.Columns["Length (points)"].DataType = typeof(decimal);
            dataTablePaperSize.Columns["Width (inch)"].DataType = typeof(decimal);
            dataTablePaperSize.Columns["Length (inch)"].DataType = typeof(decimal);
            dataTablePaperSize.Columns["Width (mm)"].DataType = typeof(decimal);
            dataTablePaperSize.Columns["Length (mm)"].DataType = typeof(decimal);

            // With AllowNew off, the view adds no blank rows; rows enter only through code.
            dataViewPaperSizes = new DataView(dataTablePaperSize);
            dataViewPaperSizes.AllowDelete = true;
            dataViewPaperSizes.AllowEdit = true;
            dataViewPaperSizes.AllowNew = false;
        }

        /// <summary>
        /// Returns true as soon as any row matches newSize under checkType. Each row is rebuilt as
        /// a PaperSize from its name and point columns before the comparison.
        /// </summary>
        private bool CheckForSizeDup(PaperSize newSize, PMA_SizeCheckType checkType)
        {
            foreach (DataRow etDataRow in this.dataTablePaperSize.Rows)
            {
                PaperSize exSize = new PaperSize(((string)etDataRow["Size Name"]),
                                                    new Point(Convert.ToDecimal(etDataRow["Width (points)"])),
                                                    new Point(Convert.ToDecimal(etDataRow["Length (points)"])));
                if (exSize.IsEqualTo(newSize, checkType))
                    return true;
            }
            return false;
        }
        #endregion

        #region EventHandlers

        /// <summary>
        /// Adds the editor's size unless it clashes with an existing row under SizeOrName, in which
        /// case only a warning is shown. On success the size gets a row, joins both the pending
        /// additions and the shown list, and the list is published.
        /// </summary>
        private void buttonAddSize_Click(object sender, EventArgs e)
        {
            int foundRowIndex = -1;
            PaperSize newSize = this.userControlPaperSize.GetPaperSize();
            DataGridView grid = this.dgvPaperSizes;

            if (!CheckForSizeDup(newSize, PMA_SizeCheckType.SizeOrName))
            {
                //Add new size in the DataGridView.
                DataRow av = this.dataTablePaperSize.NewRow();
                av["Size Name"] = newSize.Name;
                av["Width (inch)"] = new Inch(newSize.Width).ToString();
                av["Length (inch)"] = new Inch(newSize.Length).ToString();
                av["Width (mm)"] = new Millimeter(newSize.Width).ToString();
                av["Length (mm)"] = new Millimeter(newSize.Length).ToString();
                av["Width (points)"] = new Point(newSize.Width).ToString();
                av["Length (points)"] = new Point(newSize.Length).ToString();
                this.dataTablePaperSize.Rows.Add(av);
                        
                CurrencyManager cm = (CurrencyManager)this.BindingContext[grid.DataSource, grid.DataMember];
                DataView dv1 = (DataView)cm.List;
                for (int i = 0; (i < this.dataViewPaperSizes.Count) && foundRowIndex == -1; i++)
                {
                    if (dv1[i].Row.Equals(av))
                    {
                        foundRowIndex = i;
                        break;
                    }
                }

                //Add to 'unsaved sizes' list.
                newSize.TypeOfUnit = typeof(Point);
                // The size is stored in points, which is the form WriteSizesToFile sends to the
                // library. The match in RowDeleting also compares against points.
                newSize.Width = new Point(newSize.Width);
                newSize.Length = new Point(newSize.Length);
                // The same PaperSize object goes into both the pending list and lpapsizePpd.
                this.lpapsizeUnsavedAdded.Add(newSize);
                // This refreshes Save from the file name and pending state. UpdateFileMenu then
                // sets Save from pending state alone, so Save ends up enabled.
                this.PaperSizesChanged = true;
                UpdateFileMenu();

                this.lpapsizePpd.Add(newSize);
                PPDChangedEventArgs exEventArgs1 = new PPDChangedEventArgs();
                exEventArgs1.PPDSizes = this.lpapsizePpd;
                this.issueMultiCastEventPSU.onPPDChangedEvent(this, exEventArgs1);
            }
            else
                MessageManager.instance.ShowWarningMessage(StrResource.GetMessage("msg_SizeAlreadyExists"));
        }

        /// <summary>
        /// Picks the startup PPD again, this time checking that the file exists; a missing file or
        /// NoPPDStartupFile leaves the path empty and the editor disabled. The flags for missing or
        /// empty files are set only here and shown in FormPSU_Shown. The table is created and
        /// filled after the library is initialised, and the RowDeleting handler is attached only
        /// after that first fill.
        /// </summary>
        private void FormPSU_Load(object sender, EventArgs e)
        {
            string startupPu = "";

            this.Dock = DockStyle.Fill;
            this.FormBorderStyle = FormBorderStyle.None;

            if (PaperManagementApplication.Properties.Preferences.Default.Monochrome_Startup_PsuStartupMode ==
                    PSU_Startup_Mode.LastOpenedFile)
            {
                // For example, in LastOpenedFile mode with that file gone, startupPu stays "",
                // PPDLastOpenedFileNotFound is set, and Shown later names the missing path.
                if (File.Exists(PaperManagementApplication.Properties.Settings.Default.PsuLastOpenedFile))
                {
                    startupPu = PaperManagementApplication.Properties.Settings.Default.PsuLastOpenedFile;
                }
                else
                {
                    this.PPDLastOpenedFileNotFound = true;
                    this.userControlPaperSize.Enabled = false;
                }
            }
            else if (PaperManagementApplication.Properties.Preferences.Default.Monochrome_Startup_PsuStartupMode == 
                    PSU_Startup_Mode.UseDefaultFile)
            {
                if (File.Exists(PaperManagementApplication.Properties.Preferences.Default.Monochrome_Startup_PsuUserDefFile))
                {
                    startupPu = PaperManagementApplication.Properties.Preferences.Default.Monochrome_Startup_PsuUserDefFile;
                }
                else
                {
                    this.PPDDefaultFileNotFound = true;
                    this.userControlPaperSize.Enabled = false;
                }
            }
            else if (PaperManagementApplication.Properties.Preferences.Default.Monochrome_Startup_PsuStartupMode ==
                    PSU_Startup_Mode.NoPPDStartupFile)
            {
                this.userControlPaperSize.Enabled = false;
            }


            //Update these programming variables
            PpdFileName = startupPu;
            this.textBoxPPDFile.Text = startupPu;

            // A startup file with no sizes is dropped: the path and name are cleared, which keeps
            // Save and Save As off, and Shown reports it.
            if (startupPu != "")
            {
                PpdLib.PPD_Interface_Init(startupPu);
                if (PpdLib.PPD_Interface_GetNumOfPaperSizes() < 1)
                { 
                    this.PPDHasNoSizes = true;
                    this.userControlPaperSize.Enabled = false;
                    this.textBoxPPDFile.Enabled = false;
                    this.textBoxPPDFile.Clear();
                    this.PpdFileName = "";
                }
                else
                { 
                    // Only a usable startup file is recorded as the last opened one.
                    PaperManagementApplication.Properties.Settings.Default.PsuLastOpenedFile = startupPu;
                    PaperManagementApplication.Properties.Settings.Default.Save();

                    this.tsmiSaveAs.Enabled = true;
                }
            }

            // The table and view are created here, so this must come before the fill and before
            // the handler is attached.
            CreateSizeDataTable();
            dataTablePaperSize.Clear();
            PopulatePapSizeDataTable();

            // Attached after the first fill, so row deletions made afterwards with Delete, from
            // the grid or from the merge handler, are recorded by it.
            this.dataTablePaperSize.RowDeleting +=
                new DataRowChangeEventHandler(this.dataTablePaperSize_RowDeleting);

            this.dgvPaperSizes.DataSource = dataTablePaperSize;

            // Header lookups use the table's column names, because binding a DataTable names the
            // generated grid columns after them.
            this.dgvPaperSizes.Columns["Size Name"].HeaderText = StrResource.GetLabel("eLabel_SizeName");
            this.dgvPaperSizes.Columns["Width (points)"].HeaderText = StrResource.GetLabel("eLabel_Width_points");
            this.dgvPaperSizes.Columns["Length (points)"].HeaderText = StrResource.GetLabel("eLabel_Length_points");
            this.dgvPaperSizes.Columns["Width (inch)"].HeaderText = StrResource.GetLabel("eLabel_Width_inches");
            this.dgvPaperSizes.Columns["Length (inch)"].HeaderText = StrResource.GetLabel("eLabel_Length_inches");
            this.dgvPaperSizes.Columns["Width (mm)"].HeaderText = StrResource.GetLabel("eLabel_Width_mm");
            this.dgvPaperSizes.Columns["Length (mm)"].HeaderText = StrResource.GetLabel("eLabel_Length_mm");
        }

        /// <summary>
        /// Opening a file first offers to save pending changes, and Cancel aborts the open. The old
        /// path is kept so that a PPD without sizes can be undone by reloading the previous file.
        /// </summary>
        private void menuItemOpen_Click(object sender, EventArgs e)
        {
            bool cancel = false;
            if (this.PaperSizesChanged)
                cancel = PromptForUnsavedChanges();

            if (!cancel)
            {
                //In case the open fails, we have not destroyed the current editing state.
                String ppdWhileOpening = this.textBoxPPDFile.Text.ToString(); //backup

                if (!string.IsNullOrEmpty(PpdFileName))
                    openFileDialogPPD.InitialDirectory = Directory.GetParent(PpdFileName).FullName;
                openFileDialogPPD.FileName = "";
                if (openFileDialogPPD.ShowDialog() == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // On failure the previous path, if there was one, is loaded again so that the
                    // library and the grid match once more, and the method returns.
                    if (!LoadNewPpd(openFileDialogPPD.FileName))
                    {
                        // A bad PPD was selected: reload the previous one.
                        if (!string.IsNullOrEmpty(ppdWhileOpening))
                            LoadNewPpd(ppdWhileOpening);
                        return;
                    }

                    //Good PPD opened.
                    PaperManagementApplication.Properties.Settings.Default.PsuLastOpenedFile = openFileDialogPPD.FileName;
                    PaperManagementApplication.Properties.Settings.Default.Save();

                    //Setting Encoding after PPD is opened, not in InitializeComponent.
                    this.userControlPaperSize.PpdEncoding = PpdLib.LangEncoding;

                    // A successful open re-enables the editor and the path box that Load may have
                    // disabled for a missing or empty startup file.
                    this.userControlPaperSize.Enabled = true;
                    this.textBoxPPDFile.Enabled = true;
                    this.tsmiSaveAs.Enabled = true;

                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void menuItemSave_Click(object sender, EventArgs e)
        {
            SavePPD();
        }

        private void menuItemSaveAs_Click(object sender, EventArgs e)
        {
            // Save As writes the library's loaded PPD plus the pending edits to the chosen file,
            // then treats that file as the current one.
            SaveFileDialog saveFileDialogCasUtils = new SaveFileDialog();
            saveFileDialogCasUtils.Filter = StrResource.GetLabel("eLabel_PPDFiles") + " (*.ppd)|*.ppd";
            saveFileDialogCasUtils.Title = StrResource.GetLabel("eLabel_SavePPDAs");
            saveFileDialogCasUtils.FileName = this.PpdFileName;
            // Both the file name and the initial folder are seeded from the current path.
            saveFileDialogCasUtils.InitialDirectory = this.PpdFileName;

            if (saveFileDialogCasUtils.ShowDialog() == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;

                // The new name is set before writing, so a later Save targets the new file.
                this.PpdFileName = saveFileDialogCasUtils.FileName;
                this.textBoxPPDFile.Text = saveFileDialogCasUtils.FileName;
                this.WriteSizesToFile(saveFileDialogCasUtils.FileName);

                // The new path is stored as last opened only in LastOpenedFile mode, unlike Open,
                // which stores it in every mode.
                if (PaperManagementApplication.Properties.Preferences.Default.Monochrome_Startup_PsuStartupMode ==
                         PSU_Startup_Mode.LastOpenedFile)
                {
                    PaperManagementApplication.Properties.Settings.Default.PsuLastOpenedFile = saveFileDialogCasUtils.FileName;
                    PaperManagementApplication.Properties.Settings.Default.Save();
                }

                PPDChangedEventArgs exEventArgs1 = new PPDChangedEventArgs();
                exEventArgs1.PPDSizes = this.lpapsizePpd;
                this.issueMultiCastEventPSU.onPPDChangedEvent(this, exEventArgs1);

                Cursor.Current = Cursors.Default;
            }
        }

        private void menuItemDelete_Click(object sender, EventArgs e)
        {
            DeleteSelectedRows();
        }

        /// <summary>
        /// Runs for each row deleted with Delete, whether from the grid or from the merge handler.
        /// The row is turned back into a point size and compared by SizeAndName. If it matches a
        /// pending addition, the two cancel out and nothing reaches the file; otherwise it is
        /// recorded as a pending removal. For example, if a size is added and deleted before
        /// saving, both pending lists end up where they started.
        /// </summary>
        private void dataTablePaperSize_RowDeleting(object sender, DataRowChangeEventArgs e)
        {
            bool wasmatchedAdd = false;
            PaperSize exSize = new PaperSize(e.Row["Size Name"].ToString(),
                                              new Point(Convert.ToDecimal(e.Row["Width (points)"])),
                                              new Point(Convert.ToDecimal(e.Row["Length (points)"])));
            //If removing a newly added size
            foreach (PaperSize etSize in this.lpapsizeUnsavedAdded)
            {
                // The loop breaks right after Remove; this is required because changing a List
                // during foreach makes the next MoveNext throw.
                if (etSize.IsEqualTo(exSize, PMA_SizeCheckType.SizeAndName))
                {
                    wasmatchedAdd = true;
                    this.lpapsizeUnsavedAdded.Remove(etSize);
                    this.PaperSizesChanged = true; //already true, reset anyway
                    break;
                }
            }

            if (!wasmatchedAdd)
            {
                this.alpapsizeUnsavedDeleted.Add(exSize);
                this.PaperSizesChanged = true; //already true, reset anyway
            }

            //Remove in PPDInterface's local collection
            foreach (PaperSize etSize in this.lpapsizePpd)
            {
                // Only the first matching entry is removed from the shown list, so two identical
                // entries need two deletions.
                if (etSize.IsEqualTo(exSize, PMA_SizeCheckType.SizeAndName))
                {
                    this.lpapsizePpd.Remove(etSize);
                    break;
                }
            }

            /*Removing several rows raises this RowDeleting event for each row:
             only publish the final state [of the entire removing]*/
            if (this.numRowsToDeleted <= 1)
            {
                // With the counter at 0 or 1, the list is published now and the counter is reset
                // to 0; a larger counter defers publishing to the last row of the batch.
                PPDChangedEventArgs exEventArgs1 = new PPDChangedEventArgs();
                exEventArgs1.PPDSizes = this.lpapsizePpd;
                this.issueMultiCastEventPSU.onPPDChangedEvent(this, exEventArgs1);
                this.numRowsToDeleted = 0;
            }
            else
                this.numRowsToDeleted--;

            // After a deletion no row is loaded in the editor, so it is cleared, and Add and
            // Delete stay off until a new selection.
            UpdateFileMenu();
            ClearMediaSizeControl();
            this.buttonAddSize.Enabled = false;
            this.buttonDeleteSize.Enabled = false;
        }

        private void buttonDeleteSize_Click(object sender, EventArgs e)
        {
            DeleteSelectedRows();
        }

        /// <summary>
        /// Add turns on once both width and length hold values. Delete turns off because the editor
        /// now holds a new size, not a grid row.
        /// </summary>
        private void userControlPaperSize_DataChanged(object sender, System.EventArgs e)
        {
            //enable the user's choice to add. (Between Valid & Invalid)
            if (this.userControlPaperSize.SizeWidth != null && this.userControlPaperSize.SizeLength != null)
            {
                this.buttonAddSize.Enabled = true;
                this.buttonDeleteSize.Enabled = false;
            }
        }

        //! Turn on the subscribe of userControlPaperSize.
        private void userControlPaperSize_Enter(object sender, System.EventArgs e)
        {
            // Subscribes only while a file is open. Removing the handler first keeps a single
            // subscription, so repeated Enter events do not make DataChanged call the handler
            // several times.
            if (!string.IsNullOrEmpty(PpdFileName))
            {
                this.userControlPaperSize.DataChanged -= new System.EventHandler(this.userControlPaperSize_DataChanged);
                this.userControlPaperSize.DataChanged += new System.EventHandler(this.userControlPaperSize_DataChanged);
            }
        }

        /// <summary>
        /// Applies a merge request from the static merge event: removals first, then additions,
        /// then one Save refresh and, if anything was added, one publish. A request to remove as
        /// many sizes as the grid holds, or more, is refused as a whole, since a PPD must keep at
        /// least one size, and the unchanged list is published. For example, with three rows and
        /// three sizes to delete, a warning is shown and no row changes.
        /// </summary>
        private void MultiCastEventIssuer_mergePPDSizesEvent(object from, MergePPDSizesEventArgs e)
        {
            List<PaperSize> lpapsizePpdToDelete = e.lpapsizePpdToDelete;
            List<PaperSize> lpapsizePpdToAdd = e.lpapsizePpdToAdd;

            if (lpapsizePpdToDelete.Count > 0)
            {
                //Revert
                if (lpapsizePpdToDelete.Count >= this.dataViewPaperSizes.Count)
                {
                    MessageManager.instance.ShowWarningMessage(StrResource.GetMessage("msg_PPDMustHaveOneEntry"));

                    PPDChangedEventArgs exEventArgs1 = new PPDChangedEventArgs();
                    exEventArgs1.PPDSizes = this.lpapsizePpd;
                    this.issueMultiCastEventPSU.onPPDChangedEvent(this, exEventArgs1);
                }
                else
                {
                    foreach (PaperSize etPaperSize in lpapsizePpdToDelete)
                    {
                        DataRow av = this.dataTablePaperSize.NewRow();
                        // Binding a DataTable goes through its default view, so the bound list is
                        // a DataView. A row is found by name plus width and length in points, and
                        // only the first match is deleted, which runs RowDeleting.
                        CurrencyManager cm = (CurrencyManager)this.BindingContext[this.dgvPaperSizes.DataSource, this.dgvPaperSizes.DataMember];
                        DataView dv1 = (DataView)cm.List;
                        for (int i = 0; i < this.dataViewPaperSizes.Count; i++)
                        {
                            if (dv1[i].Row["Size Name"].Equals(etPaperSize.Name) &&
                                new Point((decimal)dv1[i].Row["Width (points)"]).Equals(new Point(etPaperSize.Width)) &&
                                new Point((decimal)dv1[i].Row["Length (points)"]).Equals(new Point(etPaperSize.Length)))
                            {
                                dv1[i].Row.Delete(); 
                                break;
                            }
                        }

                        // The shown list is also searched with Equals; a match is removed from it
                        // and recorded as a pending removal.
                        foreach (PaperSize inPaperSize in this.lpapsizePpd)
                        {
                            if (inPaperSize.Equals(etPaperSize)) 
                            {
                                this.lpapsizePpd.Remove(inPaperSize);
                                this.alpapsizeUnsavedDeleted.Add(inPaperSize); //PPD's Saving-not-Equal-Removes: Sync Algorithm
                                this.PaperSizesChanged = true;
                                break; //because we found the entry, ok
                            }
                        }
                    }
                }
            }

            if (lpapsizePpdToAdd.Count > 0)
            {
                foreach (PaperSize inPpSize in lpapsizePpdToAdd)
                {
                    // Each incoming size is checked on its own against the rows, including rows
                    // added earlier in this same request; a clash skips just that size with a
                    // warning.
                    if (!CheckForSizeDup(inPpSize, PMA_SizeCheckType.SizeOrName))
                    {
                        DataRow newRow = this.dataTablePaperSize.NewRow();
                        newRow["Size Name"] = inPpSize.Name;
                        newRow["Width (inch)"] = new Inch(inPpSize.Width).ToString();
                        newRow["Length (inch)"] = new Inch(inPpSize.Length).ToString();
                        newRow["Width (mm)"] = new Millimeter(inPpSize.Width).ToString();
                        newRow["Length (mm)"] = new Millimeter(inPpSize.Length).ToString();
                        newRow["Width (points)"] = new Point(inPpSize.Width).ToString();
                        newRow["Length (points)"] = new Point(inPpSize.Length).ToString();
                        this.dataTablePaperSize.Rows.Add(newRow);

                        this.lpapsizePpd.Add(inPpSize);
                        this.lpapsizeUnsavedAdded.Add(inPpSize);
                        this.PaperSizesChanged = true; //More than redundant. important for savePPD()
                    }
                    else
                        MessageManager.instance.ShowWarningMessage(StrResource.GetMessage("msg_SizeAlreadyExists"));
                }
            }

            if (lpapsizePpdToDelete.Count > 0 || lpapsizePpdToAdd.Count > 0)
                UpdateFileMenu();

            // Removals were already published by RowDeleting row by row, so the list is published
            // here only when sizes were added.
            if (lpapsizePpdToAdd.Count > 0)
            {
                PPDChangedEventArgs exEventArgs1 = new PPDChangedEventArgs();
                exEventArgs1.PPDSizes = this.lpapsizePpd;
                this.issueMultiCastEventPSU.onPPDChangedEvent(this, exEventArgs1);
            }
        }

        private void FormPSU_Resize(object sender, EventArgs e)
        {
            // Turns the control box off again on every resize, keeping the embedded form without
            // window buttons.
            ControlBox = false;
        }

        /// <summary>
        /// Startup problems found in Load are reported here, once the form is visible. A missing
        /// last-opened file is reported only when a path was stored; otherwise a missing default
        /// file is reported. A file without sizes is reported in addition to either.
        /// </summary>
        private void FormPSU_Shown(object sender, EventArgs e)
        {
            if (this.PPDLastOpenedFileNotFound &&
                    !string.IsNullOrEmpty(PaperManagementApplication.Properties.Settings.Default.PsuLastOpenedFile))
            {
                string msg =
                    PaperManagementApplication.Properties.Settings.Default.PsuLastOpenedFile
                     + "\n" + StrResource.GetMessage("msg_PSUStartupLastOpenedNotFound");
                MessageManager.instance.ShowErrorMessage(msg);
            }
            else if (this.PPDDefaultFileNotFound)
            {
                string msg =
                    PaperManagementApplication.Properties.Preferences.Default.Monochrome_Startup_PsuUserDefFile
                     + "\n" + StrResource.GetMessage("msg_PSUStartupUserDfltNotFound");
                MessageManager.instance.ShowErrorMessage(msg);
            }

            if (this.PPDHasNoSizes)
            {
                MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_PPDMustHaveOneEntry"));
            }
        }

        private void FormPSU_Activated(object sender, EventArgs e)
        {
            // Marks this tool's toolbar button as checked whenever the form becomes active.
            this.tsbPsu.Checked = true;
        }

        /// <summary>
        /// Closing first defers to the merge tool: when merges are incomplete and its prompt
        /// returns false, the close is cancelled. Otherwise, if sizes are pending, the form is
        /// brought to the front and the save prompt decides, and its Cancel keeps the form open.
        /// </summary>
        private void FormPSU_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (((FormMain)this.ParentForm).formMergeTool.HasIncompleteMerges)
            {
                bool cancel = ((FormMain)this.ParentForm).formMergeTool.PromptToCompleteMerges();
                if (!cancel)
                    e.Cancel = true;
            }

            if (this.PaperSizesChanged && !e.Cancel)
            {
                this.Activate();
                e.Cancel = PromptForUnsavedChanges();
            }
        }

        private void dgvPaperSizes_SelectionChanged(object sender, EventArgs e)
        {
            // Only a single selected row is loaded into the editor, where it is shown but cannot
            // be re-added. Several or no selected rows clear the editor, while Delete stays
            // available for any selection. While a row is removed, Mono's grid selects the next
            // row before it drops the removed one, so the rows read here may not match their list
            // items (the last one has none and clears the editor); DeleteSelectedRows therefore
            // loads the editor again once the removal ends.
            if (this.dgvPaperSizes.SelectedRows.Count == 1 && this.dgvPaperSizes.SelectedRows[0].DataBoundItem != null)
            {
                // The point columns hold decimals, so the cells are cast straight to decimal and
                // the editor receives the size in points.
                userControlPaperSize.SizeName = this.dgvPaperSizes.SelectedRows[0].Cells["Size Name"].Value as string;
                userControlPaperSize.SizeWidth = new Point((decimal)this.dgvPaperSizes.SelectedRows[0].Cells["Width (points)"].Value);
                userControlPaperSize.SizeLength = new Point((decimal)this.dgvPaperSizes.SelectedRows[0].Cells["Length (points)"].Value);
                // If this switches the editor from disabled to enabled,
                // userControlPaperSize_EnabledChanged also turns Delete on.
                userControlPaperSize.Enabled = true;
                buttonAddSize.Enabled = false;
            }
            else
            {
                // ClearMediaSizeControl also disables Delete; the check below turns it back on
                // when rows are still selected.
                ClearMediaSizeControl();
                buttonAddSize.Enabled = false;
            }

            if (this.dgvPaperSizes.SelectedRows.Count >= 1)
                buttonDeleteSize.Enabled = true;
            else
                buttonDeleteSize.Enabled = false;

            ((DataGridView)sender).Enabled = ((DataGridView)sender).RowCount > 0;
        }

        /// <summary>
        /// After each bind, the columns are sized to their content, and each gets a minimum of half
        /// that width: 120 pixels gives a minimum of 60, and a width of 4 or less gives 2. The grid
        /// is enabled only when it has rows, and the selection is cleared so that no row is loaded
        /// into the editor right after a load.
        /// </summary>
        private void dgvPaperSizes_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            ((DataGridView)sender).AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
            foreach (DataGridViewColumn col in ((DataGridView)sender).Columns)
                col.MinimumWidth = (col.Width > 4) ? col.Width / 2 : 2;
            ((DataGridView)sender).Enabled = ((DataGridView)sender).RowCount > 0;
            ((DataGridView)sender).ClearSelection();
        }

        private void userControlPaperSize_EnabledChanged(object sender, EventArgs e)
        {
            // Delete follows the editor's state, so disabling the editor, as Load does for a
            // missing startup file, also disables Delete.
            buttonDeleteSize.Enabled = ((Control)sender).Enabled;
        }

        private void dgvPaperSizes_KeyDown(object sender, KeyEventArgs e)
        {
            // The grid has AllowUserToDeleteRows off, so the Delete key is handled here and takes
            // the same path as the button.
            if (e.KeyCode.Equals(Keys.Delete))
                DeleteSelectedRows();
        }

        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            // Delete from the context menu on a grid row; the menu is attached through the row
            // template.
            DeleteSelectedRows();
        }

        #endregion
    }
}
