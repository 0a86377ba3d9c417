/*
 * Builds one worksheet cell from its XML node: its position, any formula with its cached text, or
 * a number, and a type of Formula, Scalar, String or Other. The position comes from the node's
 * coordinate attribute when present, or else from the caller's running column counter. The
 * constructor advances that counter either way, so a row must build its cells in document order
 * and share one counter. The node is kept so a row can later rewrite the cell's coordinate
 * attribute.
 */
using System;
using System.Globalization;
using System.Xml;

namespace CaldeMex.Xlsx.Reader.LowLayer.DOM
{
    public class Cell
    {
        private string cachedValue;
        private string formula;
        private double numericValue;
        private CellType type;
        private XlsxPoint point; 
        private XmlNode node;

        /// <summary>
        /// defRow and defCol are zero-based. With defCol at 0, a cell "B1" followed by a cell with
        /// no coordinate gives column 1, then column 2 on defRow, and leaves defCol at 3.
        /// </summary>
        public Cell(XmlNode node, int defRow, ref int defCol)
        {
            this.node = node;

            if (node.Attributes[CallerValidator.an(-1961831135)] != null)
            {
                Point = XlsxPoint.Parse(node.Attributes[CallerValidator.an(-1961831135)].Value);

                defCol = Point.Column + 1;
            }
            else
            {
                Point = new XlsxPoint {Row = defRow, Column = defCol};

                defCol = defCol + 1;
            }

            Type = CellType.Other;

            if (node.SelectSingleNode(CallerValidator.an(-1961831127), XmlNamespaceHelper.GetNamespaceManager(node.OwnerDocument)) != null)
            {
                Formula = node.SelectSingleNode(CallerValidator.an(-1961831127), XmlNamespaceHelper.GetNamespaceManager(node.OwnerDocument)).InnerText;
                Type = CellType.Formula;

                if (node.SelectSingleNode(CallerValidator.an(-1961831114), XmlNamespaceHelper.GetNamespaceManager(node.OwnerDocument)) != null)
                {
                    CachedValue = node.SelectSingleNode(CallerValidator.an(-1961831114), XmlNamespaceHelper.GetNamespaceManager(node.OwnerDocument)).InnerText;
                }

                // Returning here skips the string check below, so a formula cell stays Formula
                // whatever its type attribute says, and its Value stays 0.
                return;
            }
            else
            {
                if (node.SelectSingleNode(CallerValidator.an(-1961831114), XmlNamespaceHelper.GetNamespaceManager(node.OwnerDocument)) != null)
                {
                    Type = CellType.Scalar;

                    // Invariant culture makes "1.5" parse the same under any locale. Text that is
                    // not a number, such as an error value, leaves the cell as Other.
                    double number;
                    if (double.TryParse(
                        node.SelectSingleNode(CallerValidator.an(-1961831114), XmlNamespaceHelper.GetNamespaceManager(node.OwnerDocument)).InnerText,
                        NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out number))
                    {
                        Value = number;
                    }
                    else
                    {
                        Type = CellType.Other;
                    }
                }
            }

            // A string-typed cell keeps in Value whatever number parsed above. If its text did not
            // parse, the type still ends as String.
            if (node.Attributes[CallerValidator.an(-1961831101)] != null
                && node.Attributes[CallerValidator.an(-1961831101)].Value == CallerValidator.an(-1961831093))
            {
                Type = CellType.String;
            }
        }

        public string CachedValue
        {
            get { return cachedValue; }
            set { cachedValue = value; }
        }

        public string Formula
        {
            get { return formula; }
            set { formula = value; }
        }

        public double Value
        {
            get { return numericValue; }
            set
            {
                numericValue = value;
            }
        }

        public CellType Type
        {
            get { return type; }
            set { type = value; }
        }

        public XlsxPoint Point
        {
            get { return point; }
            set { point = value; }
        }

        internal XmlNode GetNode()
        {
            return node;
        }
    }
}
