/*
 * Kinds of cell content the reader tells apart when filling sheet values.
 */
using System;

namespace CaldeMex.Xlsx.Reader.LowLayer.DOM
{
    public enum CellType { String, Scalar, Formula, Other};
}
