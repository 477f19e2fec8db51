using System;
using System.Windows.Forms;
using Xunit;
using PaperManagementApplication;

public class UnitTests
{
    [Fact]
    public void PointToStringKeepsWholeNumbers()
    {
        Assert.Equal("720", new PaperManagementApplication.Point(720m).ToString());
    }
}
public class UITests
{
    [Fact]
    public void AnswersMessageBox()
    {
        var seen = UI.Answer("No");
        var r = MessageBox.Show("hello there", "t", MessageBoxButtons.YesNo);
        Assert.Equal(DialogResult.No, r);
    }
}
