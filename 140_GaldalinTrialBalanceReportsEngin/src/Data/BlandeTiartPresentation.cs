/*
 * Locates rows and columns of a report by their string tags, searching the tag lists each derived
 * presentation supplies. Forward searches use List.FindIndex from a start index (null means 0) and
 * return -1 when no tag matches, while reverse searches pass the nullable start straight to the
 * ReverseFind extension.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Collections;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Data
{
    public abstract class BlandeTiartPresentation : IReportPresentation
    {
        public int FindRow(string tag, int? startIndex = null)
        {
            return FindRow(t => t == tag, startIndex ?? 0);
        }

        public int FindRow(Predicate<string> match, int? startIndex = null)
        {
            return RowTags.FindIndex(startIndex ?? 0, match);
        }

        public int ReverseFindRow(string tag, int? startIndex = null)
        {
            return RowTags.ReverseFind(tag, startIndex);
        }

        public int FindColumn(string tag, int? startIndex = null)
        {
            return FindColumn(t => t == tag, startIndex ?? 0);
        }

        public int FindColumn(Predicate<string> match, int? startIndex = null)
        {
            return ColumnTags.FindIndex(startIndex ?? 0, match);
        }

        public int ReverseFindColumn(string tag, int? startIndex = null)
        {
            return ColumnTags.ReverseFind(tag, startIndex);
        }

        /// <summary>
        /// Position i in each list is row or column i of the presentation; the copier edits these
        /// lists in place, so they must return the same stored list on every call.
        /// </summary>
        public abstract List<string> RowTags { get; }
        public abstract List<string> ColumnTags { get; }
    }
}
