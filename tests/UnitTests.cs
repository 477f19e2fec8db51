/*
 * Unit tests for the length units (Inch, Millimeter, Point) and PaperSize, which the assertions
 * pin down. They check conversion between units, how each unit prints, how PaperSize builds its
 * text and parses it back, which inputs the constructor rejects, and how IsEqualTo compares sizes
 * under each PMA_SizeCheckType.
 */
using System;
using Xunit;
using PaperManagementApplication;
using Point = PaperManagementApplication.Point;

/// <summary>
/// The unit and paper size rules that every tool rests on.
/// </summary>
public class UnitTests
{
    [Fact]
    public void ConversionsAreExactBothWays()
    {
        // 25.4 mm and 72 pt make one inch, so 8.5 in is 215.9 mm and 612 pt.
        Assert.Equal(215.9m, new Millimeter(new Inch(8.5m)).ToDecimal());
        Assert.Equal(612m, new Point(new Inch(8.5m)).ToDecimal());
        // 792 pt / 72 = 11 in.
        Assert.Equal(11m, new Inch(new Point(792m)).ToDecimal());
        Assert.Equal(25.4m, new Millimeter(new Point(72m)).ToDecimal());
        Assert.Equal(72m, new Point(new Millimeter(25.4m)).ToDecimal());
        Assert.Equal(1m, new Inch(new Millimeter(25.4m)).ToDecimal());
        // Unit.Equals compares millimetres exactly.
        Assert.True(new Inch(11m).Equals(new Point(792m)));
        // 11 in, 792 pt and 279.4 mm are one length, so the set keeps a single entry; that needs
        // equal hash codes as well as Equals.
        Assert.Single(new System.Collections.Generic.HashSet<Unit> { new Inch(11m), new Point(792m), new Millimeter(279.4m) });
        // 210 mm is less than 215.9 mm, so units of different types compare by length.
        Assert.True(new Millimeter(210m) < new Inch(8.5m));
    }

    [Fact]
    public void UnitsPrintAsTheToolsShowThem()
    {
        // Points print with no decimals when whole and no trailing zeros otherwise; inches print
        // with two decimals.
        Assert.Equal("720", new Point(720m).ToString());
        Assert.Equal("1000", new Point(1000.0m).ToString());
        Assert.Equal("595.5", new Point(595.50m).ToString());
        Assert.Equal("210.00", new Millimeter(209.9m).ToString());
        Assert.Equal("8.50", new Inch(8.5m).ToString());
    }

    [Fact]
    public void PaperSizeReadsItsOwnText()
    {
        PaperSize a4 = new PaperSize("A4", new Millimeter(210m), new Millimeter(297m));
        // The string "A4 (210.00 x 297.00mm)" parses back to the same name, unit type and lengths.
        PaperSize back = new PaperSize(a4.ToString());
        Assert.Equal("A4 (210.00 x 297.00mm)", a4.ToString());
        Assert.Equal(typeof(Millimeter), back.TypeOfUnit);
        Assert.Equal("A4", back.Name);
        Assert.Equal(297m, back.Length.ToDecimal());
        // The compact form, with no spaces around "x" and no decimals, parses too.
        Assert.Equal(297m, new PaperSize("A4 (210x297mm)").Length.ToDecimal());

        // The whole name before " (" is kept, and a length without "mm" is inches.
        PaperSize letter = new PaperSize("US Letter (8.50 x 11.00\")");
        Assert.Equal("US Letter", letter.Name);
        Assert.Equal(typeof(Inch), letter.TypeOfUnit);
        Assert.Equal(8.5m, letter.Width.ToDecimal());
    }

    [Fact]
    public void PaperSizeWithoutNameIsNamedBySize()
    {
        // An empty name is replaced by the two lengths.
        Assert.Equal("210 x 297", new PaperSize("", new Millimeter(210m), new Millimeter(297m)).Name);
    }

    [Fact]
    public void PaperSizeRefusesMixedOrEmptyUnits()
    {
        // Width and length must share one unit type, be above zero and not be null.
        Assert.Throws<ArgumentException>(() => new PaperSize("A", new Inch(8m), new Millimeter(297m)));
        Assert.Throws<ArgumentOutOfRangeException>(() => new PaperSize("A", new Inch(0m), new Inch(11m)));
        Assert.Throws<ArgumentException>(() => new PaperSize("A", null, new Inch(11m)));
    }

    [Fact]
    public void IsEqualToFollowsEachCheckType()
    {
        PaperSize letter = new PaperSize("Letter", new Inch(8.5m), new Inch(11m));
        // 4 pt off in each direction is the same size; 6 pt is not.
        PaperSize near = new PaperSize("Other", new Point(616m), new Point(788m));
        // Same name, but the width is 6 pt off, so only the name matches.
        PaperSize far = new PaperSize("Letter", new Point(618m), new Point(792m));

        Assert.True(letter.IsEqualTo(near, PMA_SizeCheckType.SizeOnly));
        Assert.False(letter.IsEqualTo(far, PMA_SizeCheckType.SizeOnly));
        Assert.True(letter.IsEqualTo(far, PMA_SizeCheckType.NameOnly));
        // near matches in size but not in name.
        Assert.False(letter.IsEqualTo(near, PMA_SizeCheckType.NameOnly));
        Assert.True(letter.IsEqualTo(near, PMA_SizeCheckType.SizeOrName));
        Assert.True(letter.IsEqualTo(far, PMA_SizeCheckType.SizeOrName));
        Assert.False(letter.IsEqualTo(near, PMA_SizeCheckType.SizeAndName));
        Assert.False(letter.IsEqualTo(far, PMA_SizeCheckType.SizeAndName));
        // 215.9 x 279.4 mm is 8.5 x 11 in, so size and name both match.
        Assert.True(letter.IsEqualTo(new PaperSize("Letter", new Millimeter(215.9m), new Millimeter(279.4m)), PMA_SizeCheckType.SizeAndName));
    }
}
