/*
 * Edits two groups of preferences held on the parent form's prefsTemp object: which substrate
 * catalog to open at startup, and a list of network devices. UpdateControls derives the radio
 * buttons, path boxes and button states from prefsTemp and the edit boxes, and every handler calls
 * it after changing something. When the control becomes visible, the device list is bound through
 * bsDevices to the grid. Adding or changing a device checks for a duplicate name and
 * test-connects, prompting for credentials with one shared dialog. Selecting a grid row copies
 * that device into the name and host boxes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevcapsLib;
using Win_PMA_Utils;

namespace PaperManagementApplication
{
    /// <summary>
    /// Must be placed on a FormNewPreferences, because every handler reaches prefsTemp through
    /// ParentPref's cast.
    /// </summary>
    public class MseriesPreferences : UserControl
    {   
        // For IQA feature
        private bool fFileNotSpecified;
        /// <summary>
        /// Only grpboxMseriesStartupFile_Leave sets the backing field in this class. The public
        /// setter lets the hosting form reset it.
        /// </summary>
        public bool FileNotSpecified
        {
            get{return fFileNotSpecified;}
            set { fFileNotSpecified = value; }
        }

        /// <summary>
        /// One authentication dialog is reused for every credential prompt in OkToAddDevice and
        /// OkToModifyDevice. It is not in the components container, so Dispose releases it
        /// separately.
        /// </summary>
        private DialogAuthentication dlgauth = new DialogAuthentication();

        /// <summary>
        /// InitializeComponent has to run first because it creates the controls. The lines after it
        /// replace the designer's fixed texts and input categories.
        /// </summary>
        public MseriesPreferences()
        {
            InitializeComponent();

            // Set the colors
            tabpgStartup.BackColor = Constants.ColorHdLightBlue;
            tabpgDeviceSetup.BackColor = Constants.ColorHdLightBlue;

            // Filter the input for txtboxName and txtboxHost
            txtboxName.CategoryNum = JSEmanaged.JSE_IsCategoryNumType.JSE_CAT_NUM_ENCODER_SERVICEITEM;
            txtboxHost.CategoryNum = JSEmanaged.JSE_IsCategoryNumType.JSE_CAT_NUM_IPADDRESS;

            // Assign Labels from String Table
            tabpgStartup.Text = StrResource.GetLabel("eLabel_StartupTab");
            grpboxMseriesStartupFile.Text = StrResource.GetLabel("eLabel_StartupForSubstrateCatalog");
            radbtnDefaultFile.Text = StrResource.GetLabel("eLabel_UseDefaultStartupFile");
            radbtnLastFile.Text = StrResource.GetLabel("eLabel_UseLastOpened");


            tabpgDeviceSetup.Text = StrResource.GetLabel("eLabel_DeviceSetup");
            lblName.Text = StrResource.GetLabel("eLabel_DeviceName");
            lblHost.Text = StrResource.GetLabel("eLabel_HostNameIPAddress");
            btnAdd.Text = StrResource.GetLabel("eLabel_Add");
            btnModify.Text = StrResource.GetLabel("eLabel_Modify");
            btnDelete.Text = StrResource.GetLabel("eDeleteLabel");

            tooltipPref.SetToolTip(btnSelectDefaultCatalog, StrResource.GetLabel("eLabel_SelectSubstrateCatalog") + "...");
            // An OpenFileDialog filter is pairs of display text and pattern split by '|', so this
            // gives a single entry that lists only .xml files.
            ofdDefaultCatalog.Filter = StrResource.GetLabel("eLabel_SubstrateCatalog") + @" (*.xml)|*.xml";
            ofdDefaultCatalog.Title = StrResource.GetLabel("eLabel_SelectSubstrateCatalog");
        }

        /// <summary>
        /// This method finds the parent of MSeriesPreferences, and
        /// returns it in its current type.
        /// </summary>
        private FormNewPreferences ParentPref()
        {
            // The explicit cast throws InvalidCastException if the parent form is another type. If
            // the control has no parent form, null is returned and the caller's member access
            // throws.
            return (FormNewPreferences)this.ParentForm;
        }

        /// <summary>
        /// Reads the stored mode from prefsTemp, not from the radio buttons, so it also redraws the
        /// radios after a click handler stores a new mode.
        /// </summary>
        private void UpdateControls()
        {
            txtboxLastFile.Text = Properties.Settings.Default.MSeriesLastOpenedFile;
            txtboxDefaultFile.Text = ParentPref().prefsTemp.MSeries_Startup_UserDefFile;

            // Chooses the browse start folder in order. First is the default file's folder, but
            // only in default-file mode and only if that file exists. Next is the last opened
            // file's folder if it exists, and last is the installed devcaps folder. For example,
            // in last-opened mode with both files present, the dialog starts in the last opened
            // file's folder.
            if(ParentPref().prefsTemp.MSeries_Startup_SubstrateCatalogStartupMode == SubstrateCatalog_Startup_Mode.UseDefaultFile
                && File.Exists(ParentPref().prefsTemp.MSeries_Startup_UserDefFile))
            {
                ofdDefaultCatalog.InitialDirectory = Directory.GetParent(ParentPref().prefsTemp.MSeries_Startup_UserDefFile).FullName;
            }
            else if(File.Exists(Properties.Settings.Default.MSeriesLastOpenedFile))
            {
                ofdDefaultCatalog.InitialDirectory = Directory.GetParent(Properties.Settings.Default.MSeriesLastOpenedFile).FullName;
            }
            else
            {
                ofdDefaultCatalog.InitialDirectory = FormSync.fiInstalledDevcaps.Directory.FullName;
            }

            // Each radio is set from its own comparison, so a mode other than these two leaves
            // both unchecked and all path controls disabled.
            if(ParentPref().prefsTemp.MSeries_Startup_SubstrateCatalogStartupMode == SubstrateCatalog_Startup_Mode.LastOpenedFile)
            {
                radbtnLastFile.Checked = true;
                txtboxLastFile.Enabled = true;
            }
            else
            {
                radbtnLastFile.Checked = false;
                txtboxLastFile.Enabled = false;
            }               

            if(ParentPref().prefsTemp.MSeries_Startup_SubstrateCatalogStartupMode == SubstrateCatalog_Startup_Mode.UseDefaultFile)
            {
                radbtnDefaultFile.Checked = true;
                txtboxDefaultFile.Enabled = true;
                btnSelectDefaultCatalog.Enabled = true;
            }
            else
            {
                radbtnDefaultFile.Checked = false;
                txtboxDefaultFile.Enabled = false;
                btnSelectDefaultCatalog.Enabled = false;
            }

            // Device-Setup Buttons
                if (String.IsNullOrEmpty(txtboxName.Text))
                {
                    btnAdd.Enabled = false;
                }
                else
                {
                    btnAdd.Enabled = true;
                }

                // Add needs only a name and Delete needs only a selected row, while Modify needs
                // both. The host box is not checked here; Device's constructor rejects a bad value
                // when Add or Modify is clicked.
                if (String.IsNullOrEmpty(txtboxName.Text) || (dgvDevice.SelectedRows.Count <= 0))
                {
                    btnModify.Enabled = false;
                }
                else
                {
                    btnModify.Enabled = true;
                }

                if (dgvDevice.SelectedRows.Count > 0)
                {
                    btnDelete.Enabled = true;
                }
                else
                {
                    btnDelete.Enabled = false;
                }
        }

        private void ClearDeviceControls()
        {
        }

        /// <summary>
        /// This set of methods set the catalog to use when opening
        /// the Substrate Catalog Manager.
        /// </summary>

        private void radbtnLastFile_Click(object sender, EventArgs e)
        {
            // Stores the choice in prefsTemp first so that UpdateControls, which reads the mode
            // from there, checks the matching radio and enables its controls.
            ParentPref().prefsTemp.MSeries_Startup_SubstrateCatalogStartupMode = SubstrateCatalog_Startup_Mode.LastOpenedFile;
            UpdateControls();
        }

        private void radbtnDefaultFile_Click(object sender, EventArgs e)
        {
            ParentPref().prefsTemp.MSeries_Startup_SubstrateCatalogStartupMode = SubstrateCatalog_Startup_Mode.UseDefaultFile;
            UpdateControls();
        }

        /// <summary>
        /// Every branch either sets result to true or breaks, so each click shows the dialog once.
        /// </summary>
        private void btnSelectDefaultCatalog_Click(object sender, EventArgs e)
        {
            bool result = false;

            while (!result)
            {
                // Clearing FileName keeps the dialog from preselecting the previous choice.
                ofdDefaultCatalog.FileName = "";
                if (ofdDefaultCatalog.ShowDialog() == DialogResult.OK)
                {
                    Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    // Check the file to see if it's a substrate catalog
                    try
                    {
                        // The parse is used only as a check. An InvalidOperationException means
                        // the file is rejected and the stored path is left as it was. Other
                        // exception types are not caught here.
                        DevcapsParser.Parse(ofdDefaultCatalog.FileName);
                    }
                    catch (InvalidOperationException)
                    {
                        MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_18031"));
                        break;
                    }

                    // The path is written to prefsTemp only after the parse succeeds, then
                    // UpdateControls shows it in the read-only box.
                    ParentPref().prefsTemp.MSeries_Startup_UserDefFile = ofdDefaultCatalog.FileName;
                    UpdateControls();

                    Cursor.Current = System.Windows.Forms.Cursors.Default;

                    result = true;
                }
                else
                {
                    result = true;
                }
            }
        }

        private void MseriesPreferences_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                // Rebinding on each show makes the grid reflect the current prefsTemp list. Adds,
                // replacements and removals made through bsDevices then act on that same list.
                bsDevices.DataSource = ParentPref().prefsTemp.MSeries_DeviceSetup_DeviceList;
                dgvDevice.DataSource = bsDevices;
                // Columns are looked up by the Device property names. UserName and Password stay
                // bound but hidden, so credentials never appear in the grid.
                dgvDevice.Columns["Name"].DisplayIndex = 0;
                dgvDevice.Columns["Name"].HeaderText = StrResource.GetLabel("eLabel_DeviceName");
                dgvDevice.Columns["Address"].HeaderText = StrResource.GetLabel("eLabel_HostNameIPAddress");
                dgvDevice.Columns["UserName"].Visible = false;
                dgvDevice.Columns["Password"].Visible = false;

                UpdateControls();
                ClearDeviceControls();
            }
        }

        /// <summary>
        /// Keeps Add and Modify enabled only while a name is present. This includes text set by row
        /// selection or by the trim in the button handlers.
        /// </summary>
        private void txtboxName_TextChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// This set of methods interact with the device setup and
        /// manipulates an index of connected devices.
        /// </summary>

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Writing the trimmed name back raises TextChanged, so the button states refresh
            // before validation.
            txtboxName.Text = txtboxName.Text.Trim();
            Device dev;

            try
            {
                // Only a FormatException from the constructor is reported here; it uses the same
                // message as a failed connection.
                dev = new Device(txtboxName.Text, txtboxHost.Text);
            }
            catch (FormatException)
            {
                MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_18032"));
                return;
            }

            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // OkToAddDevice may connect over the network and open dialogs, so the wait cursor
            // covers it.
            bool toAdd = OkToAddDevice(dev);
            Cursor.Current = System.Windows.Forms.Cursors.Default;

            if (toAdd)
            {
                bsDevices.Add(dev);
                ClearDeviceControls();
                // bsDevices.Add appends the device, so scrolling to the last row brings the new
                // device into view.
                dgvDevice.FirstDisplayedScrollingRowIndex = dgvDevice.Rows.Count - 1;
            }

            UpdateControls();
        }

        private void btnModify_Click(object sender, EventArgs e)
        {
            txtboxName.Text = txtboxName.Text.Trim();
            Device dev;

            try
            {
                dev = new Device(txtboxName.Text, txtboxHost.Text);
            }
            catch (FormatException)
            {
                MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_18032"));
                return;
            }

            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            bool toModify = OkToModifyDevice(dev);
            Cursor.Current = System.Windows.Forms.Cursors.Default;

            if (toModify)
            {
                // Assumes grid rows and bsDevices items share the same order, so the current row
                // index addresses the edited item. ResetBindings(false) makes the grid redraw the
                // replaced item's values without rebuilding columns.
                bsDevices[dgvDevice.CurrentRow.Index] = dev;
                bsDevices.ResetBindings(false);
            }

            UpdateControls();
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // After the removal, the handler is called by hand with the Selected flag for whatever
            // row is now current. This reloads the edit boxes from a valid index.
            bsDevices.RemoveAt(dgvDevice.CurrentRow.Index);
            if (dgvDevice.CurrentRow != null)
                dgvDevice_RowStateChanged(dgvDevice, new DataGridViewRowStateChangedEventArgs(dgvDevice.CurrentRow, DataGridViewElementStates.Selected));
            ClearDeviceControls();
            UpdateControls();
        }

        private void dgvDevice_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            UpdateControls();
        }

        /// <summary>
        /// Returns true only after a duplicate-name check and a successful test connection. The
        /// name comparison is ordinal and case-sensitive, so "Dev1" and "dev1" can both be added.
        /// If an error is shown or the credential prompt is cancelled, the method returns false and
        /// nothing is added.
        /// </summary>
        private bool OkToAddDevice(Device deviceIn)
        {
            foreach (Device dev in bsDevices.List)
            {
                if (dev.Name == deviceIn.Name)
                {
                    MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_18034"));
                    return false;
                }
            }

            // The first try sends no credentials. A prompt is shown only if the device answers
            // AuthRequired.
            Device.ConnectionResult result = deviceIn.TryConnect(null, null);

            while (result != Device.ConnectionResult.OK)
            {
                if (result == Device.ConnectionResult.DevcapNotFound)
                {
                    MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_18033"));
                    return false;
                }
                if (result == Device.ConnectionResult.DevcapInvalid)
                {
                    MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_18033"));
                    return false;
                }
                if (result == Device.ConnectionResult.Failed)
                {
                    MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_18032"));
                    return false;
                }
                if (result == Device.ConnectionResult.AuthRequired)
                {
                    if (dlgauth.ShowDialog() == DialogResult.OK)
                    {
                        // The entered credentials are stored on the device only if this retry
                        // succeeds. Another AuthRequired result shows the prompt again on the next
                        // pass, and any other result is handled by the checks above.
                        result = deviceIn.TryConnect(dlgauth.UserName, dlgauth.Password);
                        if (result == Device.ConnectionResult.OK)
                        {
                            deviceIn.UserName = dlgauth.UserName;
                            deviceIn.Password = dlgauth.Password;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private bool OkToModifyDevice(Device deviceIn)
        {
            // bsDevices.Current is taken to be the device being edited. An unchanged name skips
            // the scan, and the scan itself ignores the current item by reference, so a device
            // never counts as its own duplicate.
            if (deviceIn.Name != ((Device)bsDevices.Current).Name)
            {
                foreach (Device dev in bsDevices.List)
                {
                    if (dev.Name == deviceIn.Name && dev != (Device)bsDevices.Current)
                    {
                        MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_18034"));
                        return false;
                    }
                }
            }

            // The connection is retested only when the address has changed. If only the name
            // changed, the device is accepted without connecting and keeps its credentials.
            if (deviceIn.Address != ((Device)bsDevices.Current).Address)
            {
                Device.ConnectionResult result = deviceIn.TryConnect(null, null);

                while (result != Device.ConnectionResult.OK)
                {
                    if (result == Device.ConnectionResult.DevcapNotFound)
                    {
                        MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_18033"));
                        return false;
                    }
                    if (result == Device.ConnectionResult.DevcapInvalid)
                    {
                        MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_18033"));
                        return false;
                    }
                    if (result == Device.ConnectionResult.Failed)
                    {
                        MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_18032"));
                        return false;
                    }
                    if (result == Device.ConnectionResult.AuthRequired)
                    {
                        if (dlgauth.ShowDialog() == DialogResult.OK)
                        {
                            // Same retry rule as in OkToAddDevice: the entered credentials are
                            // stored only when this connection succeeds.
                            result = deviceIn.TryConnect(dlgauth.UserName, dlgauth.Password);
                            if (result == Device.ConnectionResult.OK)
                            {
                                deviceIn.UserName = dlgauth.UserName;
                                deviceIn.Password = dlgauth.Password;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                deviceIn.UserName = ((Device)bsDevices.Current).UserName;
                deviceIn.Password = ((Device)bsDevices.Current).Password;
            }

            return true;
        }

        /// <summary>
        /// IQA feature: If Use Default Startup File is selected, 
        /// then user needs to specify a file using the radio button's TextBox,
        /// else the file is flagged as not specified.
        /// </summary>
        private void grpboxMseriesStartupFile_Leave(object sender, EventArgs e)
        {
            // Reads the radio's checked state and the path box, not prefsTemp. For example,
            // default-file mode with no file chosen sets the flag to true, and last-opened mode
            // clears it whatever the box holds.
            if (radbtnDefaultFile.Checked && String.IsNullOrEmpty(txtboxDefaultFile.Text))
            {
                    fFileNotSpecified = true;                  
            }
            else
            {
                fFileNotSpecified = false;              
            }            
        }

        /// <summary>
        /// Recomputes Modify and Delete when the grid's selection changes, including when the
        /// selection is cleared in code.
        /// </summary>
        private void dgvDevice_SelectionChanged(object sender, EventArgs e)
        {
            UpdateControls();
        }

        private void dgvDevice_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            // Selecting a row copies its name and address into the edit boxes; deselecting clears
            // them. The row index is used directly as the index into bsDevices. The flags are
            // tested one by one, since Mono passes the row's whole state. While a row is removed,
            // Mono selects the next row before it drops the removed one, so that row's index can
            // be past the end of bsDevices; btnDelete_Click loads it once the removal ends.
            if ((e.StateChanged & DataGridViewElementStates.Selected) != 0)
            {
                if (!(e.Row.Selected))
                {
                    txtboxName.Text = "";
                    txtboxHost.Text = "";
                }
                else if (e.Row.Index < bsDevices.Count)
                {
                    txtboxName.Text = ((Device)bsDevices[e.Row.Index]).Name;
                    txtboxHost.Text = ((Device)bsDevices[e.Row.Index]).Address;
                }
            }
            else if ((e.StateChanged & DataGridViewElementStates.Displayed) != 0)
            {
                // Any change to a row's Displayed flag clears the whole selection and both edit
                // boxes. Because of this, no device stays loaded just because its row came into
                // view.
                dgvDevice.ClearSelection();
                txtboxName.Text = "";
                txtboxHost.Text = "";
            }
        }

        /// <summary>
        /// Runs after every binding, including the ResetBindings in btnModify_Click, so no row is
        /// left selected afterwards.
        /// </summary>
        private void dgvDevice_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {           
            dgvDevice.ClearSelection();

            foreach (DataGridViewColumn column in ((DataGridView)sender).Columns)
            {
                // Integer division halves each column's current width into its minimum; for
                // example, 151 pixels gives 75. With Fill sizing, a narrowed grid cannot squeeze a
                // column below that.
                column.MinimumWidth = column.Width / 2;
            }
        }
        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControlMseries;
        private System.Windows.Forms.TabPage tabpgStartup;
        private System.Windows.Forms.TabPage tabpgDeviceSetup;
        private System.Windows.Forms.GroupBox grpboxMseriesStartupFile;
        private System.Windows.Forms.TextBox txtboxLastFile;
        private System.Windows.Forms.RadioButton radbtnDefaultFile;
        private System.Windows.Forms.RadioButton radbtnLastFile;
        private System.Windows.Forms.TextBox txtboxDefaultFile;
        private System.Windows.Forms.Button btnSelectDefaultCatalog;
        private System.Windows.Forms.FlowLayoutPanel flowDeviceButtons;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lblHost;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.DataGridView dgvDevice;
        private System.Windows.Forms.ToolTip tooltipPref;
        private System.Windows.Forms.OpenFileDialog ofdDefaultCatalog;
        /// <summary>
        /// Sits between dgvDevice and prefsTemp's device list. Its item indexes double as grid row
        /// indexes throughout this class.
        /// </summary>
        private System.Windows.Forms.BindingSource bsDevices;
        /// <summary>
        /// The constructor overrides the input category the designer gives this box.
        /// </summary>
        private Win_PMA_Utils.pmuTextBox txtboxName;
        private Win_PMA_Utils.pmuTextBox txtboxHost;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components holds the tooltip and binding source created with it in
            // InitializeComponent.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                // dlgauth is created with the control rather than added to components, so it has
                // to be disposed here.
                dlgauth.Dispose();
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControlMseries = new System.Windows.Forms.TabControl();
            this.tabpgStartup = new System.Windows.Forms.TabPage();
            this.grpboxMseriesStartupFile = new System.Windows.Forms.GroupBox();
            this.txtboxLastFile = new System.Windows.Forms.TextBox();
            this.radbtnDefaultFile = new System.Windows.Forms.RadioButton();
            this.radbtnLastFile = new System.Windows.Forms.RadioButton();
            this.txtboxDefaultFile = new System.Windows.Forms.TextBox();
            this.btnSelectDefaultCatalog = new System.Windows.Forms.Button();
            this.tabpgDeviceSetup = new System.Windows.Forms.TabPage();
            this.txtboxHost = new Win_PMA_Utils.pmuTextBox();
            this.txtboxName = new Win_PMA_Utils.pmuTextBox();
            this.dgvDevice = new System.Windows.Forms.DataGridView();
            this.lblHost = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.flowDeviceButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnModify = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.tooltipPref = new System.Windows.Forms.ToolTip(this.components);
            this.ofdDefaultCatalog = new System.Windows.Forms.OpenFileDialog();
            this.bsDevices = new System.Windows.Forms.BindingSource(this.components);
            this.tabControlMseries.SuspendLayout();
            this.tabpgStartup.SuspendLayout();
            this.grpboxMseriesStartupFile.SuspendLayout();
            this.tabpgDeviceSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDevice)).BeginInit();
            this.flowDeviceButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsDevices)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlMseries
            // 
            this.tabControlMseries.Controls.Add(this.tabpgStartup);
            this.tabControlMseries.Controls.Add(this.tabpgDeviceSetup);
            this.tabControlMseries.Location = new System.Drawing.Point(0, 0);
            this.tabControlMseries.Name = "tabControlMseries";
            this.tabControlMseries.SelectedIndex = 0;
            this.tabControlMseries.Size = new System.Drawing.Size(690, 355);
            this.tabControlMseries.TabIndex = 0;
            // 
            // tabpgStartup
            // 
            this.tabpgStartup.Controls.Add(this.grpboxMseriesStartupFile);
            this.tabpgStartup.Location = new System.Drawing.Point(4, 22);
            this.tabpgStartup.Name = "tabpgStartup";
            this.tabpgStartup.Padding = new System.Windows.Forms.Padding(20);
            this.tabpgStartup.Size = new System.Drawing.Size(682, 329);
            this.tabpgStartup.TabIndex = 0;
            this.tabpgStartup.Text = "Startup";
            this.tabpgStartup.UseVisualStyleBackColor = true;
            // 
            // grpboxMseriesStartupFile
            // 
            this.grpboxMseriesStartupFile.Controls.Add(this.txtboxLastFile);
            this.grpboxMseriesStartupFile.Controls.Add(this.radbtnDefaultFile);
            this.grpboxMseriesStartupFile.Controls.Add(this.radbtnLastFile);
            this.grpboxMseriesStartupFile.Controls.Add(this.txtboxDefaultFile);
            this.grpboxMseriesStartupFile.Controls.Add(this.btnSelectDefaultCatalog);
            this.grpboxMseriesStartupFile.Location = new System.Drawing.Point(23, 23);
            this.grpboxMseriesStartupFile.Name = "grpboxMseriesStartupFile";
            this.grpboxMseriesStartupFile.Size = new System.Drawing.Size(635, 122);
            this.grpboxMseriesStartupFile.TabIndex = 0;
            this.grpboxMseriesStartupFile.TabStop = false;
            this.grpboxMseriesStartupFile.Text = "Startup File for the Substrate Catalog";
            this.grpboxMseriesStartupFile.Leave += new System.EventHandler(this.grpboxMseriesStartupFile_Leave);
            // 
            // txtboxLastFile
            // 
            this.txtboxLastFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxLastFile.Location = new System.Drawing.Point(32, 42);
            this.txtboxLastFile.Name = "txtboxLastFile";
            this.txtboxLastFile.ReadOnly = true;
            this.txtboxLastFile.Size = new System.Drawing.Size(537, 20);
            this.txtboxLastFile.TabIndex = 2;
            // 
            // radbtnDefaultFile
            // 
            this.radbtnDefaultFile.Location = new System.Drawing.Point(32, 70);
            this.radbtnDefaultFile.Name = "radbtnDefaultFile";
            this.radbtnDefaultFile.Size = new System.Drawing.Size(537, 16);
            this.radbtnDefaultFile.TabIndex = 3;
            this.radbtnDefaultFile.Text = "Use Default Startup File";
            this.radbtnDefaultFile.Click += new System.EventHandler(this.radbtnDefaultFile_Click);
            // 
            // radbtnLastFile
            // 
            this.radbtnLastFile.Location = new System.Drawing.Point(32, 22);
            this.radbtnLastFile.Name = "radbtnLastFile";
            this.radbtnLastFile.Size = new System.Drawing.Size(537, 16);
            this.radbtnLastFile.TabIndex = 1;
            this.radbtnLastFile.Text = "Use Last Opened File";
            this.radbtnLastFile.Click += new System.EventHandler(this.radbtnLastFile_Click);
            // 
            // txtboxDefaultFile
            // 
            this.txtboxDefaultFile.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxDefaultFile.Location = new System.Drawing.Point(32, 90);
            this.txtboxDefaultFile.Name = "txtboxDefaultFile";
            this.txtboxDefaultFile.ReadOnly = true;
            this.txtboxDefaultFile.Size = new System.Drawing.Size(537, 20);
            this.txtboxDefaultFile.TabIndex = 4;
            // 
            // btnSelectDefaultCatalog
            // 
            this.btnSelectDefaultCatalog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelectDefaultCatalog.BackColor = System.Drawing.SystemColors.Control;
            this.btnSelectDefaultCatalog.Location = new System.Drawing.Point(580, 90);
            this.btnSelectDefaultCatalog.Name = "btnSelectDefaultCatalog";
            this.btnSelectDefaultCatalog.Size = new System.Drawing.Size(32, 20);
            this.btnSelectDefaultCatalog.TabIndex = 5;
            this.btnSelectDefaultCatalog.Text = "...";
            this.btnSelectDefaultCatalog.UseVisualStyleBackColor = false;
            this.btnSelectDefaultCatalog.Click += new System.EventHandler(this.btnSelectDefaultCatalog_Click);
            // 
            // tabpgDeviceSetup
            // 
            this.tabpgDeviceSetup.Controls.Add(this.txtboxHost);
            this.tabpgDeviceSetup.Controls.Add(this.txtboxName);
            this.tabpgDeviceSetup.Controls.Add(this.dgvDevice);
            this.tabpgDeviceSetup.Controls.Add(this.lblHost);
            this.tabpgDeviceSetup.Controls.Add(this.lblName);
            this.tabpgDeviceSetup.Controls.Add(this.flowDeviceButtons);
            this.tabpgDeviceSetup.Location = new System.Drawing.Point(4, 22);
            this.tabpgDeviceSetup.Name = "tabpgDeviceSetup";
            this.tabpgDeviceSetup.Padding = new System.Windows.Forms.Padding(20);
            this.tabpgDeviceSetup.Size = new System.Drawing.Size(682, 329);
            this.tabpgDeviceSetup.TabIndex = 1;
            this.tabpgDeviceSetup.Text = "Device Setup";
            this.tabpgDeviceSetup.UseVisualStyleBackColor = true;
            // 
            // txtboxHost
            // 
            this.txtboxHost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.txtboxHost.ByteCountMax = 0;
            this.txtboxHost.CategoryNum = JSEmanaged.JSE_IsCategoryNumType.JSE_CAT_NUM_NOT_SPECIFIED;
            this.txtboxHost.Location = new System.Drawing.Point(353, 237);
            this.txtboxHost.MaxLength = 255;
            this.txtboxHost.Name = "txtboxHost";
            this.txtboxHost.RegexToMatch = null;
            this.txtboxHost.Size = new System.Drawing.Size(306, 20);
            this.txtboxHost.TabIndex = 5;
            // 
            // txtboxName
            // 
            this.txtboxName.ByteCountMax = 0;
            this.txtboxName.CategoryNum = JSEmanaged.JSE_IsCategoryNumType.JSE_CAT_NUM_NOT_SPECIFIED;
            this.txtboxName.Location = new System.Drawing.Point(23, 237);
            this.txtboxName.MaxLength = 64;
            this.txtboxName.Name = "txtboxName";
            this.txtboxName.RegexToMatch = null;
            this.txtboxName.Size = new System.Drawing.Size(306, 20);
            this.txtboxName.TabIndex = 3;
            this.txtboxName.TextChanged += new System.EventHandler(this.txtboxName_TextChanged);
            // 
            // dgvDevice
            // 
            this.dgvDevice.AllowUserToAddRows = false;
            this.dgvDevice.AllowUserToDeleteRows = false;
            this.dgvDevice.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.dgvDevice.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvDevice.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvDevice.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDevice.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDevice.Location = new System.Drawing.Point(24, 24);
            this.dgvDevice.Margin = new System.Windows.Forms.Padding(20);
            this.dgvDevice.MultiSelect = false;
            this.dgvDevice.Name = "dgvDevice";
            this.dgvDevice.ReadOnly = true;
            this.dgvDevice.RowHeadersVisible = false;
            this.dgvDevice.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvDevice.Size = new System.Drawing.Size(635, 177);
            this.dgvDevice.TabIndex = 0;
            this.dgvDevice.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvDevice_CellClick);
            this.dgvDevice.DataBindingComplete += new System.Windows.Forms.DataGridViewBindingCompleteEventHandler(this.dgvDevice_DataBindingComplete);
            this.dgvDevice.SelectionChanged += new System.EventHandler(this.dgvDevice_SelectionChanged);
            this.dgvDevice.RowStateChanged += new System.Windows.Forms.DataGridViewRowStateChangedEventHandler(this.dgvDevice_RowStateChanged);
            // 
            // lblHost
            // 
            this.lblHost.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.lblHost.AutoSize = true;
            this.lblHost.Location = new System.Drawing.Point(350, 221);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(125, 13);
            this.lblHost.TabIndex = 4;
            this.lblHost.Text = "Host Name / IP Address:";
            // 
            // lblName
            // 
            this.lblName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(20, 221);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(38, 13);
            this.lblName.TabIndex = 1;
            this.lblName.Text = "Name:";
            // 
            // flowDeviceButtons
            // 
            this.flowDeviceButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowDeviceButtons.AutoSize = true;
            this.flowDeviceButtons.BackColor = System.Drawing.Color.Transparent;
            this.flowDeviceButtons.Controls.Add(this.btnAdd);
            this.flowDeviceButtons.Controls.Add(this.btnModify);
            this.flowDeviceButtons.Controls.Add(this.btnDelete);
            this.flowDeviceButtons.Location = new System.Drawing.Point(165, 280);
            this.flowDeviceButtons.Margin = new System.Windows.Forms.Padding(20);
            this.flowDeviceButtons.Name = "flowDeviceButtons";
            this.flowDeviceButtons.Size = new System.Drawing.Size(354, 29);
            this.flowDeviceButtons.TabIndex = 5;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAdd.AutoSize = true;
            this.btnAdd.BackColor = System.Drawing.SystemColors.Control;
            this.btnAdd.Enabled = false;
            this.btnAdd.Location = new System.Drawing.Point(3, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(112, 23);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Text = "Add";
            this.btnAdd.UseVisualStyleBackColor = false;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnModify
            // 
            this.btnModify.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnModify.AutoSize = true;
            this.btnModify.BackColor = System.Drawing.SystemColors.Control;
            this.btnModify.Enabled = false;
            this.btnModify.Location = new System.Drawing.Point(121, 3);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(112, 23);
            this.btnModify.TabIndex = 7;
            this.btnModify.Text = "Modify";
            this.btnModify.UseVisualStyleBackColor = false;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDelete.AutoSize = true;
            this.btnDelete.BackColor = System.Drawing.SystemColors.Control;
            this.btnDelete.Enabled = false;
            this.btnDelete.Location = new System.Drawing.Point(239, 3);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(112, 23);
            this.btnDelete.TabIndex = 8;
            this.btnDelete.Text = "Delete";
            this.btnDelete.UseVisualStyleBackColor = false;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // MseriesPreferences
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.tabControlMseries);
            this.DoubleBuffered = true;
            this.Location = new System.Drawing.Point(20, 20);
            this.Name = "MseriesPreferences";
            this.Size = new System.Drawing.Size(690, 355);
            this.VisibleChanged += new System.EventHandler(this.MseriesPreferences_VisibleChanged);
            this.tabControlMseries.ResumeLayout(false);
            this.tabpgStartup.ResumeLayout(false);
            this.grpboxMseriesStartupFile.ResumeLayout(false);
            this.grpboxMseriesStartupFile.PerformLayout();
            this.tabpgDeviceSetup.ResumeLayout(false);
            this.tabpgDeviceSetup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDevice)).EndInit();
            this.flowDeviceButtons.ResumeLayout(false);
            this.flowDeviceButtons.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bsDevices)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

    }
}
