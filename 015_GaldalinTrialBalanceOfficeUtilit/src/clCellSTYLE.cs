/*
 * Pairs an Excel interop Style with a StringBuilder of cell attribute text, both exposed as
 * settable properties, and compares two instances through IEquatable.
 */
using Microsoft.Office.Interop.Excel;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Text;
using System.Windows.Forms;

namespace Galdalin.TrialBalance.OfficeUtility
{
    /// <summary>
    /// The celldat.CellAttributes attribit is used to store the style on an Excel CELL.
    /// </summary>
    public class clCellSTYLE : IEquatable<clCellSTYLE>
    {
        StringBuilder _cellAttributes;
        public StringBuilder CellAttributes
        {
            get { return _cellAttributes; }
            set { _cellAttributes = value; }
        }

        private Style _cellSTYLE;
        public Style CellSTYLE
        {
            get { return _cellSTYLE; }
            set { _cellSTYLE = value; }
        }

        /// <summary>
        /// Requires other, CellAttributes and both CellSTYLE values to be non-null, since each is
        /// dereferenced without a check.
        /// </summary>
        public bool Equals(clCellSTYLE other)
        {
            if ((CellAttributes.Equals(other.CellAttributes)) && (CellSTYLE.Name != other.CellSTYLE.Name))
                return true;

            else return false;
        }
        /// <summary>
        /// Leaves both properties null, so callers assign them before calling Equals.
        /// </summary>
        public clCellSTYLE() { }
    }
}
