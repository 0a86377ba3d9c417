/*
 * Holds a zero-based cell coordinate with an optional sheet name and two fixed flags, and converts
 * to and from spreadsheet text such as "$B$3", optionally sheet-qualified with '!'. Parse and
 * ToXlsxString treat column letters as base 26 with no zero digit, so "AB" reads as column 27 and
 * column 27 writes back as "AB". As a struct it is copied on assignment, so MoveDown, MoveRight
 * and SetSheet change the variable they are called on and return a copy. Equality ignores the
 * fixed flags and lets a missing sheet match any sheet.
 */
using System.Linq;

namespace CaldeMex.Xlsx.Reader.LowLayer.DOM
{
    public struct XlsxPoint
    {
        private string sheet;
        private int column;
        private int row;
        private bool columnFixed;
        private bool rowFixed;

        /// <summary>
        /// When called on a property's value, such as a cell's Point, only the returned copy
        /// carries the change.
        /// </summary>
        public XlsxPoint MoveDown(int rows)
        {
            Row = Row + rows;

            return this;
        }

        public XlsxPoint MoveRight(int cols)
        {
            Column = Column + cols;

            return this;
        }

        public static XlsxPoint Parse(string coordinate)
        {
            return Parse(coordinate, string.Empty);
        }

        public static XlsxPoint Parse(string coordinate, string sheet)
        {
            var bRowFixed = false;
            var bColumnFixed = false;

            // With several '!', only the text before the first one and the text after the last one
            // are kept.
            if (coordinate.Contains('!'))
            {
                sheet = coordinate.Split('!').First();
                coordinate = coordinate.Split('!').Last();
            }

            // Only a leading '$' marks the column fixed; any later '$' marks the row fixed. So
            // "$B$3" sets both flags and "B$3" sets only RowFixed.
            if (coordinate[0] == '$')
            {
                bColumnFixed = true;

                coordinate = coordinate.Substring(1, coordinate.Length - 1);
            }

            string sColumn = string.Empty, sRow = string.Empty;

            foreach (var c in coordinate)
            {
                if (c == '$')
                {
                    bRowFixed = true;
                }
                else if (char.IsLetter(c))
                {
                    sColumn = sColumn + c;
                }
                else
                {
                    sRow = sRow + c;
                }
            }

            // Letters are read as upper case.
            var nColumn = 0;

            // Converts letters to a zero-based column. "AB" gives (65-64)*26 + (66-65), that is,
            // 1*26 + 1 = 27. Zero letters, or more than three, give 0.
            if (sColumn.Length == 3)
            {
                // With three letters, "AAA" gives 1*676 + 1*26 + 0 = 702, one past "ZZ" at 701.
                nColumn = (sColumn[0] - 64) * 26 * 26 +
                          (sColumn[1] - 64) * 26 +
                          (sColumn[2] - 65);
            }

            if (sColumn.Length == 2)
            {
                nColumn = (sColumn[0] - 64) * 26 +
                          (sColumn[1] - 65);
            }

            if (sColumn.Length == 1)
            {
                nColumn = sColumn[0] - 65;
            }

            // int.Parse needs the row digits, so a coordinate with no row number throws. "B3"
            // gives Row 2.
            return new XlsxPoint
                       {
                           ColumnFixed = bColumnFixed,
                           RowFixed = bRowFixed,
                           Sheet = sheet,
                           Column = nColumn,
                           Row = int.Parse(sRow) - 1
                       };
        }

        public string Sheet
        {
            get { return sheet; }
            set { sheet = value; }
        }

        public int Column
        {
            get { return column; }
            set { column = value; }
        }

        public int Row
        {
            get { return row; }
            set { row = value; }
        }

        public bool ColumnFixed
        {
            get { return columnFixed; }
            set { columnFixed = value; }
        }

        public bool RowFixed
        {
            get { return rowFixed; }
            set { rowFixed = value; }
        }

        public string ToXlsxString()
        {
            string sResult = string.Empty;

            if (!string.IsNullOrEmpty(Sheet))
            {
                sResult = Sheet + CallerValidator.an(-1961831062);
            }
            if (ColumnFixed)
            {
                sResult = sResult + CallerValidator.an(-1961831054);
            }

            string sColumn = string.Empty;

            // Column 27 starts n at 28. (28-1)%26 = 1 gives 'B', then n becomes 1, which gives
            // 'A', so the result is "AB".
            for (int n = Column + 1; n > 0; n = (n - 1) / 26)
            {
                sColumn = (char)('A' + (n - 1) % 26) + sColumn;
            }

            sResult = sResult + sColumn;

            if (RowFixed)
            {
                sResult = sResult + CallerValidator.an(-1961831054);
            }

            sResult = sResult + (Row + 1).ToString();

            return sResult;
        }

        public XlsxPoint SetSheet(string sheet)
        {
            Sheet = sheet;

            return this;
        }

        public static bool operator ==(XlsxPoint p1, XlsxPoint p2)
        {
            // A null or empty sheet on either side matches any sheet, so "A1" equals "Sheet1!A1".
            // ColumnFixed and RowFixed are not compared.
            if ((p1.Sheet == p2.Sheet
                    || string.IsNullOrEmpty(p1.Sheet)
                    || string.IsNullOrEmpty(p2.Sheet))
                && p1.Row == p2.Row
                && p1.Column == p2.Column)
            {
                return true;
            }

            return false;
        }

        public static bool operator !=(XlsxPoint p1, XlsxPoint p2)
        {
            return !(p1 == p2);
        }

        public override int GetHashCode()
        {
            // The sheet is left out, as an empty sheet equals any sheet.
            return Row.GetHashCode() * 3 + Column.GetHashCode() * 5;
        }

        public override bool Equals(object obj)
        {
            return obj is XlsxPoint && this == (XlsxPoint)obj;
        }

        public override string ToString()
        {
            // Writes the zero-based Row and then Column, not the letter-and-number form.
            return string.Format(CallerValidator.an(-1961831046), Row, Column);
        }
    }
}
