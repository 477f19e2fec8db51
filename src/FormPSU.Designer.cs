namespace PaperManagementApplication
{
    partial class FormPSU
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPSU));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.openFileDialogPPD = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialogPaperCat = new System.Windows.Forms.OpenFileDialog();
            this.groupBoxPPDFile = new System.Windows.Forms.GroupBox();
            this.buttonOpenPPDFile = new System.Windows.Forms.Button();
            this.textBoxPPDFile = new System.Windows.Forms.TextBox();
            this.labelPPDFile = new System.Windows.Forms.Label();
            this.grpboxPaperSizeAttributes = new System.Windows.Forms.GroupBox();
            this.buttonAddSize = new System.Windows.Forms.Button();
            this.buttonDeleteSize = new System.Windows.Forms.Button();
            this.menustripPSU = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.tss = new System.Windows.Forms.ToolStripSeparator();
            this.toolTipPSU = new System.Windows.Forms.ToolTip(this.components);
            this.dgvPaperSizes = new System.Windows.Forms.DataGridView();
            this.cmsGridDelete = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.lblPpdFileGrid = new System.Windows.Forms.Label();
            this.userControlPaperSize = new UserControlPaperSize();
            this.groupBoxPPDFile.SuspendLayout();
            this.grpboxPaperSizeAttributes.SuspendLayout();
            this.menustripPSU.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPaperSizes)).BeginInit();
            this.cmsGridDelete.SuspendLayout();
            this.SuspendLayout();
            // 
            // openFileDialogPPD
            // 
            this.openFileDialogPPD.DefaultExt = "ppd";
            // 
            // openFileDialogPaperCat
            // 
            this.openFileDialogPaperCat.DefaultExt = "ppd";
            // 
            // groupBoxPPDFile
            // 
            this.groupBoxPPDFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPPDFile.Controls.Add(this.buttonOpenPPDFile);
            this.groupBoxPPDFile.Controls.Add(this.textBoxPPDFile);
            this.groupBoxPPDFile.Controls.Add(this.labelPPDFile);
            this.groupBoxPPDFile.Location = new System.Drawing.Point(8, 0);
            this.groupBoxPPDFile.Name = "groupBoxPPDFile";
            this.groupBoxPPDFile.Size = new System.Drawing.Size(760, 61);
            this.groupBoxPPDFile.TabIndex = 0;
            this.groupBoxPPDFile.TabStop = false;
            this.groupBoxPPDFile.Text = "Path";
            // 
            // buttonOpenPPDFile
            // 
            this.buttonOpenPPDFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOpenPPDFile.BackColor = System.Drawing.SystemColors.Control;
            this.buttonOpenPPDFile.Location = new System.Drawing.Point(710, 33);
            this.buttonOpenPPDFile.Name = "buttonOpenPPDFile";
            this.buttonOpenPPDFile.Size = new System.Drawing.Size(42, 20);
            this.buttonOpenPPDFile.TabIndex = 2;
            this.buttonOpenPPDFile.Text = "...";
            this.buttonOpenPPDFile.UseVisualStyleBackColor = false;
            this.buttonOpenPPDFile.Click += new System.EventHandler(this.menuItemOpen_Click);
            // 
            // textBoxPPDFile
            // 
            this.textBoxPPDFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPPDFile.Location = new System.Drawing.Point(8, 33);
            this.textBoxPPDFile.Name = "textBoxPPDFile";
            this.textBoxPPDFile.ReadOnly = true;
            this.textBoxPPDFile.Size = new System.Drawing.Size(696, 20);
            this.textBoxPPDFile.TabIndex = 1;
            // 
            // labelPPDFile
            // 
            this.labelPPDFile.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.labelPPDFile.Location = new System.Drawing.Point(8, 16);
            this.labelPPDFile.Name = "labelPPDFile";
            this.labelPPDFile.Size = new System.Drawing.Size(112, 16);
            this.labelPPDFile.TabIndex = 0;
            this.labelPPDFile.Text = "PPD File";
            // 
            // grpboxPaperSizeAttributes
            // 
            this.grpboxPaperSizeAttributes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpboxPaperSizeAttributes.Controls.Add(this.userControlPaperSize);
            this.grpboxPaperSizeAttributes.Location = new System.Drawing.Point(8, 384);
            this.grpboxPaperSizeAttributes.Name = "grpboxPaperSizeAttributes";
            this.grpboxPaperSizeAttributes.Size = new System.Drawing.Size(760, 144);
            this.grpboxPaperSizeAttributes.TabIndex = 1;
            this.grpboxPaperSizeAttributes.TabStop = false;
            this.grpboxPaperSizeAttributes.Text = "Paper Size Attributes";
            // 
            // buttonAddSize
            // 
            this.buttonAddSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAddSize.BackColor = System.Drawing.SystemColors.Control;
            this.buttonAddSize.Enabled = false;
            this.buttonAddSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonAddSize.Location = new System.Drawing.Point(648, 432);
            this.buttonAddSize.Name = "buttonAddSize";
            this.buttonAddSize.Size = new System.Drawing.Size(112, 23);
            this.buttonAddSize.TabIndex = 2;
            this.buttonAddSize.Text = "Add";
            this.buttonAddSize.UseVisualStyleBackColor = false;
            this.buttonAddSize.Click += new System.EventHandler(this.buttonAddSize_Click);
            // 
            // buttonDeleteSize
            // 
            this.buttonDeleteSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonDeleteSize.BackColor = System.Drawing.SystemColors.Control;
            this.buttonDeleteSize.Enabled = false;
            this.buttonDeleteSize.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.buttonDeleteSize.Location = new System.Drawing.Point(648, 472);
            this.buttonDeleteSize.Name = "buttonDeleteSize";
            this.buttonDeleteSize.Size = new System.Drawing.Size(112, 23);
            this.buttonDeleteSize.TabIndex = 3;
            this.buttonDeleteSize.Text = "Delete";
            this.buttonDeleteSize.UseVisualStyleBackColor = false;
            this.buttonDeleteSize.Click += new System.EventHandler(this.buttonDeleteSize_Click);
            // 
            // menustripPSU
            // 
            this.menustripPSU.BackColor = System.Drawing.SystemColors.Control;
            this.menustripPSU.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile});
            this.menustripPSU.Location = new System.Drawing.Point(0, 0);
            this.menustripPSU.Name = "menustripPSU";
            this.menustripPSU.Size = new System.Drawing.Size(776, 24);
            this.menustripPSU.TabIndex = 4;
            this.menustripPSU.Text = "menuStrip1";
            this.menustripPSU.Visible = false;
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
            this.tsmiFile.Size = new System.Drawing.Size(35, 20);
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
            this.tsmiOpen.Size = new System.Drawing.Size(140, 22);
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
            this.tsmiSave.Size = new System.Drawing.Size(140, 22);
            this.tsmiSave.Text = "&Save";
            this.tsmiSave.Click += new System.EventHandler(this.menuItemSave_Click);
            // 
            // tsmiSaveAs
            // 
            this.tsmiSaveAs.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.tsmiSaveAs.MergeIndex = 2;
            this.tsmiSaveAs.Name = "tsmiSaveAs";
            this.tsmiSaveAs.Size = new System.Drawing.Size(140, 22);
            this.tsmiSaveAs.Text = "Save &As";
            this.tsmiSaveAs.Click += new System.EventHandler(this.menuItemSaveAs_Click);
            // 
            // tss
            // 
            this.tss.MergeAction = System.Windows.Forms.MergeAction.Insert;
            this.tss.MergeIndex = 3;
            this.tss.Name = "tss";
            this.tss.Size = new System.Drawing.Size(137, 6);
            // 
            // toolTipPSU
            // 
            this.toolTipPSU.AutomaticDelay = 100;
            // 
            // dgvPaperSizes
            // 
            this.dgvPaperSizes.AllowUserToAddRows = false;
            this.dgvPaperSizes.AllowUserToDeleteRows = false;
            this.dgvPaperSizes.AllowUserToOrderColumns = true;
            this.dgvPaperSizes.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightGray;
            this.dgvPaperSizes.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvPaperSizes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvPaperSizes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPaperSizes.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvPaperSizes.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgvPaperSizes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPaperSizes.Enabled = false;
            this.dgvPaperSizes.Location = new System.Drawing.Point(8, 82);
            this.dgvPaperSizes.Name = "dgvPaperSizes";
            this.dgvPaperSizes.ReadOnly = true;
            this.dgvPaperSizes.RowHeadersVisible = false;
            this.dgvPaperSizes.RowHeadersWidth = 35;
            this.dgvPaperSizes.RowTemplate.ContextMenuStrip = this.cmsGridDelete;
            this.dgvPaperSizes.RowTemplate.Height = 18;
            this.dgvPaperSizes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPaperSizes.Size = new System.Drawing.Size(760, 302);
            this.dgvPaperSizes.TabIndex = 11;
            this.dgvPaperSizes.TabStop = false;
            this.dgvPaperSizes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvPaperSizes_KeyDown);
            this.dgvPaperSizes.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvPaperSizes_DataBindingComplete);
            this.dgvPaperSizes.SelectionChanged += new System.EventHandler(this.dgvPaperSizes_SelectionChanged);
            // 
            // cmsGridDelete
            // 
            this.cmsGridDelete.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDelete});
            this.cmsGridDelete.Name = "cmsGridDelete";
            this.cmsGridDelete.ShowImageMargin = false;
            this.cmsGridDelete.Size = new System.Drawing.Size(81, 26);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Size = new System.Drawing.Size(80, 22);
            this.tsmiDelete.Text = "Delete";
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // lblPpdFileGrid
            // 
            this.lblPpdFileGrid.AutoSize = true;
            this.lblPpdFileGrid.Location = new System.Drawing.Point(8, 65);
            this.lblPpdFileGrid.Name = "lblPpdFileGrid";
            this.lblPpdFileGrid.Size = new System.Drawing.Size(48, 13);
            this.lblPpdFileGrid.TabIndex = 12;
            this.lblPpdFileGrid.Text = "PPD File";
            // 
            // userControlPaperSize
            // 
            this.userControlPaperSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.userControlPaperSize.Location = new System.Drawing.Point(8, 16);
            this.userControlPaperSize.Name = "userControlPaperSize";
            this.userControlPaperSize.Size = new System.Drawing.Size(392, 120);
            this.userControlPaperSize.SizeLength = null;
            this.userControlPaperSize.SizeName = "";
            this.userControlPaperSize.SizeWidth = null;
            this.userControlPaperSize.TabIndex = 0;
            this.userControlPaperSize.TypeOfUnit = null;
            this.userControlPaperSize.Enter += new System.EventHandler(this.userControlPaperSize_Enter);
            this.userControlPaperSize.EnabledChanged += new System.EventHandler(this.userControlPaperSize_EnabledChanged);
            // 
            // FormPSU
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(776, 535);
            this.ControlBox = false;
            this.Controls.Add(this.lblPpdFileGrid);
            this.Controls.Add(this.dgvPaperSizes);
            this.Controls.Add(this.buttonDeleteSize);
            this.Controls.Add(this.buttonAddSize);
            this.Controls.Add(this.groupBoxPPDFile);
            this.Controls.Add(this.grpboxPaperSizeAttributes);
            this.Controls.Add(this.menustripPSU);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MainMenuStrip = this.menustripPSU;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPSU";
            this.ShowInTaskbar = false;
            this.Resize += new System.EventHandler(this.FormPSU_Resize);
            this.Shown += new System.EventHandler(this.FormPSU_Shown);
            this.Activated += new System.EventHandler(this.FormPSU_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPSU_FormClosing);
            this.Load += new System.EventHandler(this.FormPSU_Load);
            this.groupBoxPPDFile.ResumeLayout(false);
            this.groupBoxPPDFile.PerformLayout();
            this.grpboxPaperSizeAttributes.ResumeLayout(false);
            this.menustripPSU.ResumeLayout(false);
            this.menustripPSU.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPaperSizes)).EndInit();
            this.cmsGridDelete.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.GroupBox groupBoxPPDFile;
        private System.Windows.Forms.Label labelPPDFile;
        private System.Windows.Forms.TextBox textBoxPPDFile;
        private System.Windows.Forms.Button buttonOpenPPDFile;
        private System.Windows.Forms.GroupBox grpboxPaperSizeAttributes;
        private System.Windows.Forms.Button buttonAddSize;
        private System.Windows.Forms.Button buttonDeleteSize;
        private System.Windows.Forms.OpenFileDialog openFileDialogPPD;
        private System.Windows.Forms.OpenFileDialog openFileDialogPaperCat;
        private System.Windows.Forms.MenuStrip menustripPSU;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiOpen;
        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
        private System.Windows.Forms.ToolStripMenuItem tsmiSaveAs;
        private System.Windows.Forms.ToolTip toolTipPSU;
        private System.Windows.Forms.ToolStripSeparator tss;
        private UserControlPaperSize userControlPaperSize;
        private System.Windows.Forms.DataGridView dgvPaperSizes;
        private System.Windows.Forms.Label lblPpdFileGrid;
        private System.Windows.Forms.ContextMenuStrip cmsGridDelete;
        private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
    }
}
