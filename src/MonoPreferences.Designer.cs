using System;
using System.Windows.Forms;
using System.Drawing;
using PaperManagementApplication.Properties;
using Win_PMA_Utils;
using VelnetoForms;

namespace PaperManagementApplication
{
	partial class MonoPreferences
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.tabControlMonochrome = new System.Windows.Forms.TabControl();
            this.tabPageStartup = new System.Windows.Forms.TabPage();
            this.groupBoxPCUStartupFile = new System.Windows.Forms.GroupBox();
            this.txtboxPCULastFile = new System.Windows.Forms.TextBox();
            this.radbtnPcuDefFile = new System.Windows.Forms.RadioButton();
            this.radbtnPCULastFile = new System.Windows.Forms.RadioButton();
            this.txtboxPcuDefFile = new System.Windows.Forms.TextBox();
            this.btnPCUFileBrowse = new System.Windows.Forms.Button();
            this.groupBoxPSUStartupFile = new System.Windows.Forms.GroupBox();
            this.radbtnPSUNoStartFile = new System.Windows.Forms.RadioButton();
            this.txtboxPSULastFile = new System.Windows.Forms.TextBox();
            this.radbtnPsuDefFile = new System.Windows.Forms.RadioButton();
            this.radbtnPSULastFile = new System.Windows.Forms.RadioButton();
            this.txtboxPsuDefFile = new System.Windows.Forms.TextBox();
            this.buttonPSUFileBrowse = new System.Windows.Forms.Button();
            this.toolTipPref = new System.Windows.Forms.ToolTip(this.components);
            this.ofdPCU = new System.Windows.Forms.OpenFileDialog();
            this.ofdPSU = new System.Windows.Forms.OpenFileDialog();
            this.tabControlMonochrome.SuspendLayout();
            this.tabPageStartup.SuspendLayout();
            this.groupBoxPCUStartupFile.SuspendLayout();
            this.groupBoxPSUStartupFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlMonochrome
            // 
            this.tabControlMonochrome.Controls.Add(this.tabPageStartup);
            this.tabControlMonochrome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControlMonochrome.ItemSize = new System.Drawing.Size(46, 18);
            this.tabControlMonochrome.Location = new System.Drawing.Point(0, 0);
            this.tabControlMonochrome.Name = "tabControlMonochrome";
            this.tabControlMonochrome.SelectedIndex = 0;
            this.tabControlMonochrome.Size = new System.Drawing.Size(690, 355);
            this.tabControlMonochrome.TabIndex = 8;
            // 
            // tabPageStartup
            // 
            this.tabPageStartup.Controls.Add(this.groupBoxPCUStartupFile);
            this.tabPageStartup.Controls.Add(this.groupBoxPSUStartupFile);
            this.tabPageStartup.Location = new System.Drawing.Point(4, 22);
            this.tabPageStartup.Name = "tabPageStartup";
            this.tabPageStartup.Padding = new System.Windows.Forms.Padding(20);
            this.tabPageStartup.Size = new System.Drawing.Size(682, 329);
            this.tabPageStartup.TabIndex = 1;
            this.tabPageStartup.Text = "Startup";
            // 
            // groupBoxPCUStartupFile
            // 
            this.groupBoxPCUStartupFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPCUStartupFile.Controls.Add(this.txtboxPCULastFile);
            this.groupBoxPCUStartupFile.Controls.Add(this.radbtnPcuDefFile);
            this.groupBoxPCUStartupFile.Controls.Add(this.radbtnPCULastFile);
            this.groupBoxPCUStartupFile.Controls.Add(this.txtboxPcuDefFile);
            this.groupBoxPCUStartupFile.Controls.Add(this.btnPCUFileBrowse);
            this.groupBoxPCUStartupFile.Location = new System.Drawing.Point(23, 23);
            this.groupBoxPCUStartupFile.Name = "groupBoxPCUStartupFile";
            this.groupBoxPCUStartupFile.Size = new System.Drawing.Size(635, 122);
            this.groupBoxPCUStartupFile.TabIndex = 0;
            this.groupBoxPCUStartupFile.TabStop = false;
            this.groupBoxPCUStartupFile.Text = "Startup File for the Paper Catalog";
            this.groupBoxPCUStartupFile.Leave += new System.EventHandler(this.groupBoxPCUStartupFile_Leave);
            // 
            // txtboxPCULastFile
            // 
            this.txtboxPCULastFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxPCULastFile.Location = new System.Drawing.Point(32, 42);
            this.txtboxPCULastFile.Name = "txtboxPCULastFile";
            this.txtboxPCULastFile.ReadOnly = true;
            this.txtboxPCULastFile.Size = new System.Drawing.Size(537, 20);
            this.txtboxPCULastFile.TabIndex = 2;
            // 
            // radbtnPcuDefFile
            // 
            this.radbtnPcuDefFile.AutoCheck = false;
            this.radbtnPcuDefFile.Location = new System.Drawing.Point(32, 70);
            this.radbtnPcuDefFile.Name = "radbtnPcuDefFile";
            this.radbtnPcuDefFile.Size = new System.Drawing.Size(537, 16);
            this.radbtnPcuDefFile.TabIndex = 3;
            this.radbtnPcuDefFile.Text = "Use Default Startup File";
            this.radbtnPcuDefFile.Click += new System.EventHandler(this.radbtnPCUDefFile_Click);
            // 
            // radbtnPCULastFile
            // 
            this.radbtnPCULastFile.AutoCheck = false;
            this.radbtnPCULastFile.Location = new System.Drawing.Point(32, 22);
            this.radbtnPCULastFile.Name = "radbtnPCULastFile";
            this.radbtnPCULastFile.Size = new System.Drawing.Size(537, 16);
            this.radbtnPCULastFile.TabIndex = 1;
            this.radbtnPCULastFile.Text = "Use Last Opened File";
            this.radbtnPCULastFile.Click += new System.EventHandler(this.radbtnPCULastFile_Click);
            // 
            // txtboxPcuDefFile
            // 
            this.txtboxPcuDefFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxPcuDefFile.Location = new System.Drawing.Point(32, 90);
            this.txtboxPcuDefFile.Name = "txtboxPcuDefFile";
            this.txtboxPcuDefFile.ReadOnly = true;
            this.txtboxPcuDefFile.Size = new System.Drawing.Size(537, 20);
            this.txtboxPcuDefFile.TabIndex = 4;
            // 
            // btnPCUFileBrowse
            // 
            this.btnPCUFileBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnPCUFileBrowse.BackColor = System.Drawing.SystemColors.Control;
            this.btnPCUFileBrowse.Location = new System.Drawing.Point(580, 90);
            this.btnPCUFileBrowse.Name = "btnPCUFileBrowse";
            this.btnPCUFileBrowse.Size = new System.Drawing.Size(32, 20);
            this.btnPCUFileBrowse.TabIndex = 5;
            this.btnPCUFileBrowse.Text = "...";
            this.btnPCUFileBrowse.UseVisualStyleBackColor = false;
            this.btnPCUFileBrowse.Click += new System.EventHandler(this.btnPCUFileBrowse_Click);
            // 
            // groupBoxPSUStartupFile
            // 
            this.groupBoxPSUStartupFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxPSUStartupFile.Controls.Add(this.radbtnPSUNoStartFile);
            this.groupBoxPSUStartupFile.Controls.Add(this.txtboxPSULastFile);
            this.groupBoxPSUStartupFile.Controls.Add(this.radbtnPsuDefFile);
            this.groupBoxPSUStartupFile.Controls.Add(this.radbtnPSULastFile);
            this.groupBoxPSUStartupFile.Controls.Add(this.txtboxPsuDefFile);
            this.groupBoxPSUStartupFile.Controls.Add(this.buttonPSUFileBrowse);
            this.groupBoxPSUStartupFile.Location = new System.Drawing.Point(24, 168);
            this.groupBoxPSUStartupFile.Margin = new System.Windows.Forms.Padding(20);
            this.groupBoxPSUStartupFile.Name = "groupBoxPSUStartupFile";
            this.groupBoxPSUStartupFile.Size = new System.Drawing.Size(635, 141);
            this.groupBoxPSUStartupFile.TabIndex = 6;
            this.groupBoxPSUStartupFile.TabStop = false;
            this.groupBoxPSUStartupFile.Text = "Startup File for the PPD";
            this.groupBoxPSUStartupFile.Leave += new System.EventHandler(this.groupBoxPSUStartupFile_Leave);
            // 
            // radbtnPSUNoStartFile
            // 
            this.radbtnPSUNoStartFile.AutoCheck = false;
            this.radbtnPSUNoStartFile.Location = new System.Drawing.Point(32, 18);
            this.radbtnPSUNoStartFile.Name = "radbtnPSUNoStartFile";
            this.radbtnPSUNoStartFile.Size = new System.Drawing.Size(537, 16);
            this.radbtnPSUNoStartFile.TabIndex = 7;
            this.radbtnPSUNoStartFile.Text = "No Startup File";
            this.radbtnPSUNoStartFile.Click += new System.EventHandler(this.radbtnPSUNoStartFile_Click);
            // 
            // txtboxPSULastFile
            // 
            this.txtboxPSULastFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxPSULastFile.Location = new System.Drawing.Point(32, 60);
            this.txtboxPSULastFile.Name = "txtboxPSULastFile";
            this.txtboxPSULastFile.ReadOnly = true;
            this.txtboxPSULastFile.Size = new System.Drawing.Size(537, 20);
            this.txtboxPSULastFile.TabIndex = 9;
            // 
            // radbtnPsuDefFile
            // 
            this.radbtnPsuDefFile.AutoCheck = false;
            this.radbtnPsuDefFile.Location = new System.Drawing.Point(32, 88);
            this.radbtnPsuDefFile.Name = "radbtnPsuDefFile";
            this.radbtnPsuDefFile.Size = new System.Drawing.Size(537, 16);
            this.radbtnPsuDefFile.TabIndex = 10;
            this.radbtnPsuDefFile.Text = "Use Default Startup File";
            this.radbtnPsuDefFile.Click += new System.EventHandler(this.radbtnPSUDefFile_Click);
            // 
            // radbtnPSULastFile
            // 
            this.radbtnPSULastFile.AutoCheck = false;
            this.radbtnPSULastFile.Location = new System.Drawing.Point(32, 40);
            this.radbtnPSULastFile.Name = "radbtnPSULastFile";
            this.radbtnPSULastFile.Size = new System.Drawing.Size(537, 16);
            this.radbtnPSULastFile.TabIndex = 8;
            this.radbtnPSULastFile.Text = "Use Last Opened File";
            this.radbtnPSULastFile.Click += new System.EventHandler(this.radbtnPSULastFile_Click);
            // 
            // txtboxPsuDefFile
            // 
            this.txtboxPsuDefFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxPsuDefFile.Location = new System.Drawing.Point(32, 108);
            this.txtboxPsuDefFile.Name = "txtboxPsuDefFile";
            this.txtboxPsuDefFile.ReadOnly = true;
            this.txtboxPsuDefFile.Size = new System.Drawing.Size(537, 20);
            this.txtboxPsuDefFile.TabIndex = 11;
            // 
            // buttonPSUFileBrowse
            // 
            this.buttonPSUFileBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonPSUFileBrowse.BackColor = System.Drawing.SystemColors.Control;
            this.buttonPSUFileBrowse.Location = new System.Drawing.Point(580, 110);
            this.buttonPSUFileBrowse.Name = "buttonPSUFileBrowse";
            this.buttonPSUFileBrowse.Size = new System.Drawing.Size(32, 20);
            this.buttonPSUFileBrowse.TabIndex = 12;
            this.buttonPSUFileBrowse.Text = "...";
            this.buttonPSUFileBrowse.UseVisualStyleBackColor = false;
            this.buttonPSUFileBrowse.Click += new System.EventHandler(this.btnPSUFileBrowse_Click);
            // 
            // MonoPreferences
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tabControlMonochrome);
            this.DoubleBuffered = true;
            this.Location = new System.Drawing.Point(20, 20);
            this.Name = "MonoPreferences";
            this.Size = new System.Drawing.Size(690, 355);
            this.VisibleChanged += new System.EventHandler(this.MonoPreferences_VisibleChanged);
            this.tabControlMonochrome.ResumeLayout(false);
            this.tabPageStartup.ResumeLayout(false);
            this.groupBoxPCUStartupFile.ResumeLayout(false);
            this.groupBoxPCUStartupFile.PerformLayout();
            this.groupBoxPSUStartupFile.ResumeLayout(false);
            this.groupBoxPSUStartupFile.PerformLayout();
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.TabControl tabControlMonochrome;
		private System.Windows.Forms.TabPage tabPageStartup;
		private System.Windows.Forms.GroupBox groupBoxPCUStartupFile;
		private System.Windows.Forms.TextBox txtboxPCULastFile;
		private System.Windows.Forms.RadioButton radbtnPcuDefFile;
		private System.Windows.Forms.RadioButton radbtnPCULastFile;
		private System.Windows.Forms.TextBox txtboxPcuDefFile;
		private System.Windows.Forms.Button btnPCUFileBrowse;
		private System.Windows.Forms.GroupBox groupBoxPSUStartupFile;
        private System.Windows.Forms.RadioButton radbtnPSUNoStartFile;
        private System.Windows.Forms.TextBox txtboxPSULastFile;
        private System.Windows.Forms.RadioButton radbtnPsuDefFile;
        private System.Windows.Forms.RadioButton radbtnPSULastFile;
        private System.Windows.Forms.TextBox txtboxPsuDefFile;
        private System.Windows.Forms.Button buttonPSUFileBrowse;
        private System.Windows.Forms.ToolTip toolTipPref;
        private System.Windows.Forms.OpenFileDialog ofdPCU;
        private System.Windows.Forms.OpenFileDialog ofdPSU;

	}
}
