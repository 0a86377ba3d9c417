/*
 * Loads one worksheet part from an OPC package into an XmlDocument and builds its rows. Width and
 * height come from the last coordinate of a range attribute. InsertNewRowAt and RemoveRow change
 * both the Rows list and the XML node holding the row nodes, and renumbering goes through
 * Row.Index so that cell references follow. The indexers find rows by zero-based Index, not by
 * list position. GetSheetIds loads another XML part and returns one attribute value per matching
 * node, in document order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Xml;

namespace CaldeMex.Xlsx.Reader.LowLayer.DOM
{
    public class Sheet
    {
        private string name;
        private int width;
        private int height;
        private List<Row> rows;
        private XmlDocument internalDocument;
        private object[,] values;
        /// <summary>
        /// sheetUri is relative to the package. Name becomes its last path segment, and the stream
        /// is disposed once loading ends.
        /// </summary>
        public Sheet(Package package, string sheetUri)
        {
            Name = Path.GetFileName(sheetUri);

            using (Stream stream = package.GetPart(new Uri(sheetUri, UriKind.Relative)).GetStream())
            {
                LoadSheet(stream);
            }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private void LoadSheet(Stream stream)
        {
            Rows = new List<Row>();

            var xmldom = new XmlDocument();
            // With no resolver set, Load fetches no external DTDs or entities.
            xmldom.XmlResolver = null;

            xmldom.Load(stream);
            InternalDocument = xmldom;

            var span = xmldom.SelectSingleNode(CallerValidator.an(-1961831326), XmlNamespaceHelper.GetNamespaceManager(xmldom)).Attributes[CallerValidator.an(-1961830527)].InnerText;

            // For "A1:C10", the last part "C10" parses to Column 2 and Row 9, so Width is 3 and
            // Height is 10. A value with no ':' is parsed whole.
            var sizePoint = XlsxPoint.Parse(span.Split(':').Last());

            Width = sizePoint.Column + 1;
            Height = sizePoint.Row + 1;

            // A row without its own number follows the previous row.
            var index = 0;

            Rows = xmldom.SelectNodes(CallerValidator.an(-1961830513), XmlNamespaceHelper.GetNamespaceManager(xmldom)).Cast<XmlNode>().Select((i) =>
            {
                var row = new Row(i, index);
                index = row.Index + 1;
                return row;
            }).ToList();
        }

        public int Width
        {
            get { return width; }
            set { width = value; }
        }

        public int Height
        {
            get { return height; }
            set { height = value; }
        }

        public List<Row> Rows
        {
            get { return rows; }
            set { rows = value; }
        }

        public XmlDocument InternalDocument
        {
            get { return internalDocument; }
            set
            {
                internalDocument = value;
            }
        }

        /// <summary>
        /// Rows must be in Index order for the placement to hold. Example: with rows 0, 1 and 2,
        /// rowNumber 1 and shiftDown, rows 1 and 2 become 2 and 3, previous is row 0, and the new
        /// row takes Index 1 at list position 1. Shifting happens only when some row has exactly
        /// rowNumber. Without shiftDown, such a row keeps its index and the new row goes before it,
        /// so this[rowNumber] finds the new row. The row's node must belong to InternalDocument.
        /// </summary>
        public Row InsertNewRowAt(Row row, int rowNumber, bool shiftDown)
        {
            var biggestRow = Rows.Max(i => (int?)i.Index);
            int index;

            if (shiftDown)
            {
                index = Rows.IndexOf(Rows.FirstOrDefault(i => i.Index == rowNumber));

                if (index != -1)
                {
                    for (int i = index; i < Rows.Count; i++)
                    {
                        Rows[i].Index = Rows[i].Index + 1;
                    }
                }
            }

            // With no row before rowNumber, previous is null and the row goes first in both.
            var previous = Rows.LastOrDefault(i => i.Index < rowNumber);

            row.Index = rowNumber;

            Rows.Insert(Rows.IndexOf(previous) + 1, row);

            InternalDocument.SelectSingleNode(CallerValidator.an(-1961830473), XmlNamespaceHelper.GetNamespaceManager(InternalDocument)).InsertAfter(row.GetNode(), 
                previous?.GetNode());

            return row;
        }

        public void RemoveRow(Row row)
        {
            // Later rows keep their indexes; nothing is renumbered.
            Rows.Remove(row);
            
            InternalDocument.SelectSingleNode(CallerValidator.an(-1961830473), XmlNamespaceHelper.GetNamespaceManager(InternalDocument)).RemoveChild(row.GetNode());
        }

        public Row this[int row]
        {
            get
            {
                return Rows.FirstOrDefault(i => i.Index == row);
            }
        }

        public Cell this[int nRow, int nCell]
        {
            get
            {
                var row = Rows.FirstOrDefault(i => i.Index == nRow);

                if (row == null)
                {
                    return null;
                }

                return row[nCell];
            }
        }

        public static string[] GetSheetIds(Package package, string workBookXml)
        {
            // The stream is disposed after the ids are read.
            using (var stream = package.GetPart(new Uri(workBookXml, UriKind.Relative)).GetStream())
            {
                return GetSheetIds(stream);
            }
        }

        public static string[] GetSheetIds(Stream workBookXmlStream)
        {
            var xDoc = new XmlDocument();
            xDoc.XmlResolver = null;

            xDoc.Load(workBookXmlStream);

            return xDoc.SelectNodes(CallerValidator.an(-1961830442), XmlNamespaceHelper.GetNamespaceManager(xDoc))
                .Cast<XmlNode>().Select(i => i.Attributes[CallerValidator.an(-1961830408)].Value).ToArray();
        }

        public object[,] Values
        {
            get { return values; }
            set { values = value; }
        }
    }
}
