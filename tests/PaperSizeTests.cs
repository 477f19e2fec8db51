using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PaperManagementApplication;
using Xunit;

/// <summary>
/// The paper size entry (UserControlPaperSize) in the catalog tool as FormMain makes it, from the
/// tree's size box and from the grid's "Add size..." dialog, over the shipped catalog.
/// </summary>
public class PaperSizeTests
{
    /// <summary>
    /// Starts the program and switches to the catalog tool with its toolbar button.
    /// </summary>
    static FormPCU StartPcu()
    {
        FormMain main = UI.StartMain();
        return UI.Tool<FormPCU>(main);
    }

    /// <summary>
    /// Types into the entry as a user does: each box gets the focus, its text, and then loses the
    /// focus to the next box; the last one to leave. Focus changes raise
    /// Enter and Leave at once, so no messages are pumped.
    /// </summary>
    static void Type(UserControlPaperSize entry, Control leave, params string[] texts)
    {
        TextBox[] boxes = { UI.Field<TextBox>(entry, "textBoxSizeName"), UI.Field<TextBox>(entry, "textBoxWidth"), UI.Field<TextBox>(entry, "textBoxLength") };
        for (int i = 0; i < 3; i++)
        {
            boxes[i].Focus();
            boxes[i].Text = texts[i];
            (i < 2 ? boxes[i + 1] : leave).Focus();
        }
    }

    static TreeNode SizeNode(FormPCU pcu, string unitSymbol)
    {
        return UI.Field<TreeView>(pcu, "treeviewAttributeChoices").Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text.EndsWith(unitSymbol + ")"));
    }

    /// <summary>
    /// Selects a size of the catalog, which shows the entry in that size's unit, then the tree's
    /// size root, which clears the entry, and types a size.
    /// </summary>
    static void TypeInTreeBox(FormPCU pcu, TreeNode unitFrom, params string[] texts)
    {
        TreeView tree = UI.Field<TreeView>(pcu, "treeviewAttributeChoices");
        tree.SelectedNode = unitFrom;
        tree.SelectedNode = tree.Nodes[0];
        tree.Focus();
        UI.Pump();
        Type(UI.Field<UserControlPaperSize>(pcu, "userControlPaperSize"), tree, texts);
    }

    static string[] SizeList(FormPCU pcu)
    {
        return UI.Field<ArrayList>(pcu, "defFileSizeArrayList").Cast<string>().ToArray();
    }

    [Fact]
    public void SizesTypedInMmAndInchesReachTheCatalog()
    {
        FormPCU pcu = StartPcu();
        Button add = UI.Field<Button>(pcu, "buttonAddPaper");

        TypeInTreeBox(pcu, SizeNode(pcu, "mm"), "Poster", "300", "400");
        add.PerformClick();
        UI.Pump();
        TypeInTreeBox(pcu, SizeNode(pcu, "\""), "Banner", "12", "19.5");
        add.PerformClick();
        UI.Pump();

        TreeNodeCollection tree = UI.Field<TreeView>(pcu, "treeviewAttributeChoices").Nodes[0].Nodes;
        foreach (string size in new[] { "Poster (300.00 x 400.00mm)", "Banner (12.00 x 19.50\")" })
        {
            Assert.Contains(size, tree.Cast<TreeNode>().Select(n => n.Text));
            Assert.Contains(size, SizeList(pcu));
        }
        // The engine keeps each size in its own unit.
        JSEmanaged.JSE jse = UI.Field<JSEmanaged.JSE>(pcu, "mvarJm");
        string width = "", length = "", alias = "";
        int units = 0;
        jse.GetPaperDisplaySizeFromDefFile(jse.GetNumberOfDefinitions() - 2, ref width, ref length, ref units, ref alias);
        Assert.Equal("Poster 300.00 x 400.00", alias + " " + width + " x " + length);
    }

    [Fact]
    public void SizeOutsideTheLimitsOrWithABadNameIsNotOffered()
    {
        FormPCU pcu = StartPcu();
        Button add = UI.Field<Button>(pcu, "buttonAddPaper");
        TreeNode inch = SizeNode(pcu, "\"");

        // The limits are 7 to 20.5 inches; the name must read back from "name (w x l)".
        string[][] refused = {
            new[] { "", "8.5", "11" },
            new[] { "Big Sheet", "8.5", "11" },
            new[] { new string('N', 32), "8.5", "11" },
            new[] { "Small", "6.99", "11" },
            new[] { "Long", "8.5", "20.51" },
            new[] { "Wide", "8.5x", "11" },
        };
        foreach (string[] texts in refused)
        {
            TypeInTreeBox(pcu, inch, texts);
            Assert.False(add.Enabled, string.Join(" ", texts));
        }
        TypeInTreeBox(pcu, inch, "Edge", "7", "20.5");
        Assert.True(add.Enabled);

        // A width refused after that is taken back, so Add adds the size that was offered.
        TextBox width = UI.Field<TextBox>(UI.Field<UserControlPaperSize>(pcu, "userControlPaperSize"), "textBoxWidth");
        width.Focus();
        width.Text = "30";
        UI.Field<TreeView>(pcu, "treeviewAttributeChoices").Focus();
        add.PerformClick();
        UI.Pump();
        Assert.Contains("Edge (7.00 x 20.50\")", SizeList(pcu));
    }

    /// <summary>
    /// Picks the grid's "Add size..." entry of the first paper. The dialog first gets a name that
    /// the catalog has, is shown again after the warning with the input kept, and then gets a new
    /// name. UI.Answer cannot type, and its look at the dialog races any typing, so each showing
    /// is typed in and its OK clicked here; the warning is answered by UI.Answer.
    /// </summary>
    [Fact]
    public void SizeFromTheGridsDialogIsAskedAgainOnADuplicate()
    {
        FormPCU pcu = StartPcu();
        DataGrid grid = UI.Field<AutoSizeDataGrid>(pcu, "dataGridPaperCatalog");
        var column = (DataGridPaperSizeComboBoxColumn)grid.TableStyles[0].GridColumnStyles["Size"];
        int sizeColumn = grid.TableStyles[0].GridColumnStyles.IndexOf(column);
        string existing = new PaperSize(SizeNode(pcu, "mm").Text).Name;
        string expected = null, keptName = null;
        DialogBoxPaperSize dialog = null;
        int shown = 0, typed = 0;

        var timer = new Timer { Interval = 10 };
        timer.Tick += (s, e) =>
        {
            if (dialog == null)
            {
                dialog = Application.OpenForms.OfType<DialogBoxPaperSize>().FirstOrDefault(f => f.Visible);
                if (dialog == null) return;
                shown = 1;
                dialog.VisibleChanged += (a, b) => shown += dialog.Visible ? 1 : 0;
            }
            if (typed == shown) return;
            UserControlPaperSize entry = UI.Field<UserControlPaperSize>(dialog, "userControlPaperSize");
            bool inch = entry.TypeOfUnit == typeof(Inch);
            if (++typed == 2)
                keptName = entry.SizeName;
            string name = (typed == 1) ? existing : "Flyer";
            Button ok = UI.Field<Button>(dialog, "buttonOK");
            Type(entry, ok, name, inch ? "8" : "200", inch ? "12" : "300");
            expected = name + (inch ? " (8.00 x 12.00\")" : " (200.00 x 300.00mm)");
            ok.PerformClick();
        };
        var seen = UI.Answer("OK");
        timer.Start();
        grid.Focus();
        grid.CurrentCell = new DataGridCell(0, sizeColumn);
        UI.Pump();
        Assert.Equal(0, typed);     // entering the cell asks for no size
        column.ColumnComboBox.SelectedIndex = 0;
        UI.Pump();
        timer.Stop();

        Assert.Equal(2, typed);
        Assert.Single(seen);
        Assert.Equal(existing, keptName);
        Assert.Contains(expected, SizeList(pcu));
        Assert.Equal(expected, grid[0, sizeColumn]);
    }
}
