/*
 * Drives the PPD tool through the main window as a user would. Each test copies the sample PPD
 * into the test home folder under a fresh name, starts the program, switches to the tool and opens
 * the copy by answering the open dialog. It then edits the size grid through the tool's own
 * buttons and menu items. Results are checked in the grid and also in the saved file, read back
 * line by line, so what the tool shows and what it writes are compared. Helpers pump messages
 * after each click, so handlers queued by the click have run before the asserts.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PaperManagementApplication;
using Xunit;

/// <summary>
/// The PPD tool (FormPSU) as FormMain makes it, over the PPDDLL stand-in, with tests/data/sample.ppd.
/// Files are picked by answering the program's own open and save dialogs.
/// </summary>
public class PpdTests
{
    /// <summary>
    /// A static constructor runs once, before any test of the class, so the catalog installed by an
    /// earlier run is gone before the first program start; the same removal is shared with
    /// SyncTests.
    /// </summary>
    static PpdTests() { SyncTests.RemoveInstalledCatalog(); }

    /// <summary>
    /// Only CopyOfSample reads this file, so saves in one test never change what another test
    /// opens.
    /// </summary>
    static readonly string Sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "tests", "data", "sample.ppd");

    static string CopyOfSample()
    {
        Directory.CreateDirectory(UI.Home);
        // The "N" format gives 32 hex digits without dashes, so each copy gets a new name and
        // File.Copy, which throws on an existing target, never meets an earlier file.
        string path = Path.Combine(UI.Home, Guid.NewGuid().ToString("N") + ".ppd");
        File.Copy(Sample, path);
        return path;
    }

    /// <summary>
    /// Starts the program, switches to the PPD tool with its toolbar button and opens the file
    /// from the tool's File menu.
    /// </summary>
    static FormPSU StartAndOpen(string path)
    {
        FormMain main = UI.StartMain();
        FormPSU psu = UI.Tool<FormPSU>(main);
        // Checked before opening, so a failure points at the tool switch and not at the open.
        Assert.Same(psu, main.ActiveMdiChild);
        Open(psu, path);
        return psu;
    }

    static void Open(FormPSU psu, string path)
    {
        // Armed before the click: if the click shows the dialog modally, it returns only after the
        // dialog closes, so an answer set up afterwards would come too late.
        UI.AnswerFileDialog(path);
        UI.Field<ToolStripMenuItem>(psu, "tsmiOpen").PerformClick();
        UI.Pump();
    }

    static DataGridView Grid(FormPSU psu) { return UI.Field<DataGridView>(psu, "dgvPaperSizes"); }

    static string[] Names(FormPSU psu)
    {
        // The column is read by its header name, so the column order does not matter; rows come in
        // display order, which the sort in the last test changes.
        return Grid(psu).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells["Size Name"].Value).ToArray();
    }

    static void DeleteRows(FormPSU psu, params int[] rows)
    {
        DataGridView grid = Grid(psu);
        grid.ClearSelection();
        // All rows are selected first, so one click on Delete acts on the whole set at once.
        foreach (int i in rows) grid.Rows[i].Selected = true;
        UI.Pump();
        UI.Field<Button>(psu, "buttonDeleteSize").PerformClick();
        UI.Pump();
    }

    static void Click(FormPSU psu, string menuItem)
    {
        UI.Field<ToolStripMenuItem>(psu, menuItem).PerformClick();
        UI.Pump();
    }

    static string[] FileSizes(string path)
    {
        // Keeps the option keyword of each *PaperDimension line: splitting `*PaperDimension
        // Letter/US Letter: "612 792"` on spaces and slashes gives "*PaperDimension", "Letter",
        // "US", ..., so item 1 is "Letter". This is why the file lists "Letter" where the grid
        // shows "US Letter".
        return File.ReadAllLines(path).Where(l => l.StartsWith("*PaperDimension ")).Select(l => l.Split(' ', '/')[1]).ToArray();
    }

    /// <summary>
    /// Types a size into the tool's size entry as a user does: name, width and length in the
    /// entry's unit, leaving each box for the next, then leaving the entry.
    /// </summary>
    static void TypeSize(FormPSU psu, string name, decimal widthInch, decimal lengthInch)
    {
        UserControlPaperSize entry = UI.Field<UserControlPaperSize>(psu, "userControlPaperSize");
        // Any unit other than Inch is taken as mm, and the inch values are multiplied by 25.4, so
        // 11 inches is typed as 279.4.
        bool mm = entry.TypeOfUnit != typeof(Inch);
        // Boxes are ordered top to bottom, then left to right, in the entry's client coordinates;
        // values are given in that order, so the first box on screen gets the name whatever the
        // order of the Controls collection.
        TextBox[] boxes = Boxes(entry).OrderBy(b => entry.PointToClient(b.PointToScreen(System.Drawing.Point.Empty)).Y)
                                      .ThenBy(b => entry.PointToClient(b.PointToScreen(System.Drawing.Point.Empty)).X).ToArray();
        // decimal.ToString uses the thread's current culture, so the typed text uses that
        // culture's decimal separator.
        string[] values = { name, (mm ? widthInch * 25.4m : widthInch).ToString(), (mm ? lengthInch * 25.4m : lengthInch).ToString() };
        for (int i = 0; i < 3; i++)
        {
            boxes[i].Focus();
            boxes[i].Text = values[i];
            // Pumping after each box lets the entry's handlers for the typed text run before the
            // next box takes the focus.
            UI.Pump(5);
        }
        // Moving the focus out of the entry makes its last box raise Leave before Add is clicked.
        UI.Field<TextBox>(psu, "textBoxPPDFile").Focus();
        UI.Pump();
    }

    /// <summary>
    /// The walk goes into nested containers depth-first, so boxes at any depth are found; their
    /// order is fixed later by position.
    /// </summary>
    static System.Collections.Generic.IEnumerable<TextBox> Boxes(Control c)
    {
        foreach (Control x in c.Controls)
        {
            if (x is TextBox) yield return (TextBox)x;
            foreach (TextBox y in Boxes(x)) yield return y;
        }
    }

    [Fact]
    public void OpenListsSizesInInchesMmAndPoints()
    {
        string path = CopyOfSample();
        FormPSU psu = StartAndOpen(path);

        Assert.Equal(path, psu.PpdFileName);
        Assert.Equal(new[] { "US Letter", "US Legal", "A4", "A5" }, Names(psu));
        DataGridViewRow letter = Grid(psu).Rows[0];
        // Letter is 8.5 x 11 inches: 215.9 x 279.4 mm, held as 216 and 279, and at 72 points per
        // inch 612 x 792 points.
        Assert.Equal(new decimal[] { 8.5m, 11m, 216m, 279m, 612m, 792m },
            new[] { "Width (inch)", "Length (inch)", "Width (mm)", "Length (mm)", "Width (points)", "Length (points)" }
                .Select(c => (decimal)letter.Cells[c].Value));
        // A5's length has two decimals, which the comma culture below must keep.
        Assert.Equal(595.28m, (decimal)Grid(psu).Rows[3].Cells["Length (points)"].Value);

        // The same under a culture whose decimal separator is a comma.
        System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        // Set before the program starts, so the new instance reads the file and formats numbers
        // under it; the finally block restores the culture for later tests on this thread.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            // 419.53 and 595.28 must come out as under the first culture, so the values are not
            // cut at the separator.
            psu = StartAndOpen(CopyOfSample());
            Assert.Equal(new decimal[] { 419.53m, 595.28m }, new[] { "Width (points)", "Length (points)" }.Select(c => (decimal)Grid(psu).Rows[3].Cells[c].Value));
        }
        finally
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void AddedSizeIsSavedAndDuplicatesAreRefused()
    {
        string path = CopyOfSample();
        FormPSU psu = StartAndOpen(path);

        // 11 x 17 inches is 792 x 1224 points at 72 points per inch, checked after the reload
        // below.
        TypeSize(psu, "Tabloid", 11m, 17m);
        UI.Field<Button>(psu, "buttonAddSize").PerformClick();
        UI.Pump();
        Assert.Equal(new[] { "US Letter", "US Legal", "A4", "A5", "Tabloid" }, Names(psu));

        // The same name with another size, and another name with the same size.
        var seen = UI.Answer("OK", "OK");
        // Each refused add shows one message, answered by the two OKs armed above.
        TypeSize(psu, "Tabloid", 12m, 18m);
        UI.Field<Button>(psu, "buttonAddSize").PerformClick();
        TypeSize(psu, "Ledger", 11m, 17m);
        UI.Field<Button>(psu, "buttonAddSize").PerformClick();
        UI.Pump();
        Assert.Equal(2, seen.Count);
        Assert.Equal(5, Grid(psu).Rows.Count);

        Click(psu, "tsmiSave");
        // The file holds keywords, so "US Letter" and "US Legal" are written as Letter and Legal.
        Assert.Equal(new[] { "Letter", "Legal", "A4", "A5", "Tabloid" }, FileSizes(path));
        Open(psu, path);
        Assert.Equal(new[] { "US Letter", "US Legal", "A4", "A5", "Tabloid" }, Names(psu));
        Assert.Equal(new decimal[] { 792m, 1224m }, new[] { "Width (points)", "Length (points)" }.Select(c => (decimal)Grid(psu).Rows[4].Cells[c].Value));
    }

    [Fact]
    public void DeletedSizesAreGoneFromTheSavedFile()
    {
        string path = CopyOfSample();
        FormPSU psu = StartAndOpen(path);

        // Rows 1 and 3 are US Legal and A5.
        DeleteRows(psu, 1, 3);
        Assert.Equal(new[] { "US Letter", "A4" }, Names(psu));
        Assert.True(UI.Field<ToolStripMenuItem>(psu, "tsmiSave").Enabled);

        Click(psu, "tsmiSave");
        // Save turns itself off once nothing is left to save.
        Assert.False(UI.Field<ToolStripMenuItem>(psu, "tsmiSave").Enabled);
        Assert.Equal(new[] { "Letter", "A4" }, FileSizes(path));
        Open(psu, path);
        Assert.Equal(new[] { "US Letter", "A4" }, Names(psu));
    }

    [Fact]
    public void TheLastSizeStaysInTheFile()
    {
        string path = CopyOfSample();
        FormPSU psu = StartAndOpen(path);

        // All four rows are selected, but the tool keeps one size.
        DeleteRows(psu, 0, 1, 2, 3);
        Click(psu, "tsmiSave");

        Assert.Single(FileSizes(path));
        Open(psu, path);
        Assert.Single(Names(psu));
    }

    [Fact]
    public void SaveAsWritesTheChangesToTheNewFile()
    {
        string path = CopyOfSample();
        // The new file does not exist yet; Save As creates it.
        string newPath = Path.Combine(UI.Home, Guid.NewGuid().ToString("N") + ".ppd");
        FormPSU psu = StartAndOpen(path);

        DeleteRows(psu, 2);
        UI.AnswerFileDialog(newPath);
        Click(psu, "tsmiSaveAs");

        Assert.Equal(newPath, psu.PpdFileName);
        Assert.Equal(new[] { "Letter", "Legal", "A5" }, FileSizes(newPath));
        // The deletion goes only to the new file; the first file keeps all four sizes.
        Assert.Equal(new[] { "Letter", "Legal", "A4", "A5" }, FileSizes(path));
    }

    [Fact]
    public void UnsavedChangesArePromptedOnOpenAndClose()
    {
        string path = CopyOfSample();
        FormPSU psu = StartAndOpen(path);
        DeleteRows(psu, 0);

        // Cancel keeps the edits and opens nothing.
        var seen = UI.Answer("Cancel");
        // With changes pending, Open prompts first; after Cancel no file dialog is shown, so none
        // is answered.
        Click(psu, "tsmiOpen");
        Assert.Single(seen);
        Assert.Equal(new[] { "US Legal", "A4", "A5" }, Names(psu));
        Assert.True(psu.PaperSizesChanged);

        // Yes on closing saves first.
        seen = UI.Answer("Yes");
        // Exit is on the main window's menu; closing the tool through its parent raises the same
        // prompt, and Yes writes the pending deletion to the file.
        UI.Field<ToolStripMenuItem>(psu.MdiParent, "tsmiExit").PerformClick();
        UI.Pump();
        Assert.Single(seen);
        Assert.Equal(new[] { "Legal", "A4", "A5" }, FileSizes(path));
    }

    [Fact]
    public void DeletingAnyRowRemovesTheSizeItShows()
    {
        string path = CopyOfSample();
        FormPSU psu = StartAndOpen(path);
        // Given in inches so that TypeSize's mm conversion gives back about 300 and 400 when the
        // entry shows mm.
        TypeSize(psu, "Test300x400", 300m / 25.4m, 400m / 25.4m);
        UI.Field<Button>(psu, "buttonAddSize").PerformClick();
        UI.Pump();

        // A5, clicked, is followed by the size just added.
        Grid(psu).CurrentCell = Grid(psu).Rows[3].Cells[0];
        // After the delete, the added size moves into A5's row and becomes the selected row.
        UI.Field<Button>(psu, "buttonDeleteSize").PerformClick();
        UI.Pump();
        Assert.Equal(new[] { "US Letter", "US Legal", "A4", "Test300x400" }, Names(psu));
        Assert.Equal("Test300x400", UI.Field<UserControlPaperSize>(psu, "userControlPaperSize").SizeName);   // the row now selected

        // In a sorted grid, the merge tool's list loses the size that the row shows.
        Grid(psu).Sort(Grid(psu).Columns["Size Name"], System.ComponentModel.ListSortDirection.Ascending);
        UI.Pump();
        // The index is looked up in the sorted display order, which differs from the order of the
        // tool's list, so the assert below checks that the shown size left the list.
        DeleteRows(psu, Array.IndexOf(Names(psu), "US Legal"));
        Assert.Equal(new[] { "US Letter", "A4", "Test300x400" }, UI.Field<System.Collections.Generic.List<PaperSize>>(psu, "lpapsizePpd").Select(s => s.Name));

        // A size added and deleted again never reaches the file.
        DeleteRows(psu, Array.IndexOf(Names(psu), "Test300x400"));
        // Letter and A4 remain after the deletions above, and the added size was deleted before
        // this save.
        Click(psu, "tsmiSave");
        Assert.Equal(new[] { "Letter", "A4" }, FileSizes(path));
    }
}
