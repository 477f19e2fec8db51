using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using PaperManagementApplication;
using Win_PMA_Utils;

/// <summary>
/// The merge tool as FormMain builds it: the installed catalog opens at start, and the PPD tool
/// opens a fresh copy of tests/data/sample.ppd, with JIS B4 added, as its last opened file.
/// </summary>
public class MergeTests
{
    static FormMain Start()
    {
        string ppd = Path.Combine(UI.Home, "merge-" + Guid.NewGuid().ToString("N") + ".ppd");
        Directory.CreateDirectory(UI.Home);
        File.Copy(Path.Combine(Path.GetDirectoryName(typeof(MergeTests).Assembly.Location), "..", "..", "tests", "data", "sample.ppd"), ppd);
        File.AppendAllText(ppd, "*PageSize B4/JIS B4: \"<</PageSize[729 1032]/ImagingBBox null>>setpagedevice\"\n*PaperDimension B4/JIS B4: \"729 1032\"\n");
        // The PPD tool opens it as its last opened file.
        PaperManagementApplication.Properties.Preferences.Default.Monochrome_Startup_PsuStartupMode = PSU_Startup_Mode.LastOpenedFile;
        PaperManagementApplication.Properties.Settings.Default.PsuLastOpenedFile = ppd;
        FormMain main = UI.StartMain();
        PaperManagementApplication.Properties.Preferences.Default.Reset();
        PaperManagementApplication.Properties.Settings.Default.PsuLastOpenedFile = "";
        UI.Tool<FormMERGETOOL>(main);
        return main;
    }

    // The prompt as UI.Answer reads it: the title, the text and the buttons.
    static readonly string Prompt = AssemblyInfo.Product + "\n" + StrResource.GetMessage("msg_IncompleteMerges") + "\nYes\nNo\nCancel";

    // Lets the main window's switch-back timer run: a timer ticks only once its time has passed.
    static void Settle()
    {
        for (int i = 0; i < 20; i++)
        {
            System.Threading.Thread.Sleep(20);
            UI.Pump(1);
        }
    }

    internal static void Press(FormMERGETOOL merge, string button)
    {
        UI.Field<Button>(merge, button).PerformClick();
        UI.Pump();
    }

    static List<string> Names(DataGridView grid)
    {
        return grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToList();
    }

    internal static void Pick(FormMERGETOOL merge, string grid, params string[] names)
    {
        DataGridView g = UI.Field<DataGridView>(merge, grid);
        g.ClearSelection();
        foreach (DataGridViewRow r in g.Rows)
            r.Selected = names.Contains((string)r.Cells[0].Value);
        UI.Pump(2);
    }

    static List<PaperSize> Cat(FormMain main)
    {
        return UI.Field<List<PaperSize>>(UI.Field<FormPCU>(main, "formPcu"), "lpapsizeCat");
    }

    static List<PaperSize> Ppd(FormMain main)
    {
        return UI.Field<List<PaperSize>>(main.formPsu, "lpapsizePpd");
    }

    static List<string> CatSizes(FormMain main) { return Cat(main).Select(s => s.Name).ToList(); }

    static List<string> PpdSizes(FormMain main) { return Ppd(main).Select(s => s.Name).ToList(); }

    // The name of the first size of one side that the other side has not, by name or size.
    static string NewTo(List<PaperSize> from, List<PaperSize> to)
    {
        return from.First(s => !to.Any(t => t.IsEqualTo(s, PMA_SizeCheckType.SizeOrName))).Name;
    }

    [Fact]
    public void MovesSizesEachWayDeletesAndApplies()
    {
        FormMain main = Start();
        FormMERGETOOL merge = main.formMergeTool;
        Assert.Same(merge, main.ActiveMdiChild);
        Assert.Equal(CatSizes(main), Names(UI.Field<DataGridView>(merge, "dgvCatSizes")));
        Assert.Equal(PpdSizes(main), Names(UI.Field<DataGridView>(merge, "dgvPpdSizes")));

        string toCat = NewTo(Ppd(main), Cat(main));
        string toPpd = NewTo(Cat(main), Ppd(main));
        string gone = PpdSizes(main).First(n => n != toCat);
        Pick(merge, "dgvPpdSizes", toCat);
        Press(merge, "buttonAddToCat");
        Pick(merge, "dgvCatSizes", toPpd);
        Press(merge, "buttonAddToPpd");
        Pick(merge, "dgvPpdSizes", gone);
        Press(merge, "buttonDeletePpd");
        Assert.True(merge.HasIncompleteMerges);
        Assert.DoesNotContain(toCat, CatSizes(main));

        Press(merge, "buttonApply");
        Assert.False(merge.HasIncompleteMerges);
        Assert.Contains(toCat, CatSizes(main));
        Assert.Contains(toPpd, PpdSizes(main));
        Assert.DoesNotContain(gone, PpdSizes(main));
        Assert.Equal(CatSizes(main), Names(UI.Field<DataGridView>(merge, "dgvCatSizes")));
        Assert.Equal(PpdSizes(main), Names(UI.Field<DataGridView>(merge, "dgvPpdSizes")));
        // Each tool's own Save writes the merge.
        Assert.True(main.formPsu.PaperSizesChanged);
        Assert.True(UI.Field<FormPCU>(main, "formPcu").paperCatalogModified);

        // Leaving with a pick waiting asks first; Yes applies it and goes on to the catalog tool.
        Pick(merge, "dgvPpdSizes", toPpd);
        Press(merge, "buttonDeletePpd");
        List<string> seen = UI.Answer("Yes");
        UI.Tool<FormPCU>(main);
        Settle();
        Assert.Equal(new[] { Prompt }, seen);
        Assert.DoesNotContain(toPpd, PpdSizes(main));
        Assert.IsType<FormPCU>(main.ActiveMdiChild);

        // A size whose name has a space, merged in and deleted again, leaves the engine's definitions.
        UI.Tool<FormMERGETOOL>(main);
        Pick(merge, "dgvPpdSizes", "JIS B4");
        Press(merge, "buttonAddToCat");
        Press(merge, "buttonApply");
        Pick(merge, "dgvCatSizes", "JIS B4");
        Press(merge, "buttonDeleteCat");
        Press(merge, "buttonApply");
        JSEmanaged.JSE jse = UI.Field<JSEmanaged.JSE>(UI.Field<FormPCU>(main, "formPcu"), "mvarJm");
        string width = "", length = "", alias = "";
        int units = 0;
        for (int i = 0; i < jse.GetNumberOfDefinitions(); i++)
        {
            jse.GetPaperDisplaySizeFromDefFile(i, ref width, ref length, ref units, ref alias);
            Assert.NotEqual("JIS B4", alias);
        }
        main.Dispose();
    }

    [Fact]
    public void RefusesDuplicatesKeepsOnePpdSizeAndPromptAnswers()
    {
        FormMain main = Start();
        FormMERGETOOL merge = main.formMergeTool;

        // A size whose name or size the other side has is refused.
        string both = Ppd(main).First(s => Cat(main).Any(c => c.IsEqualTo(s, PMA_SizeCheckType.SizeOrName))).Name;
        Pick(merge, "dgvPpdSizes", both);
        List<string> seen = UI.Answer("OK");
        Press(merge, "buttonAddToCat");
        Assert.Single(seen);
        Assert.False(merge.HasIncompleteMerges);

        // Deleting every PPD size keeps the last one.
        List<string> ppd = PpdSizes(main);
        Pick(merge, "dgvPpdSizes", ppd.ToArray());
        seen = UI.Answer("OK");
        Press(merge, "buttonDeletePpd");
        Assert.Single(seen);
        Assert.Equal(ppd.Count - 1, UI.Field<List<PaperSize>>(merge, "lpapsizePpdToDelete").Count);

        // Cancel keeps the picks and the merge tool in front; No drops them and goes on.
        seen = UI.Answer("Cancel");
        UI.Tool<FormPSU>(main);
        Settle();
        Assert.Equal(new[] { Prompt }, seen);
        Assert.True(merge.HasIncompleteMerges);
        Assert.Same(merge, main.ActiveMdiChild);
        UI.Answer("No");
        UI.Tool<FormPSU>(main);
        Settle();
        Assert.False(merge.HasIncompleteMerges);
        Assert.Same(main.formPsu, main.ActiveMdiChild);
        Assert.Equal(ppd, PpdSizes(main));
        main.Dispose();
    }
}
