using System;
using System.Windows.Forms;
using Xunit;

public class StartTests
{
    [Fact]
    public void SettingsFolderIsPrivate()
    {
        UI.Pump(1);
        Assert.StartsWith(UI.Home, Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
    }
}
