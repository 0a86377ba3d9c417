/*
 * Checks how XlsxPoint parses cell references into zero-based rows and columns, and how it moves,
 * compares and writes references back.
 */
using CaldeMex.Xlsx.Reader.LowLayer.DOM;
using Xunit;

public class XlsxPointTests
{
    [Fact]
    public void ParseReadsSheetFixedMarksAndTwoAndThreeLetterColumns()
    {
        var point = XlsxPoint.Parse("Prices!$AB$12");

        Assert.Equal("Prices", point.Sheet);
        Assert.True(point.ColumnFixed);
        Assert.True(point.RowFixed);
        // Column letters count in base 26 with A as 1, minus one: AB is 1*26+2-1 = 27, and AAA is
        // 26*26+26+1-1 = 702.
        Assert.Equal(27, point.Column);
        Assert.Equal(11, point.Row);
        Assert.Equal(702, XlsxPoint.Parse("AAA1").Column);
    }

    [Fact]
    public void MoveDownAndMoveRightShiftThePoint()
    {
        // B2 is row 1, column 1, so moving down 3 and right 2 gives row 4, column 3.
        var point = XlsxPoint.Parse("B2").MoveDown(3).MoveRight(2);

        Assert.Equal(4, point.Row);
        Assert.Equal(3, point.Column);
    }

    [Fact]
    public void EqualityIgnoresAnEmptySheetButNotTwoDifferentOnes()
    {
        Assert.True(XlsxPoint.Parse("C3") == XlsxPoint.Parse("Prices!C3"));
        Assert.True(XlsxPoint.Parse("Prices!C3") != XlsxPoint.Parse("Notes!C3"));
    }

    [Fact]
    public void ToXlsxStringWritesAPlainReferenceBack()
    {
        Assert.Equal("AB12", XlsxPoint.Parse("AB12").ToXlsxString());
    }
}
