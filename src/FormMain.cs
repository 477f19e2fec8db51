/*
 * Runs the application's single MDI main window. Main makes sure only one instance runs by using a
 * named mutex. The constructor checks the config file, applies the brand, then creates and shows
 * the tool windows that the preference flags allow. Each toolbar button carries its tool form in
 * its Tag, and clicking it brings that form to the front, with the checked button following the
 * active child. The Edit menu passes every command to CutCopyPaste for the control that has focus
 * inside the active tool. While merges are incomplete, activating another child first prompts the
 * merge tool, and a one-shot timer then brings the chosen child back to the front.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using Win_PMA_Utils;
using System.IO;
using System.Collections.Generic;
using System.Reflection;

namespace PaperManagementApplication
{
	public class FormMain : Form
	{
        /// <summary>
        /// Holds the tool forms in the order they were created, which is also the order they are
        /// shown in.
        /// </summary>
        private List<Form> lformTools = new List<Form>();
		private System.ComponentModel.IContainer components;
		private ImageList imageListToolBar;
        private string pathHelpfile = Application.StartupPath + "\\Paper_Management_Utility.chm";
        internal ToolStrip tstripPma;
        private ToolStripMenuItem tsmiFile;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem tsmiExit;
        private ToolStripMenuItem tsmiEdit;
        private ToolStripMenuItem tsmiCut;
        private ToolStripMenuItem tsmiCopy;
        private ToolStripMenuItem tsmiPaste;
        private ToolStripMenuItem tsmiHelp;
        private ToolStripMenuItem tsmiHelpTopics;
        private ToolStripMenuItem tsmiAbout;
        private ToolStripMenuItem tsmiPreferences;
        private HelpProvider helpprovider;
        internal MenuStrip menustripMain;
        public FormPSU formPsu;
        private FormPCU formPcu;
        public FormMERGETOOL formMergeTool;
        private FormSync formSyncTool;
        private Form formPrefDialog;
        /// <summary>
        /// Points to the application's config file next to the executable; it is only checked for
        /// existence.
        /// </summary>
        private System.IO.FileInfo fileExeConfig = new System.IO.FileInfo(Application.ExecutablePath + ".config");
        private PMUVelnetoAboutForm formVelnetoAbout;
        /// <summary>
        /// Used as a one-shot timer that re-activates a child after the merge prompt has finished.
        /// </summary>
        private Timer timerSwitchBackFromMerge = new Timer();
        public FormAbout splashScreen;

		public FormMain()
		{
            // Register myself as a message box listener
            MessageManager.instance.Register(this);

            // A missing config file is reported as an error, but startup still continues.
            if (!fileExeConfig.Exists)
            {
                string msg_ImproperlyInstalled = StrResource.GetMessage("msg_InstalledFileProblem");
                msg_ImproperlyInstalled = msg_ImproperlyInstalled.Replace("%s", fileExeConfig.FullName);
                MessageManager.instance.ShowErrorMessage(msg_ImproperlyInstalled);
            }

            // This brand check must run before the tools are created, because the other branch
            // overwrites both preference flags that the tool setup below reads. As a result,
            // monochrome tools are always on and the other series is always off.
            if (PaperManagementApplication.Properties.Brand.Default.CompanyName == "Velneto")
            {
                string cr = AssemblyInfo.Copyright + "  " + AssemblyInfo.Trademark;
                string ver = AssemblyInfo.Version;
                string status = "Loading, please wait...";
                Assembly assembly = Assembly.GetExecutingAssembly();
                System.Drawing.Image pic = System.Drawing.Image.FromStream(assembly.GetManifestResourceStream("PaperManagementApplication.Resources.PMU_Velneto_Splash.bmp"));
                VelnetoForms.VelnetoSplashForm.ShowSplash(ver, cr, status, pic);
            }
            else
            {
                PaperManagementApplication.Properties.Preferences.Default.General_MonochromeEnabled = true;
                PaperManagementApplication.Properties.Preferences.Default.General_MseriesEnabled = false;
            }
            
            
			InitializeComponent();
            // With a 1 ms interval, the tick arrives once the current activation handling has
            // returned to the message loop.
            timerSwitchBackFromMerge.Interval = 1;
            timerSwitchBackFromMerge.Tick += new EventHandler(timerSwitchBackFromMerge_Tick);

            tstripPma.BackColor = this.BackColor;
            // add labals to the menu item
            tsmiFile.Text = StrResource.GetLabel("eLabel_File");
            tsmiPreferences.Text = StrResource.GetLabel("eWindowMenu_Preferences");
            tsmiExit.Text = StrResource.GetLabel("eWindowMenu_Exit");
            tsmiEdit.Text = StrResource.GetLabel("eLabel_Edit");
            tsmiCut.Text = StrResource.GetLabel("eWindowMenu_Cut_NoShortCut");
            tsmiCopy.Text = StrResource.GetLabel("eWindowMenu_Copy_NoShortCut");
            tsmiPaste.Text = StrResource.GetLabel("eWindowMenu_Paste_NoShortCut");
            tsmiHelp.Text = StrResource.GetLabel("eLabel_Help");
            tsmiHelpTopics.Text = StrResource.GetLabel("eLabel_HelpTopicsNoControl");
            // The leading "&" makes the first letter of the label the menu mnemonic.
            tsmiAbout.Text = "&" + StrResource.GetLabel("eLabel_AboutPMU");

            // add application name
            this.Text = PaperManagementApplication.Properties.Brand.Default.FormalAppName;
 
            //********** set up the tools that we need
            if (PaperManagementApplication.Properties.Preferences.Default.General_MonochromeEnabled)
            {
                // Each tool receives this form as an argument when it is created.
                formPcu = new FormPCU(this);
                lformTools.Add(formPcu);

                formPsu = new FormPSU(this);
                lformTools.Add(formPsu);

                formMergeTool = new FormMERGETOOL(this);
                lformTools.Add(formMergeTool);
            }

            if (PaperManagementApplication.Properties.Preferences.Default.General_MseriesEnabled)
            {
                formSyncTool = new FormSync(this);
                lformTools.Add(formSyncTool);
            }

            // Every created tool is shown right away, before the main window itself is shown.
            foreach (Form tool in lformTools)
            {
                tool.Show();
            }
           
		}


		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
            bool createdNew;
            
            // The mutex is named after the full name of this program's assembly. A second launch
            // finds it already exists and exits at once.
            System.Threading.Mutex mtxOneAndOnly = new System.Threading.Mutex(true, typeof(FormMain).Assembly.FullName, out createdNew);

            // The mutex was created with initial ownership, so createdNew is false only if another
            // process already holds a mutex of that name.
            if (!createdNew)
            {
                
                // If my mutex indicates an instance already exists
                // close this mutex down and exit the application
                mtxOneAndOnly.Close();
                return;
            }

            // Only an ApplicationException is caught and shown with a terminating message; any
            // other exception propagates out of Main.
            try
            {
                Application.Run(new FormMain());
            }

            catch (ApplicationException ex)
            {
                string msgInitError = ex.Message;
                string msgAppTerminated = StrResource.GetMessage("msg_AppTerminating");
                MessageManager.instance.ShowErrorMessage(msgInitError + "\n\n" + msgAppTerminated);
            }
            // The mutex is released only after the message loop ends, so it blocks second launches
            // for the whole run.
            mtxOneAndOnly.Close();
        } //end Main()


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer support - do not modify the contents of this method with 
		/// the code editor.
		/// </summary>
       
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.imageListToolBar = new System.Windows.Forms.ImageList(this.components);
            this.tstripPma = new System.Windows.Forms.ToolStrip();
            this.menustripMain = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCut = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelpTopics = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.helpprovider = new System.Windows.Forms.HelpProvider();
            this.menustripMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageListToolBar
            // 
            this.imageListToolBar.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imageListToolBar, "imageListToolBar");
            this.imageListToolBar.TransparentColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            // 
            // tstripPma
            // 
            this.tstripPma.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            resources.ApplyResources(this.tstripPma, "tstripPma");
            this.tstripPma.Name = "tstripPma";
            this.tstripPma.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tstripPma.TabStop = true;
            this.tstripPma.ItemAdded += new System.Windows.Forms.ToolStripItemEventHandler(this.tstripPma_ItemAdded);
            this.tstripPma.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tstripPma_ItemClicked);
            // 
            // menustripMain
            // 
            this.menustripMain.BackColor = System.Drawing.SystemColors.Control;
            this.menustripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.tsmiEdit,
            this.tsmiHelp});
            resources.ApplyResources(this.menustripMain, "menustripMain");
            this.menustripMain.Name = "menustripMain";
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiPreferences,
            this.toolStripSeparator2,
            this.tsmiExit});
            this.tsmiFile.Name = "tsmiFile";
            resources.ApplyResources(this.tsmiFile, "tsmiFile");
            // 
            // tsmiPreferences
            // 
            this.tsmiPreferences.Name = "tsmiPreferences";
            resources.ApplyResources(this.tsmiPreferences, "tsmiPreferences");
            this.tsmiPreferences.Click += new System.EventHandler(this.tsmiPreferences_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            resources.ApplyResources(this.tsmiExit, "tsmiExit");
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // tsmiEdit
            // 
            this.tsmiEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCut,
            this.tsmiCopy,
            this.tsmiPaste});
            this.tsmiEdit.Name = "tsmiEdit";
            resources.ApplyResources(this.tsmiEdit, "tsmiEdit");
            this.tsmiEdit.DropDownOpening += new System.EventHandler(this.tsmiEdit_DropDownOpening);
            // 
            // tsmiCut
            // 
            resources.ApplyResources(this.tsmiCut, "tsmiCut");
            this.tsmiCut.Name = "tsmiCut";
            this.tsmiCut.Click += new System.EventHandler(this.tsmiCut_Click);
            // 
            // tsmiCopy
            // 
            resources.ApplyResources(this.tsmiCopy, "tsmiCopy");
            this.tsmiCopy.Name = "tsmiCopy";
            this.tsmiCopy.Click += new System.EventHandler(this.tsmiCopy_Click);
            // 
            // tsmiPaste
            // 
            resources.ApplyResources(this.tsmiPaste, "tsmiPaste");
            this.tsmiPaste.Name = "tsmiPaste";
            this.tsmiPaste.Click += new System.EventHandler(this.tsmiPaste_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiHelpTopics,
            this.tsmiAbout});
            this.tsmiHelp.Name = "tsmiHelp";
            resources.ApplyResources(this.tsmiHelp, "tsmiHelp");
            // 
            // tsmiHelpTopics
            // 
            resources.ApplyResources(this.tsmiHelpTopics, "tsmiHelpTopics");
            this.tsmiHelpTopics.Name = "tsmiHelpTopics";
            this.tsmiHelpTopics.Click += new System.EventHandler(this.tsmiHelp_Click);
            // 
            // tsmiAbout
            // 
            this.tsmiAbout.Name = "tsmiAbout";
            resources.ApplyResources(this.tsmiAbout, "tsmiAbout");
            this.tsmiAbout.Click += new System.EventHandler(this.tsmiAbout_Click);
            // 
            // FormMain
            // 
            resources.ApplyResources(this.helpprovider, "helpprovider");
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(192)))), ((int)(((byte)(192)))));
            this.Controls.Add(this.tstripPma);
            this.Controls.Add(this.menustripMain);
            this.DoubleBuffered = true;
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menustripMain;
            this.Name = "FormMain";
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.MdiChildActivate += new System.EventHandler(this.FormMain_MdiChildActivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.menustripMain.ResumeLayout(false);
            this.menustripMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        /// <summary>
        /// Every toolbar item must carry a Form in its Tag, because the cast result is used without
        /// a null check.
        /// </summary>
        private void tstripPma_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            (e.ClickedItem.Tag as Form).Activate();
        }

        /// <summary>
        /// Every item added to the toolbar is treated as a ToolStripButton, and it gets the
        /// click-to-check and exclusive-check handlers.
        /// </summary>
        private void tstripPma_ItemAdded(object sender, ToolStripItemEventArgs e)
        {
            ToolStripButton tsb = (e.Item as ToolStripButton);
            tsb.Click += new EventHandler(tstripPma_Item_Click);
            tsb.CheckedChanged += new EventHandler(tstripPma_Item_CheckedChanged);
        }

        private void tstripPma_Item_Click(object sender, EventArgs e)
        {
            (sender as ToolStripButton).Checked = true;
        }

        /// <summary>
        /// Makes the buttons behave like radio buttons. Any change of checked state unchecks every
        /// button whose form is not the current active MDI child, so at most the active tool's
        /// button stays checked.
        /// </summary>
        private void tstripPma_Item_CheckedChanged(object sender, EventArgs e)
        {
            foreach (ToolStripButton tsbOther in (sender as ToolStripButton).Owner.Items)
            {
                if (!(tsbOther.Tag as Form).Equals(this.ActiveMdiChild))
                    tsbOther.Checked = false;
            }
        }

        void tsmiExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A new preferences dialog of the brand's type is created on every click.
        /// </summary>
        void tsmiPreferences_Click(object sender, EventArgs e)
        {
            if (PaperManagementApplication.Properties.Brand.Default.CompanyName == "Velneto")
            {
                formPrefDialog = new FormNewPreferences();
            }
            else
            {
                formPrefDialog = new FormOldPreferences();
            }

            // The active MDI child's cursor, if a tool is still open, is set after the dialog closes.
            formPrefDialog.ShowDialog();
            if (this.ActiveMdiChild != null)
            {
                this.ActiveMdiChild.Cursor = Cursors.WaitCursor;
                this.ActiveMdiChild.Cursor = Cursors.Default;
            }
        }

        void tsmiHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, pathHelpfile);
        }

        /// <summary>
        /// In the branded build the About form is created once and reused.
        /// </summary>
        void tsmiAbout_Click(object sender, EventArgs e)
        {
            if (PaperManagementApplication.Properties.Brand.Default.CompanyName == "Velneto")
            {
                // The branded About form is created once and reused; the other one is created on
                // every click and disposed once it closes.
                if (formVelnetoAbout == null)
                {
                    formVelnetoAbout = new PMUVelnetoAboutForm();
                }
                formVelnetoAbout.ShowDialog();
                return;
            }
            else
            {
                FormAbout aboutForm = new FormAbout();
                aboutForm.ShowDialog();
                aboutForm.Dispose();
            }
        }

        /// <summary>
        /// In non-branded builds a FormAbout is set up as a borderless, topmost splash screen. It
        /// is not shown here; it is only exposed through the public field.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            if (PaperManagementApplication.Properties.Brand.Default.CompanyName == "Velneto")
            {
                return;
            }
            else
            {
            splashScreen = new FormAbout();
            splashScreen.TopMost = true;
            splashScreen.StartPosition = FormStartPosition.CenterScreen;
            splashScreen.ControlBox = false;
            splashScreen.MaximizeBox = false;
            splashScreen.MinimizeBox = false;
            splashScreen.showOKbutton = false;
            splashScreen.FormBorderStyle = FormBorderStyle.FixedSingle;
            splashScreen.Text = "";
            }
        }

        /// <summary>
        /// The toolbar needs at least one item by this point, because the first button is clicked
        /// to open the first tool.
        /// </summary>
        private void FormMain_Shown(object sender, EventArgs e)
        {
            //When the basic components are loaded, this will open the first tool
            tstripPma.Items[0].PerformClick();
            (tstripPma.Items[0].Tag as Form).Activate(); // Mono's PerformClick raises the item's Click only, not the toolbar's ItemClicked
            if (PaperManagementApplication.Properties.Brand.Default.CompanyName == "Velneto")
            {
                // These lines clear the status text of the splash that the constructor showed, and
                // mark loading as complete.
                VelnetoForms.VelnetoSplashForm.Instance.LoadStatus = "";
                VelnetoForms.VelnetoSplashForm.Instance.LoadComplete = true;
            }
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// All three Edit handlers resolve the control that has focus at the moment of the click,
        /// not when the menu was opened.
        /// </summary>
        private void tsmiCut_Click(object sender, EventArgs e)
        {
            CutCopyPaste.TryCut(CutCopyPaste.GetActualActiveControl(this));
        }

        private void tsmiCopy_Click(object sender, EventArgs e)
        {
            Control ctl = CutCopyPaste.GetActualActiveControl(this);
            CutCopyPaste.TryCopy(ctl);
        }

        private void tsmiPaste_Click(object sender, EventArgs e)
        {
            CutCopyPaste.TryPaste(CutCopyPaste.GetActualActiveControl(this));
        }

        /// <summary>
        /// The enabled states are worked out again each time the Edit menu opens, so they reflect
        /// the current focus and clipboard.
        /// </summary>
        private void tsmiEdit_DropDownOpening(object sender, EventArgs e)
        {
            Control ctl = CutCopyPaste.GetActualActiveControl(this);
            this.tsmiCut.Enabled = CutCopyPaste.CanCut(ctl);
            this.tsmiCopy.Enabled = CutCopyPaste.CanCopy(ctl);
            this.tsmiPaste.Enabled = CutCopyPaste.CanPaste(ctl);
        }
        /// <summary>
        /// Holds the child the user was activating when the merge prompt stepped in; the timer tick
        /// reads it.
        /// </summary>
        private Form mdiChildToSwitchTo;
        /// <summary>
        /// Acts only when the merge tool exists, has incomplete merges, and some other child is
        /// becoming active. That child is remembered before the prompt runs. Only a prompt that
        /// returns true starts the timer that switches back to it.
        /// </summary>
        private void FormMain_MdiChildActivate(object sender, EventArgs e)
        {
            if (formMergeTool != null && formMergeTool.HasIncompleteMerges)
            {
                if (ActiveMdiChild != formMergeTool)
                {
                    mdiChildToSwitchTo = this.ActiveMdiChild;
                    // the above event fires before the PromptToCompleteMerge and the PromptToCompleteMerge will cause the mdiChild to flicker to the front and back
                    // So create a timer to give them time to do this and fix it again
                    bool Completed = formMergeTool.PromptToCompleteMerges();
                    if (Completed)
                    {
                        timerSwitchBackFromMerge.Start();
                    }
                }
            }
        }

        /// <summary>
        /// Stopping the timer in its first tick makes it fire once for each Start.
        /// </summary>
        private void timerSwitchBackFromMerge_Tick(object sender, EventArgs e)
        {
            // No child is saved when the prompt came as the last tool closed.
            if (mdiChildToSwitchTo != null)
                mdiChildToSwitchTo.Activate();
            timerSwitchBackFromMerge.Stop();
        }

        /// <summary>
        /// These values come straight from the tool forms, so they reflect each tool's current file
        /// name.
        /// </summary>
        public string PaperCatalogFileName { get { return formPcu.PaperCatalogFileName; } }
        public string PpdFileName { get { return formPsu.PpdFileName; } }

    }
}
