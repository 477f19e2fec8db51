/*
 * Drives the catalog tool through its real controls to check loading, editing, deleting, saving
 * and prompting, each test on fresh copies of catalog files. Each test starts a program with
 * Start, which records the main form in mains so that Dispose can close it, and then acts through
 * helpers that set focus, post window messages or invoke protected handlers by reflection before
 * pumping the message loop. Modal dialogs are answered by queuing answers with UI.Answer or
 * UI.AnswerFileDialog before the action that opens them, or by polling timers that find the dialog
 * and press its button on the UI thread. Order matters throughout: answers must be queued first,
 * and each step pumps before the next check.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PaperManagementApplication;
using Win_PMA_Utils;
using Xunit;

/// <summary>
/// The catalog tool (FormPCU) as FormMain makes it, over the JSEmanaged stand-in, with the shipped
/// catalog and tests/data/catalog. Keys reach the controls as the message loop passes them.
/// </summary>
public class CatalogTests : IDisposable
{
    /// <summary>
    /// Every main form a test starts, kept so that Dispose can close any that are still showing.
    /// </summary>
    readonly System.Collections.Generic.List<Form> mains = new System.Collections.Generic.List<Form>();

    static readonly string Shipped = AppDomain.CurrentDomain.BaseDirectory;
    /// <summary>
    /// The tests' own catalogs, reached from the build's output folder by going two folders up into
    /// tests/data/catalog.
    /// </summary>
    static readonly string Data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "tests", "data", "catalog");
    const string Letter = "Letter (8.50 x 11.00\")", A4 = "A4 (210.00 x 297.00mm)";

    /// <summary>Copies a catalog's three files into a fresh folder; returns the new .cat path.</summary>
    static string CopyOf(string folder, string name)
    {
        // A new folder under UI.Home for each call, so tests never write over each other's files
        // or over the shipped catalog.
        string dir = Path.Combine(UI.Home, Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // A catalog is these three files sharing one base name, and all of them are renamed to
        // paper, so the returned path always ends in paper.cat.
        foreach (string ext in new[] { ".cat", ".cat.atr", ".def" })
            File.Copy(Path.Combine(folder, name + ext), Path.Combine(dir, "paper" + ext));
        return Path.Combine(dir, "paper.cat");
    }

    /// <summary>
    /// Starts the program with the catalog as the last one opened ("" for a first start) and
    /// switches to the catalog tool as a toolbar click does.
    /// </summary>
    FormPCU Start(string catalog)
    {
        // Startup mode 0 and the last opened file are set before the program starts, because they
        // decide which catalog the tool loads first.
        PaperManagementApplication.Properties.Preferences.Default.Monochrome_Startup_PcuStartupMode = 0;
        PaperManagementApplication.Properties.Settings.Default.PcuLastOpenedFile = catalog;
        FormMain main = UI.StartMain();
        mains.Add(main);
        // The tool must come up as the active MDI child, as a toolbar click makes it; the
        // assertion catches a start that left another window in front.
        FormPCU pcu = UI.Tool<FormPCU>(main);
        Assert.Same(pcu, main.ActiveMdiChild);
        return pcu;
    }

    /// <summary>Closes the programs a test started, dropping unsaved changes.</summary>
    public void Dispose()
    {
        // Forms a test has already closed, or that are now hidden, are skipped.
        foreach (FormMain main in mains.Where(m => !m.IsDisposed && m.Visible))
        {
            // When the catalog has unsaved changes, a "No" is queued first, so the unsaved-changes
            // prompt that closing brings up is answered rather than left waiting.
            if (UI.Field<FormPCU>(main, "formPcu").paperCatalogModified) UI.Answer("No");
            main.Close();
            UI.Pump();
        }
    }

    /// <summary>
    /// Answers the next size dialog by typing the size into its entry and pressing OK; a dialog
    /// without an entry is closed after a few seconds, so that a test fails rather than hangs.
    /// Millimetres are typed rounded to whole ones.
    /// </summary>
    static void AnswerSizeDialog(string name, decimal widthInch, decimal lengthInch)
    {
        // The timer's callback disposes the timer itself, so the variable is declared before the
        // lambda that captures it.
        System.Threading.Timer timer = null;
        int ticks = 0;
        // Runs on a thread-pool timer every 100 ms, since the caller then blocks in the modal
        // dialog and cannot answer it from its own thread.
        timer = new System.Threading.Timer(_ =>
        {
            Form[] open;
            // The open-forms list can change on the UI thread while it is being copied; that tick
            // is then skipped and the next one tries again.
            try { open = Application.OpenForms.Cast<Form>().ToArray(); }
            catch (InvalidOperationException) { return; }
            foreach (Form f in open.OfType<DialogBoxPaperSize>())
            {
                // Only a dialog that is showing and has a window handle can take BeginInvoke and
                // focus.
                if (f.IsDisposed || !f.IsHandleCreated || !f.Visible) continue;
                UserControlPaperSize entry = Find<UserControlPaperSize>(f);
                // With 50 ticks of 100 ms, a dialog that has no entry is left for about five
                // seconds before it is closed.
                if (entry == null && ++ticks < 50) continue;
                // Disposed before the work is queued, so the dialog is answered once and no later
                // tick acts on it again.
                timer.Dispose();
                // The controls belong to the UI thread, so the typing and the click are marshalled
                // there.
                f.BeginInvoke((MethodInvoker)(() =>
                {
                    if (entry == null) { f.Close(); return; }
                    // The entry's unit decides what is typed: 7.25 by 10.5 inches becomes 184.15
                    // and 266.7 mm, which round to "184" and "267"; in inches, "0.##" gives "7.25"
                    // and "10.5".
                    bool mm = entry.TypeOfUnit != typeof(Inch);
                    TypeSize(entry, name, (mm ? Math.Round(widthInch * 25.4m) : widthInch).ToString("0.##"),
                             (mm ? Math.Round(lengthInch * 25.4m) : lengthInch).ToString("0.##"), (Button)f.AcceptButton);
                    ((Button)f.AcceptButton).PerformClick();
                }));
                return;
            }
        }, null, 100, 100);
    }

    /// <summary>
    /// Types a size into a size entry as a user does: name, width and length in the entry's unit,
    /// each box left for the next, then the entry left for the control given.
    /// </summary>
    static void TypeSize(UserControlPaperSize entry, string name, string width, string length, Control next)
    {
        // The boxes are sorted by their position on screen, top row first and then left to right,
        // so boxes[0..2] are expected to be the name, width and length in the entry's layout.
        TextBox[] boxes = Boxes(entry).OrderBy(b => entry.PointToClient(b.PointToScreen(System.Drawing.Point.Empty)).Y)
                                      .ThenBy(b => entry.PointToClient(b.PointToScreen(System.Drawing.Point.Empty)).X).ToArray();
        string[] values = { name, width, length };
        for (int i = 0; i < 3; i++)
        {
            // Each box gets focus before its text is set and the next box gets focus afterwards,
            // so the entry's leave handling runs for each value as it would for a user.
            boxes[i].Focus();
            boxes[i].Text = values[i];
            UI.Pump(5);
        }
        // Focus moves off the entry so that it takes in the last value before the caller acts.
        next.Focus();
        UI.Pump();
    }

    static T Find<T>(Control c) where T : Control
    {
        // A depth-first search in control order: a child that is a T is returned itself, and
        // otherwise the first match within that child's subtree is returned.
        foreach (Control x in c.Controls)
            if (x is T || Find<T>(x) != null) return x as T ?? Find<T>(x);
        return null;
    }

    /// <summary>
    /// Yields every TextBox at any depth, each parent before its own nested boxes.
    /// </summary>
    static System.Collections.Generic.IEnumerable<TextBox> Boxes(Control c)
    {
        foreach (Control x in c.Controls)
        {
            if (x is TextBox) yield return (TextBox)x;
            foreach (TextBox y in Boxes(x)) yield return y;
        }
    }

    /// <summary>
    /// A key press on the focused control as the program's message loop handles it: the form's
    /// command keys first, then the control.
    /// </summary>
    static void Press(Control c, int message, int key)
    {
        // Follows the focus down the tree through the first child that contains focus, stopping at
        // the focused control or where no child holds focus, so the key goes to the control that
        // has it.
        for (Control x = c; x != null && !c.Focused; x = x.Controls.Cast<Control>().FirstOrDefault(y => y.ContainsFocus))
            c = x;
        Message m = Message.Create(c.Handle, message, (IntPtr)key, IntPtr.Zero);
        // PreProcessControlMessage gives the form's command and dialog key handling the first
        // chance; only a key it leaves unhandled is posted for the control's window procedure.
        if (c.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed)
            Post(c, message, key, 0);
        UI.Pump();
    }

    /// <summary>Posts a message to the control's window, as the window system does.</summary>
    static void Post(Control c, int message, int wParam, int lParam)
    {
        // XplatUI and Msg are internal types of Mono's Windows Forms, so they are looked up by
        // name; the posted message then goes through the message loop like real input.
        Type xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
        Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
        xplat.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null,
                        new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
             .Invoke(null, new object[] { c.Handle, Enum.ToObject(msg, message), (IntPtr)wParam, (IntPtr)lParam });
    }

    /// <summary>
    /// Each character goes in as a separate WM_CHAR, so the control's key filtering sees each one,
    /// as when typed by hand.
    /// </summary>
    static void Type(Control c, string text)
    {
        foreach (char ch in text) Press(c, 0x102, ch);    // WM_CHAR
    }

    static DataGrid Grid(FormPCU pcu) { return UI.Field<AutoSizeDataGrid>(pcu, "dataGridPaperCatalog"); }

    static DataView View(FormPCU pcu) { return UI.Field<DataView>(pcu, "dataViewPaperCatalog"); }

    /// <summary>
    /// Values come in the view's current row order, which is the order the grid shows.
    /// </summary>
    static string[] Column(FormPCU pcu, string column)
    {
        return View(pcu).Cast<DataRowView>().Select(r => r[column].ToString()).ToArray();
    }

    static string[] Nodes(FormPCU pcu, int root)
    {
        // Child nodes are sorted ordinally, so weights compare as text: "105" and "200" come
        // before "75".
        return UI.Field<TreeView>(pcu, "treeviewAttributeChoices").Nodes[root].Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(t => t, StringComparer.Ordinal).ToArray();
    }

    static string DefaultPaper(FormPCU pcu) { return UI.Field<Label>(pcu, "labelDefaultPaper").Text; }

    /// <summary>Moves the grid's current cell, as a click on the cell does.</summary>
    static void Cell(FormPCU pcu, int row, string column)
    {
        DataGrid grid = Grid(pcu);
        grid.Focus();
        // The column index is found from its name in the grid's first table style; focus goes to
        // the grid first so that the cell's editor opens as after a click.
        grid.CurrentCell = new DataGridCell(row, grid.TableStyles[0].GridColumnStyles.IndexOf(grid.TableStyles[0].GridColumnStyles[column]));
        UI.Pump();
    }

    /// <summary>Picks an item from a cell's list, then leaves the cell for the row's name.</summary>
    static void Pick(FormPCU pcu, int row, string column, string item)
    {
        Cell(pcu, row, column);
        ComboBox list = ((DataGridComboBoxColumn)Grid(pcu).TableStyles[0].GridColumnStyles[column]).ColumnComboBox;
        // FindStringExact returns -1 for an item the list lacks, which leaves the list with no
        // selection.
        list.SelectedIndex = list.FindStringExact(item);
        UI.Pump();
        // Moving to the Name cell makes the grid commit the picked value to the row.
        Cell(pcu, row, "Name");
    }

    /// <summary>Selects the row alone by a click on its header.</summary>
    static void SelectRow(FormPCU pcu, int row)
    {
        DataGrid grid = Grid(pcu);
        System.Drawing.Rectangle cell = grid.GetCellBounds(row, 1);
        // Mouse coordinates in lParam are y shifted up 16 bits plus x: for a row whose cell starts
        // at y 40 and is 20 high, with a 40-pixel header, that is (50 << 16) | 20.
        int at = ((cell.Y + cell.Height / 2) << 16) | (grid.RowHeaderWidth / 2);
        // A wParam of 1 marks the left button as held down while it is pressed.
        Post(grid, 0x201, 1, at);   // WM_LBUTTONDOWN
        Post(grid, 0x202, 0, at);
        UI.Pump();
    }

    /// <summary>Selects a node of the attribute tree, as a click on it does; null for the root.</summary>
    static void Node(FormPCU pcu, int root, string text)
    {
        TreeView tree = UI.Field<TreeView>(pcu, "treeviewAttributeChoices");
        tree.Focus();
        // Roots are the tree's four attribute lists: 0 sizes, 1 colours, 2 weights and 3 types, as
        // the tests read them.
        tree.SelectedNode = text == null ? tree.Nodes[root] : tree.Nodes[root].Nodes.Cast<TreeNode>().First(n => n.Text == text);
        UI.Pump();
    }

    static void Click(FormPCU pcu, string button)
    {
        UI.Field<Button>(pcu, button).PerformClick();
        UI.Pump();
    }

    static void Menu(FormPCU pcu, string item)
    {
        UI.Field<ToolStripMenuItem>(pcu, item).PerformClick();
        UI.Pump();
    }

    static void Open(FormPCU pcu, string path)
    {
        // The path is queued before the menu item is clicked, because the file dialog the click
        // opens is modal.
        UI.AnswerFileDialog(path);
        Menu(pcu, "tsmiOpen");
    }

    /// <summary>Opens a catalog, pressing OK on each message box that opens meanwhile.</summary>
    static void OpenPressingOk(FormPCU pcu, string path)
    {
        // Polls every 100 ms while Open blocks in message boxes, and presses any visible modal
        // form's first button when that button's text is "OK".
        System.Threading.Timer timer = new System.Threading.Timer(_ =>
        {
            Form[] open;
            try { open = Application.OpenForms.Cast<Form>().ToArray(); }
            catch (InvalidOperationException) { return; }
            foreach (Form f in open.Where(f => !f.IsDisposed && f.IsHandleCreated && f.Modal && f.Visible))
            {
                Button ok = Find<Button>(f);
                if (ok != null && ok.Text == "OK") f.BeginInvoke((MethodInvoker)ok.PerformClick);
            }
        }, null, 100, 100);
        Open(pcu, path);
        // Disposing after Open returns means boxes that appear later are left for the test to
        // handle.
        timer.Dispose();
    }

    [Fact]
    public void FirstStartShowsTheInstalledCatalogAndOpenShowsAnother()
    {
        // With no last file, the tool loads the installed catalog.
        FormPCU pcu = Start("");
        Assert.Equal(pcu.pathInstalledCat, pcu.PaperCatalogFileName);
        Assert.Equal(new[] { "Plain", "Recycled", "Cover", "Yellow", "Insert", "Legal", "A4Plain", "A3Plain" }, Column(pcu, "Name"));
        // Row 5 is the Legal paper; Mode is compared with the program's own localized label, not
        // with fixed text.
        Assert.Equal(new[] { "Legal (8.50 x 14.00\")", "White", "75", "Plain", StrResource.GetLabel("ePaperTwoSidedLabel"), "No", "No" },
                     new[] { "Size", "Color", "Weight", "Type", "Mode", "Punch", "PreCollated" }.Select(c => View(pcu)[5][c].ToString()));
        Assert.Equal(new[] { A4, "*", StrResource.GetLabel("eInserterLabel"), "Yes" },
                     new[] { Column(pcu, "Size")[6], Column(pcu, "Weight")[3], Column(pcu, "Mode")[4], Column(pcu, "PreCollated")[4] });
        Assert.Equal("Plain", DefaultPaper(pcu));
        Assert.Equal(new[] { "A3 (297.00 x 420.00mm)", A4, "Ledger (11.00 x 17.00\")", "Legal (8.50 x 14.00\")", Letter, "SRA3 (320.00 x 450.00mm)" }, Nodes(pcu, 0));
        Assert.Equal(new[] { "Blue", "Pink", "White", "Yellow" }, Nodes(pcu, 1));
        // A "*" weight is kept as a choice next to the numbers.
        Assert.Equal(new[] { "*", "105", "200", "75", "80", "90" }, Nodes(pcu, 2));
        Assert.Equal(new[] { "Bond", "Cover", "Plain", "Recycled" }, Nodes(pcu, 3));

        string other = CopyOf(Data, "other");
        Open(pcu, other);
        Assert.Equal(other, pcu.PaperCatalogFileName);
        Assert.Equal(new[] { "Bond80", "Card" }, Column(pcu, "Name"));
        Assert.Equal(new[] { "Tabloid (11.00 x 17.00\")", "Ivory", "80", "Bond", StrResource.GetLabel("eLabel_1Sided"), "No", "Yes" },
                     new[] { "Size", "Color", "Weight", "Type", "Mode", "Punch", "PreCollated" }.Select(c => View(pcu)[0][c].ToString()));
        Assert.Equal("Card", DefaultPaper(pcu));
        Assert.Equal(new[] { "SRA4 (225.00 x 320.00mm)", "Tabloid (11.00 x 17.00\")" }, Nodes(pcu, 0));
        Assert.Equal(new[] { "*", "160", "80" }, Nodes(pcu, 2));

        // A weight that is not a number is listed after the numbers.
        string words = CopyOf(Data, "other");
        // Two more weights are added to the attribute file before it is opened, one of them not a
        // number.
        File.AppendAllText(words + ".atr", "weight\theavy\nweight\t120\n");
        OpenPressingOk(pcu, words);
        Assert.Equal(words, pcu.PaperCatalogFileName);
        // Unlike Nodes, which sorts as text, these two lists are read in the program's own order,
        // which puts 120 between 80 and 160 as numbers and the word last.
        Assert.Equal(new[] { "*", "80", "120", "160", "heavy" }, UI.Field<System.Collections.ArrayList>(pcu, "defWeightArrayList").Cast<string>());
        Assert.Equal(new[] { "*", "80", "120", "160", "heavy" }, UI.Field<TreeView>(pcu, "treeviewAttributeChoices").Nodes[2].Nodes.Cast<TreeNode>().Select(n => n.Text));
    }

    [Fact]
    public void OpeningAnUnreadableCatalogKeepsTheOpenOne()
    {
        // The shipped catalog is copied first, so that nothing this test does can write to the
        // installed file.
        string path = CopyOf(Shipped, "ekdm91c1_en");
        FormPCU pcu = Start(path);
        // One "OK" is queued, and the returned collection records each message box answered, so
        // Single proves exactly one message appeared.
        var seen = UI.Answer("OK");
        Open(pcu, CopyOf(Data, "broken"));
        Assert.Single(seen);
        Assert.Equal(path, pcu.PaperCatalogFileName);
        // The eight papers of the catalog already open are still listed.
        Assert.Equal(8, View(pcu).Count);

        // A paper name twice: the second is reported and left out.
        seen = UI.Answer("OK");
        Open(pcu, CopyOf(Data, "twice"));
        Assert.Single(seen);
        // Only one Card row is kept, and its colour is White, from the first of the two entries.
        Assert.Equal(new[] { "Card" }, Column(pcu, "Name"));
        Assert.Equal("White", Column(pcu, "Color")[0]);
    }

    [Fact]
    public void AddedAndDeletedPapersAreSaved()
    {
        string path = CopyOf(Shipped, "ekdm91c1_en");
        FormPCU pcu = Start(path);
        // Going to the row after the last starts a new paper, and going back to row 0 commits it
        // with the program's default values.
        Cell(pcu, View(pcu).Count, "Name");
        Cell(pcu, 0, "Name");
        Assert.Equal("Paper1", Column(pcu, "Name").Last());
        // The first colour and type of the lists, the first weight after "*".
        Assert.Equal(new[] { "Blue", "75", "Bond" }, new[] { "Color", "Weight", "Type" }.Select(c => View(pcu)[View(pcu).Count - 1][c].ToString()));

        // The three answers are used in order: "Yes" confirms deleting row 2 (Cover), "OK" closes
        // the message that refuses row 0, and "No" keeps row 1.
        var seen = UI.Answer("Yes", "OK", "No");
        SelectRow(pcu, 2);
        Press(Grid(pcu), 0x100, (int)Keys.Delete);      // WM_KEYDOWN; confirmed
        SelectRow(pcu, 0);
        Press(Grid(pcu), 0x100, (int)Keys.Delete);      // the default paper: refused
        SelectRow(pcu, 1);
        Press(Grid(pcu), 0x100, (int)Keys.Delete);      // not confirmed
        Assert.Equal(3, seen.Count);
        string[] names = { "Plain", "Recycled", "Yellow", "Insert", "Legal", "A4Plain", "A3Plain", "Paper1" };
        Assert.Equal(names, Column(pcu, "Name"));

        // A save clears the modified flag, and reopening the same path shows the saved rows.
        Menu(pcu, "tsmiSave");
        Assert.False(pcu.paperCatalogModified);
        Open(pcu, path);
        Assert.Equal(names, Column(pcu, "Name"));
    }

    [Fact]
    public void EditedCellsAreSaved()
    {
        string path = CopyOf(Shipped, "ekdm91c1_en");
        FormPCU pcu = Start(path);
        Cell(pcu, 1, "Name");
        Type(Grid(pcu), "Bright#");                      // '#' is not taken
        // A4 stays fixed text, unlike the localized labels.
        Pick(pcu, 1, "Size", A4);
        Cell(pcu, 1, "Color");
        Type(Grid(pcu), "Pi#");                          // completes to Pink; '#' is refused with a beep
        Cell(pcu, 1, "Name");
        Pick(pcu, 1, "Weight", "90");
        Pick(pcu, 1, "Type", "Bond");
        Pick(pcu, 1, "Mode", StrResource.GetLabel("eInserterLabel"));
        Pick(pcu, 1, "PreCollated", StrResource.GetLabel("eLabel_Yes"));
        Pick(pcu, 1, "Punch", StrResource.GetLabel("eLabel_No"));
        // Armed before the pick, because choosing the add-size item opens a modal size dialog that
        // blocks Pick until the dialog is answered.
        AnswerSizeDialog("Exec", 7.25m, 10.5m);
        Pick(pcu, 2, "Size", StrResource.GetLabel("eLabel_AddSizeWithEllipsis"));
        // A new size is shown in the units of the current region: a metric region gets the
        // millimetre form worked out in AnswerSizeDialog.
        string exec = System.Globalization.RegionInfo.CurrentRegion.IsMetric ? "Exec (184.00 x 267.00mm)" : "Exec (7.25 x 10.50\")";
        string[] row = { "Bright", A4, "Pink", "90", "Bond", StrResource.GetLabel("eInserterLabel"), "Yes", "No" };
        string[] columns = { "Name", "Size", "Color", "Weight", "Type", "Mode", "PreCollated", "Punch" };
        Assert.Equal(row, columns.Select(c => View(pcu)[1][c].ToString()));
        Assert.Equal(exec, View(pcu)[2]["Size"]);
        // The added size also becomes a node in the size tree.
        Assert.Contains(exec, Nodes(pcu, 0));

        Menu(pcu, "tsmiSave");
        Open(pcu, path);
        Assert.Equal(row, columns.Select(c => View(pcu)[1][c].ToString()));
        Assert.Equal(exec, View(pcu)[2]["Size"]);
    }

    [Fact]
    public void AttributesAndSizesAreAddedAndDeletedFromTheTree()
    {
        string path = CopyOf(Shipped, "ekdm91c1_en");
        FormPCU pcu = Start(path);
        // Index 0 is null because sizes use the size entry and not a text box.
        string[] boxes = { null, "textBoxMediaColor", "textBoxMediaWeight", "textBoxMediaType" };
        string[] added = { null, "Green", "120", "Gloss" }, deleted = { null, "Pink", "90", "Bond" };
        // For each attribute root, a new value is added from its text box, then one unused value
        // is selected and deleted.
        for (int root = 1; root <= 3; root++)
        {
            Node(pcu, root, null);
            UI.Field<TextBox>(pcu, boxes[root]).Focus();
            Type(UI.Field<TextBox>(pcu, boxes[root]), added[root]);
            Click(pcu, "buttonAddPaper");
            Node(pcu, root, deleted[root]);
            Click(pcu, "buttonDeletePaper");
        }
        // The size entry's unit follows the size node selected last.
        UserControlPaperSize entry = UI.Field<UserControlPaperSize>(pcu, "userControlPaperSize");
        Node(pcu, 0, Letter);                           // the entry shows inches
        // Leaving the entry for the tree makes it take in the typed size before Add is clicked.
        TypeSize(entry, "Exec", "7.25", "10.5", UI.Field<TreeView>(pcu, "treeviewAttributeChoices"));
        Click(pcu, "buttonAddPaper");
        Node(pcu, 0, A4);                               // and now millimetres
        TypeSize(entry, "B4", "250", "353", UI.Field<TreeView>(pcu, "treeviewAttributeChoices"));
        Click(pcu, "buttonAddPaper");
        Node(pcu, 0, "SRA3 (320.00 x 450.00mm)");
        Click(pcu, "buttonDeletePaper");
        // The catalog's sizes that the merge tool shows lose it too.
        Assert.DoesNotContain("SRA3", UI.Field<System.Collections.Generic.List<PaperSize>>(pcu, "lpapsizeCat").Select(s => s.Name));
        // The expected lists are in ordinal order, to match Nodes.
        string[][] expected =
        {
            new[] { "A3 (297.00 x 420.00mm)", A4, "B4 (250.00 x 353.00mm)", "Exec (7.25 x 10.50\")", "Ledger (11.00 x 17.00\")", "Legal (8.50 x 14.00\")", Letter },
            new[] { "Blue", "Green", "White", "Yellow" },
            new[] { "*", "105", "120", "200", "75", "80" },
            new[] { "Cover", "Gloss", "Plain", "Recycled" },
        };
        string[] columns = { "Size", "Color", "Weight", "Type" };
        for (int root = 0; root <= 3; root++)
        {
            Assert.Equal(expected[root], Nodes(pcu, root));
            // Opening the cell fills its list, and the add-size item is then filtered out before
            // the list is sorted and compared.
            Cell(pcu, 0, columns[root]);                // the grid offers the same
            Assert.Equal(expected[root], ((DataGridComboBoxColumn)Grid(pcu).TableStyles[0].GridColumnStyles[columns[root]]).ColumnComboBox.Items
                .Cast<object>().Select(o => o.ToString()).Where(t => t != StrResource.GetLabel("eLabel_AddSizeWithEllipsis")).OrderBy(t => t, StringComparer.Ordinal));
        }

        // After saving and reopening, every root still shows the expected list.
        Menu(pcu, "tsmiSave");
        Open(pcu, path);
        for (int root = 0; root <= 3; root++)
            Assert.Equal(expected[root], Nodes(pcu, root));
    }

    [Fact]
    public void SizesAndAttributesInUseCannotBeDeleted()
    {
        FormPCU pcu = Start(CopyOf(Shipped, "ekdm91c1_en"));
        Button delete = UI.Field<Button>(pcu, "buttonDeletePaper");
        // Each of these values is used by at least one paper, so Delete must be disabled when its
        // node is selected.
        foreach (var used in new[] { Tuple.Create(0, Letter), Tuple.Create(1, "Yellow"), Tuple.Create(2, "75"), Tuple.Create(3, "Plain") })
        {
            Node(pcu, used.Item1, used.Item2);
            Assert.False(delete.Enabled, used.Item2);
        }
        // Pink is used by no paper, so Delete is enabled.
        Node(pcu, 1, "Pink");
        Assert.True(delete.Enabled);

        // The only paper in yellow turns white: yellow is free.
        Pick(pcu, 3, "Color", "White");
        Node(pcu, 1, "Yellow");
        Assert.True(delete.Enabled);
    }

    [Fact]
    public void APaperNameInUseIsRefused()
    {
        FormPCU pcu = Start(CopyOf(Shipped, "ekdm91c1_en"));
        var seen = UI.Answer("OK");
        Cell(pcu, 1, "Name");
        // Typing the name of another paper brings up one message when the cell is left.
        Type(Grid(pcu), "Plain");
        Cell(pcu, 0, "Name");
        Assert.Single(seen);
        // The name that was refused leaves row 1 as it was.
        Assert.Equal("Recycled", Column(pcu, "Name")[1]);
    }

    [Fact]
    public void TheMarkedDefaultPaperIsSaved()
    {
        string path = CopyOf(Shipped, "ekdm91c1_en");
        FormPCU pcu = Start(path);
        CheckBox mark = UI.Field<CheckBox>(pcu, "checkBoxDefaultPaper");
        Cell(pcu, 1, "Name");
        Assert.True(mark.Enabled);
        // CheckBox has no PerformClick, so its protected OnClick is called by reflection to run
        // the click handlers.
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(mark, new object[] { EventArgs.Empty });
        UI.Pump();
        Assert.Equal("Recycled", DefaultPaper(pcu));
        // The box is disabled for the paper that is now the default.
        Assert.False(mark.Enabled);

        Menu(pcu, "tsmiSave");
        Open(pcu, path);
        Assert.Equal("Recycled", DefaultPaper(pcu));
    }

    [Fact]
    public void SaveAsWritesACopyThatReadsBackTheSame()
    {
        string path = CopyOf(Shipped, "ekdm91c1_en");
        FormPCU pcu = Start(path);
        Pick(pcu, 0, "Color", "Blue");
        string[] columns = { "Name", "Size", "Color", "Weight", "Type", "Mode", "PreCollated", "Punch" };
        string[][] rows = View(pcu).Cast<DataRowView>().Select(r => columns.Select(c => r[c].ToString()).ToArray()).ToArray();
        string[][] tree = Enumerable.Range(0, 4).Select(root => Nodes(pcu, root)).ToArray();

        // The copy goes into a fresh folder from CopyOf, named copy.cat next to the paper files
        // there.
        string copy = Path.Combine(Path.GetDirectoryName(CopyOf(Data, "other")), "copy.cat");
        UI.AnswerFileDialog(copy);
        Menu(pcu, "tsmiSaveAs");
        Assert.Equal(copy, pcu.PaperCatalogFileName);
        Assert.False(pcu.paperCatalogModified);

        Open(pcu, path);
        // The change went only to the copy; the first catalog still has White in row 0.
        Assert.Equal("White", Column(pcu, "Color")[0]);
        Open(pcu, copy);
        Assert.Equal(rows, View(pcu).Cast<DataRowView>().Select(r => columns.Select(c => r[c].ToString()).ToArray()).ToArray());
        Assert.Equal(tree, Enumerable.Range(0, 4).Select(root => Nodes(pcu, root)).ToArray());
        // Plain remains the default paper in the copy.
        Assert.Equal("Plain", DefaultPaper(pcu));
    }

    [Fact]
    public void UnsavedChangesArePromptedForOnOpenAndClose()
    {
        string path = CopyOf(Shipped, "ekdm91c1_en"), other = CopyOf(Data, "other");
        FormPCU pcu = Start(path);
        Pick(pcu, 0, "Color", "Blue");
        var seen = UI.Answer("No");
        // "No" drops the change to row 0, and the other catalog opens.
        Open(pcu, other);                               // changes dropped
        Assert.Single(seen);
        Assert.Equal(other, pcu.PaperCatalogFileName);

        Pick(pcu, 0, "PreCollated", StrResource.GetLabel("eLabel_No"));
        Form main = pcu.MdiParent;
        // "Cancel" on the close prompt keeps the main form open, with its changes.
        seen = UI.Answer("Cancel");
        main.Close();
        UI.Pump();
        Assert.Single(seen);
        Assert.True(main.Visible);
        // "Yes" saves the changes to the other catalog, and the form then closes.
        seen = UI.Answer("Yes");
        main.Close();                                   // changes saved
        UI.Pump();
        Assert.Single(seen);
        Assert.False(main.Visible);

        pcu = Start(other);
        // A new start shows the change that was saved on close.
        Assert.Equal("No", Column(pcu, "PreCollated")[0]);
        pcu.MdiParent.Close();
        pcu = Start(path);
        // The first catalog shows White again, because its change was dropped.
        Assert.Equal("White", Column(pcu, "Color")[0]);
    }

    [Fact]
    public void ASizeTheMergeToolDeletesLeavesTheTree()
    {
        FormPCU pcu = Start(CopyOf(Shipped, "ekdm91c1_en"));
        // The merge tool is started in the same main form as the catalog tool.
        FormMERGETOOL merge = UI.Tool<FormMERGETOOL>((FormMain)pcu.MdiParent);
        MergeTests.Pick(merge, "dgvCatSizes", "SRA3");
        MergeTests.Press(merge, "buttonDeleteCat");
        // Applying the delete in the merge tool takes the size out of the catalog tool's tree too.
        MergeTests.Press(merge, "buttonApply");
        Assert.DoesNotContain("SRA3 (320.00 x 450.00mm)", Nodes(pcu, 0));
    }

    [Fact]
    public void AfterYesToTheOpenPromptTheGridShowsTheNewCatalog()
    {
        string other = CopyOf(Data, "other");
        FormPCU pcu = Start(CopyOf(Shipped, "ekdm91c1_en"));
        Pick(pcu, 1, "Color", "Blue");
        // An open Name editor is in progress when the prompt comes up.
        Cell(pcu, 0, "Name");                           // its editor opens
        // "Yes" is queued for the unsaved-changes prompt and the file path for the dialog that
        // follows it, both before the click.
        UI.Answer("Yes");
        UI.AnswerFileDialog(other);
        Click(pcu, "buttonOpenCatalog");
        TextBox name = ((DataGridTextBoxColumn)Grid(pcu).TableStyles[0].GridColumnStyles["Name"]).TextBox;
        // The first row's name is read from the editor while it still shows, and from the grid
        // otherwise.
        Assert.Equal("Bond80", name.Visible ? name.Text : Grid(pcu)[0, 1]);
    }

    /// <summary>
    /// A row dragged by its header goes where it is let go, even when the pointer leaves the drag
    /// box over the next row's header; text dragged in from another program is not dropped.
    /// </summary>
    [Fact]
    public void ARowDraggedByItsHeaderMovesWhereItIsLetGo()
    {
        FormPCU pcu = Start(CopyOf(Shipped, "ekdm91c1_en"));
        DataGrid grid = Grid(pcu);
        var names = Column(pcu, "Name").ToList();
        // Row 1 is the row pressed, row 2 is the row whose header the pointer crosses, and row 4
        // is where it is let go.
        System.Drawing.Rectangle pressed = grid.GetCellBounds(1, 1), next = grid.GetCellBounds(2, 1), target = grid.GetCellBounds(4, 1);
        int x = grid.RowHeaderWidth / 2;

        MethodInfo drop = typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance);
        System.Drawing.Point at = grid.PointToScreen(new System.Drawing.Point(x, target.Y + 3));
        // Text dropped from outside, here a DataObject holding "Teal", must leave the rows as they
        // were.
        drop.Invoke(grid, new object[] { new DragEventArgs(new DataObject(DataFormats.Text, "Teal"), 0, at.X, at.Y, DragDropEffects.All, DragDropEffects.Move) });
        Assert.Equal(names, Column(pcu, "Name"));

        // Pressed on row 1's header, moved on to row 2's header, let go over row 4.
        Cursor.Position = at;
        Action<string, int> mouse = (name, y) => typeof(Control).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        // OnMouseMove does not return while the drag runs, so a second thread waits until
        // dragStarted is set and then posts the move and the release that end the drag.
        var release = new System.Threading.Thread(() =>
        {
            MainTests.WaitFor(() => UI.Field<bool>(grid, "dragStarted"));
            // wParam 1 keeps the left button held for the move; the button-up then drops over row
            // 4.
            Post(grid, 0x200, 1, ((target.Y + 3) << 16) | x);                        // WM_MOUSEMOVE
            System.Threading.Thread.Sleep(500);
            Post(grid, 0x202, 0, ((target.Y + 3) << 16) | x);                        // WM_LBUTTONUP
        });
        // The down and the move are sent by calling the grid's protected handlers directly, with
        // coordinates in the middle of each header.
        mouse("OnMouseDown", pressed.Y + pressed.Height / 2);
        release.Start();
        mouse("OnMouseMove", next.Y + next.Height / 2);                             // the drag runs here
        // The drag has finished once the thread has posted the release; pumping then handles any
        // messages still waiting.
        release.Join();
        UI.Pump();
        // The expected order removes the dragged name from index 1 and inserts it at index 4.
        string moved = names[1];
        names.RemoveAt(1);
        names.Insert(4, moved);
        Assert.Equal(names, Column(pcu, "Name"));
    }
}
