namespace PaperManagementApplication
{
    partial class FormMERGETOOL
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBoxFiles = new System.Windows.Forms.GroupBox();
            this.labelPaperCatFile = new System.Windows.Forms.Label();
            this.textBoxCatalogFile = new System.Windows.Forms.TextBox();
            this.labelPPDFile = new System.Windows.Forms.Label();
            this.textBoxPPDFile = new System.Windows.Forms.TextBox();
            this.tlpSizes = new System.Windows.Forms.TableLayoutPanel();
            this.lblCatSizes = new System.Windows.Forms.Label();
            this.lblPpdSizes = new System.Windows.Forms.Label();
            this.dgvCatSizes = new System.Windows.Forms.DataGridView();
            this.dgvPpdSizes = new System.Windows.Forms.DataGridView();
            this.panelMove = new System.Windows.Forms.Panel();
            this.buttonAddToPpd = new System.Windows.Forms.Button();
            this.buttonAddToCat = new System.Windows.Forms.Button();
            this.buttonDeleteCat = new System.Windows.Forms.Button();
            this.buttonDeletePpd = new System.Windows.Forms.Button();
            this.labelUnits = new System.Windows.Forms.Label();
            this.comboBoxUnits = new System.Windows.Forms.ComboBox();
            this.buttonApply = new System.Windows.Forms.Button();
            this.buttonRevert = new System.Windows.Forms.Button();
            this.groupBoxFiles.SuspendLayout();
            this.tlpSizes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCatSizes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPpdSizes)).BeginInit();
            this.panelMove.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxFiles
            // 
            this.groupBoxFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxFiles.Controls.Add(this.labelPaperCatFile);
            this.groupBoxFiles.Controls.Add(this.textBoxCatalogFile);
            this.groupBoxFiles.Controls.Add(this.labelPPDFile);
            this.groupBoxFiles.Controls.Add(this.textBoxPPDFile);
            this.groupBoxFiles.Location = new System.Drawing.Point(8, 0);
            this.groupBoxFiles.Name = "groupBoxFiles";
            this.groupBoxFiles.Size = new System.Drawing.Size(760, 72);
            this.groupBoxFiles.TabIndex = 0;
            this.groupBoxFiles.TabStop = false;
            this.groupBoxFiles.Text = "Path";
            // 
            // labelPaperCatFile
            // 
            this.labelPaperCatFile.Location = new System.Drawing.Point(8, 19);
            this.labelPaperCatFile.Name = "labelPaperCatFile";
            this.labelPaperCatFile.Size = new System.Drawing.Size(112, 16);
            this.labelPaperCatFile.TabIndex = 0;
            this.labelPaperCatFile.Text = "Paper Catalog";
            // 
            // textBoxCatalogFile
            // 
            this.textBoxCatalogFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxCatalogFile.Location = new System.Drawing.Point(120, 16);
            this.textBoxCatalogFile.Name = "textBoxCatalogFile";
            this.textBoxCatalogFile.ReadOnly = true;
            this.textBoxCatalogFile.Size = new System.Drawing.Size(632, 20);
            this.textBoxCatalogFile.TabIndex = 1;
            // 
            // labelPPDFile
            // 
            this.labelPPDFile.Location = new System.Drawing.Point(8, 45);
            this.labelPPDFile.Name = "labelPPDFile";
            this.labelPPDFile.Size = new System.Drawing.Size(112, 16);
            this.labelPPDFile.TabIndex = 2;
            this.labelPPDFile.Text = "PPD File";
            // 
            // textBoxPPDFile
            // 
            this.textBoxPPDFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxPPDFile.Location = new System.Drawing.Point(120, 42);
            this.textBoxPPDFile.Name = "textBoxPPDFile";
            this.textBoxPPDFile.ReadOnly = true;
            this.textBoxPPDFile.Size = new System.Drawing.Size(632, 20);
            this.textBoxPPDFile.TabIndex = 3;
            // 
            // tlpSizes
            // 
            this.tlpSizes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tlpSizes.ColumnCount = 3;
            this.tlpSizes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpSizes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 104F));
            this.tlpSizes.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tlpSizes.Controls.Add(this.lblCatSizes, 0, 0);
            this.tlpSizes.Controls.Add(this.lblPpdSizes, 2, 0);
            this.tlpSizes.Controls.Add(this.dgvCatSizes, 0, 1);
            this.tlpSizes.Controls.Add(this.panelMove, 1, 1);
            this.tlpSizes.Controls.Add(this.dgvPpdSizes, 2, 1);
            this.tlpSizes.Controls.Add(this.buttonDeleteCat, 0, 2);
            this.tlpSizes.Controls.Add(this.buttonDeletePpd, 2, 2);
            this.tlpSizes.Location = new System.Drawing.Point(8, 78);
            this.tlpSizes.Name = "tlpSizes";
            this.tlpSizes.RowCount = 3;
            this.tlpSizes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tlpSizes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSizes.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.tlpSizes.Size = new System.Drawing.Size(760, 412);
            this.tlpSizes.TabIndex = 1;
            // 
            // lblCatSizes
            // 
            this.lblCatSizes.AutoSize = true;
            this.lblCatSizes.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblCatSizes.Name = "lblCatSizes";
            this.lblCatSizes.TabIndex = 0;
            this.lblCatSizes.Text = "Paper Catalog";
            // 
            // lblPpdSizes
            // 
            this.lblPpdSizes.AutoSize = true;
            this.lblPpdSizes.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblPpdSizes.Name = "lblPpdSizes";
            this.lblPpdSizes.TabIndex = 1;
            this.lblPpdSizes.Text = "PPD File";
            // 
            // dgvCatSizes
            // 
            this.dgvCatSizes.AllowUserToAddRows = false;
            this.dgvCatSizes.AllowUserToDeleteRows = false;
            this.dgvCatSizes.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightGray;
            this.dgvCatSizes.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvCatSizes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvCatSizes.ColumnCount = 3;
            this.dgvCatSizes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCatSizes.Name = "dgvCatSizes";
            this.dgvCatSizes.ReadOnly = true;
            this.dgvCatSizes.RowHeadersVisible = false;
            this.dgvCatSizes.RowTemplate.Height = 18;
            this.dgvCatSizes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCatSizes.TabIndex = 2;
            this.dgvCatSizes.SelectionChanged += new System.EventHandler(this.dgvSizes_SelectionChanged);
            // 
            // dgvPpdSizes
            // 
            this.dgvPpdSizes.AllowUserToAddRows = false;
            this.dgvPpdSizes.AllowUserToDeleteRows = false;
            this.dgvPpdSizes.AllowUserToResizeRows = false;
            this.dgvPpdSizes.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvPpdSizes.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPpdSizes.ColumnCount = 3;
            this.dgvPpdSizes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPpdSizes.Name = "dgvPpdSizes";
            this.dgvPpdSizes.ReadOnly = true;
            this.dgvPpdSizes.RowHeadersVisible = false;
            this.dgvPpdSizes.RowTemplate.Height = 18;
            this.dgvPpdSizes.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvPpdSizes.TabIndex = 4;
            this.dgvPpdSizes.SelectionChanged += new System.EventHandler(this.dgvSizes_SelectionChanged);
            // 
            // panelMove
            // 
            this.panelMove.Controls.Add(this.buttonAddToPpd);
            this.panelMove.Controls.Add(this.buttonAddToCat);
            this.panelMove.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMove.Name = "panelMove";
            this.panelMove.TabIndex = 3;
            // 
            // buttonAddToPpd
            // 
            this.buttonAddToPpd.BackColor = System.Drawing.SystemColors.Control;
            this.buttonAddToPpd.Enabled = false;
            this.buttonAddToPpd.Location = new System.Drawing.Point(4, 120);
            this.buttonAddToPpd.Name = "buttonAddToPpd";
            this.buttonAddToPpd.Size = new System.Drawing.Size(92, 23);
            this.buttonAddToPpd.TabIndex = 0;
            this.buttonAddToPpd.Text = "Add >>";
            this.buttonAddToPpd.UseVisualStyleBackColor = false;
            this.buttonAddToPpd.Click += new System.EventHandler(this.buttonAddToPpd_Click);
            // 
            // buttonAddToCat
            // 
            this.buttonAddToCat.BackColor = System.Drawing.SystemColors.Control;
            this.buttonAddToCat.Enabled = false;
            this.buttonAddToCat.Location = new System.Drawing.Point(4, 160);
            this.buttonAddToCat.Name = "buttonAddToCat";
            this.buttonAddToCat.Size = new System.Drawing.Size(92, 23);
            this.buttonAddToCat.TabIndex = 1;
            this.buttonAddToCat.Text = "<< Add";
            this.buttonAddToCat.UseVisualStyleBackColor = false;
            this.buttonAddToCat.Click += new System.EventHandler(this.buttonAddToCat_Click);
            // 
            // buttonDeleteCat
            // 
            this.buttonDeleteCat.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonDeleteCat.BackColor = System.Drawing.SystemColors.Control;
            this.buttonDeleteCat.Enabled = false;
            this.buttonDeleteCat.Name = "buttonDeleteCat";
            this.buttonDeleteCat.Size = new System.Drawing.Size(112, 23);
            this.buttonDeleteCat.TabIndex = 5;
            this.buttonDeleteCat.Text = "Delete";
            this.buttonDeleteCat.UseVisualStyleBackColor = false;
            this.buttonDeleteCat.Click += new System.EventHandler(this.buttonDeleteCat_Click);
            // 
            // buttonDeletePpd
            // 
            this.buttonDeletePpd.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.buttonDeletePpd.BackColor = System.Drawing.SystemColors.Control;
            this.buttonDeletePpd.Enabled = false;
            this.buttonDeletePpd.Name = "buttonDeletePpd";
            this.buttonDeletePpd.Size = new System.Drawing.Size(112, 23);
            this.buttonDeletePpd.TabIndex = 6;
            this.buttonDeletePpd.Text = "Delete";
            this.buttonDeletePpd.UseVisualStyleBackColor = false;
            this.buttonDeletePpd.Click += new System.EventHandler(this.buttonDeletePpd_Click);
            // 
            // labelUnits
            // 
            this.labelUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.labelUnits.Location = new System.Drawing.Point(8, 503);
            this.labelUnits.Name = "labelUnits";
            this.labelUnits.Size = new System.Drawing.Size(72, 16);
            this.labelUnits.TabIndex = 2;
            this.labelUnits.Text = "Units";
            // 
            // comboBoxUnits
            // 
            this.comboBoxUnits.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.comboBoxUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnits.Location = new System.Drawing.Point(80, 500);
            this.comboBoxUnits.Name = "comboBoxUnits";
            this.comboBoxUnits.Size = new System.Drawing.Size(120, 21);
            this.comboBoxUnits.TabIndex = 3;
            this.comboBoxUnits.SelectedIndexChanged += new System.EventHandler(this.comboBoxUnits_SelectedIndexChanged);
            // 
            // buttonApply
            // 
            this.buttonApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonApply.BackColor = System.Drawing.SystemColors.Control;
            this.buttonApply.Enabled = false;
            this.buttonApply.Location = new System.Drawing.Point(536, 500);
            this.buttonApply.Name = "buttonApply";
            this.buttonApply.Size = new System.Drawing.Size(112, 23);
            this.buttonApply.TabIndex = 4;
            this.buttonApply.Text = "Apply";
            this.buttonApply.UseVisualStyleBackColor = false;
            this.buttonApply.Click += new System.EventHandler(this.buttonApply_Click);
            // 
            // buttonRevert
            // 
            this.buttonRevert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRevert.BackColor = System.Drawing.SystemColors.Control;
            this.buttonRevert.Enabled = false;
            this.buttonRevert.Location = new System.Drawing.Point(656, 500);
            this.buttonRevert.Name = "buttonRevert";
            this.buttonRevert.Size = new System.Drawing.Size(112, 23);
            this.buttonRevert.TabIndex = 5;
            this.buttonRevert.Text = "Revert";
            this.buttonRevert.UseVisualStyleBackColor = false;
            this.buttonRevert.Click += new System.EventHandler(this.buttonRevert_Click);
            // 
            // FormMERGETOOL
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(776, 535);
            this.ControlBox = false;
            this.Controls.Add(this.groupBoxFiles);
            this.Controls.Add(this.tlpSizes);
            this.Controls.Add(this.labelUnits);
            this.Controls.Add(this.comboBoxUnits);
            this.Controls.Add(this.buttonApply);
            this.Controls.Add(this.buttonRevert);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormMERGETOOL";
            this.ShowInTaskbar = false;
            this.Resize += new System.EventHandler(this.FormMERGETOOL_Resize);
            this.Activated += new System.EventHandler(this.FormMERGETOOL_Activated);
            this.groupBoxFiles.ResumeLayout(false);
            this.groupBoxFiles.PerformLayout();
            this.tlpSizes.ResumeLayout(false);
            this.tlpSizes.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCatSizes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPpdSizes)).EndInit();
            this.panelMove.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.GroupBox groupBoxFiles;
        private System.Windows.Forms.Label labelPaperCatFile;
        private System.Windows.Forms.TextBox textBoxCatalogFile;
        private System.Windows.Forms.Label labelPPDFile;
        private System.Windows.Forms.TextBox textBoxPPDFile;
        private System.Windows.Forms.TableLayoutPanel tlpSizes;
        private System.Windows.Forms.Label lblCatSizes;
        private System.Windows.Forms.Label lblPpdSizes;
        private System.Windows.Forms.DataGridView dgvCatSizes;
        private System.Windows.Forms.DataGridView dgvPpdSizes;
        private System.Windows.Forms.Panel panelMove;
        private System.Windows.Forms.Button buttonAddToPpd;
        private System.Windows.Forms.Button buttonAddToCat;
        private System.Windows.Forms.Button buttonDeleteCat;
        private System.Windows.Forms.Button buttonDeletePpd;
        private System.Windows.Forms.Label labelUnits;
        private System.Windows.Forms.ComboBox comboBoxUnits;
        private System.Windows.Forms.Button buttonApply;
        private System.Windows.Forms.Button buttonRevert;
    }
}
