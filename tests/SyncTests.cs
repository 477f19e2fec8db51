/*
 * Tests the catalog sync tool and the press page of Preferences against a local press server,
 * which the fixture starts once for the class and every test shares. Each test copies the data
 * files it needs into a sync folder under the test home, starts the program, and answers file
 * dialogs, message boxes and the Preferences dialog with timers that fire while each modal window
 * is up. The press list lives in the program's stored preferences, so tests set it before starting
 * and reload it to check what the dialog saved. The press's catalog file is set back in the
 * constructor before each test, and its user name in a finally block.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PaperManagementApplication;
using Win_PMA_Utils;
using Xunit;

/// <summary>
/// The sync tool (FormSync) and the press page of Preferences (MseriesPreferences), with the
/// stand-in press on 127.0.0.1, one for the class.
/// </summary>
public class SyncTests : IClassFixture<SyncTests.PressFixture>
{
    /// <summary>
    /// Created at type initialization; CreateDirectory also succeeds when the folder already exists
    /// and returns it, so FullName is always available.
    /// </summary>
    static readonly string Dir = Directory.CreateDirectory(Path.Combine(UI.Home, "sync")).FullName;
    /// <summary>
    /// The catalog beside the build output; the press serves it by default, and several tests
    /// compare downloaded files with it.
    /// </summary>
    static readonly string Shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "devcaps.xml");

    /// <summary>
    /// xUnit creates one fixture for the class before its first test and disposes it after the
    /// last, so the server runs once for all tests.
    /// </summary>
    public class PressFixture : IDisposable
    {
        public readonly Press.PressServer Server = new Press.PressServer(Shipped);
        /// <summary>
        /// The installed catalog is removed before the server starts.
        /// </summary>
        public PressFixture() { RemoveInstalledCatalog(); Server.Start(); }
        public void Dispose() { Server.Stop(); }
    }

    readonly Press.PressServer press;
    /// <summary>
    /// xUnit builds a new instance for every test, so this resets the served file that
    /// PressWithoutValidCatalogIsRefused points elsewhere.
    /// </summary>
    public SyncTests(PressFixture fixture) { press = fixture.Server; press.CatalogFile = Shipped; }

    /// <summary>
    /// FormSync installs its catalog into the machine's shared data folder once; an earlier run's
    /// files there go, so that the program installs them afresh.
    /// </summary>
    internal static void RemoveInstalledCatalog()
    {
        // Delete(true) removes the folder with everything in it; the existence check is there
        // because deleting a missing folder throws.
        if (FormSync.fiInstalledDevcaps.Directory.Exists) FormSync.fiInstalledDevcaps.Directory.Delete(true);
    }

    static void SetPresses(params Device[] devices)
    {
        PaperManagementApplication.Properties.Preferences.Default.MSeries_DeviceSetup_DeviceList = devices.ToList();
        // Saved so the program started next reads this list; called with no presses, it leaves the
        // list empty.
        PaperManagementApplication.Properties.Preferences.Default.Save();
    }

    static string Data(string name, string copy)
    {
        string path = Path.Combine(Dir, copy);
        // Overwrite is on, so a copy name used again, as locked.xml in the password test, gets the
        // original content back.
        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "tests", "data", name), path, true);
        return path;
    }

    static void Click(object o, string item)
    {
        // ToolStripItem covers menu items and toolbar buttons alike, so one helper clicks both.
        UI.Field<ToolStripItem>(o, item).PerformClick();
    }

    static IEnumerable<Control> All(Control c)
    {
        foreach (Control x in c.Controls)
        {
            yield return x;
            // Depth-first, each parent before its children, so controls inside nested containers
            // of a dialog are found.
            foreach (Control y in All(x)) yield return y;
        }
    }

    /// <summary>
    /// Answers the next file dialogs in order: a path is typed and Open or Save clicked, null
    /// clicks Cancel.
    /// </summary>
    static void PickFile(params string[] paths)
    {
        // One path is taken for each dialog seen, in the order given.
        Queue<string> queue = new Queue<string>(paths);
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            // Nothing happens until a visible modal form whose type name has that prefix is open,
            // so the timer can be armed before the click that shows the dialog.
            Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal && x.Visible && x.GetType().FullName.StartsWith("System.Windows.Forms.CommonDialog"));
            if (f == null) return;
            string path = queue.Dequeue();
            // Once the last path is taken the timer is disposed, so later dialogs are left alone.
            if (queue.Count == 0) timer.Dispose();
            if (path != null)
                All(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            // Buttons are matched by their English text, so these tests need an English UI; null
            // picks Cancel.
            All(f).OfType<Button>().First(b => path == null ? b.Text == "Cancel" : (b.Text == "Open" || b.Text == "Save")).PerformClick();
        };
        timer.Start();
    }

    static string[] Media(FormSync sync)
    {
        return UI.Field<DataGridView>(sync, "dgvPaperSize").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Name"].Value).ToArray();
    }

    static FormSync OpenCatalog(FormMain main, params string[] paths)
    {
        FormSync sync = UI.Tool<FormSync>(main);
        // The answer is armed before the menu click, which shows the dialog.
        PickFile(paths);
        Click(sync, "tsmiOpen");
        return sync;
    }

    [Fact]
    public void OpensCatalogAndSavesItAs()
    {
        FormMain main = UI.StartMain();
        try
        {
            FormSync sync = OpenCatalog(main, Data("catalog.xml", "open.xml"));
            Assert.Equal(new[] { "Bond B5", "Silk SRA3" }, Media(sync));
            Assert.Equal("B5 (176 x 250mm)", UI.Field<DataGridView>(sync, "dgvPaperSize").Rows[0].Cells["Size"].Value);

            string copy = Path.Combine(Dir, "saved" + Guid.NewGuid().ToString("N") + ".xml");
            PickFile(copy);
            Click(sync, "tsmiSaveAs");
            Assert.True(File.Exists(copy));
            // The shipped catalog has four media; opening it between the two checks shows that the
            // copy's two media come from the copy's file.
            OpenCatalog(main, Shipped);
            Assert.Equal(4, Media(sync).Length);
            OpenCatalog(main, copy);
            Assert.Equal(copy, UI.Field<TextBox>(sync, "txtboxCatalogPath").Text);
            Assert.Equal(new[] { "Bond B5", "Silk SRA3" }, Media(sync));
        }
        finally { main.Close(); }
    }

    [Fact]
    public void InvalidCatalogIsRefused()
    {
        FormMain main = UI.StartMain();
        try
        {
            string open = Data("catalog.xml", "kept.xml");
            FormSync sync = OpenCatalog(main, open);
            string bad = Path.Combine(Dir, "bad.xml");
            File.WriteAllText(bad, "<html />");
            List<string> seen = UI.Answer("OK");
            // The null entry cancels a second open dialog; the assert below shows the path box
            // still names the catalog opened before.
            OpenCatalog(main, bad, null);
            Assert.Contains(StrResource.GetMessage("eMessage_18031"), seen[0]);
            Assert.Equal(open, UI.Field<TextBox>(sync, "txtboxCatalogPath").Text);
            Assert.Equal(new[] { "Bond B5", "Silk SRA3" }, Media(sync));
        }
        finally { main.Close(); }
    }

    /// <summary>
    /// Opens Preferences from the File menu, shows its press page and runs the script on it
    /// while the dialog is open; the messages on the way are answered with OK and returned.
    /// </summary>
    static List<string> InPreferences(FormMain main, int messages, Action<MseriesPreferences> script)
    {
        List<string> seen = null;
        Exception failure = null;
        // Polls every 100 ms while the menu click below is blocked in the modal Preferences
        // dialog.
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            FormNewPreferences prefs = Application.OpenForms.OfType<FormNewPreferences>().FirstOrDefault(f => f.Visible);
            if (prefs == null) return;
            // Disposed at once, so the script runs only once even if ticks keep coming.
            timer.Dispose();
            try
            {
                UI.Field<TabControl>(prefs, "tabControlPreferences").SelectedTab = UI.Field<TabPage>(prefs, "tabpageMseries");
                MseriesPreferences page = UI.Field<MseriesPreferences>(prefs, "mseriespref");
                UI.Field<TabControl>(page, "tabControlMseries").SelectedTab = UI.Field<TabPage>(page, "tabpgDeviceSetup");
                UI.Pump();
                // Armed after the page switch and before the script, so only messages raised by
                // the script are answered and counted.
                seen = UI.Answer(Enumerable.Repeat("OK", messages).ToArray());
                script(page);
            }
            catch (Exception e) { failure = e; }
            // OK is clicked even after a failure, so the dialog closes and the menu click returns.
            UI.Field<Button>(prefs, "btnOk").PerformClick();
        };
        timer.Start();
        Click(main, "tsmiPreferences");
        // The script's exception is kept as the inner exception.
        if (failure != null) throw new Exception("In Preferences", failure);
        return seen;
    }

    /// <summary>
    /// A row of -1 keeps the current selection; otherwise the row becomes current and selected, so
    /// Modify and Delete act on it.
    /// </summary>
    static void Edit(MseriesPreferences page, string button, string name, string host, int row = -1)
    {
        DataGridView grid = UI.Field<DataGridView>(page, "dgvDevice");
        if (row >= 0)
        {
            grid.CurrentCell = grid.Rows[row].Cells[0];
            grid.Rows[row].Selected = true;
        }
        UI.Field<TextBox>(page, "txtboxName").Text = name;
        UI.Field<TextBox>(page, "txtboxHost").Text = host;
        UI.Field<Button>(page, button).PerformClick();
        UI.Pump();
    }

    static string[] Devices(MseriesPreferences page)
    {
        // Each press reads as "name@address", so one assert checks both columns.
        return UI.Field<DataGridView>(page, "dgvDevice").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Name"].Value + "@" + r.Cells["Address"].Value).ToArray();
    }

    [Fact]
    public void PreferencesAddModifyAndDeletePresses()
    {
        SetPresses();
        FormMain main = UI.StartMain();
        try
        {
            // The duplicate name below is expected to raise the only message.
            List<string> seen = InPreferences(main, 1, page =>
            {
                Edit(page, "btnAdd", "Press 1", "127.0.0.1");
                Edit(page, "btnAdd", "Press 1", "127.0.0.1");     // the same name again
                Edit(page, "btnAdd", "Press 2", "127.0.0.1");
                Assert.Equal(new[] { "Press 1@127.0.0.1", "Press 2@127.0.0.1" }, Devices(page));
                DataGridView grid = UI.Field<DataGridView>(page, "dgvDevice");
                // Making the row current fills the name and host boxes from it, as the next assert
                // checks.
                grid.CurrentCell = grid.Rows[0].Cells[0];       // a click on the row
                UI.Pump();
                Assert.Equal("Press 1@127.0.0.1", UI.Field<TextBox>(page, "txtboxName").Text + "@" + UI.Field<TextBox>(page, "txtboxHost").Text);
                Assert.True(UI.Field<Button>(page, "btnDelete").Enabled);
                // Row 1 is Press 2; after the rename, deleting row 0 (Press 1) leaves Press A
                // alone, and its values fill the boxes.
                Edit(page, "btnModify", "Press A", "127.0.0.1", 1);
                Edit(page, "btnDelete", "", "", 0);            // a row with another below it
                Assert.Equal(new[] { "Press A@127.0.0.1" }, Devices(page));
                Assert.Equal("Press A", UI.Field<TextBox>(page, "txtboxName").Text);
            });
            Assert.Contains(StrResource.GetMessage("eMessage_18034"), seen.Single());

            // Reload reads the stored settings again, so the assert sees what OK wrote and not the
            // list in memory.
            PaperManagementApplication.Properties.Preferences.Default.Reload();
            Assert.Equal("Press A", PaperManagementApplication.Properties.Preferences.Default.MSeries_DeviceSetup_DeviceList.Single().Name);
            FormSync sync = UI.Tool<FormSync>(main);
            // The sync tool's press box shows the renamed press.
            Assert.Equal("Press A", UI.Field<ComboBox>(sync, "cboxDevices").Text);
        }
        finally { main.Close(); }
    }

    [Fact]
    public void PressAskingForAPasswordIsAddedRenamedAndDownloadedFrom()
    {
        SetPresses();
        // The press now asks for these credentials.
        press.UserName = "operator";
        press.Password = "secret";
        FormMain main = UI.StartMain();
        try
        {
            // The credentials dialog is answered with OK after its boxes are filled in.
            List<string> seen = InPreferences(main, 1, page =>
            {
                // The page's own dialog object is filled before Add, so its boxes already hold the
                // answers when Add shows it.
                DialogAuthentication dlg = UI.Field<DialogAuthentication>(page, "dlgauth");
                UI.Field<TextBox>(dlg, "txtboxUserName").Text = "operator";
                UI.Field<TextBox>(dlg, "txtboxPassword").Text = "secret";
                Edit(page, "btnAdd", "Locked", "127.0.0.1");
                Assert.Equal(new[] { "Locked@127.0.0.1" }, Devices(page));
                Edit(page, "btnModify", "Locked press", "127.0.0.1", 0);
            });
            Assert.Contains(StrResource.GetLabel("eLabel_UserName"), seen.Single());
            PaperManagementApplication.Properties.Preferences.Default.Reload();
            Device dev = PaperManagementApplication.Properties.Preferences.Default.MSeries_DeviceSetup_DeviceList.Single();
            // The stored press keeps its new name and both credentials.
            Assert.Equal("Locked press operator secret", dev.Name + " " + dev.UserName + " " + dev.Password);

            // Downloads with the stored password; once the press has another one, the download is
            // refused (the third answer) and the open file stays as it was.
            string open = Data("catalog.xml", "locked.xml"), before = File.ReadAllText(open);
            FormSync sync = OpenCatalog(main, open);
            seen = UI.Answer("OK", "OK", "OK");
            UI.Field<Button>(sync, "btnDownload").PerformClick();
            Assert.Equal(File.ReadAllText(Shipped), File.ReadAllText(open));
            press.Password = "changed";
            // Puts the original content back into the open file, so that the last assert shows the
            // refused download left it unchanged.
            Data("catalog.xml", "locked.xml");
            UI.Field<Button>(sync, "btnDownload").PerformClick();
            Assert.Contains(StrResource.GetMessage("msg_SubstrateCatalogDownloadError"), seen[2]);
            Assert.Equal(before, File.ReadAllText(open));
        }
        finally { press.UserName = null; main.Close(); }
    }

    [Fact]
    public void PressWithoutValidCatalogIsRefused()
    {
        FormMain main = UI.StartMain();
        string served = Path.Combine(Dir, "served.xml");
        // File.Delete does not throw on a missing file, so the first Add finds no catalog to
        // fetch.
        File.Delete(served);
        press.CatalogFile = served;
        try
        {
            List<string> seen = InPreferences(main, 3, page =>
            {
                Edit(page, "btnAdd", "No catalog", "127.0.0.1");
                // Written between the two adds, so the second press serves a file that is not a
                // catalog.
                File.WriteAllText(served, "<html />");
                Edit(page, "btnAdd", "Bad catalog", "127.0.0.1");
                // Names under the reserved .invalid domain never resolve, so this press cannot be
                // reached.
                Edit(page, "btnAdd", "No such press", "nosuchpress.invalid");
                Assert.Empty(Devices(page));
            });
            Assert.Contains(StrResource.GetMessage("eMessage_18032"), seen[0]);
            Assert.Contains(StrResource.GetMessage("eMessage_18033"), seen[1]);
            // A press that cannot be reached gets the same message as one without a catalog.
            Assert.Contains(StrResource.GetMessage("eMessage_18032"), seen[2]);
        }
        finally { main.Close(); }
    }

    [Fact]
    public void DownloadsCatalogFromPressIntoOpenFile()
    {
        // One press is stored, so the download has a press to fetch from.
        SetPresses(new Device("Press", "127.0.0.1"));
        FormMain main = UI.StartMain();
        try
        {
            string open = Data("catalog.xml", "download.xml");
            FormSync sync = OpenCatalog(main, open);
            UI.Answer("OK");
            UI.Field<Button>(sync, "btnDownload").PerformClick();
            Assert.Equal(File.ReadAllText(Shipped), File.ReadAllText(open));
            // The four media of the shipped catalog now show in the open file.
            Assert.Equal(new[] { "Plain A4", "Gloss A4", "Plain Letter", "Cover A3" }, Media(sync));
        }
        finally { main.Close(); }
    }

    [Fact]
    public void SynchronizesPpdWithCatalogSizes()
    {
        FormMain main = UI.StartMain();
        try
        {
            string ppd = Data("color.ppd", "sync.ppd");
            FormSync sync = OpenCatalog(main, Data("catalog.xml", "sync.xml"));
            PickFile(ppd);
            // The answer is armed before the button, which shows the file dialog for the PPD path.
            UI.Field<Button>(sync, "btnSelectPpdPath").PerformClick();
            UI.Answer("OK");
            UI.Field<Button>(sync, "btnSynchronize").PerformClick();

            FormPSU psu = UI.Tool<FormPSU>(main);
            PickFile(ppd);
            // The synchronized PPD is opened in the PPD tool, so its sizes are read back from the
            // file.
            Click(psu, "tsmiOpen");
            // Points are rounded to whole numbers: B5, 176 x 250 mm, is 498.9 x 708.7 points,
            // giving "B5 499x709", and SRA3, 320 x 450 mm, gives 907x1276.
            string[] sizes = UI.Field<DataGridView>(psu, "dgvPaperSizes").Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Size Name"].Value + " "
                + Math.Round((decimal)r.Cells["Width (points)"].Value) + "x" + Math.Round((decimal)r.Cells["Length (points)"].Value)).ToArray();
            // The catalog's sizes only: none of the PPD's, none of the catalog open at the start.
            Assert.Equal(new[] { "B5 499x709", "SRA3 907x1276" }, sizes);
        }
        finally { main.Close(); }
    }
}
