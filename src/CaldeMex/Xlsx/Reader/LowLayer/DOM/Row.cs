/*
 * Wraps one row node of a sheet: its zero-based index, the cells under it, and the span attribute
 * that bounds the columns the indexer accepts. The constructor builds the cells in document order
 * with one shared column counter, so a cell without a coordinate follows the one before it.
 * Setting Index keeps the XML attribute, each cell's Point and each cell's coordinate attribute in
 * step. This is how a sheet renumbers rows when it inserts one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace CaldeMex.Xlsx.Reader.LowLayer.DOM
{
    public class Row
    {
        private int index;

        private List<Cell> cells;
        private XmlNode node;

        /// <summary>
        /// defRow is the zero-based index used when the node has no coordinate attribute. SetNode
        /// must come first, because the Index setter writes to the node. That setter adds the
        /// attribute when it is missing, so every row built here ends with one.
        /// </summary>
        public Row(XmlNode node, int defRow)
        {
            SetNode(node);

            if (node.Attributes[CallerValidator.an(-1961831135)] != null)
            {
                // The attribute is one-based, so "5" gives Index 4.
                Index = int.Parse(node.Attributes[CallerValidator.an(-1961831135)].Value) - 1;
            }
            else
            {
                Index = defRow;
            }

            var cellIndex = 0;

            // cellIndex is captured by the lambda and passed by ref, so each Cell advances the
            // same counter. ToList runs the constructors in document order.
            Cells = node.SelectNodes(CallerValidator.an(-1961830651), XmlNamespaceHelper.GetNamespaceManager(node.OwnerDocument)).Cast<XmlNode>()
                .Select(i => new Cell(i, Index, ref cellIndex)).ToList();
        }

        public int Index
        {
            get { return index; }
            // Creates the attribute if it is missing, writes value+1, and moves every cell to the
            // new row, rewriting the references that cells carry. Cells is still null while the
            // constructor sets Index.
            set
            {
                if (GetNode().Attributes[CallerValidator.an(-1961831135)] == null)
                {
                    var attr = GetNode().OwnerDocument.CreateAttribute(CallerValidator.an(-1961831135));

                    GetNode().Attributes.Append(attr);
                }

                GetNode().Attributes[CallerValidator.an(-1961831135)].Value = (value + 1).ToString();

                if (Cells != null)
                {
                    foreach (var cell in Cells)
                    {
                        // Only the row changes. A cell with no coordinate attribute of its own
                        // gets the new point, but no attribute is added.
                        cell.Point = new XlsxPoint
                                         {
                                             Column = cell.Point.Column,
                                             Row = value
                                         };

                        if (cell.GetNode().Attributes[CallerValidator.an(-1961831135)] != null)
                        {
                            cell.GetNode().Attributes[CallerValidator.an(-1961831135)].Value = cell.Point.ToXlsxString();
                        }
                    }
                }

                index = value;
            }
        }

        public Cell this[int col]
        {
            get
            {
                // Bounds are checked only when the span attribute exists. With span "1:5",
                // SpanFrom is 0 and SpanTo is 4, so column 5 throws. Column 3 returns the cell at
                // that column, or null if there is none.
                if (col < SpanFrom && SpanFrom != -1)
                {
                    throw new IndexOutOfRangeException(CallerValidator.an(-1961830640));
                }

                if (col > SpanTo && SpanFrom != -1)
                {
                    throw new IndexOutOfRangeException(CallerValidator.an(-1961830640));
                }

                return Cells.FirstOrDefault(i => i.Point.Column == col);
            }
        }

        public List<Cell> Cells
        {
            get { return cells; }
            set { cells = value; }
        }

        public int SpanFrom
        {
            get
            {
                if (GetNode().Attributes[CallerValidator.an(-1961830594)] != null)
                {
                    var span = GetNode().Attributes[CallerValidator.an(-1961830594)].Value;

                    // The text before ':' is made zero-based. A return of -1 means there is no
                    // span attribute, and the indexer then treats the row as unbounded.
                    return int.Parse(span.Split(':')[0]) - 1;
                }

                return -1;
            }
            set
            {
                // Both ends are written back one-based, keeping the current SpanTo. With no span
                // attribute, the value is dropped.
                if (GetNode().Attributes[CallerValidator.an(-1961830594)] != null)
                {
                    GetNode().Attributes[CallerValidator.an(-1961830594)].Value = string.Format(CallerValidator.an(-1961831046), (value + 1), 
                        (SpanTo + 1));
                }
            }
        }

        public int SpanTo
        {
            get
            {
                if (GetNode().Attributes[CallerValidator.an(-1961830594)] != null)
                {
                    string span = GetNode().Attributes[CallerValidator.an(-1961830594)].Value;

                    return int.Parse(span.Split(':')[1]) - 1;
                }

                return -1;
            }
            set
            {
                if (GetNode().Attributes[CallerValidator.an(-1961830594)] != null)
                {
                    GetNode().Attributes[CallerValidator.an(-1961830594)].Value = string.Format(CallerValidator.an(-1961831046), (SpanFrom + 1),
                        (value + 1));
                }
            }
        }

        internal XmlNode GetNode()
        {
            return node;
        }

        internal void SetNode(XmlNode value)
        {
            node = value;
        }

        public override string ToString()
        {
            return string.Format(CallerValidator.an(-1961830582), Index, SpanFrom, SpanTo);
        }
    }
}
