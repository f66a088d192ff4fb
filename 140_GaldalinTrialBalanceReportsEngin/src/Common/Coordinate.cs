/*
 * Holds one position under two numberings, its own and the one it maps to after translation, each
 * stored zero-based. The Excel properties read and write the same fields one-based, so setting
 * ExcelIndex to 5 makes Index 4.
 */
using System;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Common
{
    public class Coordinate
    {
        private int _zeroBasedIndex;
        private int _zeroBasedTranslatedIndex;
        public int Index
        {
            get { return _zeroBasedIndex; }
            set { _zeroBasedIndex = value; }
        }

        public int TranslatedIndex
        {
            get { return _zeroBasedTranslatedIndex; }
            set { _zeroBasedTranslatedIndex = value; }
        }

        public int ExcelIndex
        {
            get { return _zeroBasedIndex + 1; }
            set { _zeroBasedIndex = value - 1; }
        }

        public int TranslatedExcelIndex
        {
            get { return _zeroBasedTranslatedIndex + 1; }
            set { _zeroBasedTranslatedIndex = value - 1; }
        }

        /// <summary>
        /// Free-form label that only ToString reads here.
        /// </summary>
        public string Tag;
        public override string ToString()
        {
            return $"Tag: {Tag}, Index: {Index}, TranslatedIndex: {TranslatedIndex}";
        }
    }
}
