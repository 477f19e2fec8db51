/*
 * Lets the user choose a startup file for the paper catalog (.cat) and for the PPD: the last
 * opened file or a user default file, with a no-file choice for the PPD only. The designer turns
 * AutoCheck off on every radio button, so a click only writes a mode into prefsTarget and
 * UpdateGui redraws all controls from prefsTarget and Settings.Default. That makes the preferences
 * object the single source of what is shown. prefsTarget has to be set before the control becomes
 * visible, because VisibleChanged calls UpdateGui, and the constructor creates one only when
 * hosted in devenv.exe. Leave handlers on the two group boxes set flags that FileNotSpecified
 * combines, and the flags reset whenever the control is shown.
 */
using System;
using System.Windows.Forms;
using System.IO;

using VelnetoForms;
using PaperManagementApplication.Properties;
using Win_PMA_Utils; 


namespace PaperManagementApplication
{
    public partial class MonoPreferences : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// True after the catalog group box is left with the default-file mode chosen and no file
		/// path shown; false otherwise.
		/// </summary>
		private bool fPcuFileNotSpecified;
		private bool fPsuFileNotSpecified;

		/// <summary>
		/// True if either group box was last left in default-file mode without a file.
		/// </summary>
		public bool FileNotSpecified {
			get {
				return ( (this.fPcuFileNotSpecified) || (this.fPsuFileNotSpecified) );
			}
		}			

        /// <summary>
        /// Every handler and UpdateGui read or write through this object without a null check.
        /// </summary>
        internal PaperManagementApplication.Properties.Preferences prefsTarget;

		public MonoPreferences()
		{
			InitializeComponent();
			this.tabPageStartup.BackColor = Constants.ColorHdLightBlue;
          
			
            // When hosted by devenv.exe the designer's own label texts stay in place, and a fresh
            // Preferences is created so UpdateGui has something to read.
            if (Application.ExecutablePath.EndsWith("devenv.exe"))
			{
                prefsTarget = new PaperManagementApplication.Properties.Preferences();
			}
            else
            {
                // this is StrResource stuff and it won't display correctly in the petite debugging dev env.
               
                this.tabPageStartup.Text = StrResource.GetLabel("eLabel_StartupTab");
                this.groupBoxPCUStartupFile.Text = StrResource.GetLabel("eLabel_PCUStartupFile");
                this.radbtnPcuDefFile.Text = StrResource.GetLabel("eLabel_UseDefaultStartupFile");
                this.radbtnPCULastFile.Text = StrResource.GetLabel("eLabel_UseLastOpened");
                this.groupBoxPSUStartupFile.Text = StrResource.GetLabel("eLabel_StartupFileforthePPD");
                this.radbtnPSUNoStartFile.Text = StrResource.GetLabel("eLabel_NoStartupFile");                         
                this.radbtnPsuDefFile.Text = StrResource.GetLabel("eLabel_UseDefaultStartupFile");
                this.radbtnPSULastFile.Text = StrResource.GetLabel("eLabel_UseLastOpened");
                
                // This button belongs to btnPCUFileBrowse
                this.toolTipPref.SetToolTip(this.btnPCUFileBrowse, StrResource.GetLabel("eLabel_SelectPaperCatFile") + "...");
                // This button belongs to buttonPSUFileBrowse
                this.toolTipPref.SetToolTip(this.buttonPSUFileBrowse, StrResource.GetLabel("eLabel_SelectPPDFile") + "...");

                // OpenFileDialog filters are description|pattern pairs, so this gives one entry,
                // the localized label followed by "(*.cat)", matching *.cat.
                this.ofdPCU.Filter = StrResource.GetLabel("eLabel_CatFiles") + " (*.cat)|*.cat";
                this.ofdPCU.Title = StrResource.GetLabel("eLabel_SelectPaperCatFile");

                this.ofdPSU.Filter = StrResource.GetLabel("eLabel_PPDFiles") + " (*.ppd)|*.ppd";
                this.ofdPSU.Title = StrResource.GetLabel("eLabel_SelectPPDFile");
                
		}
        }

        /// <summary>
        /// Update the GUI.
        /// </summary>
        void UpdateGui()
        {
            // update UI
            this.txtboxPCULastFile.Text = Settings.Default.PcuLastOpenedFile;
            this.txtboxPcuDefFile.Text = this.prefsTarget.Monochrome_Startup_PcuUserDefFile;
            // The dialog opens in the default file's folder if one is set, else in the last opened
            // file's folder, else at "", which leaves the dialog's own default. For example, a
            // default of C:\Cat\a.cat gives C:\Cat.
            String InitDir = "";
            if (!String.IsNullOrEmpty(this.prefsTarget.Monochrome_Startup_PcuUserDefFile))
            {
                InitDir = Directory.GetParent(this.prefsTarget.Monochrome_Startup_PcuUserDefFile).FullName;
            }
            else if (!String.IsNullOrEmpty(Settings.Default.PcuLastOpenedFile))
            {
                InitDir =  Directory.GetParent(Settings.Default.PcuLastOpenedFile).FullName;
            }
            ofdPCU.InitialDirectory = InitDir;
            
            this.txtboxPSULastFile.Text = Settings.Default.PsuLastOpenedFile;
            this.txtboxPsuDefFile.Text = this.prefsTarget.Monochrome_Startup_PsuUserDefFile;
            String InitDirPsu = "";
            if (!String.IsNullOrEmpty(this.prefsTarget.Monochrome_Startup_PsuUserDefFile))
            {
                InitDirPsu = Directory.GetParent(this.prefsTarget.Monochrome_Startup_PsuUserDefFile).FullName;
            }
            else if (!String.IsNullOrEmpty(Settings.Default.PsuLastOpenedFile))
            {
                InitDirPsu =  Directory.GetParent(Settings.Default.PsuLastOpenedFile).FullName;
            }
            ofdPSU.InitialDirectory = InitDirPsu;

            // Each button is checked, and its text box and browse button enabled, only when the
            // stored mode equals that button's value. Since AutoCheck is off, this is where
            // Checked changes.
            if (this.prefsTarget.Monochrome_Startup_PcuStartupMode == PCU_Startup_Mode.LastOpenedFile)
            {
                this.radbtnPCULastFile.Checked = true;
                this.txtboxPCULastFile.Enabled = true;
            }
            else
            {
                this.radbtnPCULastFile.Checked = false;
                this.txtboxPCULastFile.Enabled = false;
            }

            if (this.prefsTarget.Monochrome_Startup_PcuStartupMode == PCU_Startup_Mode.UseDefaultFile)
            {
                this.radbtnPcuDefFile.Checked = true;
                this.txtboxPcuDefFile.Enabled = true;
                this.btnPCUFileBrowse.Enabled = true;
            }
            else
            {
                this.radbtnPcuDefFile.Checked = false;
                this.txtboxPcuDefFile.Enabled = false;
                this.btnPCUFileBrowse.Enabled = false;
            }

            // The no-startup-file choice has no text box or browse button, so only its check state
            // follows the mode.
            if (this.prefsTarget.Monochrome_Startup_PsuStartupMode == PSU_Startup_Mode.NoPPDStartupFile)
            {
                this.radbtnPSUNoStartFile.Checked = true;
            }
            else
            {
                this.radbtnPSUNoStartFile.Checked = false;
            }

            if (this.prefsTarget.Monochrome_Startup_PsuStartupMode == PSU_Startup_Mode.UseDefaultFile)
            {
                this.radbtnPsuDefFile.Checked = true;
                this.txtboxPsuDefFile.Enabled = true;
                this.buttonPSUFileBrowse.Enabled = true;
            }
            else
            {
                this.radbtnPsuDefFile.Checked = false;
                this.txtboxPsuDefFile.Enabled = false;
                this.buttonPSUFileBrowse.Enabled = false;
            }

            if (this.prefsTarget.Monochrome_Startup_PsuStartupMode == PSU_Startup_Mode.LastOpenedFile)
            {
                this.radbtnPSULastFile.Checked = true;
                this.txtboxPSULastFile.Enabled = true;
            }
            else
            {
                this.radbtnPSULastFile.Checked = false;
                this.txtboxPSULastFile.Enabled = false;
            }
        }

        /// <summary>
        /// Each radio handler stores its mode and then redraws, so the button's checked state comes
        /// from the preference rather than from the click.
        /// </summary>
        private void radbtnPCULastFile_Click(object sender, System.EventArgs e)
        {
            this.prefsTarget.Monochrome_Startup_PcuStartupMode = PCU_Startup_Mode.LastOpenedFile;
            UpdateGui();
        }

        /// <summary>
        /// select from available PCU startup mode
        /// </summary>
        private void radbtnPCUDefFile_Click(object sender, System.EventArgs e)
        {
            this.prefsTarget.Monochrome_Startup_PcuStartupMode = PCU_Startup_Mode.UseDefaultFile;
            UpdateGui();
        }

        private void radbtnPSUNoStartFile_Click(object sender, System.EventArgs e)
        {
            this.prefsTarget.Monochrome_Startup_PsuStartupMode = PSU_Startup_Mode.NoPPDStartupFile;
            UpdateGui();
        }

        /// <summary>
        /// Select from avaiable PSU startup mode
        /// </summary>
        private void radbtnPSUDefFile_Click(object sender, System.EventArgs e)
        {
            this.prefsTarget.Monochrome_Startup_PsuStartupMode = PSU_Startup_Mode.UseDefaultFile;
            UpdateGui();
        }

        private void radbtnPSULastFile_Click(object sender, System.EventArgs e)
        {
            this.prefsTarget.Monochrome_Startup_PsuStartupMode = PSU_Startup_Mode.LastOpenedFile;
            UpdateGui();
        }

		private void btnPCUFileBrowse_Click(object sender, System.EventArgs e)
		{
            // Clearing FileName keeps the dialog from preselecting the previous choice.
            ofdPCU.FileName = "";
			if (ofdPCU.ShowDialog() == DialogResult.OK)
			{
                // The catalog file is accepted as chosen, without the content check applied to PPD
                // files.
                this.prefsTarget.Monochrome_Startup_PcuUserDefFile = ofdPCU.FileName; 
				UpdateGui();
			}
		}

        private void btnPSUFileBrowse_Click(object sender, System.EventArgs e)
        {
            // The dialog opens in the folder of the default file, as UpdateGui sets it.
            if (!String.IsNullOrEmpty(this.prefsTarget.Monochrome_Startup_PsuUserDefFile))
                ofdPSU.InitialDirectory = Directory.GetParent(this.prefsTarget.Monochrome_Startup_PsuUserDefFile).FullName;
            ofdPSU.FileName = "";
            if (ofdPSU.ShowDialog() == DialogResult.OK)
            {
                // read PPD file
                PpdLib.PPD_Interface_Init(ofdPSU.FileName);
                // A PPD file is kept only if it lists at least one paper size. Otherwise a warning
                // is shown and PpdLib is loaded again with the last opened PPD file, since the
                // Init call above already replaced whatever it held.
                if (PpdLib.PPD_Interface_GetNumOfPaperSizes() > 0)
                {
                    // set preference
                    this.prefsTarget.Monochrome_Startup_PsuUserDefFile = ofdPSU.FileName; 
                    UpdateGui();
                }
                else
                {
                    // show msg box
                    MessageManager.instance.ShowWarningMessage(StrResource.GetMessage("msg_PPDMustHaveOneEntry"));
                    // re-initialize ppd lib with old file
                    PpdLib.PPD_Interface_Init(Settings.Default.PsuLastOpenedFile);
                }
            }
        }

        private void MonoPreferences_VisibleChanged(object sender, System.EventArgs e)
        {
            if (this.Visible)
            {
                // Redrawing on each show picks up any change made to prefsTarget while the control
                // was hidden.
                UpdateGui();
                // Both flags are reset here, until their group boxes are left again.
                this.fPcuFileNotSpecified = false;
                this.fPsuFileNotSpecified = false;
            }
        }

		private void groupBoxPCUStartupFile_Leave(object sender, System.EventArgs e) {
			// This reads the controls rather than prefsTarget: the default-file mode is on and its
			// text box is empty.
			if ( (true == this.radbtnPcuDefFile.Checked) && (String.IsNullOrEmpty(this.txtboxPcuDefFile.Text)) ) {
				this.fPcuFileNotSpecified = true;		
			}		
			else {
				this.fPcuFileNotSpecified = false;
			}
		}

		private void groupBoxPSUStartupFile_Leave(object sender, System.EventArgs e) {
			if ( (true == this.radbtnPsuDefFile.Checked) && (String.IsNullOrEmpty(this.txtboxPsuDefFile.Text)) ) {
				this.fPsuFileNotSpecified = true;		
			}		
			else {
				this.fPsuFileNotSpecified = false;
			}
		}
	
    }
}
