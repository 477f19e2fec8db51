using System;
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
