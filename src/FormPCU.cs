/*
 * Edits one printer paper catalog through the mvarJm engine object and keeps several views of it
 * in step. Loading reads media rows into a DataTable shown in a grid, and reads size definitions
 * and weight, color and type attributes into ArrayLists. The lists are bound to the grid's combo
 * boxes and are mirrored as children of four tree roots: 0 size, 1 color, 2 weight, 3 type. Edits
 * change these views, and sizes and attributes also go straight to the engine, while media rows
 * are only pushed back on save. Saving deletes every engine media entry and re-adds one per grid
 * row. PaperCatModified gates the Save menu item, and lpapsizeCat, the list of known sizes, is
 * broadcast to other forms whenever it changes. FormPCU_Load creates the engine and must run
 * initInternalData, which builds the table, before LoadNewCatalog can reuse it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;

using Win_PMA_Utils;
using PaperManagementApplication.Properties;

using JSEmanaged;


namespace PaperManagementApplication
{
	public class FormPCU : Form
	{
		#region members
		
		/// <summary>
		/// Text of the tree child last shown in the editor by AfterSelect; the tree Click handler
		/// redoes its in-use check only while the same child is still selected.
		/// </summary>
		private string valueBeingModified = "";
		/// <summary>
		/// Matches what ArrayList.IndexOf returns for a missing item, so list lookups below compare
		/// against it.
		/// </summary>
		public const int notFound = -1;
		/// <summary>
		/// Used only to count UTF-8 bytes, because the name, color, type and weight limits in
		/// Constants are byte counts; for example "é" counts as 2 bytes, not 1.
		/// </summary>
		private UTF8Encoding utf8 = new System.Text.UTF8Encoding();
		/// <summary>
		/// Created once per engine load by CreatePapCatDataTable; LoadNewCatalog clears and refills
		/// the same instance, so column order, constraints and handlers stay attached to it.
		/// </summary>
		private DataTable dataTablePaperCatalog;
		/// <summary>
		/// The view the grid is bound to; save walks it in its current order, so the grid order
		/// becomes the engine's media order.
		/// </summary>
		private DataView dataViewPaperCatalog;
		/// <summary>
		/// Name of the default paper as read by GetDefaultPaper; it changes when the checkbox is
		/// clicked or when the default row is renamed, and SavePaperCatalog writes it back with
		/// SetDefaultPaper.
		/// </summary>
		private string defaultPaper = "";
		// attributeNodeIndex is the index position of the selected node in the treeview control
		private int attributeNodeIndex;
		/// <summary>
		/// Created in FormPCU_Load; every read and write of catalog, size definitions and
		/// attributes goes through this object, and its error and warning codes feed
		/// DisplayJSEError and DisplayJSEWarning.
		/// </summary>
		private JSE			mvarJm;
		/// <summary>
		/// Bound to the weight combo box and read for a new row's default weight; sorts skip index
		/// 0 so the first entry stays in place.
		/// </summary>
		private ArrayList	defWeightArrayList;
		/// <summary>
		/// Bound to the type combo box; sorted alphabetically in full, and index 0 is a new row's
		/// default type.
		/// </summary>
		private ArrayList	defTypeArrayList;
		/// <summary>
		/// Bound to the color combo box; sorted alphabetically in full, and index 0 is a new row's
		/// default color.
		/// </summary>
		private ArrayList	defColorArrayList;
		/// <summary>
		/// Bound to the size combo box; index 0 holds the localized "Add size..." entry, and every
		/// sort of this list starts at index 1 to keep it on top.
		/// </summary>
		private ArrayList	defFileSizeArrayList;
		/// <summary>
		/// One slot per engine weight attribute; ShowTreeViewAttributeChoices adds the array under
		/// tree root 2.
		/// </summary>
		private TreeNode [] defWeightTreeNodeArray;
		/// <summary>
		/// One slot per engine type attribute, added under tree root 3.
		/// </summary>
		private TreeNode [] defTypeTreeNodeArray;
		/// <summary>
		/// One slot per engine color attribute, added under tree root 1.
		/// </summary>
		private TreeNode [] defColorTreeNodeArray;
		/// <summary>
		/// One slot per engine size definition, added under tree root 0.
		/// </summary>
		private TreeNode [] defFileSizeTreeNodeArray;
		/// <summary>
		/// Written only through SetSaveCatalogState, so the Save menu item is enabled exactly when
		/// this is true.
		/// </summary>
		private bool PaperCatModified;
		/// <summary>
		/// Grid row of the current cell as last seen by the CurrentCellChanged handler; a value
		/// equal to the row count means the new-row line.
		/// </summary>
		private int rowNum;
		/// <summary>
		/// Checked by the Open handler: when true the engine is reloaded and the form refreshed
		/// with LoadNewCatalog, otherwise the form is built from scratch with initInternalData.
		/// </summary>
		private bool jseCreatedNoErr;                       // false if mvarJm wasn't properly instantiated on open
		/// <summary>
		/// Raised by ColumnChanging when PaperDefIndex changes and consumed by ColumnChanged on the
		/// Size column, which then recomputes which sizes are used.
		/// </summary>
		private bool sizeChange;
		/// <summary>
		/// Engine error code read right after construction; non-zero skips initInternalData, and
		/// FormPCU_Shown reports it unless the startup file was missing.
		/// </summary>
		private int jseInstantiateErr;
		/// <summary>
		/// Engine warning code read right after construction in FormPCU_Load.
		/// </summary>
		private int jseInstantiateWarning;
		/// <summary>
		/// Set in FormPCU_Load when the chosen startup catalog does not exist; FormPCU_Shown then
		/// reports the missing file instead of the engine error.
		/// </summary>
		private bool catalogFileNotFound;
		/// <summary>
		/// Tells FormPCU_Shown that the missing startup file was the last opened one, which selects
		/// that message.
		/// </summary>
		private bool catalogLastOpenedFileNotFound;
		/// <summary>
		/// Tells FormPCU_Shown that the missing startup file was the user-defined one.
		/// </summary>
		private bool catalogDefaultFileNotFound;
		/// <summary>
		/// Cleared by PopulatePapCatDataTable when a media's size cannot be read; every caller
		/// reports the error and sets it back to true before the next load.
		/// </summary>
		private bool catalogLoadNoErr = true;

		// externally visible view of the current catalog's file name
		private string paperCatalogFileName = "";
		/// <summary>
		/// The setter also writes the read-only path text box, so the displayed path follows every
		/// assignment, including the empty string from ClearCatalogDataTables.
		/// </summary>
		public string PaperCatalogFileName
		{
			get{ return paperCatalogFileName;}
			set
			{
				textBoxCatalogFileName.Text = value;
				paperCatalogFileName = value;
			}
		}

		// externally visible view of whether any "save-relevant" changes
		// have occured since the catalog file was last saved.
		public bool paperCatalogModified
		{
			// Read-only view of PaperCatModified used by handlers that set the flag only when it
			// is still false.
			get{return PaperCatModified;}
		}

		/// <summary>
		/// Toolbar button on the parent's strip; its Tag refers back to this form and
		/// FormPCU_Activated checks it.
		/// </summary>
		private System.Windows.Forms.ToolStripButton tsbPcu;

		/// <summary>
		/// Raises paperCatChangedEvent with lpapsizeCat each time the set of sizes or their in-use
		/// flags change, so other forms can refresh.
		/// </summary>
		private MultiCastEventIssuer issueMultiCastEvent = new MultiCastEventIssuer();
		/// <summary>
		/// 177.80 mm is 7 inches. The Max size below is 520.70 mm, 20.5
		/// inches. These are square limits for both width and length.
		/// </summary>
		private static PaperSize papsizeMin = new PaperSize("Min",
		                                                    new Millimeter(177.80m),
		                                                    new Millimeter(177.80m));

		/// <summary>
		/// Upper square limit paired with papsizeMin; both are exposed only through the static
		/// properties below.
		/// </summary>
		private static PaperSize papsizeMax = new PaperSize("Max",
		                                                    new Millimeter(520.70m),
		                                                    new Millimeter(520.70m));		
		// externally visible view of the Min paper size
		public static PaperSize PaperSizeMin
		{
			get { return papsizeMin; }
		}
		// externally visible view of the Max paper size
		public static PaperSize PaperSizeMax
		{
			get { return papsizeMax; }
		}		
	    /// <summary>
	    /// Sizes known to the catalog; each carries usedInCatalog, set by a Select on the Size
	    /// column, which is true only when some row's Size text equals the size's ToString().
	    /// </summary>
	    private List<PaperSize> lpapsizeCat = new List<PaperSize>();

		// the installed catalog files (.cat, .cat.atr, .def): file name and installed path
		private List<FilePair> lfpCat;
		
		//the file name and it's path to the cat file of the DM9110 printer on this system
		public readonly string pathInstalledCat;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBoxCatalogFileName;
		private System.Windows.Forms.Label labelPaperCatFile;
		private System.Windows.Forms.TextBox textBoxCatalogFileName;
		private System.Windows.Forms.Button buttonOpenCatalog;
		private System.Windows.Forms.GroupBox groupBoxEditAttributes;
		private System.Windows.Forms.Label labelPaperAttributes;
		private System.Windows.Forms.TreeView treeviewAttributeChoices;
		private System.Windows.Forms.GroupBox groupBoxMediaSize;
		private System.Windows.Forms.GroupBox groupBoxMediaColor;
		private Win_PMA_Utils.pmuTextBox textBoxMediaColor;
		private System.Windows.Forms.Label labelMediaColor;
		private System.Windows.Forms.GroupBox groupBoxMediaType;
		private Win_PMA_Utils.pmuTextBox textBoxMediaType;
		private System.Windows.Forms.Label labelMediaType;
		private System.Windows.Forms.GroupBox groupBoxDefaultPaper;
		private System.Windows.Forms.CheckBox checkBoxDefaultPaper;
		private System.Windows.Forms.Label labelDefaultPaper;
		private System.Windows.Forms.Button buttonAddPaper;
		private System.Windows.Forms.Button buttonDeletePaper;
		private System.Windows.Forms.SaveFileDialog saveFileDialogPaperCat;
		private System.Windows.Forms.OpenFileDialog openFileDialogPaperCat;
		private System.Windows.Forms.ToolTip toolTipPCU;
		private System.Windows.Forms.MenuStrip menustripPCU;
		private System.Windows.Forms.ToolStripMenuItem tsmiFile;
		private System.Windows.Forms.ToolStripMenuItem tsmiOpen;
		private System.Windows.Forms.ToolStripMenuItem tsmiSave;
		private System.Windows.Forms.ToolStripMenuItem tsmiSaveAs;
		private System.Windows.Forms.ToolStripSeparator tss;
		/// <summary>
		/// Editor for size name, width and length; its unit is chosen in the constructor from the
		/// region and later follows the selected size node.
		/// </summary>
		private UserControlPaperSize userControlPaperSize;
		private System.Windows.Forms.GroupBox groupBoxMediaWeight;
		private Win_PMA_Utils.pmuTextBox textBoxMediaWeight;
		private System.Windows.Forms.Label labelMediaWeight;
		/// <summary>
		/// Grid that reports completed row drags through DragDropWasDone and supplies the
		/// IsSelected, UnSelect and start calls used below.
		/// </summary>
		private AutoSizeDataGrid dataGridPaperCatalog;

		#endregion

		#region constructors

		/// <summary>
		/// Embeds the form in the parent as a docked, borderless child and adds its toolbar button.
		/// It resolves the installed catalog path, installs the catalog file set, picks the startup
		/// file name and localizes labels; the engine itself is created later in FormPCU_Load.
		/// </summary>
		public FormPCU(FormMain parent)
		{
			//
			// Required for Windows Form Designer support
			//
			
			InitializeComponent();
			MdiParent = parent;
			TopLevel = false;
			//have the PCU form fill up the mdi client space
			this.Dock = DockStyle.Fill;			
		
			// The resource name must match the embedded path exactly; the image becomes the
			// toolbar button icon.
			System.IO.Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream("PaperManagementApplication.MainForms.Resources.CatalogTool.tif");
			Image im = Image.FromStream(s);
			tsbPcu = new ToolStripButton();
			tsbPcu.ToolTipText = StrResource.GetLabel("eLabel_ManageCatalogButtonTip"); ;
			tsbPcu.Tag = this;
			tsbPcu.AutoSize = false;
			tsbPcu.Size = new System.Drawing.Size(39,36);
			tsbPcu.ImageScaling = ToolStripItemImageScaling.None;
			tsbPcu.Image = im;
			// Added to the parent's strip so the parent can switch to this form through the
			// button's Tag.
			parent.tstripPma.Items.Add(tsbPcu);

			// Binds the path text box to PaperCatalogFileName in addition to the setter's direct
			// write, so both stay equal.
			textBoxCatalogFileName.DataBindings.Add("Text", this, "PaperCatalogFileName", false, DataSourceUpdateMode.OnPropertyChanged);			

			// determine if this a 32-bit or 64 bit system to get the appropriate
			// special folder path (ie none or "ProgramData");
			String is64bitOS = System.Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432");

			// When any brand setting is empty, a fixed folder and file prefix are used; otherwise
			// the path is CompanyName\MonoShortName\CatFilePrefix_<language>.cat, for example
			// prefix "abc" and language "en" give "...\CompanyName\MonoShortName\abc_en.cat".
			if (String.IsNullOrEmpty(PaperManagementApplication.Properties.Brand.Default.CompanyName) ||
			    String.IsNullOrEmpty(PaperManagementApplication.Properties.Brand.Default.MonoShortName) ||
			    String.IsNullOrEmpty(PaperManagementApplication.Properties.Brand.Default.CatFilePrefix))
			{
				// PROCESSOR_ARCHITEW6432 is set only for a 32-bit process running on 64-bit
				// Windows; then the local application data folder is used, otherwise the roaming
				// one.
				if (is64bitOS != null)
					// only for 64 bit
					pathInstalledCat = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
						@"\Velneto\DM9110\ekdm91c1_"+StrResource.GetLabel("eLanguageCode")+@".cat";
				else
					pathInstalledCat = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) +
						@"\Velneto\DM9110\ekdm91c1_"+StrResource.GetLabel("eLanguageCode")+@".cat";

				// Must follow the pathInstalledCat assignment because the companion file names are
				// derived from it; a failed install only shows a message with the path put in
				// place of %s, and construction continues.
				InitCatFileList();
				bool areAllFilesInstalled = FileUtil.InstallFiles(lfpCat);
				if (!areAllFilesInstalled)
				{
					MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_InstalledFileProblem").Replace("%s", pathInstalledCat));
				}
			}
			else
			{
				if (is64bitOS != null)
					// only for 64 bit
					pathInstalledCat = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) +
						@"\"+ PaperManagementApplication.Properties.Brand.Default.CompanyName + 
						@"\"+ PaperManagementApplication.Properties.Brand.Default.MonoShortName + @"\"+
						PaperManagementApplication.Properties.Brand.Default.CatFilePrefix+"_"+StrResource.GetLabel("eLanguageCode")+@".cat";
				else
					pathInstalledCat = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) +
						@"\"+ PaperManagementApplication.Properties.Brand.Default.CompanyName + 
						@"\"+ PaperManagementApplication.Properties.Brand.Default.MonoShortName + @"\"+
						PaperManagementApplication.Properties.Brand.Default.CatFilePrefix+"_"+StrResource.GetLabel("eLanguageCode")+@".cat";

				InitCatFileList();
				bool areAllFilesInstalled = FileUtil.InstallFiles(lfpCat);
				if (!areAllFilesInstalled)
				{
					MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_InstalledFileProblem").Replace("%s", pathInstalledCat));
				}
			}
			// Mode 0 reopens the last opened file only if it still exists; any other mode takes
			// the user-defined file without checking it here, because FormPCU_Load checks
			// existence again.
			if (Preferences.Default.Monochrome_Startup_PcuStartupMode == 0)
			{
				if (File.Exists(Settings.Default.PcuLastOpenedFile))
				{
					PaperCatalogFileName = Settings.Default.PcuLastOpenedFile;
				}
			}
			else
			{
				PaperCatalogFileName = Preferences.Default.Monochrome_Startup_PcuUserDefFile;
			}

			// if the user specified PCU startup file has not even been set (presumably
			// because its the first time the app been opened) then set it to the
			// default value
			if (String.IsNullOrEmpty(Settings.Default.PcuLastOpenedFile))
				Settings.Default.PcuLastOpenedFile = pathInstalledCat;
			
			// but don't set a bad value
			if (Preferences.Default.Monochrome_Startup_PcuStartupMode == 0 && 
			    String.IsNullOrEmpty(Settings.Default.PcuLastOpenedFile))
			{
				// Records the installed catalog as last opened only if that file exists, and saves
				// the settings so the choice persists.
				string goodValue = pathInstalledCat;
				if (File.Exists(goodValue))
				{
					Settings.Default.PcuLastOpenedFile = goodValue;
					Settings.Default.Save();
				}
			}

			// The grid calls back after a row drag-and-drop, which marks the catalog modified
			// because row order is saved as engine order.
			dataGridPaperCatalog.DragDropWasDone = new DragDropCompleted(DragDropWasDone);

			//for the size screen one can set it to either inch or millimeter
			if(RegionInfo.CurrentRegion.IsMetric)
				userControlPaperSize.TypeOfUnit = typeof(Millimeter);
			else
				userControlPaperSize.TypeOfUnit = typeof(Inch);
			//hook in the global strings
			this.tsmiFile.Text = StrResource.GetLabel("eLabel_File");
			this.tsmiSave.Text = StrResource.GetLabel("eWindowMenu_Save");
			this.tsmiSaveAs.Text = StrResource.GetLabel("eWindowMenu_SaveAs");
			this.tsmiOpen.Text = StrResource.GetLabel("eWindowMenu_Open");
			this.groupBoxCatalogFileName.Text = StrResource.GetLabel("eLabel_Path");
			dataGridPaperCatalog.CaptionText = StrResource.GetLabel("eLabel_PaperCatalog");
			this.buttonAddPaper.Text = StrResource.GetLabel("eLabel_Add");
			this.buttonDeletePaper.Text = StrResource.GetLabel("eDeleteLabel");
			this.groupBoxEditAttributes.Text = StrResource.GetLabel("eLabel_EditPaperAttributes");
			// TrimEnd(':') removes the trailing colon the shared labels carry, for example
			// "Weight:" becomes "Weight".
			this.labelMediaWeight.Text = StrResource.GetLabel("ePaperWeightLabel").TrimEnd(':');
			this.labelMediaColor.Text = StrResource.GetLabel("ePaperColorLabel").TrimEnd(':');
			this.labelMediaType.Text = StrResource.GetLabel("ePaperTypeLabel").TrimEnd(':');
			this.groupBoxMediaSize.Text = StrResource.GetLabel("eLabel_PaperAttribute");
			this.groupBoxMediaWeight.Text = StrResource.GetLabel("eLabel_PaperAttribute");
			this.groupBoxMediaColor.Text = StrResource.GetLabel("eLabel_PaperAttribute");
			this.groupBoxMediaType.Text = StrResource.GetLabel("eLabel_PaperAttribute");
			this.labelPaperAttributes.Text = StrResource.GetLabel("eLabel_PaperAttributes");
			this.labelPaperCatFile.Text = StrResource.GetLabel("eLabel_PaperCatalog");
			this.groupBoxDefaultPaper.Text = StrResource.GetLabel("eLabel_SelectDefaultPaper");
			this.checkBoxDefaultPaper.Text = StrResource.GetLabel("eLabel_DefaultPaper");

			// The open button's tip adds an ellipsis because it opens a file dialog.
			this.toolTipPCU.SetToolTip(this.buttonOpenCatalog, StrResource.GetLabel("eLabel_SelectPaperCatFile")+"...");
			this.toolTipPCU.SetToolTip(this.buttonAddPaper, StrResource.GetLabel("eLabel_PCUAddButtonTip"));
			this.toolTipPCU.SetToolTip(this.buttonDeletePaper, StrResource.GetLabel("eLabel_PCUDeleteButtonTip"));

			// Static event from the merge tool; its handler adds and removes sizes in this form's
			// catalog.
			MultiCastEventIssuer.mergeCatSizesEvent += new mergeCatSizesEventHandler(MultiCastEventIssuer_mergeCatSizesEvent);
		}
		#endregion

		#region InitFunc Methods
		/// <summary>
		/// Intercepts the Delete key while the grid has focus: deletion is blocked if any selected
		/// row is the default paper, and otherwise needs a Yes in a confirmation box. Returning
		/// true swallows the key; passing it to the base lets the grid delete the selected rows.
		/// </summary>
		protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
		{
			// Clear keys.
			Keys key = (Keys) (msg.WParam.ToInt32() & (int) Keys.KeyCode);
		
			// Check if Delete key was pressed.
			if (msg.Msg == 0x100 && key == Keys.Delete)
			{
				// Checks apply only when the grid holds focus, its current row is selected and the
				// view allows deletion; 0x100 is the Windows key-down message.
				if (dataGridPaperCatalog.ContainsFocus && dataGridPaperCatalog.IsSelected(dataGridPaperCatalog.CurrentRowIndex) && dataViewPaperCatalog.AllowDelete)
				{
					#region check for default paper
					// Scans every non-deleted row; a single selected row named like defaultPaper
					// stops the whole deletion, not just that row.
					for (int i = 0; i < this.dataViewPaperCatalog.Count; i++)
					{
						if (this.dataViewPaperCatalog[i].Row.RowState != DataRowState.Deleted)
						{
							if (this.dataGridPaperCatalog.IsSelected(i))
							{
								if (this.dataViewPaperCatalog[i].Row["Name"].ToString() == this.defaultPaper)
								{
                                    MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_17013"));
									return true;
								}
								
								if (dataGridPaperCatalog.CurrentRowIndex == i)
								{
									// Moving the current cell to column 0 of the same row ends any
									// edit in progress before the row is deleted. Mono starts an edit
									// in the new cell, and its grid deletes no row while editing.
									dataGridPaperCatalog.CurrentCell = new DataGridCell(dataGridPaperCatalog.CurrentRowIndex,0);
									dataGridPaperCatalog.EndEdit(dataGridPaperCatalog.TableStyles[0].GridColumnStyles[0], i, true);
								}
							}
						}
					}
					// Answering No swallows the key; Yes falls through to the base handler, which
					// lets the grid delete.
					DialogResult confirmResult=MessageBox.Show(StrResource.GetMessage("eMessage_ConfirmDelete"),
					                                           AssemblyInfo.Product,
					                                           MessageBoxButtons.YesNo,
					                                           MessageBoxIcon.Exclamation);
					
					if (confirmResult == DialogResult.No)
					{
						return true;
					}
					#endregion
				}				
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/*
		* * initCatFileList - Initialize the catalog file list-version
		*/
		private void InitCatFileList()
		{
			// Builds the three file pairs from pathInstalledCat; for "C:\X\p_en.cat" the stem is
			// "p_en" and the pairs are p_en.cat, p_en.cat.atr and p_en.def, each given as a bare
			// name and as the full path in C:\X.
			FileInfo fi = new FileInfo(pathInstalledCat);
			String dirName = fi.DirectoryName;
			String nameSoFar = fi.Name.Remove(fi.Name.LastIndexOf('.'));
			
			lfpCat = new List<FilePair>();
			lfpCat.Add(new FilePair(new FileInfo(fi.Name),fi));
			lfpCat.Add(new FilePair(new FileInfo(nameSoFar+".cat.atr"),new FileInfo(dirName + @"\" +
			                                                                        nameSoFar+".cat.atr")));
			lfpCat.Add(new FilePair(new FileInfo(nameSoFar+".def"),new FileInfo(dirName + @"\" +
			                                                                    nameSoFar+".def")));

		}		

		/// <summary>
		/// Fills defFileSizeArrayList, defFileSizeTreeNodeArray and lpapsizeCat from the engine's
		/// size definitions. The callers create or clear these first, and this must run before
		/// PopulatePapCatDataTable, which marks which of these sizes are used.
		/// </summary>
		private void GetPaperSizeAttributes()
		{

			// Dimensions are rebuilt with the current culture's separator because decimal.Parse
			// below reads the current culture, so "215.9" becomes "215,9" where the comma is the
			// separator.
			string decimalSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			String paperPoints  = "";
			String paperCenPtWidth  = "";
			int paperUnits = 0;
			String paperAlias = "";
		
			// Starts from a non-success value so no definition is taken as read until the engine
			// call returns success.
			JSEmanaged.JSE_ReturnResult result = (JSE_ReturnResult) (-1);
			// Sized to the engine's definition count; a definition whose read fails leaves its
			// slot null.
			defFileSizeTreeNodeArray = new TreeNode[mvarJm.GetNumberOfDefinitions()];
			
            // Make this the topmost item in the list
            string eLabelAddSize = StrResource.GetLabel("eLabel_AddSizeWithEllipsis");

            // add the "Add New..."string to the ordinary list of sizes
            defFileSizeArrayList.Add(eLabelAddSize);

			for (int i = 0; i < mvarJm.GetNumberOfDefinitions(); i++)
			{

				result = (JSE_ReturnResult)mvarJm.GetPaperDisplaySizeFromDefFile(i,
				                                                                 ref paperPoints,
				                                                                 ref paperCenPtWidth,
				                                                                 ref paperUnits,
				                                                                 ref paperAlias);
				// A failed read shows the engine error and skips this definition; the loop goes on
				// with the next index.
				if(result != JSEmanaged.JSE_ReturnResult.success)
				{
					DisplayJSEError();
				}
				else
				{
					string points;
					string cenPtWidth;
					// Keeps at most two digits after the point by cutting, not rounding: "215.900"
					// becomes "215.90", "8.499" becomes "8.49", "11" stays "11"; a point at index
					// 0 is not treated as a decimal point.
					int indexOfDecimal = paperPoints.IndexOf(".");
					if (indexOfDecimal > 0)
					{
						points = paperPoints.Substring(0,indexOfDecimal);
						points += decimalSep;
						int length = paperPoints.Length - (indexOfDecimal + 1);
						if (length > 2)
						{
							length = 2;
						}
						points += paperPoints.Substring(indexOfDecimal + 1,length);
					}
					else
					{
						points = paperPoints;
					}
					indexOfDecimal = paperCenPtWidth.IndexOf(".");
					if (indexOfDecimal > 0)
					{
						cenPtWidth = paperCenPtWidth.Substring(0,indexOfDecimal);
						cenPtWidth += decimalSep;
						int length = paperCenPtWidth.Length - (indexOfDecimal + 1);
						if (length > 2)
						{
							length = 2;
						}
						cenPtWidth += paperCenPtWidth.Substring(indexOfDecimal + 1,length);
					}
					else
					{
						cenPtWidth = paperCenPtWidth;
					}
					PaperSize paperSizeOnFile;
					// The unit code picks Inch or Millimeter; the same digits mean different sizes
					// in each unit.
					if(paperUnits == (int)JSEmanaged.JSE_Namespace.Namespace_ImperialSizes)
					{
						paperSizeOnFile = new PaperSize(paperAlias,
						                                       new Inch(decimal.Parse(points)),
						                                       new Inch(decimal.Parse(cenPtWidth)));
					}
					else if(paperUnits == (int)JSEmanaged.JSE_Namespace.Namespace_MetricSizes)
					{
						paperSizeOnFile = new PaperSize(paperAlias,
						                                       new Millimeter(decimal.Parse(points)),
						                                       new Millimeter(decimal.Parse(cenPtWidth)));
					}
					else
					{
						// An unknown unit adds a placeholder entry and break ends the loop, so
						// later definitions are not read in this pass.
						defFileSizeArrayList.Add("Unknown Measure Type");
						defFileSizeTreeNodeArray[i] = new TreeNode("Unknown Measure Type");
						break;
					}
					defFileSizeArrayList.Add(paperSizeOnFile.ToString());
					defFileSizeTreeNodeArray[i] = new TreeNode(paperSizeOnFile.ToString());
					// The same PaperSize object goes into lpapsizeCat; its in-use flag is set
					// later by PopulatePapCatDataTable.
					lpapsizeCat.Add(paperSizeOnFile);
				}
			}

			// sort the new-and-improved list skipping the first item
			defFileSizeArrayList.Sort(1, defFileSizeArrayList.Count-1, null);
			
			// An ArrayList sends no change notices, so suspending and resuming the binding makes
			// the bound size combo box re-read the list.
			BindingManagerBase bm = BindingContext[defFileSizeArrayList];
			bm.SuspendBinding();
			bm.ResumeBinding();			
		}

		/// <summary>
		/// Fills the weight, type and color lists and node arrays from the engine. A failed read
		/// (-1) shows the error and stores a placeholder, so each array keeps one slot per engine
		/// entry.
		/// </summary>
		private void GetPaperAttributeData()
		{

			int result = -1;
			
			String weight  = "";
			String type  = "";
			String color = "";
			
			// Count is taken from the engine each time; the array must already match it, because
			// AddRange later adds every slot to the tree.
			defWeightTreeNodeArray = new TreeNode[mvarJm.GetNumOfWeightAttributes()];
			for (int i = 0; i < mvarJm.GetNumOfWeightAttributes(); i++)
			{
				result = mvarJm.GetWeightAttribute(i,ref weight);
				if(result != -1)
				{
					defWeightArrayList.Add(weight);
					defWeightTreeNodeArray[i] = new TreeNode(weight);
				}
				else
				{
					DisplayJSEError();
					defWeightArrayList.Add("bad jse weight");
					defWeightTreeNodeArray[i] = new TreeNode("bad jse weight");
				}
			}
			
			defTypeTreeNodeArray = new TreeNode[mvarJm.GetNumOfTypeAttributes()];
			for (int i = 0; i < mvarJm.GetNumOfTypeAttributes(); i++)
			{
				result = mvarJm.GetTypeAttribute(i,ref type);
				if(result != -1)
				{
					defTypeArrayList.Add(type);
					defTypeTreeNodeArray[i] = new TreeNode(type);
				}
				else
				{
					DisplayJSEError();
					defTypeArrayList.Add("bad jse type");
					defTypeTreeNodeArray[i] = new TreeNode("bad jse type");
				}
			}
			
			defColorTreeNodeArray = new TreeNode[mvarJm.GetNumOfColorAttributes()];
			for (int i = 0; i < mvarJm.GetNumOfColorAttributes(); i++)
			{
				result = mvarJm.GetColorAttribute(i,ref color);
				if(result != -1)
				{
					defColorArrayList.Add(color);
					defColorTreeNodeArray[i] = new TreeNode(color);
				}
				else
				{
					DisplayJSEError();				
					defColorArrayList.Add("bad jse color");
					defColorTreeNodeArray[i] = new TreeNode("bad jse color");
				}
			}
			// Color and type are sorted in full; weight keeps its first entry and sorts the rest
			// with WeightSorter. Any exception from the sorts is swallowed and the lists stay in
			// read order.
			try
			{
				//sometimes this was blowing up when we made a weight or type or color addition
				defColorArrayList.Sort();
				defTypeArrayList.Sort();
				// Sort(1, Count - 1) with an empty list would pass a count of -1 and throw, so it
				// needs at least one entry.
				if (defWeightArrayList.Count >= 1)
				{
					defWeightArrayList.Sort(1,defWeightArrayList.Count-1
					                        , new WeightSorter(AssemblyInfo.Product, PaperCatalogFileName));
				}
			}
			catch
			{
			}
			// Same refresh as for sizes, done for each of the three bound lists.
			BindingManagerBase bm = BindingContext[defWeightArrayList];
			bm.SuspendBinding();
			bm.ResumeBinding();
			
			bm = BindingContext[defTypeArrayList];
			bm.SuspendBinding();
			bm.ResumeBinding();
			
			bm = BindingContext[defColorArrayList];
			bm.SuspendBinding();
			bm.ResumeBinding();
		} 
		
		
		/// <summary>
		/// Builds the nine-column PaperCatalog table, its grid style and the view the grid binds
		/// to. It runs once per engine load from initInternalData; LoadNewCatalog reuses the table
		/// instead.
		/// </summary>
		private void CreatePapCatDataTable()
		{
			//it would be nicer to set these constraints only to sized string types to enforce the char limit.
			//but since the data grid only recognizes DataColumnStyle classes it means building that ourselves
			//which is technically a little hard. furthermore even we did set those constraints we sill would be
			//stuck when reading in existing PCU's that exceed these constraints. So it means another thing to
			//check for.

			//actually  having the constraints at this layer should never ever get hit because the JSE should enforce
			//those and should reject them and we'd end up back at the bad file read scenario anyway.

			this.dataTablePaperCatalog = new DataTable("PaperCatalog");

			//just in case
			this.dataTablePaperCatalog.CaseSensitive = true; 
			
			DataColumn newDataColumn;

			// Engine definition index of the row's size; the grid hides this column with width 0.
			newDataColumn = new DataColumn("PaperDefIndex", Type.GetType("System.Int32"));
			newDataColumn.Unique = false;
			
			DataColumn newDataColumn1 = new DataColumn("Name", Type.GetType("System.String"));
			newDataColumn1.AllowDBNull = false;
			// A second row with an existing name makes Rows.Add throw; PopulatePapCatDataTable
			// catches it and skips that row.
			newDataColumn1.Unique = true;
			//the magic number of 31 came from the jse; we refered to it as
			//MAX_NUM_NAME_CHARACTERS in the prototype version.
			newDataColumn1.MaxLength = Constants.MAX_NUM_NAME_BYTES;

			DataColumn newDataColumn2 = new DataColumn("Size", Type.GetType("System.String"));
			newDataColumn2.MaxLength = Constants.MAX_NUM_SIZENAMEDIMENSIONS_CHARS;

			DataColumn newDataColumn3 = new DataColumn("Color", Type.GetType("System.String"));

			newDataColumn3.MaxLength = Constants.MAX_NUM_COLOR_BYTES;

			DataColumn newDataColumn4 = new DataColumn("Weight", Type.GetType("System.String"));
			// the 3 digits limit on the weight came from the jse. we refered to it as
			// MAX_NUM_WEIGHT_DIGITS in the prototype version
			newDataColumn4.MaxLength = Constants.MAX_NUM_WEIGHT_CHARS;

			DataColumn newDataColumn5 = new DataColumn("Type", Type.GetType("System.String"));
			// the 19 digits limit on the type came from the jse. we refered to it as
			// MAX_NUM_TYPE_BYTES in the prototype version
			newDataColumn5.MaxLength = Constants.MAX_NUM_TYPE_BYTES;

			DataColumn newDataColumn6 = new DataColumn("Mode", Type.GetType("System.String"));

			DataColumn newDataColumn7 = new DataColumn("Punch", Type.GetType("System.String"));

			DataColumn newDataColumn8 = new DataColumn("PreCollated", Type.GetType("System.String"));

			// Column order must match the object array given to LoadDataRow in the
			// CurrentCellChanged handler: index, name, size, color, weight, type, mode, punch,
			// precollated.
			dataTablePaperCatalog.Columns.Add(newDataColumn);
			dataTablePaperCatalog.Columns.Add(newDataColumn1);
			dataTablePaperCatalog.Columns.Add(newDataColumn2);
			dataTablePaperCatalog.Columns.Add(newDataColumn3);
			dataTablePaperCatalog.Columns.Add(newDataColumn4);
			dataTablePaperCatalog.Columns.Add(newDataColumn5);
			dataTablePaperCatalog.Columns.Add(newDataColumn6);
			dataTablePaperCatalog.Columns.Add(newDataColumn7);
			dataTablePaperCatalog.Columns.Add(newDataColumn8);

			// The style is added before binding; the grid uses it because its MappingName equals
			// the table name "PaperCatalog".
			AddCustomDataTableStyle();
			
			// ProcessCmdKey reads AllowDelete from this view before handling the Delete key.
			this.dataViewPaperCatalog = new DataView(dataTablePaperCatalog);
			this.dataViewPaperCatalog.AllowDelete = true;
			this.dataViewPaperCatalog.AllowEdit = true;
			this.dataViewPaperCatalog.AllowNew = true;

			// ok at this point we dont want the columns automatically being added
			// since we kinda need that control when making it more presentable
			this.dataGridPaperCatalog.SetDataBinding(this.dataViewPaperCatalog, "");
		}

		/// <summary>
		/// Turns each engine media entry into a table row of display strings, then marks which
		/// sizes in lpapsizeCat are used and broadcasts them if the load had no error. It ends with
		/// AcceptChanges so loaded rows count as unchanged; UpdateJSEPaperCatalog relies on
		/// GetChanges to detect real edits.
		/// </summary>
		private void PopulatePapCatDataTable()
		{
			string decimalSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			
			JSEmanaged.JSE_ReturnResult result = (JSE_ReturnResult) (-1);

			String mediaName = "";
			String mediaPaperPoints = "";
			String mediaPaperCenPtWidth = "";
			int mediaPaperUnits = 0;
			String mediaPaperAlias = "";

			int mediaWeight = 0;
			String mediaType = "";
			String mediaColor = "";
			JSEmanaged.JSE_PropertyValues propertyValue = (JSE_PropertyValues) 0;
			String mediaMode = "";
			// The engine's media index i is only the read position; the row keeps the size
			// definition index separately in PaperDefIndex.
			for (int i = 0; i < mvarJm.GetNumOfMedia(); i++)
			{
				mvarJm.GetMediaName(i, ref mediaName);
				mvarJm.GetMediaColor(i,ref mediaColor);
				mvarJm.GetMediaWeight(i,ref mediaWeight);
				mvarJm.GetMediaType(i,ref mediaType);
				// Maps the engine mode to a localized label; UpdateJSEPaperCatalog maps back by
				// comparing the same labels, so both places must use identical resource keys.
				propertyValue = (JSE_PropertyValues) mvarJm.GetMediaMode(i);
				if (propertyValue == JSEmanaged.JSE_PropertyValues.printerInserter)
				{
					mediaMode = StrResource.GetLabel("eInserterLabel");
				}
				else if (propertyValue == JSEmanaged.JSE_PropertyValues.paperSide1)
				{
					mediaMode = StrResource.GetLabel("eLabel_1Sided");
				}
				else if (propertyValue == JSEmanaged.JSE_PropertyValues.paperSide2)
				{
					mediaMode = StrResource.GetLabel("ePaperTwoSidedLabel");
				}
				else
				{
					DisplayJSEError();
					mediaMode = "Error - Unknown";
				}
				
				DataRow newRow;
				newRow = this.dataTablePaperCatalog.NewRow();
				// GetDefinitionIndex links this media entry to its size definition; the same index
				// is used to read the size text below.
				newRow["PaperDefIndex"] = mvarJm.GetDefinitionIndex(i);
				newRow["Name"] = mediaName;
				newRow["Color"] = mediaColor;
				//parse the doc (paperAlias) instead of using properties
				result = (JSE_ReturnResult) mvarJm.GetPaperDisplaySizeFromDefFile(mvarJm.GetDefinitionIndex(i),
				                                                                  ref mediaPaperPoints,
				                                                                  ref mediaPaperCenPtWidth,
				                                                                  ref mediaPaperUnits,
				                                                                  ref mediaPaperAlias);
				// The Size text is alias + " (" + width + " x " + length + unit + ")", for example
				// alias "Letter" with 8.5 and 11 in inches gives Letter (8.5 x 11"). Size matching
				// elsewhere compares this text with PaperSize.ToString().
				if(result == JSEmanaged.JSE_ReturnResult.success)
				{
					string points, cenPtWidth;
					int indexOfDecimal = mediaPaperPoints.IndexOf(".");
					if (indexOfDecimal > 0)
					{
						points = mediaPaperPoints.Substring(0,indexOfDecimal);
						points += decimalSep;
						int length = mediaPaperPoints.Length - (indexOfDecimal + 1);
						if (length > 2)
						{
							length = 2;
						}
						points += mediaPaperPoints.Substring(indexOfDecimal + 1,length);
					}
					else
					{
						points = mediaPaperPoints;
					}
					indexOfDecimal = mediaPaperCenPtWidth.IndexOf(".");
					if (indexOfDecimal > 0)
					{
						cenPtWidth = mediaPaperCenPtWidth.Substring(0,indexOfDecimal);
						cenPtWidth += decimalSep;
						int length = mediaPaperCenPtWidth.Length - (indexOfDecimal + 1);
						if (length > 2)
						{
							length = 2;
						}
						cenPtWidth += mediaPaperCenPtWidth.Substring(indexOfDecimal + 1,length);
					}
					else
					{
						cenPtWidth = mediaPaperCenPtWidth;
					}
					switch(mediaPaperUnits)
					{
						case (int)JSEmanaged.JSE_Namespace.Namespace_ImperialSizes:
							newRow["Size"] = mediaPaperAlias + " (" + points + " x " + cenPtWidth + "\")";
							break;
						case (int)JSEmanaged.JSE_Namespace.Namespace_MetricSizes:
							newRow["Size"] = mediaPaperAlias + " (" + points + " x " + cenPtWidth + "mm)";
							break;
						default:
							DisplayJSEError();
							newRow["Size"] = "Err-Unknown";
							break;
					}							
				}
				else
				{
					// An unreadable size leaves this row's Size empty and marks the whole load as
					// failed; the row is still added below.
					catalogLoadNoErr = false;
				}				
				// Punch is Yes only for engine value 1; any other value shows No.
				if (mvarJm.GetMediaPunchable(i) == 1)
				{
					newRow["Punch"] = StrResource.GetLabel("eLabel_Yes");
				}
				else
				{
					newRow["Punch"] = StrResource.GetLabel("eLabel_No");
				}
				// Precollated is No only for 0; any other value shows Yes.
				if (mvarJm.GetMediaPrecollated(i) == 0)
				{
					newRow["PreCollated"] = StrResource.GetLabel("eLabel_No");
				}
				else
				{
					newRow["PreCollated"] = StrResource.GetLabel("eLabel_Yes");
				}
				
				// Weight 0 is shown as "*"; UpdateJSEPaperCatalog turns "*" back into 0 when
				// saving.
				if (mediaWeight == 0 )
				{
					newRow["Weight"] = "*";
				}
				else
				{
					newRow["Weight"] = mediaWeight.ToString ();
				}
				
				newRow["Type"] = mediaType;
				newRow["Mode"] = mediaMode;
				// An exception here, such as a duplicate name breaking the Unique constraint,
				// shows the message and skips only this row; loading goes on.
				try 
				{
					this.dataTablePaperCatalog.Rows.Add(newRow);
				}
				catch(System.Exception ex)
				{
					string hdrMsg = ex.Message;
					string dupMsg = StrResource.GetMessage("msg_Duplicatepaperignore");
					MessageManager.instance.ShowErrorMessage(hdrMsg + "\n" + dupMsg);				
				}
			}
			//update lpapsizeCat now that all items in the cat are loaded.
			string	filter = "";
			
			// Apostrophes are doubled to escape them inside the Select filter, for example O'Neil
			// becomes 'O''Neil'; a size becomes used only if some row's Size text is exactly its
			// ToString().
			foreach (PaperSize size in this.lpapsizeCat)
			{
				filter = "Size = '" + size.ToString ().Replace("'", "''") + "'";
				DataRow[] rows =				dataTablePaperCatalog.Select(filter);
				if(rows.Length > 0)
				{
					size.usedInCatalog = true;
				}
			}

			// issue event to cause all controls on all forms to be updated
			if (catalogLoadNoErr)
			{
				PaperCatChangedEventArgs issueArgs = new PaperCatChangedEventArgs ();
				issueArgs.PaperCatSizes = this.lpapsizeCat;
				issueMultiCastEvent.onpaperCatChangedEvent( this, issueArgs );
			}

			// theoretically, this is the best way to do this. but it has no visual effect
			dataTablePaperCatalog.AcceptChanges();
		}
		
		/// <summary>
		/// Shows the engine's default paper name and sets the checkbox: it is indeterminate and
		/// disabled when the current row is the default, unchecked and enabled for any other row,
		/// and disabled when the grid is empty.
		/// </summary>
		private void GetDefaultPaper()
		{
			this.mvarJm.GetDefault(ref defaultPaper);
			this.labelDefaultPaper.Text = defaultPaper;

			if (dataViewPaperCatalog.Count > 0)
			{
				// Column 1 is Name, because column 0 is the hidden PaperDefIndex.
				if (this.dataGridPaperCatalog[this.dataGridPaperCatalog.CurrentRowIndex,1].ToString() == defaultPaper)
				{
					this.checkBoxDefaultPaper.CheckState = CheckState.Indeterminate;
					this.checkBoxDefaultPaper.Enabled = false;
				}
				else
				{
					this.checkBoxDefaultPaper.Checked = false;
					this.checkBoxDefaultPaper.Enabled = true;
				}
			}
			else
			{
				this.checkBoxDefaultPaper.CheckState = CheckState.Indeterminate;
				this.checkBoxDefaultPaper.Enabled = false;
				this.checkBoxDefaultPaper.Checked = false;
			}
		}



		/// <summary>
		/// Builds the grid style whose column styles map to the table columns by name. Their order
		/// here, with precollated before punch, is the display order, independent of the table's
		/// column order.
		/// </summary>
		private void AddCustomDataTableStyle()
		{
			// One empty context menu is shared by the name, color, weight and type editors; it
			// replaces their default menus, so right-click offers no items.
			ContextMenu		tsContextMenu = new ContextMenu();

			DataGridTableStyle ts = new DataGridTableStyle();
			ts.MappingName = "PaperCatalog";
			ts.AlternatingBackColor = System.Drawing.Color.LightGray;
			
			DataGridTextBoxColumn indexColumn = new DataGridTextBoxColumn();
			indexColumn.MappingName = "PaperDefIndex";
			// Width 0 keeps the definition index out of sight while it stays in the row.
			indexColumn.Width = 0;
			
			DataGridTextBoxColumn nameColumn = new DataGridTextBoxColumn();
			nameColumn.HeaderText = StrResource.GetLabel("eLabel_NameWithHotKeyOnN").TrimEnd(':');
			nameColumn.MappingName = "Name";
			//the magic number of 31 came from the jse; we refered to it as
			//MAX_NUM_NAME_CHARACTERS in the prototype version.
			nameColumn.TextBox.MaxLength = Constants.MAX_NUM_NAME_BYTES;
			// Every key typed into a name cell passes through TextBox_KeyPress, which enforces the
			// byte limit and allowed characters.
			nameColumn.TextBox.KeyPress += new KeyPressEventHandler(TextBox_KeyPress);
			nameColumn.TextBox.ContextMenu = tsContextMenu;

			// The size combo is a drop-down list, so only sizes in defFileSizeArrayList can be
			// picked; the column receives the form's add, duplicate-check and modified-state
			// callbacks.
			DataGridComboBoxColumn sizeColumn = new DataGridPaperSizeComboBoxColumn(new ComboValueAdded(SizeComboValueChanged),
			                                                                        new CheckSizeDup(this.CheckForSizeDup), new SetGridState(SetSaveCatalogState));
			sizeColumn.HeaderText = StrResource.GetLabel("ePaperSizeLabel").TrimEnd(':');
			sizeColumn.MappingName = "Size";
			//strangely .MaxLength must be set here in addition to the loation that it initializes
			//the string array content - don't know why the latter isn't enough but it isn't.
			sizeColumn.TextBox.MaxLength = Constants.MAX_NUM_SIZENAMEDIMENSIONS_CHARS;
			sizeColumn.ColumnComboBox.Items.Clear();
			// The DataSource is the same ArrayList instance that the suspend and resume calls
			// refresh; assigning a new list object elsewhere would leave the combo showing the old
			// one.
			sizeColumn.ColumnComboBox.DataSource = defFileSizeArrayList;
			sizeColumn.ColumnComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			sizeColumn.ColumnComboBox.MaxDropDownItems =  30;
			//strangely .MaxLength must be set here in addition to the loation that it initializes
			//the string array content - don't know why the latter isn't enough but it isn't.
			sizeColumn.ColumnComboBox.MaxLength = Constants.MAX_NUM_SIZENAMEDIMENSIONS_CHARS;

			DataGridComboBoxColumn colorColumn = new DataGridWordCompleteComboBoxColumn(new ComboValueAdded(ColorComboValueChanged)
			                                                                            , new SetGridState(SetSaveCatalogState));
			// Color and type accept typed values limited to the Number_1Alpha category and to
			// MaxByteCnt bytes, and AllowEmptyCell false refuses an empty cell.
			colorColumn.CategoryNum = JSEmanaged.JSE_IsCategoryNumType.Number_1Alpha; // vs like 2Alpha which contains 1Alpha
			colorColumn.MaxByteCnt = Constants.MAX_NUM_COLOR_BYTES;
			colorColumn.AllowEmptyCell = false;
			colorColumn.HeaderText = StrResource.GetLabel("ePaperColorLabel").TrimEnd(':');
			colorColumn.MappingName = "Color";
			colorColumn.ColumnComboBox.Items.Clear();
			colorColumn.ColumnComboBox.DataSource = defColorArrayList;
			colorColumn.ColumnComboBox.DropDownStyle = ComboBoxStyle.DropDown;
			colorColumn.ColumnComboBox.MaxDropDownItems =   15;
			colorColumn.ColumnComboBox.MaxLength =  Constants.MAX_NUM_COLOR_BYTES;
			colorColumn.ColumnComboBox.ContextMenu = tsContextMenu;
			colorColumn.TextBox.MaxLength = Constants.MAX_NUM_COLOR_BYTES;
			
			DataGridComboBoxColumn weightColumn = new DataGridWordCompleteComboBoxColumn(new ComboValueAdded(WeightComboValueChanged)
			                                                                             , new SetGridState(SetSaveCatalogState));
			// KeysToIgnore is the regular expression \D, which matches any non-digit, so only
			// digits go into weight cells.
			weightColumn.KeysToIgnore =  "\\D";
			//this value came from v1.4 of the SMB spec
			weightColumn.MaxByteCnt = Constants.MAX_NUM_WEIGHT_CHARS;
			weightColumn.AllowEmptyCell = false;
			weightColumn.HeaderText = StrResource.GetLabel("ePaperWeightLabel").TrimEnd(':');
			weightColumn.MappingName = "Weight";
			weightColumn.ColumnComboBox.Items.Clear();
			weightColumn.ColumnComboBox.DataSource = defWeightArrayList;
			weightColumn.ColumnComboBox.DropDownStyle = ComboBoxStyle.DropDown;
			weightColumn.ColumnComboBox.MaxDropDownItems =  15;
			//this 3 came from v1.4 of the SMB spec
			weightColumn.ColumnComboBox.MaxLength = Constants.MAX_NUM_WEIGHT_CHARS;
			weightColumn.ColumnComboBox.ContextMenu = tsContextMenu;
			weightColumn.TextBox.MaxLength = Constants.MAX_NUM_WEIGHT_CHARS;
			
			DataGridComboBoxColumn typeColumn = new DataGridWordCompleteComboBoxColumn(new ComboValueAdded(TypeComboValueChanged)
			                                                                           , new SetGridState(SetSaveCatalogState));
			typeColumn.CategoryNum = JSEmanaged.JSE_IsCategoryNumType.Number_1Alpha;
			typeColumn.MaxByteCnt = Constants.MAX_NUM_TYPE_BYTES;
			typeColumn.AllowEmptyCell = false;
			typeColumn.HeaderText = StrResource.GetLabel("ePaperTypeLabel").TrimEnd(':');
			typeColumn.MappingName = "Type";
			typeColumn.ColumnComboBox.Items.Clear();
			typeColumn.ColumnComboBox.DataSource = defTypeArrayList;
			typeColumn.ColumnComboBox.DropDownStyle = ComboBoxStyle.DropDown;		
			typeColumn.ColumnComboBox.MaxDropDownItems =  15;
			typeColumn.ColumnComboBox.MaxLength = Constants.MAX_NUM_TYPE_BYTES;
			typeColumn.ColumnComboBox.ContextMenu = tsContextMenu;
			typeColumn.TextBox.MaxLength = Constants.MAX_NUM_TYPE_BYTES;
			// Mode, punch and precollated use fixed localized items; their text must equal the
			// labels that UpdateJSEPaperCatalog compares when saving.
			DataGridComboBoxColumn modeColumn = new DataGridComboBoxColumn(new SetGridState(SetSaveCatalogState));
			modeColumn.HeaderText = StrResource.GetLabel("eLabel_Mode").TrimEnd(':');
			modeColumn.MappingName = "Mode";
			modeColumn.ColumnComboBox.Items.Clear();
			modeColumn.ColumnComboBox.Items.Add(StrResource.GetLabel("eInserterLabel"));
			modeColumn.ColumnComboBox.Items.Add(StrResource.GetLabel("eLabel_1Sided"));
			modeColumn.ColumnComboBox.Items.Add(StrResource.GetLabel("ePaperTwoSidedLabel"));
			modeColumn.ColumnComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

			DataGridComboBoxColumn punchColumn = new DataGridComboBoxColumn(new SetGridState(SetSaveCatalogState));
			punchColumn.HeaderText = StrResource.GetLabel("eLabel_PunchAllowed").TrimEnd(':');
			punchColumn.MappingName = "Punch";
			punchColumn.ColumnComboBox.Items.Clear();
			punchColumn.ColumnComboBox.Items.Add(StrResource.GetLabel("eLabel_Yes"));
			punchColumn.ColumnComboBox.Items.Add(StrResource.GetLabel("eLabel_No"));
			punchColumn.ColumnComboBox.DropDownStyle = ComboBoxStyle.DropDownList;

			DataGridComboBoxColumn preCollatedColumn = new DataGridComboBoxColumn(new SetGridState(SetSaveCatalogState));
			preCollatedColumn.HeaderText = StrResource.GetLabel("eLabel_Precollated").TrimEnd(':');
			preCollatedColumn.MappingName = "PreCollated";
			preCollatedColumn.ColumnComboBox.Items.Clear();
			preCollatedColumn.ColumnComboBox.Items.Add(StrResource.GetLabel("eLabel_Yes"));
			preCollatedColumn.ColumnComboBox.Items.Add(StrResource.GetLabel("eLabel_No"));
			preCollatedColumn.ColumnComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			// Row height follows the combo box height plus 4 pixels so a combo fits inside a row.
			ts.PreferredRowHeight = preCollatedColumn.ColumnComboBox.Height + 4;
			ts.GridColumnStyles.AddRange(new DataGridColumnStyle[] {indexColumn, nameColumn, sizeColumn, colorColumn, weightColumn, typeColumn, modeColumn, preCollatedColumn, punchColumn});
			this.dataGridPaperCatalog.TableStyles.Add(ts);
		}

		/// <summary>
		/// Adds the four roots in fixed order, 0 size, 1 color, 2 weight, 3 type, and their child
		/// arrays. Every handler that uses Nodes[n] or attributeNodeIndex depends on this order.
		/// </summary>
		private void ShowTreeViewAttributeChoices()
		{
			this.treeviewAttributeChoices.BeginUpdate();
			this.treeviewAttributeChoices.TreeViewNodeSorter = null;	// Mono sorts every Add while a sorter is set, so a reload would mix up the roots
			
			string treeNodeType = StrResource.GetLabel("ePaperSizeLabel").TrimEnd(':');
			treeviewAttributeChoices.Nodes.Add(treeNodeType);
			treeviewAttributeChoices.Nodes[0].Nodes.AddRange(this.defFileSizeTreeNodeArray);
			//don't want the treeview control to automatically sort then nodes. We have our own sorting mechanism.
			this.treeviewAttributeChoices.Sorted = false;

			treeNodeType = StrResource.GetLabel("ePaperColorLabel").TrimEnd(':');
			treeviewAttributeChoices.Nodes.Add(treeNodeType);
			treeviewAttributeChoices.Nodes[1].Nodes.AddRange(this.defColorTreeNodeArray);
			//don't want the treeview control to automatically sort then nodes. We have our own sorting mechanism.
			this.treeviewAttributeChoices.Sorted = false;
						
			treeNodeType = StrResource.GetLabel("ePaperWeightLabel").TrimEnd(':');
			treeviewAttributeChoices.Nodes.Add(treeNodeType);
			treeviewAttributeChoices.Nodes[2].Nodes.AddRange(this.defWeightTreeNodeArray);
			//don't want the treeview control to automatically sort then nodes. We have our own sorting mechanism.
			this.treeviewAttributeChoices.Sorted = false;
			
			treeNodeType = StrResource.GetLabel("ePaperTypeLabel").TrimEnd(':');
			treeviewAttributeChoices.Nodes.Add(treeNodeType);
			treeviewAttributeChoices.Nodes[3].Nodes.AddRange(this.defTypeTreeNodeArray);

			//install custom treeview sorting so we can sort by side as opposed to alphabetically
			this.treeviewAttributeChoices.TreeViewNodeSorter = new NodeSorter(AssemblyInfo.Product
			                                                                  , PaperCatalogFileName);

			this.treeviewAttributeChoices.EndUpdate();
		}

		#endregion

		#region Helper Methods
		
		/// <summary>
		/// Scans the children of one root for a node whose Text equals newValue exactly, case
		/// included; on the first match it shows the message for that category and returns true.
		/// </summary>
		private bool CheckForTreeNodeDup(object newValue, PCU_TreeNodeItem treeNodeIndex)
		{
			TreeNodeCollection nodes = treeviewAttributeChoices.Nodes;
			IEnumerator myEnumerator = nodes[(int)treeNodeIndex].Nodes.GetEnumerator();
			bool found = false;
			
			while (myEnumerator.MoveNext() && !found)
			{
				if( ((TreeNode)(myEnumerator.Current)).Text == newValue.ToString() )
				{
					found = true;
					switch (treeNodeIndex)
					{
						case PCU_TreeNodeItem.Size:
							MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_SizeAlreadyExists"));
							break;
						case PCU_TreeNodeItem.Color:
							MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_ColorAlreadyExists"));
							break;
						case PCU_TreeNodeItem.Weight:
							MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_WeightAlreadyExists"));
							break;
						case PCU_TreeNodeItem.Type:
							MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_TypeAlreadyExists"));
							break;
						default:
							MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_ProgramError"));
							break;
					}			
				}
			}

			return found;
		}
	
		/// <summary>
		/// A false result from the engine is shown through DisplayJSEError; the caller has already
		/// updated the tree and lists either way.
		/// </summary>
		private void AddAttributeToJSE(JSE_PropertyValues inAttributeType, string inAttributeValue)
		{
			bool result = mvarJm.AddAttribute((int)inAttributeType,inAttributeValue);
			if(result == false)
			{
				DisplayJSEError();
			}
		}			
		
		/// <summary>
		/// Same pattern for removal; the caller removes the tree node whether or not the engine
		/// call succeeds.
		/// </summary>
		private void DeleteAttributeFromJSE(JSE_PropertyValues inAttributeType, string inAttributeValue)
		{
			bool result = mvarJm.DeleteAttribute((int)inAttributeType,inAttributeValue);
			if(result == false)
			{
				DisplayJSEError();
			}
		}			
		
		/// <summary>
		/// Refreshes the form after the engine has loaded another catalog. The table handlers and
		/// CurrentCellChanged are detached while everything is cleared and refilled, so the refill
		/// runs no duplicate-name, default-name or new-row logic; they are attached again at the
		/// end.
		/// </summary>
		private void LoadNewCatalog()
		{

			// The freshly loaded catalog starts unmodified.
			SetSaveCatalogState(false);
			this.dataTablePaperCatalog.ColumnChanged -= new DataColumnChangeEventHandler(dataTablePaperCatalog_ColumnChanged);
			this.dataTablePaperCatalog.ColumnChanging -= new DataColumnChangeEventHandler(dataTablePaperCatalog_ColumnChanging);
			this.dataGridPaperCatalog.CurrentCellChanged -= new EventHandler(dataGridPaperCatalog_CurrentCellChanged);
			// An edit still open in the grid is dropped first: Mono's cell editor would keep the
			// old catalog's text and later write it into the new one.
			dataGridPaperCatalog.EndEdit(dataGridPaperCatalog.TableStyles[0].GridColumnStyles[dataGridPaperCatalog.CurrentCell.ColumnNumber], dataGridPaperCatalog.CurrentRowIndex, true);

			//remove old catalog items from the gui widgets - otherwise old contents
     		//remain as cruft in the gui
			defColorArrayList.Clear();
			// All lists, tree nodes, rows and sizes are emptied first; otherwise the refill below
			// would append to the old catalog's entries.
			defFileSizeArrayList.Clear();
			defTypeArrayList.Clear();
			defWeightArrayList.Clear();
			treeviewAttributeChoices.Nodes.Clear();
			dataTablePaperCatalog.Clear();
			this.lpapsizeCat.Clear();

			// Same order as initInternalData without CreatePapCatDataTable: sizes must be read
			// before rows so the in-use flags can be set, and the tree needs the node arrays
			// filled first.
			GetPaperSizeAttributes();
			GetPaperAttributeData();
			PopulatePapCatDataTable();
			ShowTreeViewAttributeChoices();
			GetDefaultPaper();
 			this.dataTablePaperCatalog.ColumnChanged += new DataColumnChangeEventHandler(dataTablePaperCatalog_ColumnChanged);
			this.dataTablePaperCatalog.ColumnChanging += new DataColumnChangeEventHandler(dataTablePaperCatalog_ColumnChanging);
			this.dataGridPaperCatalog.CurrentCellChanged += new EventHandler(dataGridPaperCatalog_CurrentCellChanged);
			// Moves focus off the grid and tree after the reload.
			this.buttonOpenCatalog.Focus();
			// The reloaded file becomes the one reopened at the next start in mode 0.
			Settings.Default.PcuLastOpenedFile = PaperCatalogFileName;
			Settings.Default.Save();
		}
	
		// sets PaperCatModified and the Save menu item on this form.
		// saveCatalogState is set to true or false depending on whether or not the
		// catalog has been modified (or saved) respectively.
		private void SetSaveCatalogState(bool saveCatalogState)
		{
			
			// Keeps the flag and the Save menu item in step; every change of modified state goes
			// through here.
			this.PaperCatModified = saveCatalogState;
			tsmiSave.Enabled = saveCatalogState;
		}

		// simply here to flush back to file when the select mouse event calls it
		public void SavePaperCatalog()
		{
			// Focus moves off the grid before the save starts.
			this.buttonOpenCatalog.Focus();
			
			// Writes nothing when UpdateJSEPaperCatalog finds no changes; then the modified state
			// is left as it was.
			if(UpdateJSEPaperCatalog(PaperCatalogFileName) == true)
			{
				if (this.mvarJm.SetDefaultPaper(this.defaultPaper) == false)
				{
					DisplayJSEError();
				}
				// The modified state is cleared only when the engine reports that the catalog file
				// was saved.
				if (this.mvarJm.SaveCatalogSafe(PaperCatalogFileName) == false)
				{
					DisplayJSEError();
				}
				else	// assume success
				{					
					SetSaveCatalogState(false);
				}
			}
		}
		/// <summary>
		/// Asks about unsaved changes and returns true only for Cancel. Yes saves first and No
		/// discards; both return false even if the save fails.
		/// </summary>
		public bool PromptForUnsavedChanges(){
			bool cancelled = false;
			
			DialogResult saveResult=MessageBox.Show(
			                                        StrResource.GetMessage("msg_UnsavedPCUChanges"),
			                                        AssemblyInfo.Product,
			                                        MessageBoxButtons.YesNoCancel,
			                                        MessageBoxIcon.Exclamation);
			if(saveResult==DialogResult.Yes)
			{
				this.SavePaperCatalog();
			}else if(saveResult==DialogResult.Cancel)
			{
				cancelled = true;
			}
			
			return cancelled;
		}
		
		/// <summary>
		/// this method update the JSE paper catalog forom values in paperCat DataTable.  We assume the following for adding:
		/// 
		/// 1) papercatalog datatable paper size is of the form e.[I|M]W_H
		/// 2) all size, color, weight, type values have been set in JSE
		/// 3) mode is one of the following: "Both Sides", "Front Only", "Inserter Only"
		/// 4) no blank string or spaces in size, weight, or type
		/// </summary>
		private bool UpdateJSEPaperCatalog(string paperCatalogFileName)
		{
			
			// Pushes the grid into the engine when anything changed and returns true in that case.
			// The engine's media are removed and every view row is added back in view order; sizes
			// and attributes must already exist in the engine.
			bool result=false;	// return false if no changes to paperCat DataTable
			
			//JSE properties
			int	modeCat = (int) JSEmanaged.JSE_PropertyValues.paperSide2;
			int	punchCat = 1;
			int	preCollatedCat = 0;
			int	weightCat = 0;
			
			// EndCurrentEdit commits a cell edit still open in the grid, so GetChanges below sees
			// it.
			BindingManagerBase bm = (CurrencyManager)this.BindingContext[this.dataViewPaperCatalog];
			bm.EndCurrentEdit();
			
			// Data table is considered dirty if:
			//	1) a row was deleted or modified according to the dataview/datatable
			//  2) the catalog has been flagged as modified
			//  3) rows were added beyond what the JSE holds
			DataTable changedDT = this.dataTablePaperCatalog.GetChanges(DataRowState.Deleted | DataRowState.Modified);
			// Added rows are not in this GetChanges filter, so new rows count through the row
			// count: with 5 engine media and 6 rows the catalog is dirty.
			if( (changedDT != null) || paperCatalogModified || (this.dataTablePaperCatalog.Rows.Count > this.mvarJm.GetNumOfMedia()))
			{
				result = true;
				// AcceptChanges removes deleted rows for good before the view is walked.
				this.dataTablePaperCatalog.AcceptChanges();
				
				//remove all media in memory and add them back to just act as a flush
				for ( int i = this.mvarJm.GetNumOfMedia(), j=0 ; j < i ; j++ )
				{
					mvarJm.DeletePaper(0);	// always delete idx 0 and paprCat will decrease in size like array
				}
				
				
				// Rows are added in the view's current order, so grid order, including reordering
				// by drag, becomes the saved order.
				for (int i=0; i < this.dataViewPaperCatalog.Count; i++)
				{
					if ( this.dataViewPaperCatalog[i]["Mode"].ToString() == StrResource.GetLabel("eInserterLabel"))
						//inserter - 0
					{
						modeCat = (int) JSEmanaged.JSE_PropertyValues.printerInserter;
					}
					else if ( this.dataViewPaperCatalog[i]["Mode"].ToString() == StrResource.GetLabel("eLabel_1Sided"))
						//1-sided - 1
					{
						modeCat = (int) JSEmanaged.JSE_PropertyValues.paperSide1;
					}
					else if ( this.dataViewPaperCatalog[i]["Mode"].ToString() == StrResource.GetLabel("ePaperTwoSidedLabel"))
						//2-sided - 2
					{
						modeCat = (int) JSEmanaged.JSE_PropertyValues.paperSide2;
					}

					// set punch
					if (this.dataViewPaperCatalog[i]["Punch"].ToString() == StrResource.GetLabel("eLabel_Yes")) // punch - 1
					{
						punchCat = 1;
					}
					else	// "No" - 0
					{
						punchCat = 0;
					}
 
					// set precollated
					if (this.dataViewPaperCatalog[i]["PreCollated"].ToString() == StrResource.GetLabel("eLabel_Yes")) // precollated - 1
					{
						preCollatedCat = 1;
					}
					else	// "No" - 0
					{
						preCollatedCat = 0;
					}

					// set weight
					if (this.dataViewPaperCatalog[i]["Weight"].ToString() == "*")
					{
						weightCat = 0;
					}
					else
					{
						// Any weight other than "*" is parsed as an integer; the weight column and
						// text box accept digits only.
						weightCat = int.Parse ( this.dataViewPaperCatalog[i]["Weight"] as string);
					}

					// PaperSize is built back from the Size display text, so that text format must
					// round-trip with what PopulatePapCatDataTable writes and what
					// PaperSize.ToString() gives.
					PaperSize papSize = new PaperSize(this.dataViewPaperCatalog[i]["Size"].ToString());
					
					// A failed AddPaper shows the engine error for that row and the loop goes on
					// with the next row.
					if (mvarJm.AddPaper( this.dataViewPaperCatalog[i]["Name"].ToString(),
					                     // Paper Name displayed to user
					                     this.dataViewPaperCatalog[i]["Color"].ToString(),
					                     // Paper Color
					                     this.dataViewPaperCatalog[i]["Type"].ToString(),
					                     // Paper Type
					                     Convert.ToSingle(papSize.Width.ToDecimal()),
					                     Convert.ToSingle(papSize.Length.ToDecimal()),
					                     (int)papSize.JseUnit,              // jse unit
					                     weightCat, 		// Paper Weight
					                     modeCat , 			// duplex option
					                     preCollatedCat, 	// precollated; 1 = on, 0 = off
					                     punchCat) == false )		// punchable
						this.DisplayJSEError();
				}
			}
			return result;
		}

		//need this method because right now its possible for event handlers other
		//than the post object edited handler (ie GotFocus) to modify the catalog
		//and not trigger the saveCatalogState property.
		public void UpdateFileMenu()
		{
			// Reapplies the current flag so the Save menu item matches it after handlers that
			// change the catalog without going through SetSaveCatalogState.
			if (PaperCatModified == true)
			{
				this.SetSaveCatalogState(true);
			}
			else
			{
				this.SetSaveCatalogState(false);
			}
		}
		
		private void DisplayJSEError()
		{
			// Reads the engine's error code and puts it in place of %d, for example code 12 turns
			// "%d" into "12". Clearing the engine error afterwards makes the next CheckForError
			// report only new errors.
			int jseError = mvarJm.CheckForError();
			string theError = StrResource.GetMessage("msg_PaperCatalogAccessError");
			string theNewError = theError.Replace("%d", jseError.ToString());
			MessageManager.instance.ShowErrorMessage(theNewError);
			mvarJm.Clear_JSE_Controller_Error();
		}

		private void DisplayJSEWarning()
		{
			// Same as DisplayJSEError for the engine's warning code and message, and the warning
			// is cleared afterwards.
			int jseWarning = mvarJm.CheckForWarning();
            string theWarning = StrResource.GetMessage("eMessage_SizeNameHasInvalidChars");
			string theNewWarning = theWarning.Replace("%d", jseWarning.ToString());
			MessageManager.instance.ShowErrorMessage(theNewWarning);
			mvarJm.Clear_JSE_Controller_Warning();
		}

		/// <summary>
		/// Returns true, with a beep, to reject a paste into the given text box. A paste is
		/// rejected when its characters fall outside categoryNum or it would exceed maxByteCnt
		/// bytes; with a maxByteCnt of 0 or less only the category check runs. No Unicode text on
		/// the clipboard, or an exception while reading it, gives false.
		/// </summary>
		private bool CheckPasteData(TextBox theTextBox, JSE_IsCategoryNumType categoryNum, int maxByteCnt)
		{
			string pasteStr = null;      // clipboard text
			string docString = null;		   // text doc textBox.Text after inserting ClipBoard text
			IDataObject dataObj = null;
			try
			{
				dataObj = Clipboard.GetDataObject();
				// check for permission OLE exception
			}
			catch
			{
			}
			if (dataObj != null && dataObj.GetDataPresent(DataFormats.UnicodeText))
			{
				pasteStr = (string) dataObj.GetData(DataFormats.UnicodeText);
			}

			// Without a selection the check is paste bytes plus existing bytes: with a limit of
			// 19, existing "Blue" (4 bytes) plus a 16-byte paste gives 20 and is rejected.
			if (pasteStr != null)
			{
				if (theTextBox.SelectedText.Length > 0)
				{
					docString = theTextBox.Text.ToString();
					docString = docString.Replace(theTextBox.SelectedText, pasteStr);
				}
				
			 	if (JSEmanaged.StringCategoryVerifier.IsCategory(pasteStr, pasteStr.Length, categoryNum) == false)
			 	{
             		System.Console.Beep();
			 		return true;
			 	}
			 	
			    // The first byte check is the clipboard text alone; with a selection, the text
			    // after replacement is checked instead of the sum.
			    if (maxByteCnt > 0)
			    {
			    	if (utf8.GetByteCount(pasteStr) > maxByteCnt)
			    		// first check if the clipboard string is longer than the max cnt
			    	{
			    		System.Console.Beep();
			    		return true;
			    	}

			    	if (theTextBox.SelectedText.Length > 0)
			    	{
			    		if (utf8.GetByteCount(docString) > maxByteCnt)
			    			// find out if the edit string is bigger than the max cnt
			    		{
			    			System.Console.Beep();
			    			return true;
			    		}
			    	}
			    	else if ((theTextBox.SelectedText.Length == 0) && (utf8.GetByteCount(pasteStr) + utf8.GetByteCount(theTextBox.Text) > maxByteCnt))
			    	{
			    		System.Console.Beep();
			    		return true;
			    	}
			    }
			}
			return false;
		}
		
		/// <summary>
		/// First-time setup after the engine holds a catalog. It sizes the lists from the engine
		/// counts, enables the editing controls, runs the full load sequence including table
		/// creation, and attaches the table handlers only after the rows are in, so loading does
		/// not fire them.
		/// </summary>
		private void initInternalData()
		{
			//fill up the page with widgets separate from the store/
			//retrieve of the paper cat data.

			this.defFileSizeArrayList = new ArrayList(mvarJm.GetNumberOfDefinitions()+1);
			this.defFileSizeTreeNodeArray =   new TreeNode[mvarJm.GetNumberOfDefinitions()];
			
			this.defWeightArrayList = new ArrayList (mvarJm.GetNumOfWeightAttributes());
			this.defWeightTreeNodeArray = new TreeNode [mvarJm.GetNumOfWeightAttributes()];
			
			this.defTypeArrayList = new ArrayList (mvarJm.GetNumOfTypeAttributes());
			this.defTypeTreeNodeArray = new TreeNode [mvarJm.GetNumOfTypeAttributes()];
			
			this.defColorArrayList = new ArrayList(mvarJm.GetNumOfColorAttributes());	
			this.defColorTreeNodeArray = new TreeNode [mvarJm.GetNumOfColorAttributes()];

			//make sure no grayed-out controls when the mdi parent pointer changes (like from a
			//null mdi parent to a regular mdi parent
			this.dataGridPaperCatalog.Enabled = true;
			this.treeviewAttributeChoices.Enabled = true;
			this.userControlPaperSize.Enabled = true;
			this.checkBoxDefaultPaper.Enabled = true;
			this.textBoxMediaWeight.Enabled = true;
			this.textBoxMediaType.Enabled = true;
			this.textBoxMediaColor.Enabled = true;		
					
			//this is set elsewhere but just in case
			this.SetSaveCatalogState(false);
			GetPaperSizeAttributes();
			GetPaperAttributeData();
			CreatePapCatDataTable();
			PopulatePapCatDataTable();
			ShowTreeViewAttributeChoices();
			GetDefaultPaper();
			// start() on the custom grid runs after the table is bound and filled.
			this.dataGridPaperCatalog.start();				

			// attached here rather than in PopulatePapCatDataTable() because if an error occurs on the catalog
			// load, then we don't want control handlers attached
			this.dataTablePaperCatalog.RowDeleting += new DataRowChangeEventHandler(dataTablePaperCatalog_RowDeleting);
			this.dataTablePaperCatalog.ColumnChanged += new DataColumnChangeEventHandler(dataTablePaperCatalog_ColumnChanged);
			this.dataTablePaperCatalog.RowDeleted += new DataRowChangeEventHandler(dataTablePaperCatalog_RowDeleted);
			this.dataTablePaperCatalog.ColumnChanging += new DataColumnChangeEventHandler(dataTablePaperCatalog_ColumnChanging);

			Settings.Default.PcuLastOpenedFile = PaperCatalogFileName;
			Settings.Default.Save();
		}
		#endregion

		#region the Combo Value Changed Event Handlers
		/// <summary>
		/// Callback from the size column with new size text. It adds the size to lpapsizeCat and
		/// broadcasts it, inserts it into the size list after index 0, adds a tree node and creates
		/// the engine definition; no duplicate check is made here.
		/// </summary>
		private void SizeComboValueChanged(object newValue)
		{
			PaperSize tempPaperSize = new PaperSize(newValue as string);

			this.lpapsizeCat.Add(tempPaperSize);
			// issue event to cause all controls on all forms to be updated
			PaperCatChangedEventArgs issueArgs = new PaperCatChangedEventArgs ();
			issueArgs.PaperCatSizes = this.lpapsizeCat;
			this.issueMultiCastEvent.onpaperCatChangedEvent( this, issueArgs );

			BindingManagerBase bm = BindingContext[this.defFileSizeArrayList];    // suspend binding
			bm.SuspendBinding();

			// Append the new item and sort all but the first entry in the list
			this.defFileSizeArrayList.Add(tempPaperSize.ToString());
			// Sort from index 1 keeps "Add size..." as the first combo entry.
			this.defFileSizeArrayList.Sort(1, defFileSizeArrayList.Count-1, null);
			
			bm.ResumeBinding();		// resume binding done after you add values to list

			this.treeviewAttributeChoices.Nodes[0].Nodes.Add(new TreeNode(tempPaperSize.ToString()));

			if (this.mvarJm.AddPaperDefinition(Decimal.ToSingle(tempPaperSize.Width.ToDecimal()),
			                                   Decimal.ToSingle(tempPaperSize.Length.ToDecimal()),
			                                   (int)tempPaperSize.JseUnit,
			                                   tempPaperSize.Name ) == false)
			{
				DisplayJSEError();
			}
		}

		/// <summary>
		/// Callback from the color column. The value is put in the bound list and sorted; the tree
		/// node and engine attribute are added only when no color child already has the same text.
		/// </summary>
		private void ColorComboValueChanged(object newValue)
		{
			BindingManagerBase bm = BindingContext[this.defColorArrayList];    // suspend binding
			bm.SuspendBinding();
			this.defColorArrayList.Add(newValue);
			this.defColorArrayList.Sort();
			// When the list is modified, update it to include this new enumeration into list

		    bm.ResumeBinding();

			if (this.CheckForTreeNodeDup(newValue, PCU_TreeNodeItem.Color) == false)
			{
				this.treeviewAttributeChoices.Nodes[1].Nodes.Add(new TreeNode(newValue.ToString()));

				AddAttributeToJSE(JSE_PropertyValues.printerMediaColor, newValue.ToString());
			} 
		}

		/// <summary>
		/// Callback from the weight column; the list keeps its first entry and the rest is ordered
		/// by WeightSorter, and the tree and engine are updated only for a new weight.
		/// </summary>
		private void WeightComboValueChanged(object newValue)
		{
			BindingManagerBase bm = BindingContext[this.defWeightArrayList];    // suspend binding
			bm.SuspendBinding();

			// Append the new item and sort all but the first entry in the list
			this.defWeightArrayList.Add(newValue);
			this.defWeightArrayList.Sort(1, defWeightArrayList.Count-1
			                             , new WeightSorter(AssemblyInfo.Product, PaperCatalogFileName)
			);
			
			bm.ResumeBinding();		// resume binding done after you add values to list

			if (this.CheckForTreeNodeDup(newValue, PCU_TreeNodeItem.Weight) == false)
			{
				this.treeviewAttributeChoices.Nodes[2].Nodes.Add(new TreeNode(newValue.ToString()));

				AddAttributeToJSE(JSE_PropertyValues.printerMediaWeight, newValue.ToString());
			}
		}

		/// <summary>
		/// Callback from the type column; same pattern as the color callback, with tree root 3 and
		/// the engine's type attribute.
		/// </summary>
		private void TypeComboValueChanged(object newValue)
		{
			BindingManagerBase bm = BindingContext[this.defTypeArrayList];    // suspend binding
			bm.SuspendBinding();
			this.defTypeArrayList.Add(newValue);
			this.defTypeArrayList.Sort();
			// When the list is modified, update it to include this new enumeration into list
			bm.ResumeBinding();

			if (this.CheckForTreeNodeDup(newValue, PCU_TreeNodeItem.Type) == false)
			{
				this.treeviewAttributeChoices.Nodes[3].Nodes.Add(new TreeNode(newValue.ToString()));

				AddAttributeToJSE(JSE_PropertyValues.printerMediaType, newValue.ToString());
			}
		}
		#endregion
		/// <summary>
		/// Check the given size against each size in the PCU.  Returns true if
		/// an existing size is equal to it for the given check type.
		/// </summary>
		private bool CheckForSizeDup(PaperSize papsizeIn, PMA_SizeCheckType checkType)
		{
			// Parses each Size child's text back into a PaperSize and returns true on the first
			// one equal under checkType; SizeOrName, used when adding, treats matching dimensions
			// or a matching name as a duplicate.
			TreeNodeCollection nodes = this.treeviewAttributeChoices.Nodes;
			foreach(TreeNode papsizeStrNode in nodes[0].Nodes)
			{
				PaperSize papsizeTst = new PaperSize(papsizeStrNode.Text);
				if (papsizeTst.IsEqualTo(papsizeIn, checkType))
					return true;
			}
			return false;
		}
		#region attribute controls and datagrid event handlers
		/// <summary>
		/// Row order changed by drag, and order is saved, so the catalog counts as modified.
		/// </summary>
		private void DragDropWasDone()
		{
			SetSaveCatalogState(true);
		}

		/// <summary>
		/// Selects the clicked node and calls AfterSelect directly, so clicking the node that is
		/// already selected still refreshes the editor; when selection does change, AfterSelect
		/// runs twice with the same result.
		/// </summary>
		private void treeviewAttributeChoices_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			//force the after select handling for the clicked node
			TreeViewEventArgs newEventArgs = new TreeViewEventArgs(e.Node,
			                                                       TreeViewAction.ByMouse);

		    e.Node.TreeView.SelectedNode = e.Node;

		    this.treeViewAttributeChoices_AfterSelect(sender,newEventArgs);

		}

		/// <summary>
		/// Shows the editor panel for the chosen category. A root clears the editor and disables
		/// Add and Delete; a child loads its value into the editor and enables Delete only when no
		/// catalog row uses it.
		/// </summary>
		private void treeViewAttributeChoices_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if (e.Node.Parent == null )
			{


				// attributeNodeIndex is the root index, 0 size, 1 color, 2 weight, 3 type; the Add
				// and Delete handlers switch on it.
				this.attributeNodeIndex = e.Node.Index;
				switch (e.Node.Index)
				{
					case 0:  //size section
						// Null width and length keep Add disabled, because
						// userControlPaperSize_DataChanged enables it only when both are set.
						this.userControlPaperSize.SizeName = "";
						this.userControlPaperSize.SizeWidth = null;
						this.userControlPaperSize.SizeLength = null;
						this.groupBoxMediaSize.BringToFront();
						this.userControlPaperSize.TabStop = true;
						this.textBoxMediaColor.TabStop = false;
						this.textBoxMediaType.TabStop = false;
						this.textBoxMediaWeight.TabStop = false;
						break;
					case 1:
						this.textBoxMediaColor.Text = "";
						this.groupBoxMediaColor.BringToFront();
						this.textBoxMediaColor.TabStop = true;
						this.userControlPaperSize.TabStop = false;
						this.textBoxMediaType.TabStop = false;
						this.textBoxMediaWeight.TabStop = false;
						break;
					case 3:
						this.textBoxMediaType.Text = "";
						this.groupBoxMediaType.BringToFront();
						this.textBoxMediaType.TabStop = true;
						this.userControlPaperSize.TabStop = false;
						break;
					case 2:
						this.textBoxMediaWeight.Text = "";
						this.groupBoxMediaWeight.BringToFront();
						this.textBoxMediaWeight.TabStop = true;
						this.userControlPaperSize.TabStop = false;
						break;
				}

				//if this tree node has no parenet then it is a root node and is eligible
				//neither for editing or deletion

				this.buttonAddPaper.Enabled = false;
				this.buttonDeletePaper.Enabled = false;
			}
			else
			{
				this.attributeNodeIndex = e.Node.Parent.Index;
				this.valueBeingModified = e.Node.Text.ToString();
				switch (e.Node.Parent.Index)
				{
					case 0:
						// The editor switches to the node's unit, so an inch size is edited in
						// inches even on a metric system.
						PaperSize paperSize = new PaperSize (e.Node.Text);

						if (paperSize.TypeOfUnit == typeof(Inch))
						{
							userControlPaperSize.TypeOfUnit = typeof(Inch);
						}
						else
						{
							userControlPaperSize.TypeOfUnit = typeof(Millimeter);
						}

						this.userControlPaperSize.SizeName = paperSize.Name;
						this.userControlPaperSize.SizeWidth = paperSize.Width;
						this.userControlPaperSize.SizeLength = paperSize.Length;
						this.groupBoxMediaSize.BringToFront();
						break;
					case 1:
						this.textBoxMediaColor.Text = e.Node.Text.ToString();
						this.groupBoxMediaColor.BringToFront();
						break;
					case 3:

						this.textBoxMediaType.Text = e.Node.Text.ToString();
						this.groupBoxMediaType.BringToFront();
						break;
					case 2:


						this.textBoxMediaWeight.Text = e.Node.Text.ToString();
						this.groupBoxMediaWeight.BringToFront();
						break;
				}

				// Size use is checked by exact text over the view; color, type and weight use
				// Select filters. A "*" value in the editor also counts as used, so "*" cannot be
				// deleted.
				bool inUse = false;
				String filter = "";
				TreeNode treeNode = this.treeviewAttributeChoices.SelectedNode;
				switch (this.attributeNodeIndex)
				{
					case 0:


						// non use check with out case issue
						for (int n=0; n < this.dataViewPaperCatalog.Count; n++)
						{
							if (this.dataViewPaperCatalog[n].Row["Size"].ToString() == treeNode.Text.ToString())
							{

								inUse =true;
								break;
							}
						}
						break;
					case 1:
						filter = "color = '"+treeNode.Text.ToString().Replace("'", "''")+"'";
						
						DataRow[] rows =
							dataTablePaperCatalog.Select(filter);
						if(rows.Length > 0 ||
						   (this.textBoxMediaColor.Text.ToString() == "*"))
						{
							inUse =true;
						}
						break;
					case 3:
						filter = "type = '"+treeNode.Text.ToString().Replace("'", "''")+"'";
						
						DataRow[] rows1 =
							dataTablePaperCatalog.Select(filter);
						if(rows1.Length > 0 ||
						    (this.textBoxMediaType.Text.ToString() == "*"))
						{
							inUse =true;
						}
						break;
					case 2:
						filter = "weight = '"+treeNode.Text.ToString().Replace("'", "''")+"'";
						
						DataRow[] rows2 =
							dataTablePaperCatalog.Select(filter);
						if(rows2.Length > 0 ||
						    (this.textBoxMediaWeight.Text.ToString() == "*"))
						{
							inUse =true;
						}
						break;
				}

				// Selecting an existing value never enables Add; Add comes back only when the
				// editor text changes.
				this.buttonAddPaper.Enabled = false;
				if (inUse == false)
				{
					this.buttonDeletePaper.Enabled = true;
				}
				else
				{
					this.buttonDeletePaper.Enabled = false;
				}
			}
		}


		//We need to trap this move instead of using the more concise "After_Select"
		//because the latter will sometimes be invoked while the TreeView still has
		//focus and will result in an illegal "Edit TreeView_on_top_of_add_effort"

		//Another problem is that if we don't double trap - by having a second event
		//trigger as well, we don't posses enough state to re-do the edit effort
		//if the user simply goes from one failed edit back to the same failed edit
		//again.
		//so we *have* to use both events and the stuff that would normally
		//be trapped in After select, has to be done twice, once here, once there.
		private void treeViewAttributeChoices_Click(object sender, EventArgs e)
		{
			// Redoes AfterSelect's in-use check when the same child is clicked again, so the
			// Delete button follows rows edited since that child was first selected.
			if (this.treeviewAttributeChoices.SelectedNode != null &&
			    (this.treeviewAttributeChoices.SelectedNode.Text.ToString() == this.valueBeingModified) &&
			    this.treeviewAttributeChoices.SelectedNode.Parent != null)
			{
				bool inUse = false;
				String filter = "";
				TreeNode treeNode = this.treeviewAttributeChoices.SelectedNode;
				switch (this.attributeNodeIndex)
				{
					case 0:
						// non use check with out case issue
						for (int n=0; n < this.dataViewPaperCatalog.Count; n++)
						{
							if (this.dataViewPaperCatalog[n].Row["Size"].ToString() == treeNode.Text.ToString())
							{
								inUse =true;
								break;
							}
						}
						break;
					case 1:
						filter = "color = '"+treeNode.Text.ToString().Replace("'", "''")+"'";
						DataRow[] rows =
							dataTablePaperCatalog.Select(filter);
						if(rows.Length > 0 ||
						   (this.textBoxMediaColor.Text.ToString() == "*"))
						{
							inUse =true;
						}
						break;
					case 3:
						filter = "type = '"+treeNode.Text.ToString().Replace("'", "''")+"'";
						DataRow[] rows1 =
							dataTablePaperCatalog.Select(filter);
						if(rows1.Length > 0 ||
						   (this.textBoxMediaType.Text.ToString() == "*"))
						{
							inUse =true;
						}
						break;
					case 2:
						filter = "weight = '"+treeNode.Text.ToString().Replace("'", "''")+"'";
						DataRow[] rows2 =
							dataTablePaperCatalog.Select(filter);
						if(rows2.Length > 0 ||
						   (this.textBoxMediaWeight.Text.ToString() == "*"))
						{
							inUse =true;
						}
						break;
				}


				this.buttonAddPaper.Enabled = false;
				if (inUse == false)
				{
					this.buttonDeletePaper.Enabled = true;
				}
				else
				{
					this.buttonDeletePaper.Enabled = false;
				}
			}
		}
		
		
		/// <summary>
		/// Adds the editor's value to the selected category. A size is checked against all sizes,
		/// created in the engine first and stops on failure before the tree or lists change; it is
		/// then added to tree, list, lpapsizeCat and broadcast. Color, weight and type go to tree
		/// and engine unless a child already has that text. A value new to the bound list is also
		/// added there and its node selected.
		/// </summary>
		private void buttonAddPaper_Click(object sender, EventArgs e)
		{
			String newItem = "";
			BindingManagerBase bm;
			// Shared by the color, type and weight cases; one click runs only one case, so it
			// starts at 0 each time.
			int foundNodePos = 0;
			//first it goes through the preliminary checks to see if the newitem is already in use
			//if it is already in use then there definitly no need to do the manditory write ot file stuff
			//however if it isn't then we'd better call SetSaveCatalogState.
			switch (this.attributeNodeIndex)
			{
				case 0:
				{
					PaperSize paperSize = this.userControlPaperSize.GetPaperSize();
					
					// SizeOrName rejects a new size whose dimensions or name match an existing
					// one.
					if (this.CheckForSizeDup ( paperSize, PMA_SizeCheckType.SizeOrName ) == false)
					{
						// Width and length are passed in the size's own unit, together with its
						// unit code.
						if (this.mvarJm.AddPaperDefinition((float)paperSize.Width.ToDecimal(),
						                                   (float)paperSize.Length.ToDecimal(),
						                                   (int)paperSize.JseUnit,
						                                   paperSize.Name) == false)
						{
							DisplayJSEError();
							break;
						}

						// The tree node is added only after the engine accepted the definition, so
						// the two stay in step.
						this.treeviewAttributeChoices.Nodes[attributeNodeIndex].Nodes.Add
							(new TreeNode(paperSize.ToString()));
						SetSaveCatalogState(true);

						int nodePos = 0;
						if ( defFileSizeArrayList.IndexOf ( paperSize.ToString()) == notFound)
						{
							bm = BindingContext[this.defFileSizeArrayList];    // suspend binding
							bm.SuspendBinding();
							// Append the new item and sort all but the first entry in the list
							this.defFileSizeArrayList.Add(paperSize.ToString()); 
							this.defFileSizeArrayList.Sort(1, defFileSizeArrayList.Count-1, null);
							bm.ResumeBinding();		// resume binding done after you add values to list

							TreeNodeCollection nodes = treeviewAttributeChoices.Nodes;
							IEnumerator myEnumerator = nodes[this.attributeNodeIndex].Nodes.GetEnumerator();

							bool found = false;
							// nodePos counts children until the match; break leaves before the
							// increment, so a match at the third child gives nodePos 2.
							while (myEnumerator.MoveNext() && !found)
							{
								if( ((TreeNode)(myEnumerator.Current)).Text == paperSize.ToString() )
								{
									found = true;
									break;
								}
								nodePos++;
							}
							if (found)
							{
								treeviewAttributeChoices.SelectedNode = treeviewAttributeChoices.Nodes[attributeNodeIndex].Nodes[nodePos];
								treeviewAttributeChoices.Focus();
							}
						}

						// lpapsizeCat receives the size even when its text was already in the
						// combo list, and every listener gets the updated list.
						lpapsizeCat.Add(paperSize);
						// issue event to cause all controls on all forms to be updated
						PaperCatChangedEventArgs issueArgs = new PaperCatChangedEventArgs ();
						issueArgs.PaperCatSizes = this.lpapsizeCat;
						this.issueMultiCastEvent.onpaperCatChangedEvent( this, issueArgs );
					}
					else
					{
						MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_SizeAlreadyExists"));
					}
					break;
				}

				case 1:
					newItem = this.textBoxMediaColor.Text;
					if (this.CheckForTreeNodeDup(newItem, PCU_TreeNodeItem.Color) == false)
					{

						this.treeviewAttributeChoices.Nodes[attributeNodeIndex].Nodes.Add(new TreeNode(newItem));

						AddAttributeToJSE(JSE_PropertyValues.printerMediaColor, newItem);
						SetSaveCatalogState(true);
					}

					// Runs even when the tree already had the color, so a value missing only from
					// the bound list is added there too.
					if ( defColorArrayList.IndexOf ( newItem ) == notFound)
					{

						bm = BindingContext[this.defColorArrayList];    // suspend binding
						bm.SuspendBinding();

						// Append the new item and sort the list
						this.defColorArrayList.Add(newItem);
						this.defColorArrayList.Sort();

						bm.ResumeBinding();		// resume binding done after you add values to list

						TreeNodeCollection nodes = treeviewAttributeChoices.Nodes;
						IEnumerator myEnumerator = nodes[this.attributeNodeIndex].Nodes.GetEnumerator();

						bool found = false;
						while (myEnumerator.MoveNext() && !found)
						{
							if( ((TreeNode)(myEnumerator.Current)).Text == newItem.ToString() )
							{
								found = true;
								break;
							}
							foundNodePos++;
						}
						if (found)
						{
							treeviewAttributeChoices.SelectedNode = treeviewAttributeChoices.Nodes[attributeNodeIndex].Nodes[foundNodePos];
							treeviewAttributeChoices.Focus();
						}
					}

					break;

				case 3:
					newItem = this.textBoxMediaType.Text;
					if (this.CheckForTreeNodeDup(newItem, PCU_TreeNodeItem.Type) == false)
					{


						this.treeviewAttributeChoices.Nodes[attributeNodeIndex].Nodes.Add(new TreeNode(newItem));

						AddAttributeToJSE(JSE_PropertyValues.printerMediaType, newItem);
						SetSaveCatalogState(true);
					}

					if ( defTypeArrayList.IndexOf ( newItem ) == notFound)
					{

						bm = BindingContext[this.defTypeArrayList];    // suspend binding
						bm.SuspendBinding();

						// Append the new item and sort the list
						this.defTypeArrayList.Add(newItem);
						this.defTypeArrayList.Sort();

						bm.ResumeBinding();		// resume binding done after you add values to list

						TreeNodeCollection nodes = treeviewAttributeChoices.Nodes;
						IEnumerator myEnumerator = nodes[this.attributeNodeIndex].Nodes.GetEnumerator();

						bool found = false;
						while (myEnumerator.MoveNext() && !found)
						{
							if( ((TreeNode)(myEnumerator.Current)).Text == newItem.ToString() )
							{
								found = true;
								break;
							}
							foundNodePos++;
						}
						if (found)
						{
							treeviewAttributeChoices.SelectedNode = treeviewAttributeChoices.Nodes[attributeNodeIndex].Nodes[foundNodePos];
							treeviewAttributeChoices.Focus();
						}
					}
					break;
				case 2: //refering to the weight Section
					newItem = this.textBoxMediaWeight.Text;
					if (this.CheckForTreeNodeDup(newItem, PCU_TreeNodeItem.Weight) == false)
					{


						this.treeviewAttributeChoices.Nodes[attributeNodeIndex].Nodes.Add(new TreeNode(newItem));

						AddAttributeToJSE(JSE_PropertyValues.printerMediaWeight, newItem);
						SetSaveCatalogState(true);

					}

					if ( defWeightArrayList.IndexOf ( newItem ) == notFound)
					{

						bm = BindingContext[this.defWeightArrayList];    // suspend binding
						bm.SuspendBinding();

						// Append the new item and sort all but the first entry in the list
						this.defWeightArrayList.Add (newItem);
						this.defWeightArrayList.Sort(1 , defWeightArrayList.Count-1
						                             , new WeightSorter(AssemblyInfo.Product, PaperCatalogFileName)
						);

						bm.ResumeBinding();		// resume binding done after you add values to list

						TreeNodeCollection nodes = treeviewAttributeChoices.Nodes;
						IEnumerator myEnumerator = nodes[this.attributeNodeIndex].Nodes.GetEnumerator();

						bool found = false;
						while (myEnumerator.MoveNext() && !found)
						{
							if( ((TreeNode)(myEnumerator.Current)).Text == newItem.ToString() )
							{
								found = true;
								break;
							}
							foundNodePos++;
						}
						if (found)
						{
							treeviewAttributeChoices.SelectedNode = treeviewAttributeChoices.Nodes[attributeNodeIndex].Nodes[foundNodePos];
							treeviewAttributeChoices.Focus();
						}
					}
					break;
			}

		}
		
		/// <summary>
		/// Removes the selected child value unless a catalog row uses it, in which case the in-use
		/// message is shown after the switch. Removal covers the bound list, the engine and the
		/// tree node; sizes also leave lpapsizeCat and are broadcast.
		/// </summary>
		private void buttonDeletePaper_Click(object sender, EventArgs e)
		{
			bool inUse = false;
			String filter = "";
			BindingManagerBase bm;
			string paperPoints  = "";
			string paperCenPtWidth  = "";
			int paperUnits = 0;
			string paperAlias = "";
			int iResult = -1;
			
			// Acts only when the tree's node collection can be changed and a node is selected.
			if ((this.treeviewAttributeChoices.Nodes.IsReadOnly == false) )
			{
				if (this.treeviewAttributeChoices.SelectedNode != null)
				{
					TreeNode treeNode = this.treeviewAttributeChoices.SelectedNode;
					switch (this.attributeNodeIndex)
					{
						case 0:						
							PaperSize paperSize = new PaperSize
                                (treeNode.Text);
							// non use check with out case issue
							for (int i=0; i < this.dataViewPaperCatalog.Count; i++)
							{
								if (this.dataViewPaperCatalog[i].Row["Size"].ToString() == treeNode.Text.ToString())
								{
									inUse =true;
									break;
								}
							}
							if(inUse == true)
							{
								break;
							}
							else
							{
								// The modified flag is set only when the value was found in the
								// bound list.
								if ( defFileSizeArrayList.IndexOf ( treeNode.Text ) != notFound)
								{
									bm = BindingContext[this.defFileSizeArrayList];    // suspend binding
									bm.SuspendBinding();

									// Delete the item from list
									this.defFileSizeArrayList.Remove ( treeNode.Text );

									bm.ResumeBinding();		// resume binding done after you remove values from list
									SetSaveCatalogState(true);

								}

								// first get the size in the import units rather than the loadUnits
								for (int i = 0; i < this.mvarJm.GetNumberOfDefinitions(); i++)
								{

									iResult = this.mvarJm.GetPaperDisplaySizeFromDefFile(i,
									                                                     ref paperPoints,
									                                                     ref paperCenPtWidth,
									                                                     ref paperUnits,
									                                                     ref paperAlias);
									// 0 is the engine's success code; the on-file size is built
									// from the raw strings and unit, not the two-digit text used
									// for display.
									if(iResult == 0)
									{
										PaperSize paperSizeOnFile;
										paperSizeOnFile = new PaperSize(paperAlias, paperPoints,
										                                       paperCenPtWidth, (JSE_Namespace) paperUnits);
										// Every definition equal in size and name to the selected
										// node is deleted from the engine; a failed delete shows
										// the error.
										if ((paperSizeOnFile.IsEqualTo(paperSize, PMA_SizeCheckType.SizeAndName) == true)&&
										    !mvarJm.DeletePaperDefinition(i))
										{
											DisplayJSEError();
										}
									}
								}

								// Removes the first matching size and breaks right away, because
								// continuing a foreach over a List after Remove would throw.
								foreach (PaperSize spapsize in lpapsizeCat)
								{
									if (spapsize.IsEqualTo(paperSize, PMA_SizeCheckType.SizeAndName))
									{
										lpapsizeCat.Remove(spapsize);
										break;
									}
								}
								treeNode.Remove();		// the node sits under a root; Mono removes only direct children by collection

								// issue event to cause all controls on all forms to be updated
								PaperCatChangedEventArgs issueArgs = new PaperCatChangedEventArgs ();
								issueArgs.PaperCatSizes = this.lpapsizeCat;
								this.issueMultiCastEvent.onpaperCatChangedEvent( this, issueArgs );
							}
							break;
						case 1:
							filter = "color = '"+treeNode.Text.ToString().Replace("'", "''")+"'";
							
							DataRow[] rows =
								dataTablePaperCatalog.Select(filter);
							// A color used by any row is kept; only an unused color leaves the
							// list, the engine and the tree.
							if(rows.Length > 0)
							{
								inUse =true;
							}
							else
							{
								if ( defColorArrayList.IndexOf ( treeNode.Text ) != notFound)
								{
									bm = BindingContext[this.defColorArrayList];    // suspend binding
									bm.SuspendBinding();

									// Delete the item from list
									this.defColorArrayList.Remove ( treeNode.Text );

									bm.ResumeBinding();		// resume binding done after you remove values from list
									SetSaveCatalogState(true);
								}

								DeleteAttributeFromJSE(JSE_PropertyValues.printerMediaColor, treeNode.Text);
								treeNode.Remove();
							}
							break;
						case 3:
							filter = "type = '"+treeNode.Text.ToString().Replace("'", "''")+"'";
							
							DataRow[] rows1 =
								dataTablePaperCatalog.Select(filter);
							if(rows1.Length > 0)
							{
								inUse =true;
							}
							else
							{
								if ( defTypeArrayList.IndexOf ( treeNode.Text ) != notFound)
								{
									bm = BindingContext[this.defTypeArrayList];    // suspend binding
									bm.SuspendBinding();

									// Delete the item from list
									this.defTypeArrayList.Remove ( treeNode.Text );

									bm.ResumeBinding();		// resume binding done after you remove values from list
									SetSaveCatalogState(true);
								}
								DeleteAttributeFromJSE(JSE_PropertyValues.printerMediaType, treeNode.Text);
								treeNode.Remove();
							}
							break;					
						case 2:
							filter = "weight = '"+treeNode.Text.ToString().Replace("'", "''")+"'";
							
							DataRow[] rows2 =
								dataTablePaperCatalog.Select(filter);
							if(rows2.Length > 0)
							{
								inUse =true;
							}
							else
							{
								if ( defWeightArrayList.IndexOf ( treeNode.Text ) != notFound)
								{

									bm = BindingContext[this.defWeightArrayList];    // suspend binding
									bm.SuspendBinding();

									// Delete the item from list
									this.defWeightArrayList.Remove ( treeNode.Text );

									bm.ResumeBinding();		// resume binding done after you remove values from list

									SetSaveCatalogState(true);
								}
								DeleteAttributeFromJSE(JSE_PropertyValues.printerMediaWeight, treeNode.Text);
								treeNode.Remove();

							}
						break;
						default:
							MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_ProgramError"));
							break;

					}
					if (inUse == true)
					{
						MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_17006"));


					}
				}
			}
		}

		/// <summary>
		/// Opens another catalog after asking about unsaved changes. When the engine already loaded
		/// cleanly, the new file is loaded and the form refreshed; if the rows cannot be read, the
		/// previous file is loaded again, or with no previous file the form is cleared and
		/// disabled. Otherwise the form is built for the first time with initInternalData.
		/// </summary>
		private void menuItemOpen_Click(object sender, System.EventArgs e)
		{
			//if the user has made changes, prompt for save as well as all the other
			//catalog opens in other manager apps.
			bool cancelled = false;
			if (PaperCatModified)
			{
				cancelled = this.PromptForUnsavedChanges();
			}
			if (!cancelled)
			{
				if (System.IO.File.Exists(PaperCatalogFileName))
				{
					// The current file path is given as the initial directory when that file
					// exists.
					openFileDialogPaperCat.InitialDirectory = PaperCatalogFileName;
				}
				openFileDialogPaperCat.Filter = StrResource.GetLabel("eLabel_CatFiles") + " (*.cat)|*.cat";
				openFileDialogPaperCat.Title = StrResource.GetLabel("eLabel_SelectPaperCatFile");
				openFileDialogPaperCat.FileName = "";
				if(openFileDialogPaperCat.ShowDialog() == DialogResult.OK)
				{
					Cursor.Current = Cursors.WaitCursor;
					if(jseCreatedNoErr)
					{
						string previousFileName;
						// Kept so a catalog whose rows fail to load can be replaced by the one
						// open before.
						previousFileName = PaperCatalogFileName;
						// The form is left untouched when the engine refuses the file.
						if (this.mvarJm.LoadCatalogSafe(openFileDialogPaperCat.FileName.ToString()) == false)
						{
							DisplayJSEError();
						}
						else
						{
							PaperCatalogFileName = openFileDialogPaperCat.FileName;
							this.dataGridPaperCatalog.Enabled = true;
							this.treeviewAttributeChoices.Enabled = true;
							this.userControlPaperSize.Enabled = true;
							this.tsmiSaveAs.Enabled = true;
							this.checkBoxDefaultPaper.Enabled = true;
							this.textBoxMediaWeight.Enabled = true;
							this.textBoxMediaType.Enabled = true;
							this.textBoxMediaColor.Enabled = true;
							LoadNewCatalog();
							if (catalogLoadNoErr == false)
							{
								DisplayJSEError();
								// Reset before the reload so the reload's own result can be
								// checked.
								catalogLoadNoErr = true;
								if (previousFileName != "")
								{
									this.mvarJm.LoadCatalogSafe(previousFileName);
									PaperCatalogFileName = previousFileName;
									LoadNewCatalog();
									if (catalogLoadNoErr == false)
									{
										DisplayJSEError();
										catalogLoadNoErr = true;
									}
								}
								else
								{
									// With no earlier file to return to, every editor is disabled
									// and emptied, and the path is blanked.
									this.DisableWidgets();
									this.ClearCatalogDataTables();
								}
							}
						}
					}
					else
					{
						if (this.mvarJm.LoadCatalogSafe(openFileDialogPaperCat.FileName.ToString()) == false)
						{
							DisplayJSEError();
						}
						else
						{
							PaperCatalogFileName = openFileDialogPaperCat.FileName;
							initInternalData();
							if (catalogLoadNoErr == false)
							{
								DisplayJSEError();
								catalogLoadNoErr = true;
							}
							// After this first successful load, later opens take the
							// LoadNewCatalog path.
							jseCreatedNoErr = true;
						}
					}
					Cursor.Current = Cursors.Default;
				}
			}
		}

		private void DisableWidgets()
		{
			// Blocks editing until a catalog loads; menuItemOpen_Click enables these controls
			// again after a successful open.
			this.dataGridPaperCatalog.Enabled = false;
			this.treeviewAttributeChoices.Enabled = false;
			this.userControlPaperSize.Enabled = false;
			this.tsmiSaveAs.Enabled = false;
			this.checkBoxDefaultPaper.Enabled = false;
			this.textBoxMediaWeight.Enabled = false;
			this.textBoxMediaType.Enabled = false;
			this.textBoxMediaColor.Enabled = false;
		}
		
		private void ClearCatalogDataTables()
		{
			// Empties every view of the catalog and blanks the path through the property setter,
			// which also clears the text box.
			defColorArrayList.Clear();
			defFileSizeArrayList.Clear();
			defTypeArrayList.Clear();
			defWeightArrayList.Clear();
			treeviewAttributeChoices.Nodes.Clear();
			dataTablePaperCatalog.Clear();
			this.lpapsizeCat.Clear();
			PaperCatalogFileName = "";
		}

		/// <summary>
		/// The wait cursor covers the save; SavePaperCatalog writes only when something changed.
		/// </summary>
		private void menuItemSave_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			this.SavePaperCatalog();
			Cursor.Current = Cursors.Default;
		}
		
		/// <summary>
		/// Saves the catalog under a new name with its attribute and definition files, then reloads
		/// it from there so it becomes the open catalog. The reload clears the modified state; a
		/// failed save only shows the engine error.
		/// </summary>
		private void menuItemSaveAs_Click(object sender, System.EventArgs e)
		{
			bool afterPathFixupSavedOk = false;
			string saveAsDefFName = "";
			saveFileDialogPaperCat.InitialDirectory = PaperCatalogFileName;
			saveFileDialogPaperCat.Filter = StrResource.GetLabel("eLabel_CatFiles") + " (*.cat)|*.cat";
			saveFileDialogPaperCat.Title = StrResource.GetLabel("eLabel_SavePaperCatAs");
			saveFileDialogPaperCat.FileName = PaperCatalogFileName;
			
			if(saveFileDialogPaperCat.ShowDialog() == DialogResult.OK)
			{
				Cursor.Current = Cursors.WaitCursor;
				//user may have saved file with different ext than .cat
				//get the name of the def file for saving.
				string fName = saveFileDialogPaperCat.FileName.ToUpper();
				// The search runs on an upper-case copy so any case of ".cat" matches:
				// "C:\a\Papers.Cat" gives "C:\a\Papers.def", and a name without ".cat" such as
				// "C:\a\Papers.txt" gives "C:\a\Papers.txt.def".
				int posPeriod = fName.LastIndexOf(".CAT");
				if (posPeriod < 0)
				{
					posPeriod = saveFileDialogPaperCat.FileName.Length;
				}
				saveAsDefFName = saveFileDialogPaperCat.FileName.Substring(0,posPeriod) + ".def";
				
				this.buttonOpenCatalog.Focus();
				// The rows go to the engine before the three files are written, so the saved files
				// hold the grid's contents.
				this.UpdateJSEPaperCatalog(saveFileDialogPaperCat.FileName);
				if (this.mvarJm.SetDefaultPaper(this.defaultPaper) == false)
				{
					DisplayJSEError();
				}

				// && stops at the first failure, so the later files are not written after an
				// earlier one fails.
				if ((this.mvarJm.SaveCatalog(saveFileDialogPaperCat.FileName))
				    && this.mvarJm.SaveAttributes(saveFileDialogPaperCat.FileName)
				    && this.mvarJm.SavePaperDefinitions(saveAsDefFName))
					afterPathFixupSavedOk = true;

				if (afterPathFixupSavedOk)
				{
					// Reloading from the new path makes it the catalog that later Save and Open
					// calls use.
					if(this.mvarJm.LoadCatalogSafe(saveFileDialogPaperCat.FileName.ToString()) == false)
					{
						DisplayJSEError();
					}
					else
					{						
						PaperCatalogFileName = saveFileDialogPaperCat.FileName.ToString();
						LoadNewCatalog();
					}
				}
				else
				{
					DisplayJSEError();
				}
				Cursor.Current = Cursors.Default;
			}
		}
		
		/// <summary>
		/// when the new-row line of the grid becomes current, a new paper with a unique
		/// default name and default attributes is added and selected.
		/// </summary>
		private void dataGridPaperCatalog_CurrentCellChanged(object sender, System.EventArgs e)
		{
			DataRow[] rows;
			String newName = "";
			String filter = "";
			// On the new-row line rowNum equals the number of current rows; an empty table gets no
			// automatic row.
			rowNum = this.dataGridPaperCatalog.CurrentCell.RowNumber;
			
			// Sets the default view to current rows, so deleted rows are not counted in tableSize.
			dataTablePaperCatalog.DefaultView.RowStateFilter = DataViewRowState.CurrentRows;
			
			int tableSize = dataTablePaperCatalog.DefaultView.Count;
			if ((rowNum == tableSize)&&(tableSize != 0))
			{
				SetSaveCatalogState(true);
				string initPaperName = StrResource.GetLabel("eLabel_Paper");
				// Takes the first free name "Paper1", "Paper2" and so on up to 9999; if all are
				// taken newName stays empty and the loaded row is deleted again below.
				for (int i=1; i<10000; i++)
				{
					filter = "name = '"
						+ StrResource.GetLabel("eLabel_Paper") + i + "'";
					rows = dataTablePaperCatalog.Select(filter);
					if (rows.Length == 0)
					{
						newName = initPaperName + i;
						break;
					}
				}
				// Index 1 of the size list skips the "Add size..." entry kept at index 0, and
				// index 1 of the weight list skips the "*" kept at index 0. The color and type
				// lists have no such entry, so their first value is taken.
				object [] newItem =  {0
					                     , newName
					                     , this.defFileSizeArrayList[1]
					                     , this.defColorArrayList[0]
					                     , this.defWeightArrayList[1]
					                     , this.defTypeArrayList[0]
					                     , StrResource.GetLabel("ePaperTwoSidedLabel")
					                     , StrResource.GetLabel("eLabel_No")
					                     , StrResource.GetLabel("eLabel_No")
				                     };
				try
				{
					// LoadDataRow with true accepts the row at once, so it is not in GetChanges;
					// the row-count check and the flag set above are what make save write it.
					dataTablePaperCatalog.BeginLoadData();
					DataRow newRow = dataTablePaperCatalog.LoadDataRow(newItem, true);
					dataTablePaperCatalog.EndLoadData();
					for (int i=0; i<this.dataViewPaperCatalog.Count; i++)
					{
						if (this.dataViewPaperCatalog[i].Row.Equals(newRow))
						{
							if (newName == "")
							{
								dataViewPaperCatalog.Delete(i);
							}
							else
							{
								// Moves the grid's current position onto the new row.
								this.BindingContext[this.dataGridPaperCatalog.DataSource].Position = i;
							}
						}
					}
				}
				catch (Exception)
				{
					MessageManager.instance.ShowWarningMessage( StrResource.GetMessage("eMessage_PaperNameExists"));
				}
			}

			//below is a workaround because there is no workable mouse click event for the data grid so something visual
			//can happen on the default paper label box and to the checkbox itself.
			try
			{
				// Column 1 is Name; an exception here, such as an index past the last row, is only
				// written to the console.
				if ( dataGridPaperCatalog[rowNum,1].ToString() == this.defaultPaper)
				{
					this.checkBoxDefaultPaper.CheckState = CheckState.Indeterminate;
					this.checkBoxDefaultPaper.Enabled = false;
				}
				else
				{
					this.checkBoxDefaultPaper.CheckState = CheckState.Unchecked;
					this.checkBoxDefaultPaper.Enabled = true;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("exception in formPcu currentcellchanged event '{0}'",ex);
			}
		}

		private void dataGridPaperCatalog_Enter(object sender, EventArgs e)
		{
			// Entering the grid disables the tree's Delete button; selecting a tree child enables
			// it again.
			if (this.buttonDeletePaper.Enabled)
			{
				this.buttonDeletePaper.Enabled = false;
			}
		}
		
		
		private void dataGridPaperCatalog_Click(object sender, EventArgs e)
		{
			
			// Reads selection from the currency manager's list, and marks the checkbox
			// indeterminate if any selected row is the default paper.
			CurrencyManager cm = (CurrencyManager) this.BindingContext[this.dataGridPaperCatalog.DataSource, this.dataGridPaperCatalog.DataMember];
			DataView dv = (DataView) cm.List;
			for (int i=0; i < dv.Count; i++)
			{
				if (this.dataGridPaperCatalog.IsSelected(i))
				{
					if ( dataGridPaperCatalog[i,1].ToString() == this.defaultPaper)
					{
						this.checkBoxDefaultPaper.CheckState = CheckState.Indeterminate;
						this.checkBoxDefaultPaper.Enabled = false;
						break;
					}
				}
			}

			if (this.buttonDeletePaper.Enabled)
			{
				this.buttonDeletePaper.Enabled = false;
			}

		}

		private void dataGridPaperCatalog_Leave(object sender, EventArgs e)
		{
			// Clears the highlight on the grid's current row; skipped for an empty view.
			if (this.dataViewPaperCatalog.Count > 0)
			{
				//we unconditionally unselect that because leaving the control we don't need the selection highlight.
				this.dataGridPaperCatalog.UnSelect(this.BindingContext[this.dataGridPaperCatalog.DataSource].Position);
			}
		}

		/// <summary>
		/// Decides the startup catalog again, creating the engine with that name even when the file
		/// is missing, and builds the form only if the engine reports no error. A load with
		/// unreadable rows leaves the form cleared and disabled; FormPCU_Shown reports what went
		/// wrong.
		/// </summary>
		private void FormPCU_Load(object sender, EventArgs e)
		{
			this.FormBorderStyle = FormBorderStyle.None;
			if (Preferences.Default.Monochrome_Startup_PcuStartupMode == 0)
			{
				if (File.Exists(Settings.Default.PcuLastOpenedFile))
				{
					PaperCatalogFileName = Settings.Default.PcuLastOpenedFile;
				}
				else
				{
					catalogFileNotFound = true;
					catalogLastOpenedFileNotFound = true;
				}
			}
			else
			{
				if (File.Exists(Preferences.Default.Monochrome_Startup_PcuUserDefFile))
				{
					PaperCatalogFileName = Preferences.Default.Monochrome_Startup_PcuUserDefFile;
				}
				else
				{
					catalogFileNotFound = true;
					catalogDefaultFileNotFound = true;
				}
			}
			// PaperCatalogFileName may still be empty here when no startup file was found; the
			// engine's error code then decides whether the form is built.
			mvarJm = new JSEmanaged.JSE(PaperCatalogFileName, "English", true);
			jseInstantiateErr = mvarJm.CheckForError();
			if(jseInstantiateErr == 0)
			{
				this.initInternalData();
				jseCreatedNoErr = true;
				if (catalogLoadNoErr == false)
				{
					this.DisableWidgets();
					this.ClearCatalogDataTables();
				}
			}
			jseInstantiateWarning = mvarJm.CheckForWarning ();
		}

		private void dataTablePaperCatalog_RowDeleting(object sender, DataRowChangeEventArgs e)
		{
			// Any row deletion marks the catalog modified.
			if (paperCatalogModified == false)
			{
				SetSaveCatalogState(true);
			}
		}

		private void dataTablePaperCatalog_RowDeleted(object sender, DataRowChangeEventArgs e)
		{
			DataRow[] rows;
			string filter = "";
			// Every flag is reset and then set again from the remaining rows, so a size whose last
			// row was deleted becomes unused; the result is broadcast.
			foreach (PaperSize size in lpapsizeCat)
			{
				size.usedInCatalog = false;
				filter = "Size = '" + size.ToString ().Replace("'", "''") + "'";
				rows = dataTablePaperCatalog.Select(filter);
				if(rows.Length > 0)
				{
					size.usedInCatalog = true;
				}
			}

			// issue event to cause all controls on all forms to be updated
			PaperCatChangedEventArgs issueArgs = new PaperCatChangedEventArgs ();
			issueArgs.PaperCatSizes = this.lpapsizeCat;
			this.issueMultiCastEvent.onpaperCatChangedEvent( this, issueArgs );

		}

		private void dataTablePaperCatalog_ColumnChanging(object sender, DataColumnChangeEventArgs e)
		{
			// Only a change of PaperDefIndex arms the in-use recount in ColumnChanged.
			if (e.Column.ColumnName == "PaperDefIndex")
			{
				this.sizeChange = true;
			}
		}

		/// <summary>
		/// Checks edits of Name: an empty name is refused and the current value restored, and a
		/// name held by another row cancels the edit. Renaming the default row moves defaultPaper
		/// to the new name. A Size change accepts the row and, once armed by ColumnChanging,
		/// recounts which sizes are used and broadcasts them.
		/// </summary>
		private void dataTablePaperCatalog_ColumnChanged(object sender, DataColumnChangeEventArgs e)
		{
			bool dupNameFound = false;
			bool setCheckDefaultPaper = false;

			// check if new paper name in column Name is a duplicate(within PCU)
			if (e.Row.RowState != DataRowState.Detached)
			{
				if (e.Column.ColumnName == "Name" && e.ProposedValue.ToString() == "")
				{
                    MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_NullPaperName"));
					e.Row["Name"] = e.Row["Name", DataRowVersion.Current];
				}
				else if ((e.Column.ColumnName == "Name") && (e.ProposedValue.ToString() != ""))
				{
					foreach (DataRow row in dataTablePaperCatalog.Rows)
					{
						if (e.Row != row)
						{
							if (row.RowState != DataRowState.Deleted)
							{
								// Other rows are compared by their Current version; deleted rows
								// are skipped.
								if (e.ProposedValue.ToString() == row["Name", DataRowVersion.Current].ToString())
								{
                                    MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_PaperNameExists"));
									dupNameFound = true;
									break;
								}
							}
						}
						else
						{
							if (row.RowState != DataRowState.Deleted)
							{
								// The edited row's Current version still holds the name from
								// before this edit, so a match means the default paper is being
								// renamed.
								if (row["Name", DataRowVersion.Current].ToString() == this.defaultPaper)
								{
									setCheckDefaultPaper = true;
								}
							}
						}
					}
				}

				// change paper name
				if (dupNameFound)
				{
					e.Row.CancelEdit();
				}
				else
				{
					if (setCheckDefaultPaper)
					{
						this.defaultPaper = e.ProposedValue.ToString();
						this.labelDefaultPaper.Text = this.defaultPaper;
					}
					try
					{
						if (e.Column.ColumnName == "Size")
						{
							// Accepting the row right after a Size change keeps that change out of
							// GetChanges(Modified) in UpdateJSEPaperCatalog.
							e.Row.AcceptChanges();
						}
					}
					catch (System.Exception exception)
					{
						string msg1 = exception.Message;
						string msg2 = StrResource.GetMessage("msg_ProgramError");
						MessageManager.instance.ShowErrorMessage(msg1 + "\n" + msg2);
					}

					if(e.Column.ColumnName == "Size" && sizeChange)
					{
						sizeChange = false;
						foreach (PaperSize size in lpapsizeCat)
						{
							string filter = "";
							size.usedInCatalog = false;
							filter = "Size = '" + size.ToString().Replace("'", "''") + "'";
							DataRow[] rows =	dataTablePaperCatalog.Select(filter);
							if(rows.Length > 0)
							{
								size.usedInCatalog = true;
							}
						}

						// issue event to cause all controls on all forms to be updated
						PaperCatChangedEventArgs issueArgs = new PaperCatChangedEventArgs ();
						issueArgs.PaperCatSizes = this.lpapsizeCat;
						this.issueMultiCastEvent.onpaperCatChangedEvent( this, issueArgs );
					}

				}

			}
		}
		#endregion

		private void dataGridPaperCatalog_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (this.paperCatalogModified == false)
			{
				// A click on a column header, which sorts the grid, marks the catalog modified
				// because save writes rows in view order.
				DataGrid.HitTestInfo hittest = dataGridPaperCatalog.HitTest(e.X,e.Y);
				if(hittest.Type == DataGrid.HitTestType.ColumnHeader)
				{
					this.SetSaveCatalogState(true);
				}
			}
		}


		#region text boxes for the deprecated custom attributes
		private void textBoxMediaColor_TextChanged(object sender, EventArgs e)
		{
			// Empty text disables Add and Delete; the first non-empty text enables Add and keeps
			// Delete off while a new value is typed.
			if(this.textBoxMediaColor.Text == "" &&
			   this.buttonAddPaper.Enabled == true)
			{
				this.buttonAddPaper.Enabled = false;
				this.buttonDeletePaper.Enabled = false;
				return;
			}
			if (this.textBoxMediaColor.Text != "" &&
			    this.buttonAddPaper.Enabled == false)
			{
				this.buttonAddPaper.Enabled = true;
				this.buttonDeletePaper.Enabled = false;
			}
		}

		private void textBoxMediaType_TextChanged(object sender, EventArgs e)
		{
			if(this.textBoxMediaType.Text == "" &&
			   this.buttonAddPaper.Enabled == true)
			{
				this.buttonAddPaper.Enabled = false;
				this.buttonDeletePaper.Enabled = false;
				return;
			}
			if (this.textBoxMediaType.Text != "" &&
			    this.buttonAddPaper.Enabled == false)
			{
				this.buttonAddPaper.Enabled = true;
				this.buttonDeletePaper.Enabled = false;
			}
		}
		
		private void textBoxMediaWeight_TextChanged(object sender, EventArgs e)
		{

			// A leading zero clears the box, so a weight never starts with 0.
			if(this.textBoxMediaWeight.Text.IndexOf('0') == 0)
			{
				System.Console.Beep();
				this.textBoxMediaWeight.Text = "";
			}

			if(this.textBoxMediaWeight.Text == "" &&
			   this.buttonAddPaper.Enabled == true)
			{
				this.buttonAddPaper.Enabled = false;
				this.buttonDeletePaper.Enabled = false;
				return;
			}
			if (this.textBoxMediaWeight.Text != "" &&
			    this.buttonAddPaper.Enabled == false)
			{
				this.buttonAddPaper.Enabled = true;
				this.buttonDeletePaper.Enabled = false;
			}
		}
		#endregion
		/// <summary>
		/// TUserControlPaperSize overrides the TextChanged handler (which
		/// we were going to use to control the visibility of the Add
		/// button.  To get around this, we have the get_focus event
		/// attach to the DataChanged method.  Nothing happens
		/// when the user fiddles with the width and length values, nothing
		/// happens until the mouse goes somewhere else to create a lost_focus
		/// event; which is really a handy way to make sure both values
		/// are filled in before the Add button becomes enabled.
		/// </summary>
		private void userControlPaperSize_DataChanged(object sender, EventArgs e)
		{
			// Add is enabled only when both width and length are set, which the editor reports
			// through DataChanged.
			if (userControlPaperSize.SizeWidth != null &&
			    userControlPaperSize.SizeLength != null)
			{
				this.buttonAddPaper.Enabled = true;
				this.buttonDeletePaper.Enabled = false;
			}
		}

		private void userControlPaperSize_Enter(object sender, EventArgs e)
		{
			// Removing before adding keeps exactly one subscription however often the editor is
			// entered.
			this.userControlPaperSize.DataChanged -=
				new EventHandler(this.userControlPaperSize_DataChanged);
			this.userControlPaperSize.DataChanged +=
				new EventHandler(this.userControlPaperSize_DataChanged);
		}

		private void textBoxMediaWeight_KeyPress(object sender, KeyPressEventArgs e)
		{
			Regex regex;
			bool bErrorFound = false;
      
			// Keys.Back is character 8, so backspace always passes.
			if (((Keys)e.KeyChar).Equals(Keys.Back))
			{
			}
			else if ((e.KeyChar < '0')||(e.KeyChar > '9'))
			{
				bErrorFound = true;
				System.Console.Beep();
			}
			else
			{
				regex = new Regex(@"\D");
        
				Match m = regex.Match(e.KeyChar.ToString());
        
				if (m.Success == true )
				{
					bErrorFound = true;
					System.Console.Beep();
				}
			}
			// Keys.D0 is the character '0'; it is refused as the first character of an empty box.
			if (((Keys)e.KeyChar).Equals(Keys.D0) && this.textBoxMediaWeight.Text.ToString() == "")
			{
				bErrorFound = true;
				System.Console.Beep();
			}
			if(bErrorFound)
			{
				e.Handled = true;
				return;
			}
			e.Handled = false;	// this method is called before text box change, but why not call
		}

		/// <summary>
		/// Marks the catalog modified on any key in a name cell, then rebuilds the text the key
		/// would produce and refuses the key if that text exceeds Constants.MAX_NUM_NAME_BYTES in
		/// UTF-8 or the character is outside Number_1Alpha. With a 31-byte limit and 30 ASCII bytes
		/// typed, "é" (2 bytes) makes 32 and is refused.
		/// </summary>
		private void TextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			SetSaveCatalogState(true);

			if (((Keys)e.KeyChar).Equals(Keys.Back))
			{
				// do nothing if backspace; this eliminates a lot of control chars one would have to test
			}
			else
			{
				DataGridTextBoxColumn newNameCol = (DataGridTextBoxColumn)this.dataGridPaperCatalog.TableStyles["PaperCatalog"].GridColumnStyles["Name"];
				TextBox tempTextBox = new TextBox();
				if (newNameCol.TextBox.SelectionLength > 0)
				{
					if (newNameCol.TextBox.SelectionLength < newNameCol.TextBox.Text.Length)
					{
						tempTextBox.Text = e.KeyChar.ToString() + newNameCol.TextBox.Text.Substring(0,	newNameCol.TextBox.SelectionStart)
							+ newNameCol.TextBox.Text.Substring(newNameCol.TextBox.SelectionStart + newNameCol.TextBox.SelectionLength);
					}
					else
					{
						tempTextBox.Text = e.KeyChar.ToString();
					}
				}
				else
				{
					tempTextBox.Text = newNameCol.TextBox.Text;
					tempTextBox.AppendText(e.KeyChar.ToString());
				}

				if(utf8.GetByteCount(tempTextBox.Text.ToString()) > Constants.MAX_NUM_NAME_BYTES)
				{
					System.Console.Beep();
					e.Handled = true;
					return;
				}

				if(JSEmanaged.StringCategoryVerifier.IsCategory(e.KeyChar.ToString(), e.KeyChar.ToString().Length,
				                                                JSEmanaged.JSE_IsCategoryNumType.Number_1Alpha) == false)
				{
					System.Console.Beep();
					e.Handled = true;
					return;
				}
			}
		}

		// since the checkbox has its tristate value set to true, it doesnt fire a check change event
		// so we have to use this on-the-fly method; it is kinda nice to have it on-the-fly because it lets
		// us control the event handler which happens before the change.
		private void defaultPaperCheckBox_Click(object sender, EventArgs e)
		{
			// The checkbox has AutoCheck off, so only this handler changes it; a click on an
			// enabled box makes the current row's name the default and locks the box in
			// indeterminate state.
			if (this.checkBoxDefaultPaper.CheckState != CheckState.Indeterminate)
			{
				this.SetSaveCatalogState(true);
				this.checkBoxDefaultPaper.CheckState = CheckState.Indeterminate;
				defaultPaper = dataGridPaperCatalog[dataGridPaperCatalog.CurrentRowIndex,1].ToString();
				this.labelDefaultPaper.Text = defaultPaper;
				this.checkBoxDefaultPaper.Enabled = false;
			}
		}
		
		
		#region safe file access handlers
		/// <summary>
		/// Applies a merge: sizes to delete are removed from tree, engine, list and lpapsizeCat
		/// unless some row uses them; sizes to add are skipped with a message when their size or
		/// name already exists, otherwise added where missing. The catalog is marked modified, and
		/// listeners are told only when the add list is not empty.
		/// </summary>
		private void MultiCastEventIssuer_mergeCatSizesEvent(object from, MergeCatSizesEventArgs e)
		{
			DataRow[] rows;
			bool inUseUnit = false;
			string filter = "";
			BindingManagerBase bm;
			List<PaperSize> papsizeCatToDel = new List<PaperSize>();
			List<PaperSize> papsizeCatToAdd = new List<PaperSize>();
			string paperPoints  = "";
			string paperCenPtWidth  = "";
			int paperUnits = 0;
			string paperAlias = "";
			int iResult = -1;

			System.Globalization.NumberFormatInfo numFormat = new System.Globalization.NumberFormatInfo();
			numFormat.NumberDecimalDigits = 2;
			papsizeCatToDel = e.lpapsizeCatToDelete;
			papsizeCatToAdd = e.lpapsizeCatToAdd;

			if(papsizeCatToDel.Count > 0)
			{
				foreach(PaperSize papsize in papsizeCatToDel)
				{
					inUseUnit = false;
					// The scan compares node text with the size's ToString(), so a size whose text
					// differs from every Size child is neither deleted nor reported as used.
					TreeNode treeNode = new TreeNode(papsize.ToString());
					
					TreeNodeCollection nodes = treeviewAttributeChoices.Nodes;
					IEnumerator myEnumerator = nodes[0].Nodes.GetEnumerator();

					bool found = false;
					int papSizeNodeIdx = 0;
					while (myEnumerator.MoveNext() && !found)
					{
						if( ((TreeNode)(myEnumerator.Current)).Text == papsize.ToString() )
						{
							found = true;
							papSizeNodeIdx =  ((TreeNode)(myEnumerator.Current)).Index;

							// non use check with out case issue
							filter = "size = '"+((TreeNode)(myEnumerator.Current)).Text.ToString().Replace("'", "''")+"'";
						
							rows =
								dataTablePaperCatalog.Select(filter);
							// A used size keeps its node, its engine definition and its list
							// entry, and the in-use message is shown.
							if(rows.Length > 0)
							{
								inUseUnit = true;
								MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_17006"));
							}
							else
							{
								// first get the size in the import units rather than the loadUnits
								for (  int i = 0; i < this.mvarJm.GetNumberOfDefinitions(); i++)
								{

									iResult = this.mvarJm.GetPaperDisplaySizeFromDefFile(i,
									                                                     ref paperPoints,
									                                                     ref paperCenPtWidth,
									                                                     ref paperUnits,
									                                                     ref paperAlias);
									if(iResult == 0)
									{
										PaperSize paperSizeOnFile;
										paperSizeOnFile = new PaperSize(paperAlias, paperPoints,
										                                       paperCenPtWidth, (JSE_Namespace) paperUnits);
										PaperSize paperSizeOfNode = new PaperSize(((TreeNode)(myEnumerator.Current)).Text);
										// Only definitions that match width, length, unit and name
										// exactly are deleted from the engine.
										if( paperSizeOnFile.Width.Equals(paperSizeOfNode.Width) &&
										    paperSizeOnFile.Length.Equals(paperSizeOfNode.Length) &&
										    paperSizeOnFile.JseUnit.Equals(paperSizeOfNode.JseUnit) &&
										    paperSizeOnFile.Name.Equals(paperSizeOfNode.Name) &&
										    !mvarJm.DeletePaperDefinition(i))
										{
											DisplayJSEError();
										}
									}
								}
								
								((TreeNode)(myEnumerator.Current)).Remove();		// it sits under the Size root; Mono removes only direct children by collection
								break;
							}
						}
					}
					// Skipped for a used size, and also when the size's text is not in the combo
					// list.
					if(!inUseUnit && this.defFileSizeArrayList.Contains(papsize.ToString()))
					{
						bm = BindingContext[this.defFileSizeArrayList];    // suspend binding
						bm.SuspendBinding();

						// Delete the item from list
						this.defFileSizeArrayList.Remove ( papsize.ToString() );
						bm.ResumeBinding();		// resume binding done after you remove values from list

						foreach (PaperSize spapsize in lpapsizeCat)
						{
							// Break right after Remove is needed because continuing the foreach
							// would throw.
							if ( spapsize.Equals(papsize) )
							{
								lpapsizeCat.Remove( spapsize );
								break;
							}
						}
					}
				}
			}

			if(papsizeCatToAdd.Count > 0)
			{
				foreach(PaperSize papsize in papsizeCatToAdd)
				{
					// SizeOrName rejects a merged size whose dimensions or name already exist.
					inUseUnit = CheckForSizeDup(papsize, PMA_SizeCheckType.SizeOrName);
					if(inUseUnit == false)
					{
						TreeNode treeNodeTmp = new TreeNode(papsize.ToString());
					
						TreeNodeCollection nodes = treeviewAttributeChoices.Nodes;
						IEnumerator myEnumerator = nodes[0].Nodes.GetEnumerator();

						bool found = false;
						while (myEnumerator.MoveNext() && !found)
						{
							if( ((TreeNode)(myEnumerator.Current)).Text == papsize.ToString() )
							{
								found = true;
								break;
							}
						}
						if(!found)
						{
							treeviewAttributeChoices.Nodes[0].Nodes.Add(new TreeNode(papsize.ToString()));
						}
						// The engine definition is created only when the size was new to the combo
						// list, but lpapsizeCat always receives it.
						if(!this.defFileSizeArrayList.Contains(papsize.ToString()))
						{
							bm = BindingContext[this.defFileSizeArrayList];    // suspend binding
							bm.SuspendBinding();
							// Append the new item and sort all but the first entry in the list
							this.defFileSizeArrayList.Add(papsize.ToString()); 
							this.defFileSizeArrayList.Sort(1, defFileSizeArrayList.Count-1, null);
							bm.ResumeBinding();		// resume binding done after you add values to list

							if (this.mvarJm.AddPaperDefinition(Convert.ToSingle(papsize.Width.ToDecimal()),
							                                   Convert.ToSingle(papsize.Length.ToDecimal()),
							                                   (int)papsize.JseUnit,
							                                   papsize.Name
							                                  ) == false)
							{
								DisplayJSEError();
							}
						}
						lpapsizeCat.Add(papsize);
					}
					else
					{
						MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_SizeAlreadyExists"));
					}
				}
			}

				// Runs after every merge, even when every size was skipped.
				this.SetSaveCatalogState(true);

			// issue event to cause all controls on all forms to be updated
			if(papsizeCatToAdd.Count > 0)
			{
				PaperCatChangedEventArgs issueArgs = new PaperCatChangedEventArgs ();
				issueArgs.PaperCatSizes = this.lpapsizeCat;
				this.issueMultiCastEvent.onpaperCatChangedEvent( this, issueArgs );
			}
		}
		#endregion

		private void FormPCU_Resize(object sender, EventArgs e)
		{
			// Keeps the control box off after each resize.
			this.ControlBox = false;
		}
		
		private void FormPCU_Shown(object sender, EventArgs e)
		{
			// A missing startup file shows which file was not found and disables the three
			// attribute text boxes.
			if ((this.catalogLastOpenedFileNotFound) || (this.catalogDefaultFileNotFound))
			{
				string theError = "";
				if (this.catalogLastOpenedFileNotFound)
				{
					theError = Settings.Default.PcuLastOpenedFile + "\n" + StrResource.GetMessage("msg_PCUStartupLastOpenedNotFound");
				}
				else if (this.catalogDefaultFileNotFound)
				{
					theError = Preferences.Default.Monochrome_Startup_PcuUserDefFile + "\n" + StrResource.GetMessage("msg_PCUStartupUserDfltNotFound");
				}
                MessageManager.instance.ShowErrorMessage(theError);
				this.textBoxMediaColor.Enabled = false;
				this.textBoxMediaType.Enabled = false;
				this.textBoxMediaWeight.Enabled = false;
			}
			// An engine error is reported only when the startup file existed; otherwise a failed
			// row load is reported and reset; with neither, any engine error left is cleared.
			if (this.catalogFileNotFound == false && this.jseInstantiateErr != 0)
			{
				this.DisplayJSEError();
			}
			else if (this.catalogLoadNoErr == false)
			{
				this.DisplayJSEError();
				this.catalogLoadNoErr = true;
			}
			else
			{
				mvarJm.Clear_JSE_Controller_Error();
			}
		}

		private void FormPCU_Activated(object sender, EventArgs e)
		{
			// Shows this form's toolbar button as pressed while the form is active.
			this.tsbPcu.Checked = true;
		}

		private void FormPCU_FormClosing(object sender, FormClosingEventArgs e)
		{
			// The parent is cast to FormMain, so this form has to be hosted by it.
			PaperManagementApplication.FormMain mdiParent = (PaperManagementApplication.FormMain)this.ParentForm;
			if (mdiParent.formMergeTool.HasIncompleteMerges)
			{
				// Unfinished merges are offered for completion first, and if they are not
				// completed closing is cancelled before the save prompt.
				bool mergesCompleted = mdiParent.formMergeTool.PromptToCompleteMerges();
				if (!mergesCompleted)
					e.Cancel = true;
			}
			if (PaperCatModified && e.Cancel == false)
			{
				// Brings this form to the front before asking, and Cancel in the prompt keeps it
				// open.
				this.Activate();
				e.Cancel = PromptForUnsavedChanges();
			}
		}

        private void userControlPaperSize_Load(object sender, EventArgs e)
        {

        }

		protected override void Dispose(bool disposing)
		{
			// Only the designer container's components are disposed here.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer-built layout. The menu strip is hidden and its items use MergeAction Insert
		/// with indexes 0 to 3, so they appear in the parent's File menu; the dialog filters set
		/// here are replaced with localized text before each dialog is shown.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPCU));
			this.groupBoxCatalogFileName = new System.Windows.Forms.GroupBox();
			this.buttonOpenCatalog = new System.Windows.Forms.Button();
			this.textBoxCatalogFileName = new System.Windows.Forms.TextBox();
			this.labelPaperCatFile = new System.Windows.Forms.Label();
			this.groupBoxEditAttributes = new System.Windows.Forms.GroupBox();
			this.groupBoxMediaSize = new System.Windows.Forms.GroupBox();
			this.userControlPaperSize = new UserControlPaperSize();
			this.groupBoxMediaWeight = new System.Windows.Forms.GroupBox();
			this.textBoxMediaWeight = new Win_PMA_Utils.pmuTextBox();
			this.labelMediaWeight = new System.Windows.Forms.Label();
			this.groupBoxDefaultPaper = new System.Windows.Forms.GroupBox();
			this.labelDefaultPaper = new System.Windows.Forms.Label();
			this.checkBoxDefaultPaper = new System.Windows.Forms.CheckBox();
			this.treeviewAttributeChoices = new System.Windows.Forms.TreeView();
			this.labelPaperAttributes = new System.Windows.Forms.Label();
			this.buttonAddPaper = new System.Windows.Forms.Button();
			this.buttonDeletePaper = new System.Windows.Forms.Button();
			this.groupBoxMediaType = new System.Windows.Forms.GroupBox();
			this.textBoxMediaType = new Win_PMA_Utils.pmuTextBox();
			this.labelMediaType = new System.Windows.Forms.Label();
			this.groupBoxMediaColor = new System.Windows.Forms.GroupBox();
			this.textBoxMediaColor = new Win_PMA_Utils.pmuTextBox();
			this.labelMediaColor = new System.Windows.Forms.Label();
			this.openFileDialogPaperCat = new System.Windows.Forms.OpenFileDialog();
			this.saveFileDialogPaperCat = new System.Windows.Forms.SaveFileDialog();
			this.toolTipPCU = new System.Windows.Forms.ToolTip(this.components);
			this.menustripPCU = new System.Windows.Forms.MenuStrip();
			this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiOpen = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiSaveAs = new System.Windows.Forms.ToolStripMenuItem();
			this.tss = new System.Windows.Forms.ToolStripSeparator();
			this.dataGridPaperCatalog = new AutoSizeDataGrid();
			this.groupBoxCatalogFileName.SuspendLayout();
			this.groupBoxEditAttributes.SuspendLayout();
			this.groupBoxMediaSize.SuspendLayout();
			this.groupBoxMediaWeight.SuspendLayout();
			this.groupBoxDefaultPaper.SuspendLayout();
			this.groupBoxMediaType.SuspendLayout();
			this.groupBoxMediaColor.SuspendLayout();
			this.menustripPCU.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridPaperCatalog)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxCatalogFileName
			// 
			this.groupBoxCatalogFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxCatalogFileName.BackColor = System.Drawing.Color.Silver;
			this.groupBoxCatalogFileName.Controls.Add(this.buttonOpenCatalog);
			this.groupBoxCatalogFileName.Controls.Add(this.textBoxCatalogFileName);
			this.groupBoxCatalogFileName.Controls.Add(this.labelPaperCatFile);
			this.groupBoxCatalogFileName.Location = new System.Drawing.Point(8, 0);
			this.groupBoxCatalogFileName.Name = "groupBoxCatalogFileName";
			this.groupBoxCatalogFileName.Size = new System.Drawing.Size(760, 61);
			this.groupBoxCatalogFileName.TabIndex = 0;
			this.groupBoxCatalogFileName.TabStop = false;
			this.groupBoxCatalogFileName.Text = "Path";
			// 
			// buttonOpenCatalog
			// 
			this.buttonOpenCatalog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.buttonOpenCatalog.BackColor = System.Drawing.SystemColors.Control;
			this.buttonOpenCatalog.Location = new System.Drawing.Point(710, 33);
			this.buttonOpenCatalog.Name = "buttonOpenCatalog";
			this.buttonOpenCatalog.Size = new System.Drawing.Size(42, 20);
			this.buttonOpenCatalog.TabIndex = 2;
			this.buttonOpenCatalog.Text = "...";
			this.buttonOpenCatalog.UseVisualStyleBackColor = false;
			this.buttonOpenCatalog.Click += new System.EventHandler(this.menuItemOpen_Click);
			// 
			// textBoxCatalogFileName
			// 
			this.textBoxCatalogFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.textBoxCatalogFileName.Location = new System.Drawing.Point(8, 33);
			this.textBoxCatalogFileName.Name = "textBoxCatalogFileName";
			this.textBoxCatalogFileName.ReadOnly = true;
			this.textBoxCatalogFileName.Size = new System.Drawing.Size(696, 20);
			this.textBoxCatalogFileName.TabIndex = 1;
			// 
			// labelPaperCatFile
			// 
			this.labelPaperCatFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.labelPaperCatFile.Location = new System.Drawing.Point(8, 16);
			this.labelPaperCatFile.Name = "labelPaperCatFile";
			this.labelPaperCatFile.Size = new System.Drawing.Size(192, 16);
			this.labelPaperCatFile.TabIndex = 0;
			this.labelPaperCatFile.Text = "Paper Catalog";
			// 
			// groupBoxEditAttributes
			// 
			this.groupBoxEditAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxEditAttributes.Controls.Add(this.groupBoxMediaSize);
			this.groupBoxEditAttributes.Controls.Add(this.groupBoxMediaWeight);
			this.groupBoxEditAttributes.Controls.Add(this.groupBoxDefaultPaper);
			this.groupBoxEditAttributes.Controls.Add(this.treeviewAttributeChoices);
			this.groupBoxEditAttributes.Controls.Add(this.labelPaperAttributes);
			this.groupBoxEditAttributes.Controls.Add(this.buttonAddPaper);
			this.groupBoxEditAttributes.Controls.Add(this.buttonDeletePaper);
			this.groupBoxEditAttributes.Controls.Add(this.groupBoxMediaType);
			this.groupBoxEditAttributes.Controls.Add(this.groupBoxMediaColor);
			this.groupBoxEditAttributes.Location = new System.Drawing.Point(8, 284);
			this.groupBoxEditAttributes.Name = "groupBoxEditAttributes";
			this.groupBoxEditAttributes.Size = new System.Drawing.Size(760, 244);
			this.groupBoxEditAttributes.TabIndex = 1;
			this.groupBoxEditAttributes.TabStop = false;
			this.groupBoxEditAttributes.Text = "Edit Paper Attributes";
			// 
			// groupBoxMediaSize
			// 
			this.groupBoxMediaSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxMediaSize.Controls.Add(this.userControlPaperSize);
			this.groupBoxMediaSize.Location = new System.Drawing.Point(346, 18);
			this.groupBoxMediaSize.Name = "groupBoxMediaSize";
			this.groupBoxMediaSize.Size = new System.Drawing.Size(408, 150);
			this.groupBoxMediaSize.TabIndex = 2;
			this.groupBoxMediaSize.TabStop = false;
			this.groupBoxMediaSize.Text = "Paper Attribute";
			// 
			// userControlPaperSize
			// 
			this.userControlPaperSize.Enabled = false;
			this.userControlPaperSize.Location = new System.Drawing.Point(8, 12);
			this.userControlPaperSize.Name = "userControlPaperSize";
			this.userControlPaperSize.Size = new System.Drawing.Size(392, 120);
			this.userControlPaperSize.SizeLength = null;
			this.userControlPaperSize.SizeName = "";
			this.userControlPaperSize.SizeWidth = null;
			this.userControlPaperSize.TabIndex = 0;
			this.userControlPaperSize.TypeOfUnit = null;
			this.userControlPaperSize.Load += new System.EventHandler(this.userControlPaperSize_Load);
			this.userControlPaperSize.Enter += new System.EventHandler(this.userControlPaperSize_Enter);
			// 
			// groupBoxMediaWeight
			// 
			this.groupBoxMediaWeight.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxMediaWeight.Controls.Add(this.textBoxMediaWeight);
			this.groupBoxMediaWeight.Controls.Add(this.labelMediaWeight);
			this.groupBoxMediaWeight.Location = new System.Drawing.Point(346, 18);
			this.groupBoxMediaWeight.Name = "groupBoxMediaWeight";
			this.groupBoxMediaWeight.Size = new System.Drawing.Size(408, 150);
			this.groupBoxMediaWeight.TabIndex = 2;
			this.groupBoxMediaWeight.TabStop = false;
			this.groupBoxMediaWeight.Text = "Paper Attribute";
			// 
			// textBoxMediaWeight
			// 
			this.textBoxMediaWeight.ByteCountMax = 3;
			this.textBoxMediaWeight.CategoryNum = 0;
			this.textBoxMediaWeight.Location = new System.Drawing.Point(8, 40);
			this.textBoxMediaWeight.MaxLength = 3;
			this.textBoxMediaWeight.Name = "textBoxMediaWeight";
			this.textBoxMediaWeight.RegexToMatch = "\\D";
			this.textBoxMediaWeight.Size = new System.Drawing.Size(384, 20);
			this.textBoxMediaWeight.TabIndex = 1;
			this.textBoxMediaWeight.TextChanged += new System.EventHandler(this.textBoxMediaWeight_TextChanged);
			this.textBoxMediaWeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxMediaWeight_KeyPress);
			// 
			// labelMediaWeight
			// 
			this.labelMediaWeight.Location = new System.Drawing.Point(8, 24);
			this.labelMediaWeight.Name = "labelMediaWeight";
			this.labelMediaWeight.Size = new System.Drawing.Size(100, 23);
			this.labelMediaWeight.TabIndex = 0;
			this.labelMediaWeight.Text = "Weight";
			// 
			// groupBoxDefaultPaper
			// 
			this.groupBoxDefaultPaper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxDefaultPaper.Controls.Add(this.labelDefaultPaper);
			this.groupBoxDefaultPaper.Controls.Add(this.checkBoxDefaultPaper);
			this.groupBoxDefaultPaper.Location = new System.Drawing.Point(346, 172);
			this.groupBoxDefaultPaper.Name = "groupBoxDefaultPaper";
			this.groupBoxDefaultPaper.Size = new System.Drawing.Size(286, 64);
			this.groupBoxDefaultPaper.TabIndex = 3;
			this.groupBoxDefaultPaper.TabStop = false;
			this.groupBoxDefaultPaper.Text = "Default Paper";
			// 
			// labelDefaultPaper
			// 
			this.labelDefaultPaper.Location = new System.Drawing.Point(8, 40);
			this.labelDefaultPaper.Name = "labelDefaultPaper";
			this.labelDefaultPaper.Size = new System.Drawing.Size(264, 20);
			this.labelDefaultPaper.TabIndex = 1;
			// 
			// checkBoxDefaultPaper
			// 
			this.checkBoxDefaultPaper.AutoCheck = false;
			this.checkBoxDefaultPaper.Enabled = false;
			this.checkBoxDefaultPaper.Location = new System.Drawing.Point(8, 14);
			this.checkBoxDefaultPaper.Name = "checkBoxDefaultPaper";
			this.checkBoxDefaultPaper.Size = new System.Drawing.Size(264, 24);
			this.checkBoxDefaultPaper.TabIndex = 0;
			this.checkBoxDefaultPaper.Text = "Select Default Paper";
			this.checkBoxDefaultPaper.ThreeState = true;
			this.checkBoxDefaultPaper.Click += new System.EventHandler(this.defaultPaperCheckBox_Click);
			// 
			// treeviewAttributeChoices
			// 
			this.treeviewAttributeChoices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.treeviewAttributeChoices.Enabled = false;
			this.treeviewAttributeChoices.HideSelection = false;
			this.treeviewAttributeChoices.Location = new System.Drawing.Point(8, 32);
			this.treeviewAttributeChoices.Name = "treeviewAttributeChoices";
			this.treeviewAttributeChoices.Size = new System.Drawing.Size(328, 200);
			this.treeviewAttributeChoices.TabIndex = 1;
			this.treeviewAttributeChoices.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewAttributeChoices_AfterSelect);
			this.treeviewAttributeChoices.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeviewAttributeChoices_NodeMouseClick);
			this.treeviewAttributeChoices.Click += new System.EventHandler(this.treeViewAttributeChoices_Click);
			// 
			// labelPaperAttributes
			// 
			this.labelPaperAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.labelPaperAttributes.Location = new System.Drawing.Point(8, 16);
			this.labelPaperAttributes.Name = "labelPaperAttributes";
			this.labelPaperAttributes.Size = new System.Drawing.Size(328, 16);
			this.labelPaperAttributes.TabIndex = 0;
			this.labelPaperAttributes.Text = "Paper Attributes";
			this.labelPaperAttributes.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// buttonAddPaper
			// 
			this.buttonAddPaper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonAddPaper.BackColor = System.Drawing.SystemColors.Control;
			this.buttonAddPaper.Enabled = false;
			this.buttonAddPaper.Location = new System.Drawing.Point(640, 180);
			this.buttonAddPaper.Name = "buttonAddPaper";
			this.buttonAddPaper.Size = new System.Drawing.Size(112, 23);
			this.buttonAddPaper.TabIndex = 4;
			this.buttonAddPaper.Text = "Add";
			this.buttonAddPaper.UseVisualStyleBackColor = false;
			this.buttonAddPaper.Click += new System.EventHandler(this.buttonAddPaper_Click);
			// 
			// buttonDeletePaper
			// 
			this.buttonDeletePaper.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.buttonDeletePaper.BackColor = System.Drawing.SystemColors.Control;
			this.buttonDeletePaper.Enabled = false;
			this.buttonDeletePaper.Location = new System.Drawing.Point(640, 212);
			this.buttonDeletePaper.Name = "buttonDeletePaper";
			this.buttonDeletePaper.Size = new System.Drawing.Size(112, 23);
			this.buttonDeletePaper.TabIndex = 5;
			this.buttonDeletePaper.Text = "Delete";
			this.buttonDeletePaper.UseVisualStyleBackColor = false;
			this.buttonDeletePaper.Click += new System.EventHandler(this.buttonDeletePaper_Click);
			// 
			// groupBoxMediaType
			// 
			this.groupBoxMediaType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxMediaType.Controls.Add(this.textBoxMediaType);
			this.groupBoxMediaType.Controls.Add(this.labelMediaType);
			this.groupBoxMediaType.Location = new System.Drawing.Point(346, 18);
			this.groupBoxMediaType.Name = "groupBoxMediaType";
			this.groupBoxMediaType.Size = new System.Drawing.Size(408, 150);
			this.groupBoxMediaType.TabIndex = 2;
			this.groupBoxMediaType.TabStop = false;
			this.groupBoxMediaType.Text = "Paper Attribute";
			// 
			// textBoxMediaType
			// 
			this.textBoxMediaType.ByteCountMax = 19;
			this.textBoxMediaType.CategoryNum = JSEmanaged.JSE_IsCategoryNumType.Number_1Alpha;
			this.textBoxMediaType.Location = new System.Drawing.Point(8, 40);
			this.textBoxMediaType.MaxLength = 19;
			this.textBoxMediaType.Name = "textBoxMediaType";
			this.textBoxMediaType.RegexToMatch = null;
			this.textBoxMediaType.Size = new System.Drawing.Size(384, 20);
			this.textBoxMediaType.TabIndex = 1;
			this.textBoxMediaType.TextChanged += new System.EventHandler(this.textBoxMediaType_TextChanged);
			// 
			// labelMediaType
			// 
			this.labelMediaType.Location = new System.Drawing.Point(8, 24);
			this.labelMediaType.Name = "labelMediaType";
			this.labelMediaType.Size = new System.Drawing.Size(100, 23);
			this.labelMediaType.TabIndex = 0;
			this.labelMediaType.Text = "Type";
			// 
			// groupBoxMediaColor
			// 
			this.groupBoxMediaColor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.groupBoxMediaColor.Controls.Add(this.textBoxMediaColor);
			this.groupBoxMediaColor.Controls.Add(this.labelMediaColor);
			this.groupBoxMediaColor.Location = new System.Drawing.Point(346, 18);
			this.groupBoxMediaColor.Name = "groupBoxMediaColor";
			this.groupBoxMediaColor.Size = new System.Drawing.Size(408, 150);
			this.groupBoxMediaColor.TabIndex = 2;
			this.groupBoxMediaColor.TabStop = false;
			this.groupBoxMediaColor.Text = "Paper Attribute";
			// 
			// textBoxMediaColor
			// 
			this.textBoxMediaColor.ByteCountMax = 19;
			this.textBoxMediaColor.CategoryNum = JSEmanaged.JSE_IsCategoryNumType.Number_1Alpha;
			this.textBoxMediaColor.Location = new System.Drawing.Point(8, 40);
			this.textBoxMediaColor.MaxLength = 19;
			this.textBoxMediaColor.Name = "textBoxMediaColor";
			this.textBoxMediaColor.RegexToMatch = null;
			this.textBoxMediaColor.Size = new System.Drawing.Size(384, 20);
			this.textBoxMediaColor.TabIndex = 0;
			this.textBoxMediaColor.TextChanged += new System.EventHandler(this.textBoxMediaColor_TextChanged);
			// 
			// labelMediaColor
			// 
			this.labelMediaColor.Location = new System.Drawing.Point(8, 24);
			this.labelMediaColor.Name = "labelMediaColor";
			this.labelMediaColor.Size = new System.Drawing.Size(100, 23);
			this.labelMediaColor.TabIndex = 0;
			this.labelMediaColor.Text = "Color";
			// 
			// openFileDialogPaperCat
			// 
			this.openFileDialogPaperCat.Filter = "Paper Catalog Files (*.cat) | *.cat";
			// 
			// saveFileDialogPaperCat
			// 
			this.saveFileDialogPaperCat.Filter = "Paper Catalog Files (*.cat) | *.cat";
			// 
			// toolTipPCU
			// 
			this.toolTipPCU.AutomaticDelay = 100;
			// 
			// menustripPCU
			// 
			this.menustripPCU.BackColor = System.Drawing.SystemColors.Control;
			this.menustripPCU.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiFile});
			this.menustripPCU.Location = new System.Drawing.Point(0, 0);
			this.menustripPCU.Name = "menustripPCU";
			this.menustripPCU.Size = new System.Drawing.Size(776, 24);
			this.menustripPCU.TabIndex = 2;
			this.menustripPCU.Text = "menuStrip1";
			this.menustripPCU.Visible = false;
			// 
			// tsmiFile
			// 
			this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tsmiOpen,
			this.tsmiSave,
			this.tsmiSaveAs,
			this.tss});
			this.tsmiFile.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
			this.tsmiFile.Name = "tsmiFile";
			this.tsmiFile.Size = new System.Drawing.Size(40, 20);
			this.tsmiFile.Text = "&File";
			// 
			// tsmiOpen
			// 
			this.tsmiOpen.Image = ((System.Drawing.Image)(resources.GetObject("tsmiOpen.Image")));
			this.tsmiOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsmiOpen.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.tsmiOpen.MergeIndex = 0;
			this.tsmiOpen.Name = "tsmiOpen";
			this.tsmiOpen.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.tsmiOpen.Size = new System.Drawing.Size(151, 22);
			this.tsmiOpen.Text = "&Open";
			this.tsmiOpen.Click += new System.EventHandler(this.menuItemOpen_Click);
			// 
			// tsmiSave
			// 
			this.tsmiSave.Image = ((System.Drawing.Image)(resources.GetObject("tsmiSave.Image")));
			this.tsmiSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tsmiSave.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.tsmiSave.MergeIndex = 1;
			this.tsmiSave.Name = "tsmiSave";
			this.tsmiSave.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.tsmiSave.Size = new System.Drawing.Size(151, 22);
			this.tsmiSave.Text = "&Save";
			this.tsmiSave.Click += new System.EventHandler(this.menuItemSave_Click);
			// 
			// tsmiSaveAs
			// 
			this.tsmiSaveAs.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.tsmiSaveAs.MergeIndex = 2;
			this.tsmiSaveAs.Name = "tsmiSaveAs";
			this.tsmiSaveAs.Size = new System.Drawing.Size(151, 22);
			this.tsmiSaveAs.Text = "Save &As";
			this.tsmiSaveAs.Click += new System.EventHandler(this.menuItemSaveAs_Click);
			// 
			// tss
			// 
			this.tss.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.tss.MergeIndex = 3;
			this.tss.Name = "tss";
			this.tss.Size = new System.Drawing.Size(148, 6);
			// 
			// dataGridPaperCatalog
			// 
			this.dataGridPaperCatalog.AllowDragAndDrop = true;
			this.dataGridPaperCatalog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.dataGridPaperCatalog.CategoryNum = JSEmanaged.JSE_IsCategoryNumType.Number_1Alpha;
			this.dataGridPaperCatalog.DataMember = "";
			this.dataGridPaperCatalog.DisableRowResizing = true;
			this.dataGridPaperCatalog.Enabled = false;
			this.dataGridPaperCatalog.HeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.dataGridPaperCatalog.KeysToIgnore = null;
			this.dataGridPaperCatalog.Location = new System.Drawing.Point(8, 62);
			this.dataGridPaperCatalog.MaxByteCnt = 31;
			this.dataGridPaperCatalog.Name = "dataGridPaperCatalog";
			this.dataGridPaperCatalog.OverrideAutoWidth = false;
			this.dataGridPaperCatalog.Size = new System.Drawing.Size(760, 220);
			this.dataGridPaperCatalog.TabIndex = 3;
			this.dataGridPaperCatalog.TabStop = false;
			this.dataGridPaperCatalog.Enter += new System.EventHandler(this.dataGridPaperCatalog_Enter);
			this.dataGridPaperCatalog.Leave += new System.EventHandler(this.dataGridPaperCatalog_Leave);
			this.dataGridPaperCatalog.CurrentCellChanged += new System.EventHandler(this.dataGridPaperCatalog_CurrentCellChanged);
			this.dataGridPaperCatalog.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dataGridPaperCatalog_MouseDown);
			this.dataGridPaperCatalog.Click += new System.EventHandler(this.dataGridPaperCatalog_Click);
			// 
			// FormPCU
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.Silver;
			this.ClientSize = new System.Drawing.Size(776, 535);
			this.ControlBox = false;
			this.Controls.Add(this.dataGridPaperCatalog);
			this.Controls.Add(this.groupBoxEditAttributes);
			this.Controls.Add(this.groupBoxCatalogFileName);
			this.Controls.Add(this.menustripPCU);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MainMenuStrip = this.menustripPCU;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPCU";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.FormPCU_Load);
			this.Shown += new System.EventHandler(this.FormPCU_Shown);
			this.Activated += new System.EventHandler(this.FormPCU_Activated);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPCU_FormClosing);
			this.Resize += new System.EventHandler(this.FormPCU_Resize);
			this.groupBoxCatalogFileName.ResumeLayout(false);
			this.groupBoxCatalogFileName.PerformLayout();
			this.groupBoxEditAttributes.ResumeLayout(false);
			this.groupBoxMediaSize.ResumeLayout(false);
			this.groupBoxMediaWeight.ResumeLayout(false);
			this.groupBoxMediaWeight.PerformLayout();
			this.groupBoxDefaultPaper.ResumeLayout(false);
			this.groupBoxMediaType.ResumeLayout(false);
			this.groupBoxMediaType.PerformLayout();
			this.groupBoxMediaColor.ResumeLayout(false);
			this.groupBoxMediaColor.PerformLayout();
			this.menustripPCU.ResumeLayout(false);
			this.menustripPCU.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridPaperCatalog)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}	
