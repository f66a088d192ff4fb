/*
 * Holds a pair of Excel interop ranges, a source and a destination, in plain settable properties.
 * Either one stays null until it is assigned, and nothing here validates, copies or compares the
 * two ranges.
 */
using System;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Customizations
{
    public class TransferRange
    {
        private Microsoft.Office.Interop.Excel.Range fromRange;

        public Microsoft.Office.Interop.Excel.Range From
        {
            get
            {
                return fromRange;
            }
            set
            {
                fromRange = value;
            }
        }

        private Microsoft.Office.Interop.Excel.Range toRange;

        public Microsoft.Office.Interop.Excel.Range To
        {
            get
            {
                return toRange;
            }
            set
            {
                toRange = value;
            }
        }
    }
}
