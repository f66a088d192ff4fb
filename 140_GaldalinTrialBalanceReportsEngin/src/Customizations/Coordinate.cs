/*
 * Holds one spreadsheet row or column index, the index it translates to, and a tag, with a text
 * form that prints all three.
 */
using System;
using Galdalin.TrialBalance.Reports.CommonLibrary;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Customizations
{
    [DebugLog]
    public class Coordinate
    {
        public int ExcelIndex;
        public string Tag;
        /// <summary>
        /// A run of coordinates becomes a new block wherever ExcelIndex or this value does not rise
        /// by exactly one.
        /// </summary>
        public int TranslatedIndex;

        public override string ToString()
        {
            return string.Format("Index: {0}, Tag: {1}, TranslatedIndex: {2}", ExcelIndex, Tag, TranslatedIndex);
        }
    }
}
