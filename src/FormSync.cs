/*
 * Shows a substrate catalog (a device-capability XML file) in a read-only grid inside the main
 * window. It can also replace that catalog with one downloaded from a configured device, and
 * rewrite a PPD file's paper sizes to match the catalog. Catalogs are parsed by DevcapsParser into
 * the shared field mc. PopulateTable turns mc into rows of datatableSubstrates and, in the same
 * pass, collects the de-duplicated paper sizes that btnSynchronize_Click later writes into the PPD
 * through the static PpdLib calls. The constructor installs the bundled catalog and schemas, opens
 * the startup catalog and binds the grid, and the rows are filled when the form is first shown.
 * UpdateControls recomputes dialog folders, path boxes and which buttons are enabled from the open
 * files and the device list, and it runs after each open as well as on load, activation and cursor
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Resources;

using DevcapsLib;


namespace PaperManagementApplication
{
    /// <summary>
    /// Runs as a borderless child form docked inside FormMain and is reached through a toolbar
    /// button that the constructor adds to the parent's toolbar.
    /// </summary>
    public class FormSync : Form
    {
        /// <summary>
        /// Static and shared by every instance: the installed catalog under the common
        /// application-data folder, in a Sun subfolder of the brand's company-name folder.
        /// InitDevcapsFileList derives the schema folder from its directory, OpenInitialDevcaps
        /// falls back to it, and UpdateControls uses its directory as the last-resort dialog
        /// folder.
        /// </summary>
        public static readonly FileInfo fiInstalledDevcaps = new FileInfo(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) +
                                                              @"\" + Properties.Brand.Default.CompanyName + @"\Sun\devcaps.xml");

        #region Windows Form Designer generated code

        /// <summary>
        /// Owns the tooltip created with it, so Dispose releases the tooltip through this
        /// container.
        /// </summary>
        private IContainer components;
        private GroupBox grpboxPath;
        private TextBox txtboxCatalogPath;
        private Label lblSubstrateCatalog;
        private Button btnSelectCatalog;
        private GroupBox grpboxSynchronize;
        private Button btnSelectPpdPath;
        private TextBox txtboxPpdPath;
        private Button btnSynchronize;
        private GroupBox grpboxDownload;
        private Button btnDownload;
        private Label lblPpdFile;
        private Label lblDevice;
        /// <summary>
        /// Catalog open dialog, shared by the "..." button and the File &gt; Open menu item; its
        /// InitialDirectory is set both by UpdateControls and after each successful pick.
        /// </summary>
        private OpenFileDialog ofdCatalog;
        private OpenFileDialog ofdPpd;
        private ToolTip tooltipMSeries;
        private ComboBox cboxDevices;
        private SaveFileDialog sfdCatalog;
        /// <summary>
        /// Hidden strip whose File items carry MergeAction settings, so they can be merged into a
        /// parent menu by index rather than shown here.
        /// </summary>
        private MenuStrip menustripSync;
        private ToolStripMenuItem tsmiFile;
        private ToolStripMenuItem tsmiOpen;
        private ToolStripMenuItem tsmiSaveAs;
        private ToolStripSeparator tss;
        private DataGridView dgvPaperSize;
        private Label lblSubstrateCatalogDataGrid;
        /// <summary>
        /// Read-only view over datatableSubstrates, set up in CreateSizeDataTable; the grid itself
        /// is bound directly to the table.
        /// </summary>
        private DataView dataviewSubstrates;
        private DataTable datatableSubstrates;

        /// <summary>
        /// Standard designer disposal; components is null only if InitializeComponent never ran.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out the controls. Captions set here are English defaults that the
        /// constructor replaces with localized strings afterwards. The Load, Shown, Activated and
        /// CursorChanged handlers wired at the end drive UpdateControls and the first
        /// PopulateTable.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSync));
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
            this.grpboxPath = new GroupBox();
            this.btnSelectCatalog = new Button();
            this.lblSubstrateCatalog = new Label();
            this.txtboxCatalogPath = new TextBox();
            this.grpboxSynchronize = new GroupBox();
            this.lblPpdFile = new Label();
            this.btnSynchronize = new Button();
            this.btnSelectPpdPath = new Button();
            this.txtboxPpdPath = new TextBox();
            this.grpboxDownload = new GroupBox();
            this.cboxDevices = new ComboBox();
            this.lblDevice = new Label();
            this.btnDownload = new Button();
            this.ofdCatalog = new OpenFileDialog();
            this.ofdPpd = new OpenFileDialog();
            this.tooltipMSeries = new ToolTip(this.components);
            this.sfdCatalog = new SaveFileDialog();
            this.menustripSync = new MenuStrip();
            this.tsmiFile = new ToolStripMenuItem();
            this.tsmiOpen = new ToolStripMenuItem();
            this.tsmiSaveAs = new ToolStripMenuItem();
            this.tss = new ToolStripSeparator();
            this.dgvPaperSize = new DataGridView();
            this.lblSubstrateCatalogDataGrid = new Label();
            this.grpboxPath.SuspendLayout();
            this.grpboxSynchronize.SuspendLayout();
            this.grpboxDownload.SuspendLayout();
            this.menustripSync.SuspendLayout();
            ((ISupportInitialize)(this.dgvPaperSize)).BeginInit();
            this.SuspendLayout();
            // 
            // grpboxPath
            // 
            this.grpboxPath.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.grpboxPath.Controls.Add(this.btnSelectCatalog);
            this.grpboxPath.Controls.Add(this.lblSubstrateCatalog);
            this.grpboxPath.Controls.Add(this.txtboxCatalogPath);
            this.grpboxPath.Location = new System.Drawing.Point(8, 0);
            this.grpboxPath.Margin = new Padding(3, 1, 3, 1);
            this.grpboxPath.Name = "grpboxPath";
            this.grpboxPath.Size = new Size(760, 61);
            this.grpboxPath.TabIndex = 0;
            this.grpboxPath.TabStop = false;
            this.grpboxPath.Text = "Path";
            // 
            // btnSelectCatalog
            // 
            this.btnSelectCatalog.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right));
            this.btnSelectCatalog.BackColor = SystemColors.Control;
            this.btnSelectCatalog.Location = new System.Drawing.Point(710, 33);
            this.btnSelectCatalog.Name = "btnSelectCatalog";
            this.btnSelectCatalog.Size = new Size(42, 20);
            this.btnSelectCatalog.TabIndex = 3;
            this.btnSelectCatalog.Text = "...";
            this.btnSelectCatalog.UseVisualStyleBackColor = false;
            this.btnSelectCatalog.Click += new EventHandler(this.OpenCatalog_Event);
            // 
            // lblSubstrateCatalog
            // 
            this.lblSubstrateCatalog.AutoSize = true;
            this.lblSubstrateCatalog.BackColor = Color.Transparent;
            this.lblSubstrateCatalog.Location = new System.Drawing.Point(8, 13);
            this.lblSubstrateCatalog.Name = "lblSubstrateCatalog";
            this.lblSubstrateCatalog.Size = new Size(91, 13);
            this.lblSubstrateCatalog.TabIndex = 1;
            this.lblSubstrateCatalog.Text = "Substrate Catalog";
            // 
            // txtboxCatalogPath
            // 
            this.txtboxCatalogPath.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.txtboxCatalogPath.Location = new System.Drawing.Point(8, 33);
            this.txtboxCatalogPath.Name = "txtboxCatalogPath";
            this.txtboxCatalogPath.ReadOnly = true;
            this.txtboxCatalogPath.Size = new Size(696, 20);
            this.txtboxCatalogPath.TabIndex = 2;
            // 
            // grpboxSynchronize
            // 
            this.grpboxSynchronize.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            this.grpboxSynchronize.Controls.Add(this.lblPpdFile);
            this.grpboxSynchronize.Controls.Add(this.btnSynchronize);
            this.grpboxSynchronize.Controls.Add(this.btnSelectPpdPath);
            this.grpboxSynchronize.Controls.Add(this.txtboxPpdPath);
            this.grpboxSynchronize.Location = new System.Drawing.Point(8, 427);
            this.grpboxSynchronize.Margin = new Padding(3, 1, 3, 1);
            this.grpboxSynchronize.Name = "grpboxSynchronize";
            this.grpboxSynchronize.Size = new Size(760, 101);
            this.grpboxSynchronize.TabIndex = 9;
            this.grpboxSynchronize.TabStop = false;
            this.grpboxSynchronize.Text = "Synchronize";
            // 
            // lblPpdFile
            // 
            this.lblPpdFile.AutoSize = true;
            this.lblPpdFile.BackColor = Color.Transparent;
            this.lblPpdFile.Location = new System.Drawing.Point(8, 14);
            this.lblPpdFile.Name = "lblPpdFile";
            this.lblPpdFile.Size = new Size(48, 13);
            this.lblPpdFile.TabIndex = 10;
            this.lblPpdFile.Text = "PPD File";
            // 
            // btnSynchronize
            // 
            this.btnSynchronize.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.btnSynchronize.AutoSize = true;
            this.btnSynchronize.BackColor = SystemColors.Control;
            this.btnSynchronize.Location = new System.Drawing.Point(640, 69);
            this.btnSynchronize.Name = "btnSynchronize";
            this.btnSynchronize.Size = new Size(112, 23);
            this.btnSynchronize.TabIndex = 13;
            this.btnSynchronize.Text = "Synchronize";
            this.btnSynchronize.UseVisualStyleBackColor = false;
            this.btnSynchronize.Click += new EventHandler(this.btnSynchronize_Click);
            // 
            // btnSelectPpdPath
            // 
            this.btnSelectPpdPath.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Right));
            this.btnSelectPpdPath.BackColor = SystemColors.Control;
            this.btnSelectPpdPath.Location = new System.Drawing.Point(710, 33);
            this.btnSelectPpdPath.Name = "btnSelectPpdPath";
            this.btnSelectPpdPath.Size = new Size(42, 20);
            this.btnSelectPpdPath.TabIndex = 12;
            this.btnSelectPpdPath.Text = "...";
            this.btnSelectPpdPath.UseVisualStyleBackColor = false;
            this.btnSelectPpdPath.Click += new EventHandler(this.OpenPpd_Event);
            // 
            // txtboxPpdPath
            // 
            this.txtboxPpdPath.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.txtboxPpdPath.Location = new System.Drawing.Point(8, 33);
            this.txtboxPpdPath.Name = "txtboxPpdPath";
            this.txtboxPpdPath.ReadOnly = true;
            this.txtboxPpdPath.Size = new Size(696, 20);
            this.txtboxPpdPath.TabIndex = 11;
            // 
            // grpboxDownload
            // 
            this.grpboxDownload.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right));
            this.grpboxDownload.Controls.Add(this.cboxDevices);
            this.grpboxDownload.Controls.Add(this.lblDevice);
            this.grpboxDownload.Controls.Add(this.btnDownload);
            this.grpboxDownload.Location = new System.Drawing.Point(8, 325);
            this.grpboxDownload.Margin = new Padding(8, 1, 8, 1);
            this.grpboxDownload.Name = "grpboxDownload";
            this.grpboxDownload.Size = new Size(760, 100);
            this.grpboxDownload.TabIndex = 5;
            this.grpboxDownload.TabStop = false;
            this.grpboxDownload.Text = "Download";
            // 
            // cboxDevices
            // 
            this.cboxDevices.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.cboxDevices.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cboxDevices.FormattingEnabled = true;
            this.cboxDevices.Location = new System.Drawing.Point(8, 32);
            this.cboxDevices.Name = "cboxDevices";
            this.cboxDevices.Size = new Size(744, 21);
            this.cboxDevices.TabIndex = 7;
            // 
            // lblDevice
            // 
            this.lblDevice.AutoSize = true;
            this.lblDevice.BackColor = Color.Transparent;
            this.lblDevice.Location = new System.Drawing.Point(8, 15);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Size = new Size(41, 13);
            this.lblDevice.TabIndex = 6;
            this.lblDevice.Text = Win_PMA_Utils.StrResource.GetLabel("eLabel_Device");
            // 
            // btnDownload
            // 
            this.btnDownload.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.btnDownload.AutoSize = true;
            this.btnDownload.BackColor = SystemColors.Control;
            this.btnDownload.Location = new System.Drawing.Point(640, 69);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new Size(112, 23);
            this.btnDownload.TabIndex = 8;
            this.btnDownload.Text = "Download";
            this.btnDownload.UseVisualStyleBackColor = false;
            this.btnDownload.Click += new EventHandler(this.btnDownload_Click);
            // 
            // ofdCatalog
            // 
            this.ofdCatalog.Filter = "Substrate Catalog Files (*.xml)|*.xml";
            // 
            // ofdPpd
            // 
            this.ofdPpd.Filter = "PPD files (*.ppd)|*.ppd";
            // 
            // tooltipMSeries
            // 
            this.tooltipMSeries.AutomaticDelay = 100;
            // 
            // menustripSync
            // 
            this.menustripSync.BackColor = SystemColors.Control;
            this.menustripSync.Items.AddRange(new ToolStripItem[] {
            this.tsmiFile});
            this.menustripSync.Location = new System.Drawing.Point(0, 0);
            this.menustripSync.Name = "menustripSync";
            this.menustripSync.Size = new Size(776, 24);
            this.menustripSync.TabIndex = 11;
            this.menustripSync.Visible = false;
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new ToolStripItem[] {
            this.tsmiOpen,
            this.tsmiSaveAs,
            this.tss});
            this.tsmiFile.MergeAction = MergeAction.MatchOnly;
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Size = new Size(40, 20);
            this.tsmiFile.Text = "&File";
            // 
            // tsmiOpen
            // 
            this.tsmiOpen.Image = ((Image)(resources.GetObject("tsmiOpen.Image")));
            this.tsmiOpen.ImageTransparentColor = Color.Magenta;
            this.tsmiOpen.MergeAction = MergeAction.Insert;
            this.tsmiOpen.MergeIndex = 0;
            this.tsmiOpen.Name = "tsmiOpen";
            this.tsmiOpen.ShortcutKeys = ((Keys)((Keys.Control | Keys.O)));
            this.tsmiOpen.Size = new Size(151, 22);
            this.tsmiOpen.Text = "&Open";
            this.tsmiOpen.Click += new EventHandler(this.OpenCatalog_Event);
            // 
            // tsmiSaveAs
            // 
            this.tsmiSaveAs.MergeAction = MergeAction.Insert;
            this.tsmiSaveAs.MergeIndex = 1;
            this.tsmiSaveAs.Name = "tsmiSaveAs";
            this.tsmiSaveAs.Size = new Size(151, 22);
            this.tsmiSaveAs.Text = "Save &As";
            this.tsmiSaveAs.Click += new EventHandler(this.SaveAsCatalog_Event);
            // 
            // tss
            // 
            this.tss.MergeAction = MergeAction.Insert;
            this.tss.MergeIndex = 2;
            this.tss.Name = "tss";
            this.tss.Size = new Size(148, 6);
            // 
            // dgvPaperSize
            // 
            this.dgvPaperSize.AllowUserToAddRows = false;
            this.dgvPaperSize.AllowUserToDeleteRows = false;
            this.dgvPaperSize.AllowUserToOrderColumns = true;
            this.dgvPaperSize.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = Color.LightGray;
            this.dgvPaperSize.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvPaperSize.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            this.dgvPaperSize.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPaperSize.BorderStyle = BorderStyle.Fixed3D;
            dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = SystemColors.Control;
            dataGridViewCellStyle2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
            this.dgvPaperSize.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvPaperSize.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPaperSize.Location = new System.Drawing.Point(8, 82);
            this.dgvPaperSize.Name = "dgvPaperSize";
            this.dgvPaperSize.ReadOnly = true;
            this.dgvPaperSize.RowHeadersVisible = false;
            this.dgvPaperSize.RowTemplate.Height = 18;
            this.dgvPaperSize.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.dgvPaperSize.Size = new Size(760, 241);
            this.dgvPaperSize.TabIndex = 12;
            this.dgvPaperSize.TabStop = false;
            this.dgvPaperSize.DataBindingComplete += new DataGridViewBindingCompleteEventHandler(this.dgvPaperSize_DataBindingComplete);
            // 
            // lblSubstrateCatalogDataGrid
            // 
            this.lblSubstrateCatalogDataGrid.AutoSize = true;
            this.lblSubstrateCatalogDataGrid.BackColor = Color.Transparent;
            this.lblSubstrateCatalogDataGrid.Location = new System.Drawing.Point(8, 63);
            this.lblSubstrateCatalogDataGrid.Name = "lblSubstrateCatalogDataGrid";
            this.lblSubstrateCatalogDataGrid.Size = new Size(91, 13);
            this.lblSubstrateCatalogDataGrid.TabIndex = 13;
            this.lblSubstrateCatalogDataGrid.Text = "Substrate Catalog";
            // 
            // FormSync
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackColor = Color.Silver;
            this.ClientSize = new Size(776, 535);
            this.ControlBox = false;
            this.Controls.Add(this.lblSubstrateCatalogDataGrid);
            this.Controls.Add(this.dgvPaperSize);
            this.Controls.Add(this.grpboxSynchronize);
            this.Controls.Add(this.grpboxDownload);
            this.Controls.Add(this.grpboxPath);
            this.Controls.Add(this.menustripSync);
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MainMenuStrip = this.menustripSync;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSync";
            this.ShowInTaskbar = false;
            this.CursorChanged += new EventHandler(this.FormSync_CursorChanged);
            this.Load += new EventHandler(this.FormSync_Load);
            this.Shown += new EventHandler(this.FormSync_Shown);
            this.Activated += new EventHandler(this.FormSync_Activated);
            this.grpboxPath.ResumeLayout(false);
            this.grpboxPath.PerformLayout();
            this.grpboxSynchronize.ResumeLayout(false);
            this.grpboxSynchronize.PerformLayout();
            this.grpboxDownload.ResumeLayout(false);
            this.grpboxDownload.PerformLayout();
            this.menustripSync.ResumeLayout(false);
            this.menustripSync.PerformLayout();
            ((ISupportInitialize)(this.dgvPaperSize)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Wraps the device list from preferences, so that bsrcDevices.Current is the device picked
        /// in cboxDevices when btnDownload_Click runs.
        /// </summary>
        private BindingSource bsrcDevices = new BindingSource();
        /// <summary>
        /// One-entry placeholder list shown in the disabled combo box when no devices are
        /// configured.
        /// </summary>
        private List<string> lsNoDevices = new List<string>();
        /// <summary>
        /// The catalog currently parsed. It stays null until a file parses, and PopulateTable does
        /// nothing while it is null.
        /// </summary>
        private ManufacturingCapabilities mc;
        /// <summary>
        /// The catalog file that mc came from. While null, Save As, Download and Synchronize stay
        /// disabled.
        /// </summary>
        private FileInfo fiCurrentOpenDevcaps;
        /// <summary>
        /// The PPD most recently accepted by OpenPpd_Event; the library is reloaded from it when a
        /// newly chosen PPD is rejected.
        /// </summary>
        private FileInfo fiCurrentOpenPpd;
        private ToolStripButton tsbSync;
        /// <summary>
        /// Source and destination pairs handed to FileUtil.InstallFiles; built by
        /// InitDevcapsFileList, which must run first.
        /// </summary>
        private List<FilePair> lfpDevcaps;
        /// <summary>
        /// Paper sizes gathered by PopulateTable with name and dimension duplicates dropped; this
        /// is exactly the set btnSynchronize_Click writes into the PPD.
        /// </summary>
        private List<PaperSize> lpapsizeUnique = new List<PaperSize>();

        /// <summary>
        /// Order matters here: the controls must exist before the localized captions are set, the
        /// table must exist before it is bound, and the installed files are placed before
        /// OpenInitialDevcaps may fall back to the installed catalog.
        /// </summary>
        public FormSync(FormMain parent)
        {
            InitializeComponent();
            // Setting TopLevel to false lets the form sit inside the parent as a child control,
            // and DockStyle.Fill makes it take the parent's whole client area.
            MdiParent = parent;
            TopLevel = false;
            Dock = DockStyle.Fill;

            // Setup sync tool resource and toolbutton
            System.IO.Stream str = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(
                "PaperManagementApplication.MainForms.Resources.SyncTool.tif");
            // The toolbar image comes from an embedded resource stream. If the resource name does
            // not match, the stream is null and Image.FromStream throws, which aborts
            // construction.
            System.Drawing.Image img = System.Drawing.Image.FromStream(str);
            tsbSync = new ToolStripButton();
            tsbSync.ToolTipText = Win_PMA_Utils.StrResource.GetLabel("eLabel_ManageMSeriesSubstrateCatalog");
            // Tag holds this form so that whoever handles the parent toolbar's events can get from
            // the button to this form.
            tsbSync.Tag = this;
            tsbSync.AutoSize = false;
            tsbSync.Size = new Size(39, 36);
            tsbSync.ImageScaling = ToolStripItemImageScaling.None;
            tsbSync.Image = img;
            parent.tstripPma.Items.Add(tsbSync);

            // The combo box is bound once here; UpdateControls rebinds it on later activations, so
            // device-list changes made elsewhere show up.
            bsrcDevices.DataSource = Properties.Preferences.Default.MSeries_DeviceSetup_DeviceList;
            this.cboxDevices.DataSource = this.bsrcDevices;
            lsNoDevices.Add(Win_PMA_Utils.StrResource.GetLabel("eLabel_NoDevicesDefined"));

            // Initialize Globalization Resources

            grpboxPath.Text = Win_PMA_Utils.StrResource.GetLabel("eLabel_Path");
            lblSubstrateCatalog.Text = Win_PMA_Utils.StrResource.GetLabel("eLabel_SubstrateCatalog");
            grpboxDownload.Text = Win_PMA_Utils.StrResource.GetLabel("eLabel_Download");
            lblDevice.Text = Win_PMA_Utils.StrResource.GetLabel("eLabel_Device");
            btnDownload.Text = Win_PMA_Utils.StrResource.GetLabel("eLabel_Download");
            grpboxSynchronize.Text = Win_PMA_Utils.StrResource.GetLabel("eLabel_Synchronize");
            lblPpdFile.Text = Win_PMA_Utils.StrResource.GetLabel("eLabel_PPDFile");
            btnSynchronize.Text = Win_PMA_Utils.StrResource.GetLabel("eLabel_Synchronize");
            lblSubstrateCatalogDataGrid.Text = Win_PMA_Utils.StrResource.GetLabel("eLabel_SubstrateCatalog");
            // The filters are rebuilt with the same pattern as the designer ones, keeping the
            // "|*.xml" part fixed and localizing only the description.
            this.ofdCatalog.Filter = Win_PMA_Utils.StrResource.GetLabel("eLabel_SubstrateCatalog") + " (*.xml)|*.xml";
            this.ofdCatalog.Title = Win_PMA_Utils.StrResource.GetLabel("eLabel_SelectSubstrateCatalog");
            this.ofdPpd.Filter = Win_PMA_Utils.StrResource.GetLabel("eLabel_PPDFiles") + " (*.ppd)|*.ppd";
            this.ofdPpd.Title = Win_PMA_Utils.StrResource.GetLabel("eLabel_SelectPPDFile");
            this.sfdCatalog.Filter = Win_PMA_Utils.StrResource.GetLabel("eLabel_SubstrateCatalog") + " (*.xml)|*.xml";
            this.sfdCatalog.Title = Win_PMA_Utils.StrResource.GetLabel("eLabel_SaveSubstrateCatalogAs");
            this.tooltipMSeries.SetToolTip(this.btnSelectCatalog, Win_PMA_Utils.StrResource.GetLabel("eLabel_SelectSubstrateCatalog") + "...");
            this.tooltipMSeries.SetToolTip(this.btnDownload, Win_PMA_Utils.StrResource.GetLabel("eLabel_DownloadSubstrateCatalog"));
            this.tooltipMSeries.SetToolTip(this.btnSynchronize, Win_PMA_Utils.StrResource.GetLabel("eLabel_SynchronizePPDfilewith"));
            this.tooltipMSeries.SetToolTip(this.btnSelectPpdPath, Win_PMA_Utils.StrResource.GetLabel("eLabel_SelectPPDFile") + "...");
            this.tsmiFile.Text = Win_PMA_Utils.StrResource.GetLabel("eLabel_File");
            this.tsmiOpen.Text = Win_PMA_Utils.StrResource.GetLabel("eWindowMenu_Open");
            this.tsmiSaveAs.Text = Win_PMA_Utils.StrResource.GetLabel("eWindowMenu_SaveAs");

            // Initialize List
            CreateSizeDataTable();

            // The FilePair list has to exist before InstallFiles reads it. A false result only
            // shows an error naming the installed catalog, and construction goes on either way.
            InitDevcapsFileList();
            bool Success = Win_PMA_Utils.FileUtil.InstallFiles(lfpDevcaps);

            if (!Success)
            {
                MessageManager.instance.ShowErrorMessage(Win_PMA_Utils.StrResource.GetMessage("msg_InstalledFileProblem").Replace("%s", fiInstalledDevcaps.FullName));
            }

            // The two numeric columns are retyped to int while the table still has no rows,
            // because ADO.NET refuses a DataType change once a column holds data. With int
            // columns, sorting in the grid is numeric rather than alphabetical.
            datatableSubstrates.Columns["Weight (gsm)"].DataType = typeof(int);
            datatableSubstrates.Columns["Creep"].DataType = typeof(int);

            // Binding creates the grid columns from the table's columns, so the header captions
            // can only be set after this line.
            this.dgvPaperSize.DataSource = datatableSubstrates;
            dgvPaperSize.Columns["Name"].HeaderText = Win_PMA_Utils.StrResource.GetLabel("eLabel_DeviceName");
            // The paper labels are reused from other screens and end with a colon, which TrimEnd
            // strips. For example, "Size:" becomes "Size".
            dgvPaperSize.Columns["Size"].HeaderText = Win_PMA_Utils.StrResource.GetLabel("ePaperSizeLabel").TrimEnd(':');
            dgvPaperSize.Columns["Weight (gsm)"].HeaderText = Win_PMA_Utils.StrResource.GetLabel("ePaperWeightLabel").TrimEnd(':');
            dgvPaperSize.Columns["Type"].HeaderText = Win_PMA_Utils.StrResource.GetLabel("ePaperTypeLabel").TrimEnd(':');
            dgvPaperSize.Columns["Category"].HeaderText = Win_PMA_Utils.StrResource.GetLabel("eLabel_Category");
            dgvPaperSize.Columns["Creep"].HeaderText = Win_PMA_Utils.StrResource.GetLabel("eLabel_Creep");

            // Parse out the device capabilities defined by the prefs
            OpenInitialDevcaps();
        }
        /// <summary>
        /// Creates the six-column PaperSize table, all columns typed as string at first; the
        /// constructor later makes two of them int.
        /// </summary>
        private void CreateSizeDataTable()
        {
            // Declare DataColumn variable.
            DataColumn column;

            // Create new DataTable instance.
            datatableSubstrates = new DataTable("PaperSize");

            // Create new DataColumn, set DataType, ColumnName
            // and add to DataTable.
            Type strtype = Type.GetType("System.String");
            column = new DataColumn("Name", strtype);
            datatableSubstrates.Columns.Add(column);
            column = new DataColumn("Size", strtype);
            datatableSubstrates.Columns.Add(column);
            column = new DataColumn("Weight (gsm)", strtype);
            datatableSubstrates.Columns.Add(column);
            column = new DataColumn("Type", strtype);
            datatableSubstrates.Columns.Add(column);
            column = new DataColumn("Category", strtype);
            datatableSubstrates.Columns.Add(column);
            column = new DataColumn("Creep", strtype);
            datatableSubstrates.Columns.Add(column);

            // Create the table style for this table
            DataGridTableStyle TableStyle1 = new DataGridTableStyle();
            // The style is bound to the table by its name, PaperSize, and its columns are bound to
            // the table's columns by name.
            TableStyle1.MappingName = "PaperSize";           // DataTable
            TableStyle1.AlternatingBackColor = Color.LightGray;

            // Create  columns and add them to the TableStyle
            DataGridTextBoxColumnNoSelect TextCol1 = new DataGridTextBoxColumnNoSelect();
            TextCol1.HeaderText = Win_PMA_Utils.StrResource.GetLabel("eLabel_DeviceName");
            TextCol1.MappingName = "Name";
            DataGridTextBoxColumnNoSelect TextCol2 = new DataGridTextBoxColumnNoSelect();
            TextCol2.HeaderText = Win_PMA_Utils.StrResource.GetLabel("ePaperSizeLabel").TrimEnd(':');
            TextCol2.MappingName = "Size";
            DataGridTextBoxColumnNoSelect TextCol3 = new DataGridTextBoxColumnNoSelect();
            TextCol3.HeaderText = Win_PMA_Utils.StrResource.GetLabel("ePaperWeightLabel").TrimEnd(':');
            TextCol3.MappingName = "Weight (gsm)";
            DataGridTextBoxColumnNoSelect TextCol4 = new DataGridTextBoxColumnNoSelect();
            TextCol4.HeaderText = Win_PMA_Utils.StrResource.GetLabel("ePaperTypeLabel").TrimEnd(':');
            TextCol4.MappingName = "Type";
            DataGridTextBoxColumnNoSelect TextCol5 = new DataGridTextBoxColumnNoSelect();
            TextCol5.HeaderText = Win_PMA_Utils.StrResource.GetLabel("eLabel_Category");
            TextCol5.MappingName = "Category";
            DataGridTextBoxColumnNoSelect TextCol6 = new DataGridTextBoxColumnNoSelect();
            TextCol6.HeaderText = Win_PMA_Utils.StrResource.GetLabel("eLabel_Creep");
            TextCol6.MappingName = "Creep";

            TableStyle1.GridColumnStyles.Add(TextCol1);
            TableStyle1.GridColumnStyles.Add(TextCol2);
            TableStyle1.GridColumnStyles.Add(TextCol3);
            TableStyle1.GridColumnStyles.Add(TextCol4);
            TableStyle1.GridColumnStyles.Add(TextCol5);
            TableStyle1.GridColumnStyles.Add(TextCol6);


            // Create new DataView based on the DataTable.
            dataviewSubstrates = new DataView(datatableSubstrates);
            // The view allows no delete, edit or new rows, so anything bound to it is read-only.
            dataviewSubstrates.AllowDelete = false;
            dataviewSubstrates.AllowEdit = false;
            dataviewSubstrates.AllowNew = false;
        }
        /// <summary>
        /// Picks the startup catalog from preferences. UseDefaultFile takes the user's file.
        /// LastOpenedFile takes the last opened file, or the installed catalog if none is recorded.
        /// Any other mode leaves the path empty, and then nothing is opened and no message appears.
        /// </summary>
        private void OpenInitialDevcaps()
        {
            string DevcapsInitFile = "";
            if (Properties.Preferences.Default.MSeries_Startup_SubstrateCatalogStartupMode == SubstrateCatalog_Startup_Mode.UseDefaultFile)
            {
                DevcapsInitFile = Properties.Preferences.Default.MSeries_Startup_UserDefFile;
            }
            else if (Properties.Preferences.Default.MSeries_Startup_SubstrateCatalogStartupMode == SubstrateCatalog_Startup_Mode.LastOpenedFile)
            {
                // In LastOpenedFile mode, an empty setting means no catalog was ever opened, so
                // the installed catalog takes its place.
                if (!string.IsNullOrEmpty(Properties.Settings.Default.MSeriesLastOpenedFile))
                {
                    DevcapsInitFile = Properties.Settings.Default.MSeriesLastOpenedFile;
                }
                else
                {
                    DevcapsInitFile = fiInstalledDevcaps.FullName;
                }
            }

            // Try to open the devcaps
            if (File.Exists(DevcapsInitFile))
            {
                // Only InvalidOperationException is caught; on that path mc and
                // fiCurrentOpenDevcaps stay null and the form starts with no catalog.
                try
                {
                    mc = DevcapsParser.Parse(DevcapsInitFile);
                    fiCurrentOpenDevcaps = new FileInfo(DevcapsInitFile);
                    // The last-opened setting is updated in memory only; this method does not call
                    // Save.
                    Properties.Settings.Default.MSeriesLastOpenedFile = DevcapsInitFile;
                }
                catch (InvalidOperationException)
                {
                    MessageManager.instance.ShowErrorMessage(Win_PMA_Utils.StrResource.GetMessage("eMessage_18031"));
                }
            }
            else
            {
                // Report a missing file unless it is the installed file
                if (!string.IsNullOrEmpty(DevcapsInitFile))
                {
                    // A missing installed catalog is not reported here, because the constructor
                    // already shows its own message when installing fails.
                    if (DevcapsInitFile != fiInstalledDevcaps.FullName)
                    {
                        string strMsg = Win_PMA_Utils.StrResource.GetMessage("eMessage_18036").Replace("%s", DevcapsInitFile);
                        MessageManager.instance.ShowErrorMessage(strMsg);
                    }
                }
            }
        }

        /// <summary>
        /// Appends one row per medium to datatableSubstrates and rebuilds lpapsizeUnique. It does
        /// not clear the table, so callers that reload clear it first. The call from Shown relies
        /// on the table still being empty after construction.
        /// </summary>
        private void PopulateTable()
        {
            if (mc != null)
            {
                // The grid is unbound while rows are added and rebound at the end, which raises
                // DataBindingComplete once for the filled table.
                dgvPaperSize.DataSource = null;
                lpapsizeUnique.Clear();

                // Holds the system defaults that later media inherit from. The loop keeps the
                // latest SystemMediumDefaults seen, and media after it take its values wherever
                // their own fields are null.
                SystemMediumDefaults SMD = null;

                //first defined SMD is the 'default system'
                foreach (MediumBase mb in mc.MediumList)
                {
                    if (mb is SystemMediumDefaults)
                    {
                        SMD = mb as SystemMediumDefaults;
                        continue;
                    }
                    else
                    {
                        // Now process the medium
                        Medium MedCur = (mb as Medium);

                        // Create new DataRow objects and add to the DataTable
                        DataRow rowCur = datatableSubstrates.NewRow();
                        BoundedMediumData BMD = MedCur.SystemMedium.BoundedMediumData;
                        rowCur["Name"] = MedCur.Name;
                        decimal? PSWidth = null, PSLength = null;
                        // Width and length fall back to the defaults separately. For example, a
                        // medium with its own width of 210 and no length takes the default length,
                        // say 297, and the Size column then reads "A4 (210 x 297mm)".
                        if (BMD.Width == null) PSWidth = SMD.SystemMedium.BoundedMediumData.Width; else PSWidth = BMD.Width;
                        if (BMD.Length == null) PSLength = SMD.SystemMedium.BoundedMediumData.Length; else PSLength = BMD.Length;
                        rowCur["Size"] = BMD.SubstrateSizeName + " (" + PSWidth + " x " + PSLength + "mm)";
                        // Weight goes into an int column, so the value assigned is converted to
                        // int by the DataRow when it is stored.
                        if (BMD.MediumWeight == null) rowCur["Weight (gsm)"] = SMD.SystemMedium.BoundedMediumData.MediumWeight; else rowCur["Weight (gsm)"] = BMD.MediumWeight;
                        if (MedCur.SystemMedium.SubstrateType.Enum == null)
                            rowCur["Type"] = SMD.SystemMedium.SubstrateType.Enum;
                        else
                            rowCur["Type"] = MedCur.SystemMedium.SubstrateType.Enum;
                        if (MedCur.SystemMedium.SurfaceType.Enum == null)
                            rowCur["Category"] = SMD.SystemMedium.SurfaceType.Enum;
                        else
                            rowCur["Category"] = MedCur.SystemMedium.SurfaceType.Enum;
                        // Creep has no fallback: it is copied from the medium as it is, and a null
                        // leaves the cell empty.
                        rowCur["Creep"] = BMD.Creep;

                        // Add to table
                        datatableSubstrates.Rows.Add(rowCur);

                        // Add the current user paper size to our list
                        PaperSize papsizeCur = new PaperSize(BMD.SubstrateSizeName, new Millimeter(Convert.ToDecimal(PSWidth)), new Millimeter(Convert.ToDecimal(PSLength)));
                        // A size counts as a duplicate if either its name or its exact width and
                        // length match one already collected from this catalog.
                        bool papsizeAlreadyExists = lpapsizeUnique.Exists(papsizeInList =>
                            (papsizeInList.Name.Equals(papsizeCur.Name)) ||
                            (papsizeInList.Width.Equals(papsizeCur.Width) && papsizeInList.Length.Equals(papsizeCur.Length)));
                        // For example, after "A4" at 210 x 297 has been collected, a later
                        // "Custom" at 210 x 297 is skipped, and so is a later "A4" at 200 x 300.
                        if (papsizeAlreadyExists == false) lpapsizeUnique.Add(papsizeCur);
                    }
                }
                dgvPaperSize.DataSource = datatableSubstrates;
            }
        }
        /// <summary>
        /// Builds the list of files to install: the catalog itself and the XML schemas, in a flat
        /// folder and in a JDF_1_1 subfolder. Each source is a path relative to the current working
        /// directory, and each destination is the same relative path under the installed catalog's
        /// directory.
        /// </summary>
        private void InitDevcapsFileList()
        {
            string strDevicesDefinitionFileXSDsDir = "XMLSchemas";
            // The destination schema folder is an XMLSchemas folder next to the installed
            // devcaps.xml.
            string strDeviceDefinitionFileXSDsDirFullname = fiInstalledDevcaps.DirectoryName + @"\" + strDevicesDefinitionFileXSDsDir;
            // The masterlist of devcap defintion and the associated Schema

            lfpDevcaps = new List<FilePair>();

            // Fill lfpDevcaps with file info
            lfpDevcaps.Add(new FilePair(new FileInfo(fiInstalledDevcaps.Name), fiInstalledDevcaps));

            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\cgats20.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\cgats20.xsd")));
            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\cgats20_excludejdf.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\cgats20_excludejdf.xsd")));
            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\cgats20_includejdf.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\cgats20_includejdf.xsd")));
            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\pdm2.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\pdm2.xsd")));
            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\pdm2_relaxed_uris.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\pdm2_relaxed_uris.xsd")));
            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\pdm2_strict_uris.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\pdm2_strict_uris.xsd")));
            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\ppml200R.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\ppml200R.xsd")));

            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\JDF_1_1\JDF.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\JDF_1_1\JDF.xsd")));
            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\JDF_1_1\JDFCapability.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\JDF_1_1\JDFCapability.xsd")));
            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\JDF_1_1\JDFCore.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\JDF_1_1\JDFCore.xsd")));
            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\JDF_1_1\JDFMessage.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\JDF_1_1\JDFMessage.xsd")));
            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\JDF_1_1\JDFProcess.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\JDF_1_1\JDFProcess.xsd")));
            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\JDF_1_1\JDFResource.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\JDF_1_1\JDFResource.xsd")));
            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\JDF_1_1\JDFsubset.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\JDF_1_1\JDFsubset.xsd")));
            lfpDevcaps.Add(new FilePair(new FileInfo(strDevicesDefinitionFileXSDsDir + @"\JDF_1_1\JDFTypes.xsd"), new FileInfo(strDeviceDefinitionFileXSDsDirFullname + @"\JDF_1_1\JDFTypes.xsd")));
        }
        /// <summary>
        /// Recomputes all state that depends on the open files and the device list. It is cheap
        /// enough to run on every activation and every cursor change.
        /// </summary>
        private void UpdateControls()
        {
            // Order of preference for the Open dialog's folder: the user's default file, if that
            // mode is set and the file exists; then the last opened file, if it exists; then the
            // installed catalog's folder.
            if (Properties.Preferences.Default.MSeries_Startup_SubstrateCatalogStartupMode == SubstrateCatalog_Startup_Mode.UseDefaultFile &&
            File.Exists(Properties.Preferences.Default.MSeries_Startup_UserDefFile))
            {
                ofdCatalog.InitialDirectory = Directory.GetParent(Properties.Preferences.Default.MSeries_Startup_UserDefFile).FullName;
            }
            else if (File.Exists(Properties.Settings.Default.MSeriesLastOpenedFile))
            {
                ofdCatalog.InitialDirectory = Directory.GetParent(Properties.Settings.Default.MSeriesLastOpenedFile).FullName;
            }
            else
            {
                ofdCatalog.InitialDirectory = Directory.GetParent(fiInstalledDevcaps.FullName).FullName;
            }
            if (fiCurrentOpenDevcaps != null)
            {
                txtboxCatalogPath.Text = fiCurrentOpenDevcaps.FullName;
                // Save As starts with the open catalog's full path and folder, so accepting the
                // dialog unchanged writes back to the same file.
                sfdCatalog.FileName = fiCurrentOpenDevcaps.FullName;
                sfdCatalog.InitialDirectory = Directory.GetParent(sfdCatalog.FileName).FullName;
            }
            if (fiCurrentOpenPpd != null)
            {
                ofdPpd.InitialDirectory = fiCurrentOpenPpd.Directory.FullName;
            }
            if (fiCurrentOpenPpd != null)
            {
                txtboxPpdPath.Text = fiCurrentOpenPpd.FullName;
            }
            if (fiCurrentOpenDevcaps != null)
            {
                tsmiSaveAs.Enabled = true;
            }
            else
            {
                tsmiSaveAs.Enabled = false;
            }

            // Resetting the bindings makes the combo box reread the device list, which may have
            // changed in preferences since the last call.
            bsrcDevices.ResetBindings(metadataChanged: false);
            if (Properties.Preferences.Default.MSeries_DeviceSetup_DeviceList.Count > 0)
            {
                this.bsrcDevices.DataSource = Properties.Preferences.Default.MSeries_DeviceSetup_DeviceList;
                this.cboxDevices.DataSource = this.bsrcDevices;
                // Devices are listed by their Name property. The placeholder branch below shows
                // plain strings and needs no DisplayMember.
                this.cboxDevices.DisplayMember = "Name";
                this.cboxDevices.Enabled = true;
            }
            else
            {
                this.cboxDevices.DataSource = lsNoDevices;
                this.cboxDevices.Enabled = false;
            }

            // Download needs both a device to read from and an open catalog file to overwrite.
            if ((Properties.Preferences.Default.MSeries_DeviceSetup_DeviceList.Count > 0) && (fiCurrentOpenDevcaps != null))
            {
                btnDownload.Enabled = true;
            }
            else
            {
                btnDownload.Enabled = false;
            }

            // Synchronize needs both an open catalog, as the source of lpapsizeUnique, and an open
            // PPD, as the target.
            if ((fiCurrentOpenDevcaps != null) && (fiCurrentOpenPpd != null))
            {
                btnSynchronize.Enabled = true;
            }
            else
            {
                btnSynchronize.Enabled = false;
            }
        }

        #region Event Handlers

        /// <summary>
        /// Keeps showing the dialog until a catalog parses or the user cancels. A parse failure
        /// shows an error and reopens the dialog in the same folder, and Cancel leaves the previous
        /// catalog in place.
        /// </summary>
        private void OpenCatalog_Event(object sender, EventArgs e)
        {
            bool OpenSuccess = false;
            while (OpenSuccess == false)
            {
                ofdCatalog.FileName = "";
                if (ofdCatalog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The folder is remembered before parsing, so that a retry after a bad file
                    // opens where the user left off.
                    ofdCatalog.InitialDirectory = System.IO.Directory.GetParent(ofdCatalog.FileName).FullName;

                    Cursor.Current = Cursors.WaitCursor;
                    // Load existing mediumlist and fill control
                    try
                    {
                        mc = DevcapsParser.Parse(ofdCatalog.FileName);
                    }
                    catch (InvalidOperationException)
                    {
                        MessageManager.instance.ShowErrorMessage(Win_PMA_Utils.StrResource.GetMessage("eMessage_18031"));
                        continue;
                    }
                    fiCurrentOpenDevcaps = new FileInfo(ofdCatalog.FileName);
                    // The table is cleared only after a successful parse, so a failed pick leaves
                    // the old rows visible.
                    datatableSubstrates.Clear();
                    PopulateTable();
                    Properties.Settings.Default.MSeriesLastOpenedFile = fiCurrentOpenDevcaps.FullName;
                    // Unlike startup, an interactive open saves the settings at once, so the next
                    // run in LastOpenedFile mode reopens this file.
                    Properties.Settings.Default.Save();
                    Cursor.Current = Cursors.Default;
                    OpenSuccess = true;
                }
                else
                {
                    OpenSuccess = true;
                }
            }
            UpdateControls();
        }
        /// <summary>
        /// Loads the chosen PPD into the library and accepts it only if it has at least one paper
        /// size and reports color support. On rejection it reloads the previously accepted PPD, if
        /// there is one, shows an error and reopens the dialog; Cancel ends the loop.
        /// </summary>
        private void OpenPpd_Event(object sender, EventArgs e)
        {
            bool OpenSuccess = false;
            while (OpenSuccess == false)
            {
                ofdPpd.FileName = "";
                if (ofdPpd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    ofdPpd.InitialDirectory = System.IO.Directory.GetParent(ofdPpd.FileName).FullName;

                    // PpdLib works on one loaded PPD at a time through static calls, so the checks
                    // below inspect the file just loaded.
                    PpdLib.PPD_Interface_Init(ofdPpd.FileName);
                    if (PpdLib.PPD_Interface_GetNumOfPaperSizes() < 1)
                    {
                        if (fiCurrentOpenPpd != null)
                        {
                            // Restores the library to the last accepted PPD, so that later calls
                            // do not act on the rejected file.
                            PpdLib.PPD_Interface_Init(fiCurrentOpenPpd.FullName);
                        }
                        MessageManager.instance.ShowErrorMessage(Win_PMA_Utils.StrResource.GetMessage("msg_PPDMustHaveOneEntry"));
                    }
                    else if (Convert.ToBoolean(PpdLib.PPD_Interface_SupportColor()) == false)
                    {
                        if (fiCurrentOpenPpd != null)
                        {
                            PpdLib.PPD_Interface_Init(fiCurrentOpenPpd.FullName);
                        }
                        MessageManager.instance.ShowErrorMessage(Win_PMA_Utils.StrResource.GetMessage("msg_PpdMseriesOpenError"));
                    }
                    else
                    {
                        fiCurrentOpenPpd = new FileInfo(ofdPpd.FileName);
                        Properties.Settings.Default.MSeriesLastOpenedPpd = ofdPpd.FileName;
                        Properties.Settings.Default.Save();
                        OpenSuccess = true;
                    }
                }
                else
                {
                    OpenSuccess = true;
                }
            }
            UpdateControls();
        }
        /// <summary>
        /// Writes mc to the chosen path. Any exception from the writer is reported and swallowed,
        /// and the form's open-file state is not changed.
        /// </summary>
        private void SaveAsCatalog_Event(object sender, EventArgs e)
        {
            if (sfdCatalog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    DevcapsParser.Write(mc, sfdCatalog.FileName);
                }
                catch (Exception)
                {
                    MessageManager.instance.ShowErrorMessage(Win_PMA_Utils.StrResource.GetMessage("msg_SubstrateCatalogSaveError"));
                }
            }
        }
        private void FormSync_Load(object sender, EventArgs e)
        {
            UpdateControls();
        }
        /// <summary>
        /// Marks the toolbar button as checked whenever this form becomes active, and refreshes the
        /// controls in case preferences changed while it was inactive.
        /// </summary>
        private void FormSync_Activated(object sender, EventArgs e)
        {
            tsbSync.Checked = true;
            UpdateControls();
        }
        /// <summary>
        /// After confirmation, downloads the selected device's catalog to a temporary file and
        /// copies it over the open catalog shown in the path box. It then reparses that file and
        /// refills the grid. Each stage reports its own error and stops at the first failure.
        /// </summary>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            string msgDownload = Win_PMA_Utils.StrResource.GetMessage("msg_SubstrateOverwritten");
            DialogResult dr = MessageBox.Show(msgDownload, AssemblyInfo.Product, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

            if (dr == DialogResult.OK)
            {
                Cursor.Current = Cursors.WaitCursor;

                // Create temp file and download file there.
                string strPathTemp = Path.GetTempFileName();
                // The download goes to a temp file first, so a failed download leaves the existing
                // catalog file untouched.
                try
                {
                    ((Device)bsrcDevices.Current).GetDevcapFile(strPathTemp);
                }
                catch (Exception)
                {
                    File.Delete(strPathTemp);
                    MessageManager.instance.ShowErrorMessage(Win_PMA_Utils.StrResource.GetMessage("msg_SubstrateCatalogDownloadError"));
                    return;
                }

                // Overwrite the original file with the downloaded file.
                try
                {
                    // The third argument allows overwriting. The target is the path box text,
                    // which UpdateControls keeps equal to fiCurrentOpenDevcaps, and Download is
                    // enabled only while that is set.
                    File.Copy(strPathTemp, txtboxCatalogPath.Text, true);
                }
                catch (Exception)
                {
                    MessageManager.instance.ShowErrorMessage(Win_PMA_Utils.StrResource.GetMessage("msg_SubstrateCatalogOverwriteError"));
                    return;
                }
                finally
                {
                    // The temp file is removed whether the copy succeeds or fails.
                    File.Delete(strPathTemp);
                }

                // Open the new file.
                try
                {
                    // Reparsing replaces mc, so lpapsizeUnique and the grid reflect the downloaded
                    // catalog after PopulateTable.
                    mc = DevcapsParser.Parse(txtboxCatalogPath.Text);
                }
                catch (InvalidOperationException)
                {
                    MessageManager.instance.ShowErrorMessage(Win_PMA_Utils.StrResource.GetMessage("eMessage_18031"));
                    return;
                }


                // load the file and populate table
                datatableSubstrates.Clear();
                PopulateTable();

                Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Rewrites the PPD's paper sizes to match lpapsizeUnique. It adds a 1 x 1 placeholder size
        /// and removes entries until one is left. It then adds each collected size, removes the
        /// placeholder by its dimensions and writes the file back in place.
        /// </summary>
        private void btnSynchronize_Click(object sender, EventArgs e)
        {
            if (!File.Exists(txtboxPpdPath.Text))
            {
                MessageManager.instance.ShowErrorMessage(Win_PMA_Utils.StrResource.GetMessage("msg_PSUStartupLastOpenedNotFound"));
            }
            else
            {
                string msgSynchronize = Win_PMA_Utils.StrResource.GetMessage("msg_PpdWillBeOverwritten");
                DialogResult dr = MessageBox.Show(msgSynchronize, AssemblyInfo.Product, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

                if (dr == DialogResult.OK)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Reloads the PPD from disk so that the edits start from the file as it is
                    // now, not from whatever the library last held.
                    PpdLib.PPD_Interface_Init(txtboxPpdPath.Text);

                    // delete everything
                    {
                        // Buffers of 1024 characters receive the text outputs of GetMediaSizes for
                        // entry 0; only the width and length in points are used.
                        StringBuilder sbWidthPt = new StringBuilder(1024), sbLengthPt = new StringBuilder(1024), sbNameStr = new StringBuilder(1024), sbWNameStr = new StringBuilder(1024);
                        float widthIn = 0, lengthIn = 0, widthMM = 0, lengthMM = 0;

                        // add something that will exist (or not) and delete it to prevent error message
                        PpdLib.PPD_Interface_AddMediaSize("dummy", "dummy", 1, 1);
                        // The loop stops at one entry, so the PPD never becomes empty while sizes
                        // are being replaced.
                        while (PpdLib.PPD_Interface_GetNumOfPaperSizes() > 1)
                        {
                            PpdLib.PPD_Interface_GetMediaSizes(0, sbWidthPt, sbLengthPt, sbNameStr, sbWNameStr, ref widthIn, ref lengthIn, ref widthMM, ref lengthMM);
                            // Entry 0 is always the one removed, so each pass shifts the remaining
                            // sizes down. The width and length come in points as text, with a dot as
                            // decimal point; they are parsed and truncated to int.
                            PpdLib.PPD_Interface_RemoveMediaSize((int)Convert.ToDecimal(sbWidthPt.ToString(), System.Globalization.CultureInfo.InvariantCulture), (int)Convert.ToDecimal(sbLengthPt.ToString(), System.Globalization.CultureInfo.InvariantCulture));
                        }
                    }

                    //everything has been deleted, now we simply add everything back
                    foreach (PaperSize psizeCur in lpapsizeUnique)
                    {
                        // The PPD's declared encoding picks the add call: a charset containing
                        // ISOLatin1 uses the plain variant, and any other uses the Unicode-charset
                        // variant. The same name is passed as both name arguments.
                        string strPpdLangCharset = PpdLib.LangEncoding;
                        if (strPpdLangCharset.Contains("ISOLatin1"))
                        {
                            // Each millimetre dimension is wrapped in Point and its decimal value
                            // is rounded by Convert.ToInt32, with halves going to the even number.
                            // For example, 595.28 becomes 595 and 2.5 becomes 2.
                            PpdLib.PPD_Interface_AddMediaSize(psizeCur.Name, psizeCur.Name, Convert.ToInt32((new Point(psizeCur.Width)).ToDecimal()), Convert.ToInt32((new Point(psizeCur.Length)).ToDecimal()));
                        }
                        else
                        {
                            PpdLib.PPD_Interface_AddMediaSizeUniCharset(psizeCur.Name, psizeCur.Name, Convert.ToInt32((new Point(psizeCur.Width)).ToDecimal()), Convert.ToInt32((new Point(psizeCur.Length)).ToDecimal()));
                        }
                    }

                    // remove the dummy user size (do not delete the standard or last entry)
                    PpdLib.PPD_Interface_RemoveMediaSize(1, 1);
                    // save out the file
                    PpdLib.PPD_Interface_WriteToFile(txtboxPpdPath.Text);

                    // The library's error code is checked once, after the write, so a failure at
                    // any earlier step is reported only if it is still the last error set.
                    if (PpdLib.PPD_Interface_GetLastError() != 0)
                    {
                        MessageManager.instance.ShowErrorMessage(Win_PMA_Utils.StrResource.GetMessage("msg_PpdOverwriteError"));
                    }
                    Cursor.Current = Cursors.Default;
                }
            }
        }
        /// <summary>
        /// The wait cursor is set at the start and reset at the end of the long operations, so this
        /// handler refreshes the enabled state at those points.
        /// </summary>
        private void FormSync_CursorChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }
        /// <summary>
        /// Sizes each column to fit its contents, then sets the minimum to half of that width. Fill
        /// mode can shrink a column to no less than half its fitted width: for example, a column
        /// fitted at 120 pixels can narrow to 60. Clearing the selection leaves no row highlighted
        /// after each rebind.
        /// </summary>
        private void dgvPaperSize_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            ((DataGridView)sender).AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);

            foreach (DataGridViewColumn col in ((DataGridView)sender).Columns)
            {
                col.MinimumWidth = col.Width / 2;
            }
            dgvPaperSize.ClearSelection();
        }
        #endregion

        /// <summary>
        /// Shown fires once, the first time the form is displayed. This fills the grid from the
        /// catalog opened in the constructor, if one was opened.
        /// </summary>
        private void FormSync_Shown(object sender, EventArgs e)
        {
            this.PopulateTable();
            return;
        }
    }
}
