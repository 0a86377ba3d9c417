/*
 * Checks that the workbook relationships part maps a sheet's relationship id to its worksheet part
 * path.
 */
using System.IO;
using System.IO.Packaging;
using Xunit;

public class XmlStringMapTests
{
    [Fact]
    public void WorkbookRelationshipsMapSheetIdsToPartPaths()
    {
        using (var package = Package.Open("sample.xlsx", FileMode.Open, FileAccess.Read))
        {
            var map = new XmlStringMap(package, "/xl/_rels/workbook.xml.rels");

            Assert.Equal("/xl/worksheets/sheet1.xml", map.GetPathToSheet("rId1"));
        }
    }
}
