/*
 * Tests three pieces of the utilities: the label and message texts the forms read, the weight
 * box's key and paste filtering, and FileUtil.InstallFiles copying shipped files. The two form
 * tests build FormMain through NewCatalogTool, reach private fields and a non-public method by
 * reflection, and dispose the form when done. The install test works in a folder named with a
 * fresh Guid and deletes its source tree afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PaperManagementApplication;
using Win_PMA_Utils;
using Xunit;

public class UtilsTests
{
    /// <summary>
    /// Used only to find pmuTextBox's non-public instance OnKeyPress.
    /// </summary>
    const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

    /// <summary>
    /// Builds FormMain as Main does, without showing it, and hands back its catalog tool. The tools
    /// may report files they could not install; a box left unasked for is shown here and answered.
    /// </summary>
    static FormPCU NewCatalogTool(out FormMain main)
    {
        List<string> seen = UI.Answer("OK", "OK");
        main = new FormMain();
        while (seen.Count < 2) MessageBox.Show("drain");
        return UI.Field<FormPCU>(main, "formPcu");
    }

    [Fact]
    public void LabelsAndMessagesReadAsTheFormsUseThem()
    {
        FormMain main;
        FormPCU pcu = NewCatalogTool(out main);
        // NodeSorter sorts weights as numbers only under this exact root text.
        Assert.Equal("Weight (gsm)", UI.Field<Label>(pcu, "labelMediaWeight").Text);
        main.Dispose();

        // The %s placeholder is replaced, and the last line after splitting on '\n' must equal
        // "/x/y.config", so the path has to stand alone on the message's final line.
        Assert.Equal("/x/y.config", StrResource.GetMessage("msg_InstalledFileProblem").Replace("%s", "/x/y.config")
            .Split('\n').Last());
        // From Win_Message.resx, without its <br> tag.
        Assert.Equal("Paper size already exists.", StrResource.GetMessage("msg_SizeAlreadyExists"));
        Assert.DoesNotContain("<br>", StrResource.GetMessage("msg_UnsavedPSUChanges"));
        // An unknown key comes back as the key itself, which the scan below uses to detect a
        // missing text.
        Assert.Equal("no_such_key", StrResource.GetLabel("no_such_key"));

        // Every key the code asks for has a text, and the texts keep the callers' rules.
        string src = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "src");
        // Matches GetLabel("key") or GetMessage("key") calls with a literal key in every .cs file
        // under the src folder two levels above the test output; group 1 is Label or Message,
        // group 2 is the key.
        foreach (Match m in Directory.GetFiles(src, "*.cs", SearchOption.AllDirectories)
                     .SelectMany(f => Regex.Matches(File.ReadAllText(f), "Get(Label|Message)\\(\"([^\"]*)\"\\)").Cast<Match>()))
        {
            string key = m.Groups[2].Value;
            // A result equal to its key means no text exists for it.
            Assert.NotEqual(key, m.Groups[1].Value == "Label" ? StrResource.GetLabel(key) : StrResource.GetMessage(key));
        }
        foreach (string key in new[] { "ePaperSizeLabel", "ePaperColorLabel", "ePaperTypeLabel", "ePaperWeightLabel",
                                       "eLabel_NameWithHotKeyOnN", "eLabel_Mode", "eLabel_PunchAllowed", "eLabel_Precollated" })
            Assert.EndsWith(":", StrResource.GetLabel(key));
        // The three labels must all differ from one another.
        Assert.Equal(3, new[] { "eInserterLabel", "eLabel_1Sided", "ePaperTwoSidedLabel" }.Select(StrResource.GetLabel).Distinct().Count());
        Assert.NotEqual(StrResource.GetLabel("eLabel_Yes"), StrResource.GetLabel("eLabel_No"));
        Assert.Equal("en", StrResource.GetLabel("eLanguageCode"));
    }

    [Fact]
    public void WeightBoxRefusesALetterAndAFourthDigit()
    {
        FormMain main;
        FormPCU pcu = NewCatalogTool(out main);
        pmuTextBox weight = UI.Field<pmuTextBox>(pcu, "textBoxMediaWeight");
        MethodInfo onKeyPress = typeof(pmuTextBox).GetMethod("OnKeyPress", Private);
        // Calls the handler directly; Handled set to true means the key was refused.
        Func<char, bool> refusesKey = c =>
        {
            var e = new KeyPressEventArgs(c);
            onKeyPress.Invoke(weight, new object[] { e });
            return e.Handled;
        };

        // Text set from code is not filtered.
        weight.Text = "12";
        weight.SelectionStart = 2;
        // Two digits with the caret at the end: a third digit is accepted.
        Assert.False(refusesKey('3'));
        weight.Text = "123";
        weight.SelectionStart = 3;
        // Three digits: a fourth is refused, while backspace still passes.
        Assert.True(refusesKey('4'));
        Assert.False(refusesKey('\b'));

        // Pasted as the Edit menu does (CutCopyPaste.TryPaste calls Paste()).
        weight.Text = "12";
        weight.SelectionStart = 2;
        Clipboard.SetText("5");
        weight.Paste();
        Assert.Equal("125", weight.Text);
        // Pasting "6" would make four digits, so the text stays "125".
        Clipboard.SetText("6");
        weight.Paste();
        Assert.Equal("125", weight.Text);
        // Replacing the whole text with "7a" is refused because of the letter.
        weight.SelectAll();
        Clipboard.SetText("7a");
        weight.Paste();
        Assert.Equal("125", weight.Text);
        main.Dispose();
    }

    [Fact]
    public void InstallFilesCopiesAMissingFileAndKeepsAnExistingOne()
    {
        // Sources are relative to the program's folder, with subfolders, as FormSync gives them.
        string folder = "utils-test-" + Guid.NewGuid().ToString("N");
        string source = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder, "XMLSchemas", "a.xsd");
        Directory.CreateDirectory(Path.GetDirectoryName(source));
        File.WriteAllText(source, "shipped");
        // The nested folders under the destination are not created here, so the copy succeeding
        // shows InstallFiles makes them.
        string dest = Path.Combine(UI.Home, folder) + @"\Velneto\Sun\XMLSchemas\a.xsd";
        var files = new List<FilePair> { new FilePair(new FileInfo(folder + @"\XMLSchemas\a.xsd"), new FileInfo(dest)) };
        try
        {
            Assert.True(FileUtil.InstallFiles(files));
            Assert.Equal("shipped", File.ReadAllText(dest));

            File.WriteAllText(dest, "the user's own");
            // A second run leaves the existing file as it is and still returns true.
            Assert.True(FileUtil.InstallFiles(files));
            Assert.Equal("the user's own", File.ReadAllText(dest));

            files.Add(new FilePair(new FileInfo(folder + @"\missing.xml"), new FileInfo(dest + ".missing")));
            // One pair whose source is missing makes the whole call return false.
            Assert.False(FileUtil.InstallFiles(files));
        }
        finally
        {
            // Runs even when an assertion fails.
            Directory.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, folder), true);
        }
    }
}
