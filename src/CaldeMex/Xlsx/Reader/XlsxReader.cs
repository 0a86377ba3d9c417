/*
 * Reads the worksheets of an xlsx package into Sheet objects, each with a Values grid of cell
 * contents. The file-path overload opens the file and hands the stream to the stream overload.
 * That overload loads the shared string table and the workbook relationship map once. Then, for
 * each sheet id, it builds a Sheet, sizes Values from Height and Width, and fills the grid.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.IO.Packaging;
using CaldeMex.Xlsx.Reader.LowLayer.DOM;

namespace CaldeMex.Xlsx.Reader
{
    public class XlsxReader
    {
        public XlsxReader() { }
        public static Sheet[] Read(string xlsxFile)
        {
            using (FileStream xlsx = File.OpenRead(xlsxFile))
            {
                return Read(xlsx);
            }
        }

        public static Sheet[] Read(Stream xlsxStream)
        {
            List<Sheet> sheets = new List<Sheet>();

            // The package stays open while every sheet is read and is closed before the array is
            // returned.
            using (Package pkg = Package.Open(xlsxStream))
            {
                // Part names start with a slash, or Package.GetPart rejects them.
                LowLayer.SharedStringManager sharedStrings = new LowLayer.SharedStringManager(pkg, "/xl/sharedStrings.xml");
                // The sheet paths come from the workbook's relationships part.
                XmlStringMap sheetInfo = new XmlStringMap(pkg, "/xl/_rels/workbook.xml.rels");

                string[] sheetIds = Sheet.GetSheetIds(pkg, "/xl/workbook.xml");
                foreach (string id in sheetIds)
                {
                    Sheet sheet = new Sheet(pkg, sheetInfo.GetPathToSheet(id));

                    sheet.Values = new object[sheet.Height, sheet.Width];

                    foreach (Row row in sheet.Rows)
                        foreach (Cell cell in row.Cells)
                        {
                            // Cells whose row or column falls outside the grid are skipped, so
                            // they cannot throw out of range.
                            if (row.Index < 0 || row.Index >= sheet.Values.GetLength(0)
                                || cell.Point.Column < 0 || cell.Point.Column >= sheet.Values.GetLength(1))
                                continue;

                            if (cell.Type == CellType.String)
                            {
                                List<string> strings = sharedStrings.GetStrings();
                                // The shared string manager swallows load errors, so the table can
                                // be empty; the slot then stays null.
                                if (strings != null && strings.Count > 0)
                                {
                                    // The index is clamped into the table, so with 5 strings an
                                    // index of 7 reads entry 4.
                                    int stringIndex = Math.Max(0, Math.Min((int)cell.Value, strings.Count - 1));
                                    sheet.Values[row.Index, cell.Point.Column] = strings[stringIndex];
                                }
                            }

                            if (cell.Type == CellType.Scalar)
                            {
                                sheet.Values[row.Index, cell.Point.Column] = cell.Value;
                            }

                            // Formula cells store CachedValue, not Value; cells of type Other
                            // leave their slot null.
                            if (cell.Type == CellType.Formula)
                                sheet.Values[row.Index, cell.Point.Column] = cell.CachedValue;
                        }

                    sheets.Add(sheet);
                }
            }

            return sheets.ToArray();
        }
    }
}
