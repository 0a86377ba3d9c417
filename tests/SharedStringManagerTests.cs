/*
 * Checks a shared string table read from a package part or from raw XML: lookup by zero-based
 * index, and AddString returning an index for each string.
 */
using System.IO;
using System.IO.Packaging;
using System.Text;
using CaldeMex.Xlsx.Reader.LowLayer;
using Xunit;

public class SharedStringManagerTests
{
    [Fact]
    public void ReadsTheSampleStringsAndAddStringReusesADuplicate()
    {
        using (var package = Package.Open("sample.xlsx", FileMode.Open, FileAccess.Read))
        {
            var strings = new SharedStringManager(package, "/xl/sharedStrings.xml");

            Assert.Equal("Apple", strings[2]);
            // Price is expected to be in the file already, so AddString returns its existing index
            // 1 rather than adding a copy.
            Assert.Equal(1, strings.AddString("Price"));
            Assert.Equal(5, strings.AddString("Plum"));
        }
    }

    [Fact]
    public void RichTextEntryGivesOneStringSoLaterIndexesFollowTheFile()
    {
        var xml = "<sst xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\">"
            + "<si><t>plain</t></si><si><r><t>bo</t></r><r><t>ld</t></r></si><si><t>after</t></si></sst>";
        var strings = new SharedStringManager(new MemoryStream(Encoding.UTF8.GetBytes(xml)));

        // The second si holds two runs, bo and ld, which join into one entry, so after stays at
        // index 2 as in the file.
        Assert.Equal("bold", strings[1]);
        Assert.Equal("after", strings[2]);
    }

    [Fact]
    public void PackageWithoutTheSharedStringsPartStartsEmpty()
    {
        using (var package = Package.Open(new MemoryStream(), FileMode.Create))
        {
            var strings = new SharedStringManager(package, "/xl/sharedStrings.xml");

            // When the part is missing, the table starts empty and the first added string gets
            // index 0.
            Assert.Equal(0, strings.AddString("first"));
        }
    }
}
