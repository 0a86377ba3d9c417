/*
 * Builds the namespace manager for XPath queries over workbook parts, binding prefix xl to
 * SpreadsheetML main, rl to package relationships and c to DrawingML charts, on the document's own
 * name table.
 */
using System.Xml;

namespace CaldeMex.Xlsx.Reader.Utilities
{
    internal class Helper
    {
        public static XmlNamespaceManager GetNamespaceManager(XmlDocument document)
        {
            XmlNamespaceManager result = new XmlNamespaceManager(document.NameTable);
            result.AddNamespace("xl", "http://schemas.openxmlformats.org/spreadsheetml/2006/main");
            result.AddNamespace("rl", "http://schemas.openxmlformats.org/package/2006/relationships");
            result.AddNamespace("c", "http://schemas.openxmlformats.org/drawingml/2006/chart");

            return result;
        }

    }
}
