using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using PaperManagementApplication;
using PaperManagementApplication.Properties;
using VelnetoForms;

/// <summary>
/// The main window as Main builds it: start, the toolbar, Preferences, the Edit and Help menus,
/// About and Exit. Steps inside a modal dialog run on a worker thread while the test's thread
/// waits in the dialog.
/// </summary>
public class MainTests
{
    static readonly string Data = Path.Combine(Path.GetDirectoryName(typeof(MainTests).Assembly.Location), "..", "..", "tests", "data");

    /// <summary>A mouse click through the control's window procedure, so that focus moves and
    /// validation runs as for a user (PerformClick skips both).</summary>
    internal static void Click(Control c, int x = 5, int y = 5)
    {
        MethodInfo wndProc = typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance);
        foreach (int msg in new[] { 0x200, 0x201, 0x202 })
            wndProc.Invoke(c, new object[] { Message.Create(c.Handle, msg, (IntPtr)(msg == 0x201 ? 1 : 0), (IntPtr)((y << 16) | x)) });
    }

    /// <summary>Clicks a tool's toolbar button (Mono's PerformClick does not raise the toolbar's
    /// ItemClicked, which brings the tool forward).</summary>
    static void Tool(FormMain main, int i)
    {
        System.Drawing.Rectangle r = main.tstripPma.Items[i].Bounds;
        Click(main.tstripPma, r.X + r.Width / 2, r.Y + r.Height / 2);
        UI.Pump();
    }

    internal static T Wait<T>(Func<T> get) where T : class
    {
        for (int i = 0; i < 600; i++)
        {
            T t = get();
            if (t != null) return t;
            Thread.Sleep(50);
        }
        throw new TimeoutException();
    }

    internal static void WaitFor(Func<bool> done) { Wait(() => done() ? "" : null); }

    internal static Form Modal(Func<Form, bool> match)
    {
        return Wait(() => { try { return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && f.IsHandleCreated && match(f)); } catch (InvalidOperationException) { return null; } });
    }

    /// <summary>Waits until n dialogs are answered and have closed (other than the one that stays).</summary>
    internal static void Answered(List<string> seen, int n, Form stays = null)
    {
        WaitFor(() => { try { return seen.Count == n && !Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible && f != stays); } catch (InvalidOperationException) { return false; } });
    }

    /// <summary>Runs a step on the thread that owns the control's window. (Mono's Invoke runs it
    /// on the calling thread while the form's handle is still being made, as its creator thread is
    /// set only after that: windows made there would get their messages on a thread with no loop.)</summary>
    internal static void On(Control c, Action a) { c.EndInvoke(c.BeginInvoke((MethodInvoker)delegate { a(); })); }

    /// <summary>Opens a modal dialog on this thread and takes the user's steps in it from a
    /// worker thread; a failed step closes the open dialogs and is thrown here.</summary>
    internal static void InDialog(Action open, Action steps)
    {
        Exception failed = null;
        Thread t = new Thread(() =>
        {
            try
            {
                steps();
                // A dialog that the steps left open is a failure, not a hang.
                WaitFor(() => { try { return !Application.OpenForms.Cast<Form>().Any(f => f.Modal && f.Visible); } catch (InvalidOperationException) { return false; } });
            }
            catch (Exception e)
            {
                failed = e;
                // Disposed, since a dialog may refuse to close.
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.IsHandleCreated).ToArray())
                    f.BeginInvoke((MethodInvoker)f.Dispose);
            }
        });
        t.Start();
        open();
        // The steps may still call into the program's windows: keep the message loop running.
        while (t.IsAlive) { UI.Pump(1); Thread.Sleep(10); }
        if (failed != null) throw new Exception("step failed", failed);
    }

    /// <summary>Types a path into the file dialog that opens next and clicks its Open button
    /// (UI.Answer cannot type, and answers only dialogs that open after it is called).</summary>
    internal static void OpenFile(string path)
    {
        Form dialog = Modal(f => f.GetType().FullName.StartsWith("System.Windows.Forms"));
        On(dialog, () =>
        {
            Controls(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            Controls(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
        });
        WaitFor(() => !dialog.Visible);
    }

    static IEnumerable<Control> Controls(Control c)
    {
        foreach (Control x in c.Controls)
        {
            yield return x;
            foreach (Control y in Controls(x)) yield return y;
        }
    }

    static void Menu(FormMain main, string item)
    {
        UI.Field<ToolStripMenuItem>(main, item).PerformClick();
        UI.Pump();
    }

    /// <summary>Opens the Edit menu, as that sets which items are enabled, then clicks one.</summary>
    static void Edit(FormMain main, string item)
    {
        ToolStripMenuItem edit = UI.Field<ToolStripMenuItem>(main, "tsmiEdit");
        edit.ShowDropDown();
        UI.Pump();
        ToolStripMenuItem it = UI.Field<ToolStripMenuItem>(main, item);
        Assert.True(it.Enabled, item);
        it.PerformClick();
        edit.HideDropDown();
        UI.Pump();
    }

    /// <summary>Opens the Edit menu and tells whether the item is offered there.</summary>
    static bool Offered(FormMain main, string item)
    {
        ToolStripMenuItem edit = UI.Field<ToolStripMenuItem>(main, "tsmiEdit");
        edit.ShowDropDown();
        UI.Pump();
        bool enabled = UI.Field<ToolStripMenuItem>(main, item).Enabled;
        edit.HideDropDown();
        UI.Pump();
        return enabled;
    }

    /// <summary>A fresh copy of the shipped catalog (with its .cat.atr and .def) and of the test PPD.</summary>
    static string[] Files()
    {
        string dir = Path.Combine(UI.Home, "main-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string exeDir = Path.GetDirectoryName(typeof(FormMain).Assembly.Location);
        foreach (string ext in new[] { ".cat", ".cat.atr", ".def" })
            File.Copy(Path.Combine(exeDir, "ekdm91c1_en" + ext), Path.Combine(dir, "start" + ext));
        File.Copy(Path.Combine(Data, "sample.ppd"), Path.Combine(dir, "start.ppd"));
        return new[] { Path.Combine(dir, "start.cat"), Path.Combine(dir, "start.ppd") };
    }

    /// <summary>Runs a test and then puts the preferences and last opened files back as they were.</summary>
    static void KeepingPreferences(Action test)
    {
        Preferences before = new Preferences();
        before.CloneFrom(Preferences.Default);
        string[] last = { Settings.Default.PcuLastOpenedFile, Settings.Default.PsuLastOpenedFile };
        try { test(); }
        finally
        {
            Preferences.Default.CloneFrom(before);
            Preferences.Default.Save();
            Settings.Default.PcuLastOpenedFile = last[0];
            Settings.Default.PsuLastOpenedFile = last[1];
            Settings.Default.Save();
        }
    }

    static List<Type> Tools(FormMain main)
    {
        return main.tstripPma.Items.Cast<ToolStripItem>().Select(i => i.Tag.GetType()).ToList();
    }

    [Fact]
    public void StartShowsSplashThenMainWindowWithAButtonPerTool()
    {
        bool splashSeen = false, started = false;
        Thread poll = new Thread(() => { while (!started) { splashSeen |= VelnetoSplashForm.Instance != null; Thread.Sleep(5); } });
        poll.Start();
        FormMain main = UI.StartMain();
        started = true;
        poll.Join();
        Assert.True(splashSeen);
        Assert.Null(VelnetoSplashForm.Instance);
        Assert.Equal(Brand.Default.FormalAppName, main.Text);
        Assert.Equal(new[] { typeof(FormPCU), typeof(FormPSU), typeof(FormMERGETOOL), typeof(FormSync) }, Tools(main));
        Assert.IsType<FormPCU>(main.ActiveMdiChild);
        for (int i = 3; i >= 0; i--)
        {
            ToolStripButton b = (ToolStripButton)main.tstripPma.Items[i];
            Tool(main, i);
            Assert.Same(b.Tag, main.ActiveMdiChild);
            Assert.Equal(new[] { b }, main.tstripPma.Items.Cast<ToolStripButton>().Where(x => x.Checked));
        }
        main.Close();
    }

    /// <summary>The catalog's own startup file (refused while not specified) and no PPD at start.</summary>
    [Fact]
    public void PreferencesKeepStartupFilesForTheNextStart()
    {
        KeepingPreferences(() =>
        {
            string[] files = Files();
            FormMain main = UI.StartMain();
            InDialog(() => Menu(main, "tsmiPreferences"), () =>
            {
                FormNewPreferences p = (FormNewPreferences)Modal(f => f is FormNewPreferences);
                MonoPreferences mono = UI.Field<MonoPreferences>(p, "monopref");
                On(p, () => UI.Field<TabControl>(p, "tabControlPreferences").SelectedTab = UI.Field<TabPage>(p, "tabpageMonochrome"));
                On(p, () => Click(UI.Field<RadioButton>(mono, "radbtnPcuDefFile")));
                List<string> seen = UI.Answer("OK");
                On(p, () => Click(UI.Field<Button>(p, "btnOk")));
                Answered(seen, 1, p);
                Assert.True(p.Visible, "refused");
                Button browse = UI.Field<Button>(mono, "btnPCUFileBrowse");
                browse.BeginInvoke((MethodInvoker)(() => Click(browse)));
                OpenFile(files[0]);
                On(p, () => Click(UI.Field<RadioButton>(mono, "radbtnPSUNoStartFile")));
                On(p, () => Click(UI.Field<Button>(p, "btnOk")));
            });
            main.Close();
            main = UI.StartMain();
            Assert.Equal(files[0], main.PaperCatalogFileName);
            Assert.Equal("", main.PpdFileName);
            main.Close();
        });
    }

    [Fact]
    public void TheLastDeviceTypeCannotBeTurnedOff()
    {
        KeepingPreferences(() =>
        {
            Preferences.Default.General_MseriesEnabled = false;
            Preferences.Default.Save();
            FormMain main = UI.StartMain();
            Assert.DoesNotContain(typeof(FormSync), Tools(main));
            InDialog(() => Menu(main, "tsmiPreferences"), () =>
            {
                FormNewPreferences p = (FormNewPreferences)Modal(f => f is FormNewPreferences);
                CheckBox mono = UI.Field<CheckBox>(p, "chkboxMonochrome");
                List<string> seen = UI.Answer("OK");
                On(p, () => Click(mono));
                Answered(seen, 1, p);
                Assert.True(mono.Checked, "checked");
                Assert.True(p.prefsTemp.General_MonochromeEnabled, "enabled");
                On(p, () => Click(UI.Field<Button>(p, "btnCancel")));
            });
            // With every tool closed (Ctrl+F4 closes the active one), Preferences opens and closes.
            foreach (Form tool in main.MdiChildren) tool.Close();
            UI.Pump();
            Assert.Null(main.ActiveMdiChild);
            InDialog(() => Menu(main, "tsmiPreferences"), () =>
            {
                FormNewPreferences p = (FormNewPreferences)Modal(f => f is FormNewPreferences);
                On(p, () => Click(UI.Field<Button>(p, "btnCancel")));
            });
            main.Close();
        });
    }

    [Fact]
    public void EditMenuCutsCopiesAndPastes()
    {
        KeepingPreferences(() =>
        {
            string[] files = Files();
            Settings.Default.PsuLastOpenedFile = files[1];
            Preferences.Default.Monochrome_Startup_PsuStartupMode = PSU_Startup_Mode.LastOpenedFile;
            Settings.Default.PcuLastOpenedFile = files[0];
            Preferences.Default.Monochrome_Startup_PcuStartupMode = PCU_Startup_Mode.LastOpenedFile;
            FormMain main = UI.StartMain();
            FormPCU pcu = UI.Field<FormPCU>(main, "formPcu");
            TextBox box = UI.Field<TextBox>(pcu, "textBoxMediaColor");
            box.Focus();
            box.Text = "Teal";
            box.SelectAll();
            Edit(main, "tsmiCut");
            Assert.Equal("", box.Text);
            Edit(main, "tsmiPaste");
            Assert.Equal("Teal", box.Text);

            TreeView tree = UI.Field<TreeView>(pcu, "treeviewAttributeChoices");
            tree.Focus();
            tree.SelectedNode = tree.Nodes[0].Nodes[0];
            Edit(main, "tsmiCopy");
            Assert.Equal(tree.Nodes[0].Nodes[0].Text, Clipboard.GetText());
            // The catalog path box is read-only: Paste is neither offered nor done there.
            TextBox path = UI.Field<TextBox>(pcu, "textBoxCatalogFileName");
            string opened = path.Text;
            path.Focus();
            Assert.False(Offered(main, "tsmiPaste"), "paste into the read-only path");
            CutCopyPaste.TryPaste(path);
            Assert.Equal(opened, path.Text);

            DataGrid grid = UI.Field<DataGrid>(pcu, "dataGridPaperCatalog");
            // A click on the first row's header selects the row.
            Click(grid, 5, grid.GetCellBounds(0, 0).Y + 3);
            UI.Pump();
            Edit(main, "tsmiCopy");
            Assert.Equal(string.Join("\t", ((System.Data.DataView)grid.DataSource).Table.Rows[0].ItemArray), Clipboard.GetText());
            // Sorted by a click on the Name header, a row shows another paper than the table's
            // row of that number.
            Click(grid, grid.GetCellBounds(0, 1).X + 5, grid.GetCellBounds(0, 1).Y - 5);
            UI.Pump();
            System.Data.DataView shown = (System.Data.DataView)grid.DataSource;
            int moved = Enumerable.Range(0, shown.Count).First(r => shown[r].Row != shown.Table.Rows[r]);
            Click(grid, 5, grid.GetCellBounds(moved, 0).Y + 3);
            UI.Pump();
            Edit(main, "tsmiCopy");
            Assert.Equal(string.Join("\t", shown[moved].Row.ItemArray), Clipboard.GetText());

            Tool(main, 1);
            DataGridView sizes = UI.Field<DataGridView>(main.formPsu, "dgvPaperSizes");
            sizes.Focus();
            sizes.ClearSelection();
            sizes.Rows[0].Selected = true;
            Edit(main, "tsmiCopy");
            Assert.Contains((string)sizes.Rows[0].Cells[0].FormattedValue, Clipboard.GetText());
            sizes.ClearSelection();
            Assert.False(Offered(main, "tsmiCopy"), "copy of no cells");
            if (pcu.paperCatalogModified) UI.Answer("No");   // the sort counts as a change
            main.Close();
        });
    }

    [Fact]
    public void HelpTopicsOpensTheHelpFileAndAboutTheBrandedAboutBox()
    {
        // A viewer that records the file it is given.
        string viewer = Path.Combine(UI.Home, "viewer.sh"), log = viewer + ".log";
        Directory.CreateDirectory(UI.Home);
        File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > \"" + log + ".tmp\" && mv \"" + log + ".tmp\" \"" + log + "\"\n");
        System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
        Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
        FormMain main = UI.StartMain();
        Menu(main, "tsmiHelpTopics");
        WaitFor(() => File.Exists(log));
        Assert.Equal(Application.StartupPath + "/Paper_Management_Utility.chm", File.ReadAllText(log).Trim());
        // The test host is the start-up path here; the file ships beside the exe.
        byte[] chm = File.ReadAllBytes(Path.Combine(Path.GetDirectoryName(typeof(FormMain).Assembly.Location), "Paper_Management_Utility.chm"));
        Assert.Equal("ITSF", System.Text.Encoding.ASCII.GetString(chm, 0, 4));

        List<string> seen = UI.Answer("OK");
        Menu(main, "tsmiAbout");
        string about = Assert.Single(seen);
        foreach (string s in new[] { AssemblyInfo.Product, AssemblyInfo.Version, Brand.Default.EulaStatement, Brand.Default.EulaLinkText, AssemblyInfo.Copyright + "  " + AssemblyInfo.Trademark })
            Assert.Contains(s, about);
        main.Close();
    }

    [Fact]
    public void ExitAsksToSaveEachToolFirst()
    {
        KeepingPreferences(() =>
        {
            Settings.Default.PsuLastOpenedFile = Files()[1];
            Preferences.Default.Monochrome_Startup_PsuStartupMode = PSU_Startup_Mode.LastOpenedFile;
            FormMain main = UI.StartMain();
            // A new media colour in the catalog, a size deleted in the PPD.
            FormPCU pcu = UI.Field<FormPCU>(main, "formPcu");
            TreeView tree = UI.Field<TreeView>(pcu, "treeviewAttributeChoices");
            tree.SelectedNode = tree.Nodes[1];
            UI.Field<TextBox>(pcu, "textBoxMediaColor").Text = "Teal";
            UI.Field<Button>(pcu, "buttonAddPaper").PerformClick();
            Tool(main, 1);
            DataGridView sizes = UI.Field<DataGridView>(main.formPsu, "dgvPaperSizes");
            sizes.ClearSelection();
            sizes.Rows[0].Selected = true;
            UI.Field<Button>(main.formPsu, "buttonDeleteSize").PerformClick();
            UI.Pump();
            Assert.True(pcu.paperCatalogModified && main.formPsu.PaperSizesChanged);
            List<string> seen = UI.Answer("Cancel");
            Menu(main, "tsmiExit");
            Assert.Single(seen);
            Assert.False(main.IsDisposed);
            seen = UI.Answer("No", "No");
            Menu(main, "tsmiExit");
            Assert.Equal(2, seen.Count);
            Assert.True(main.IsDisposed);
        });
    }

    /// <summary>
    /// Another brand is read from the exe's config, which Mono finds beside the entry assembly:
    /// so the program runs from a copy of the build with a changed config, by its own Main, in
    /// an application domain of its own (which also keeps its forced preferences out of this one).
    /// </summary>
    [Fact]
    public void AnotherBrandHasTheMonochromeToolsOldPreferencesAndPlainAbout()
    {
        string dir = Path.Combine(UI.Home, "brand-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        foreach (string f in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory))
            File.Copy(f, Path.Combine(dir, Path.GetFileName(f)));
        string config = Path.Combine(dir, "PaperManagementApplication.exe.config");
        File.WriteAllText(config, File.ReadAllText(config).Replace("<value>Velneto</value>", "<value>Acme</value>"));
        KeepingPreferences(() => RunOtherBrand(dir));
    }

    static void RunOtherBrand(string dir)
    {
        string[] env = { Environment.GetEnvironmentVariable("XDG_CONFIG_HOME"), Environment.GetEnvironmentVariable("XDG_DATA_HOME") };
        AppDomain domain = AppDomain.CreateDomain("brand", null, new AppDomainSetup { ApplicationBase = dir });
        string[] facts;
        try
        {
            OtherBrand run = (OtherBrand)domain.CreateInstanceAndUnwrap(typeof(OtherBrand).Assembly.FullName, typeof(OtherBrand).FullName);
            facts = run.Run(Path.Combine(dir, "PaperManagementApplication.exe"));
        }
        finally
        {
            AppDomain.Unload(domain);
            // Mono's windowing in that domain gave the process's X error handler to its own code:
            // it goes back to this domain's, or the next X error calls into the unloaded domain.
            Type x11 = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUIX11");
            x11.GetMethod("XSetErrorHandler", BindingFlags.Static | BindingFlags.NonPublic)
               .Invoke(null, new[] { x11.GetField("ErrorHandler", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null) });
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", env[0]);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", env[1]);
        }
        Assert.False(facts.Length > 7, facts.Last());
        Assert.Equal(new[] { "Acme", Brand.Default.FormalAppName, "FormPCU FormPSU FormMERGETOOL", "refused", "LastOpenedFile", "closed" }, facts.Take(6));
        string about = facts[6];
        Assert.Contains(AssemblyInfo.Product, about);
        Assert.Contains(AssemblyInfo.Copyright, about);
        Assert.DoesNotContain(Brand.Default.EulaStatement, about);
    }
}

/// <summary>Runs Main in the other brand's domain and takes the user's steps from a worker thread.</summary>
public class OtherBrand : MarshalByRefObject
{
    public string[] Run(string exe)
    {
        List<string> facts = new List<string>(), about = null;
        Exception failed = null;
        Thread steps = new Thread(() =>
        {
            try
            {
                FormMain main = MainTests.Wait(() => Application.OpenForms.OfType<FormMain>().FirstOrDefault(f => f.ActiveMdiChild != null));
                MainTests.On(main, () =>
                {
                    facts.Add(Brand.Default.CompanyName);
                    facts.Add(main.Text);
                    facts.Add(string.Join(" ", main.tstripPma.Items.Cast<ToolStripItem>().Select(i => i.Tag.GetType().Name)));
                });
                main.BeginInvoke((MethodInvoker)UI.Field<ToolStripMenuItem>(main, "tsmiPreferences").PerformClick);
                Form p = MainTests.Modal(f => f is FormOldPreferences);
                MonoPreferences mono = UI.Field<MonoPreferences>(p, "monopref");
                List<string> seen = UI.Answer("OK");
                MainTests.On(p, () => MainTests.Click(UI.Field<RadioButton>(mono, "radbtnPcuDefFile")));
                MainTests.On(p, () => MainTests.Click(UI.Field<Button>(p, "btnOk")));
                MainTests.Answered(seen, 1, p);
                facts.Add(p.Visible ? "refused" : "closed");
                MainTests.On(p, () => MainTests.Click(UI.Field<RadioButton>(mono, "radbtnPCULastFile")));
                MainTests.On(p, () => MainTests.Click(UI.Field<RadioButton>(mono, "radbtnPSULastFile")));
                MainTests.On(p, () => MainTests.Click(UI.Field<Button>(p, "btnOk")));
                MainTests.Answered(seen, 1);
                Preferences.Default.Reload();
                facts.Add(Preferences.Default.Monochrome_Startup_PsuStartupMode.ToString());
                about = UI.Answer("OK");
                main.BeginInvoke((MethodInvoker)UI.Field<ToolStripMenuItem>(main, "tsmiAbout").PerformClick);
                MainTests.Answered(about, 1);
                main.BeginInvoke((MethodInvoker)UI.Field<ToolStripMenuItem>(main, "tsmiExit").PerformClick);
                MainTests.WaitFor(() => main.IsDisposed);
            }
            catch (Exception e)
            {
                failed = e;
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.IsHandleCreated).ToArray())
                    f.BeginInvoke((MethodInvoker)f.Close);
            }
        });
        // Main runs on a thread of its own: in a second domain Mono does not always return from
        // its message loop once the main window has closed, so the steps wait for that instead.
        Thread program = new Thread(() => AppDomain.CurrentDomain.ExecuteAssembly(exe));
        program.IsBackground = true;
        program.SetApartmentState(ApartmentState.STA);
        program.Start();
        steps.Start();
        steps.Join();
        facts.Add("closed");
        facts.Add(about == null ? "" : string.Join("\n", about));
        if (failed != null) facts.Add(failed.ToString());
        return facts.ToArray();
    }
}
