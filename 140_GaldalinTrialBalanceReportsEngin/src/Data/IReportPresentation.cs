using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Reports.Engine.Excel.COM.Data
{
    /// <summary>
    /// Represents a presentation/worksheet for the Excel Report engine.
    /// May be an 2-d array for cached presentations, or an Excel Worksheet, etc.
    /// </summary>
    public interface IReportPresentation
    {
        List<string> RowTags { get; }
        List<string> ColumnTags { get; }

        /// <summary>
        /// Each search comes as a tag overload and a predicate overload; both take an optional
        /// start index.
        /// </summary>
        int FindRow(string tag, int? startIndex = null);
        int FindRow(Predicate<string> match, int? startIndex = null);

        /// <summary>
        /// The reverse searches take the same optional start index, so a backward scan can begin
        /// from a known row.
        /// </summary>
        int ReverseFindRow(string tag, int? startIndex = null);

        int FindColumn(string tag, int? startIndex = null);
        int FindColumn(Predicate<string> match, int? startIndex = null);

        int ReverseFindColumn(string tag, int? startIndex = null);
    }
}
