using System;
using System.Windows.Forms;
using System.Globalization;
using System.Collections.Generic;
using System.Reflection;
using System.Drawing;
using Win_PMA_Utils;

namespace PaperManagementApplication
{
    /// <summary>
    /// Moves paper sizes between the catalog tool and the PPD tool. The sizes each tool publishes
    /// are shown side by side; the user's picks wait here as incomplete merges until they are
    /// applied, and then each tool takes them in through its merge event and saves them itself.
    /// </summary>
    public partial class FormMERGETOOL : Form
    {
        #region Constructors
        public FormMERGETOOL(FormMain parent)
        {
            InitializeComponent();

            this.MdiParent = parent;
            this.TopLevel = false;
            this.Dock = DockStyle.Fill;

            //Register tool button for Merge Tool.
            System.IO.Stream img_stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("PaperManagementApplication.MainForms.Resources.MergeTool.tif");
            Image img = Image.FromStream(img_stream);
            this.tsbMerge = new ToolStripButton();
            this.tsbMerge.ToolTipText = StrResource.GetLabel("eLabel_MergeToolButtonTip");
            // The Tag lets the main window find this form from its toolbar button.
            this.tsbMerge.Tag = this;
            this.tsbMerge.AutoSize = false;
            this.tsbMerge.Size = new System.Drawing.Size(39, 36);
            this.tsbMerge.ImageScaling = ToolStripItemImageScaling.None;
            this.tsbMerge.Image = img;
            parent.tstripPma.Items.Add(tsbMerge);

            //register static multicast event handlers. The catalog and PPD tools publish their
            // first size lists from their Load handlers, which run before this form is shown.
            MultiCastEventIssuer.paperCatChangedEvent += new paperCatChangedEventHandler(MultiCastEventIssuer_paperCatChangedEvent);
            MultiCastEventIssuer.PPDChangedEvent += new PPDChangedEventHandler(MultiCastEventIssuer_PPDChangedEvent);

            //Strings from .resources
            groupBoxFiles.Text = StrResource.GetLabel("eLabel_Path");
            labelPaperCatFile.Text = StrResource.GetLabel("eLabel_PaperCatalog");
            labelPPDFile.Text = StrResource.GetLabel("eLabel_PPDFile");
            lblCatSizes.Text = StrResource.GetLabel("eLabel_PaperCatalog");
            lblPpdSizes.Text = StrResource.GetLabel("eLabel_PPDFileSingle");
            buttonAddToPpd.Text = StrResource.GetLabel("eLabel_Add") + " >>";
            buttonAddToCat.Text = "<< " + StrResource.GetLabel("eLabel_Add");
            buttonDeleteCat.Text = StrResource.GetLabel("eDeleteLabel");
            buttonDeletePpd.Text = StrResource.GetLabel("eDeleteLabel");
            buttonApply.Text = StrResource.GetLabel("eLabel_ApplyMerges");
            buttonRevert.Text = StrResource.GetLabel("eLabel_RevertMerges");
            labelUnits.Text = StrResource.GetLabel("eLabel_Units");
            // The items follow the order of PMA_MergeToolUOM, so the selected index is the unit.
            comboBoxUnits.Items.Add(StrResource.GetLabel("eLabel_Inches"));
            comboBoxUnits.Items.Add(StrResource.GetLabel("eLabel_Millimeters"));
            comboBoxUnits.Items.Add(StrResource.GetLabel("eLabel_Points"));

            // Metric regions show the sizes in millimetres, others in inches, as the size editors
            // of the other tools start.
            if (RegionInfo.CurrentRegion.IsMetric)
                comboBoxUnits.SelectedIndex = (int)PMA_MergeToolUOM.MM;
            else
                comboBoxUnits.SelectedIndex = (int)PMA_MergeToolUOM.Inches;
        }
        #endregion

        #region Public Methods & Properties
        /// <summary>
        /// True while picks wait to be applied. Read by the main window on every tool switch and by
        /// the catalog and PPD tools when they close.
        /// </summary>
        public bool HasIncompleteMerges
        {
            get
            {
                return lpapsizeCatToAdd.Count + lpapsizeCatToDelete.Count +
                       lpapsizePpdToAdd.Count + lpapsizePpdToDelete.Count > 0;
            }
        }

        /// <summary>
        /// Brings the merge tool forward and asks whether to apply the waiting picks: Yes applies
        /// them, No drops them. Both return true and leave no merges incomplete. Cancel returns
        /// false and keeps the picks, with the merge tool left in front.
        /// </summary>
        public bool PromptToCompleteMerges()
        {
            if (!HasIncompleteMerges)
                return true;

            this.Activate();
            DialogResult dialogResult = MessageBox.Show(StrResource.GetMessage("msg_IncompleteMerges"),
                                                    AssemblyInfo.Product,
                                                    MessageBoxButtons.YesNoCancel,
                                                    MessageBoxIcon.Exclamation);
            if (dialogResult == DialogResult.Yes && CanApplyMerges)
            {
                ApplyMerges();
                return true;
            }
            else if (dialogResult == DialogResult.No)
            {
                DiscardMerges();
                return true;
            }
            return false;
        }
        #endregion

        #region Private und Protected Members
        private ToolStripButton tsbMerge;
        private MultiCastEventIssuer issueMultiCastEventMerge = new MultiCastEventIssuer();
        private PMA_MergeToolUOM uom;
        // set while the merge events are raised, when the tools publish their lists back to us
        private bool applyingMerges;

        // The lists as last published by the catalog and PPD tools. They belong to those tools
        // and are only read here.
        private List<PaperSize> lpapsizeCat = new List<PaperSize>();
        private List<PaperSize> lpapsizePpd = new List<PaperSize>();

        // The waiting picks. Deletions hold the very objects the tools published, since both
        // tools find the sizes to remove by reference.
        private List<PaperSize> lpapsizeCatToAdd = new List<PaperSize>();
        private List<PaperSize> lpapsizeCatToDelete = new List<PaperSize>();
        private List<PaperSize> lpapsizePpdToAdd = new List<PaperSize>();
        private List<PaperSize> lpapsizePpdToDelete = new List<PaperSize>();

        private bool CatalogOpen
        {
            get { return !string.IsNullOrEmpty(((FormMain)this.MdiParent).PaperCatalogFileName); }
        }

        private bool PpdOpen
        {
            get { return !string.IsNullOrEmpty(((FormMain)this.MdiParent).PpdFileName); }
        }

        // Each side with picks waiting needs its file open, since its tool applies them there.
        private bool CanApplyMerges
        {
            get
            {
                return (lpapsizeCatToAdd.Count + lpapsizeCatToDelete.Count == 0 || CatalogOpen) &&
                       (lpapsizePpdToAdd.Count + lpapsizePpdToDelete.Count == 0 || PpdOpen);
            }
        }

        /// <summary>
        /// Raises the merge events with the waiting picks, catalog first. Each tool applies them,
        /// marks itself modified and publishes its list again; then the picks are cleared.
        /// </summary>
        private void ApplyMerges()
        {
            this.applyingMerges = true;

            // The catalog tool marks itself modified on any merge, so it is told only when it has
            // picks. Both lists are always given, since the handlers read both.
            if (lpapsizeCatToAdd.Count > 0 || lpapsizeCatToDelete.Count > 0)
            {
                MergeCatSizesEventArgs exEventArgs = new MergeCatSizesEventArgs();
                exEventArgs.lpapsizeCatToAdd = new List<PaperSize>(lpapsizeCatToAdd);
                exEventArgs.lpapsizeCatToDelete = new List<PaperSize>(lpapsizeCatToDelete);
                this.issueMultiCastEventMerge.onmergeCatSizesEvent(this, exEventArgs);
            }

            if (lpapsizePpdToAdd.Count > 0 || lpapsizePpdToDelete.Count > 0)
            {
                MergePPDSizesEventArgs exEventArgs = new MergePPDSizesEventArgs();
                exEventArgs.lpapsizePpdToAdd = new List<PaperSize>(lpapsizePpdToAdd);
                exEventArgs.lpapsizePpdToDelete = new List<PaperSize>(lpapsizePpdToDelete);
                this.issueMultiCastEventMerge.onmergePPDSizesEvent(this, exEventArgs);
            }

            this.applyingMerges = false;
            DiscardMerges();
        }

        private void DiscardMerges()
        {
            lpapsizeCatToAdd.Clear();
            lpapsizeCatToDelete.Clear();
            lpapsizePpdToAdd.Clear();
            lpapsizePpdToDelete.Clear();
            RefreshView();
        }

        /// <summary>
        /// Returns true if newSize clashes with a size the catalog will hold once the picks are
        /// applied, as the catalog tool checks each size merged into it.
        /// </summary>
        private bool CheckForCatSizeDup(PaperSize newSize, PMA_SizeCheckType checkType)
        {
            return CheckForSizeDup(newSize, checkType, lpapsizeCat, lpapsizeCatToAdd, lpapsizeCatToDelete);
        }

        /// <summary>
        /// Returns true if newSize clashes with a size the PPD will hold once the picks are
        /// applied. The PPD tool deletes before it adds, so a size picked for deletion is no clash.
        /// </summary>
        private bool CheckForPpdSizeDup(PaperSize newSize, PMA_SizeCheckType checkType)
        {
            return CheckForSizeDup(newSize, checkType, lpapsizePpd, lpapsizePpdToAdd, lpapsizePpdToDelete);
        }

        private bool CheckForSizeDup(PaperSize newSize, PMA_SizeCheckType checkType,
                                     List<PaperSize> sizes, List<PaperSize> toAdd, List<PaperSize> toDelete)
        {
            foreach (PaperSize etSize in sizes)
            {
                if (!toDelete.Contains(etSize) && etSize.IsEqualTo(newSize, checkType))
                    return true;
            }
            foreach (PaperSize etSize in toAdd)
            {
                if (etSize.IsEqualTo(newSize, checkType))
                    return true;
            }
            return false;
        }

        private List<PaperSize> SelectedSizes(DataGridView grid)
        {
            List<PaperSize> lpapsizeSelected = new List<PaperSize>();
            foreach (DataGridViewRow etRow in grid.SelectedRows)
                lpapsizeSelected.Add((PaperSize)etRow.Tag);
            return lpapsizeSelected;
        }

        private Unit ToShownUnit(Unit value)
        {
            if (uom == PMA_MergeToolUOM.Inches)
                return new Inch(value);
            else if (uom == PMA_MergeToolUOM.MM)
                return new Millimeter(value);
            else
                return new Point(value);
        }

        /// <summary>
        /// Shows the file names and both lists: each tool's sizes, those picked for deletion in red
        /// and struck out, then the sizes picked to be added to it in blue.
        /// </summary>
        private void RefreshView()
        {
            this.textBoxCatalogFile.Text = ((FormMain)this.MdiParent).PaperCatalogFileName;
            this.textBoxPPDFile.Text = ((FormMain)this.MdiParent).PpdFileName;
            FillSizeGrid(dgvCatSizes, lpapsizeCat, lpapsizeCatToAdd, lpapsizeCatToDelete);
            FillSizeGrid(dgvPpdSizes, lpapsizePpd, lpapsizePpdToAdd, lpapsizePpdToDelete);
            UpdateButtons();
        }

        private void FillSizeGrid(DataGridView grid, List<PaperSize> sizes, List<PaperSize> toAdd, List<PaperSize> toDelete)
        {
            grid.Rows.Clear();
            foreach (PaperSize etSize in sizes)
            {
                DataGridViewRow row = AddSizeRow(grid, etSize);
                if (toDelete.Contains(etSize))
                {
                    row.DefaultCellStyle.ForeColor = Color.Red;
                    row.DefaultCellStyle.Font = new Font(grid.Font, FontStyle.Strikeout);
                }
            }
            foreach (PaperSize etSize in toAdd)
                AddSizeRow(grid, etSize).DefaultCellStyle.ForeColor = Color.Blue;
            grid.ClearSelection();
        }

        private DataGridViewRow AddSizeRow(DataGridView grid, PaperSize size)
        {
            // Point.ToString drops trailing zeros, so every unit is formatted the same way here.
            DataGridViewRow row = grid.Rows[grid.Rows.Add(size.Name,
                                                          ToShownUnit(size.Width).ToString("0.##"),
                                                          ToShownUnit(size.Length).ToString("0.##"))];
            row.Tag = size;
            return row;
        }

        private void UpdateButtons()
        {
            // A size can be added to a side only while that side's file is open.
            buttonAddToPpd.Enabled = PpdOpen && dgvCatSizes.SelectedRows.Count > 0;
            buttonAddToCat.Enabled = CatalogOpen && dgvPpdSizes.SelectedRows.Count > 0;
            buttonDeleteCat.Enabled = dgvCatSizes.SelectedRows.Count > 0;
            buttonDeletePpd.Enabled = dgvPpdSizes.SelectedRows.Count > 0;
            buttonApply.Enabled = HasIncompleteMerges && CanApplyMerges;
            buttonRevert.Enabled = HasIncompleteMerges;
        }
        #endregion

        #region EventHandlers
        private void MultiCastEventIssuer_paperCatChangedEvent(object from, PaperCatChangedEventArgs e)
        {
            this.lpapsizeCat = e.PaperCatSizes;
            // A size picked for deletion that the catalog no longer holds (another catalog was
            // opened, or the size was removed there) is no longer a pick.
            if (!this.applyingMerges)
                lpapsizeCatToDelete.RemoveAll(delegate(PaperSize s) { return !lpapsizeCat.Contains(s); });
            RefreshView();
        }

        private void MultiCastEventIssuer_PPDChangedEvent(object from, PPDChangedEventArgs e)
        {
            this.lpapsizePpd = e.PPDSizes;
            if (!this.applyingMerges)
                lpapsizePpdToDelete.RemoveAll(delegate(PaperSize s) { return !lpapsizePpd.Contains(s); });
            RefreshView();
        }

        private void buttonAddToPpd_Click(object sender, EventArgs e)
        {
            foreach (PaperSize etSize in SelectedSizes(dgvCatSizes))
            {
                // With SizeOrName, a size is refused if either its name or its dimensions are
                // already in the PPD.
                if (!CheckForPpdSizeDup(etSize, PMA_SizeCheckType.SizeOrName))
                    // The PPD tool keeps its sizes in points.
                    lpapsizePpdToAdd.Add(new PaperSize(etSize.Name, new Point(etSize.Width), new Point(etSize.Length)));
                else
                    MessageManager.instance.ShowWarningMessage(StrResource.GetMessage("msg_SizeAlreadyExists"));
            }
            RefreshView();
        }

        private void buttonAddToCat_Click(object sender, EventArgs e)
        {
            foreach (PaperSize etSize in SelectedSizes(dgvPpdSizes))
            {
                if (!CheckForCatSizeDup(etSize, PMA_SizeCheckType.SizeOrName))
                {
                    // The catalog holds inches or millimetres only: the shown unit when it is one
                    // of them, else the region's.
                    if (uom == PMA_MergeToolUOM.MM ||
                        (uom == PMA_MergeToolUOM.Points && RegionInfo.CurrentRegion.IsMetric))
                        lpapsizeCatToAdd.Add(new PaperSize(etSize.Name, new Millimeter(etSize.Width), new Millimeter(etSize.Length)));
                    else
                        lpapsizeCatToAdd.Add(new PaperSize(etSize.Name, new Inch(etSize.Width), new Inch(etSize.Length)));
                }
                else
                    MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("msg_SizeAlreadyExists"));
            }
            RefreshView();
        }

        private void buttonDeleteCat_Click(object sender, EventArgs e)
        {
            foreach (PaperSize etSize in SelectedSizes(dgvCatSizes))
            {
                // Deleting a size that is already a pick takes the pick back.
                if (lpapsizeCatToAdd.Remove(etSize) || lpapsizeCatToDelete.Remove(etSize))
                    continue;
                // A size used by a paper in the catalog is kept.
                if (etSize.usedInCatalog)
                    MessageManager.instance.ShowErrorMessage(StrResource.GetMessage("eMessage_17006"));
                else
                    lpapsizeCatToDelete.Add(etSize);
            }
            RefreshView();
        }

        private void buttonDeletePpd_Click(object sender, EventArgs e)
        {
            foreach (PaperSize etSize in SelectedSizes(dgvPpdSizes))
            {
                if (lpapsizePpdToAdd.Remove(etSize) || lpapsizePpdToDelete.Remove(etSize))
                    continue;
                // The PPD must keep at least one size of its own: the PPD tool refuses the whole
                // deletion otherwise.
                if (lpapsizePpdToDelete.Count + 1 >= lpapsizePpd.Count)
                    MessageManager.instance.ShowWarningMessage(StrResource.GetMessage("msg_PPDMustHaveOneEntry"));
                else
                    lpapsizePpdToDelete.Add(etSize);
            }
            RefreshView();
        }

        private void buttonApply_Click(object sender, EventArgs e)
        {
            ApplyMerges();
        }

        private void buttonRevert_Click(object sender, EventArgs e)
        {
            DiscardMerges();
        }

        private void comboBoxUnits_SelectedIndexChanged(object sender, EventArgs e)
        {
            uom = (PMA_MergeToolUOM)comboBoxUnits.SelectedIndex;
            string widthLabel, lengthLabel;
            if (uom == PMA_MergeToolUOM.Inches)
            {
                widthLabel = StrResource.GetLabel("eLabel_Width_inches");
                lengthLabel = StrResource.GetLabel("eLabel_Length_inches");
            }
            else if (uom == PMA_MergeToolUOM.MM)
            {
                widthLabel = StrResource.GetLabel("eLabel_Width_mm");
                lengthLabel = StrResource.GetLabel("eLabel_Length_mm");
            }
            else
            {
                widthLabel = StrResource.GetLabel("eLabel_Width_points");
                lengthLabel = StrResource.GetLabel("eLabel_Length_points");
            }
            foreach (DataGridView grid in new DataGridView[] { dgvCatSizes, dgvPpdSizes })
            {
                grid.Columns[0].HeaderText = StrResource.GetLabel("eLabel_SizeName");
                grid.Columns[1].HeaderText = widthLabel;
                grid.Columns[2].HeaderText = lengthLabel;
            }
            RefreshView();
        }

        private void dgvSizes_SelectionChanged(object sender, EventArgs e)
        {
            UpdateButtons();
        }

        private void FormMERGETOOL_Resize(object sender, EventArgs e)
        {
            // MDI children get their control box back when resized, so it is hidden again on every
            // resize.
            ControlBox = false;
        }

        private void FormMERGETOOL_Activated(object sender, EventArgs e)
        {
            // Marks this form's toolbar button as the active tool.
            this.tsbMerge.Checked = true;
            // Some changes in the other tools are not published (a catalog closed after a failed
            // open, the file names), so the view is read again whenever the tool comes forward.
            RefreshView();
        }
        #endregion
    }
}
