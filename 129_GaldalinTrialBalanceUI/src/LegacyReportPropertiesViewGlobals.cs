// What the legacy report properties view (src/MVP/Views/LegacyReportPropertiesView*.cs) names unqualified from the VB6
// form it was converted from, declared nowhere in the tree: the report/item type codes it compares the sheet type
// ((int)SheetType) with, the search result kind, and the trial balance combo's item (the workpaper's GUID and name).
using System.Runtime.ExceptionServices;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    // The VB6 constants are compared as ints with (int)SheetType (117) values; they are numbered nowhere in the tree, so
    // they take numbers from 21000 on, colliding with no SheetType member (the literal 13 the form also tests stays).
    internal static class ReportType
    {
        public const int ctBS = 21001;
        public const int ctInc = 21002;
        public const int ctTax = 21003;
        public const int ctOther = 21004;
        public const int kRTColumn = 21005;
        public const int kRTLine = 21006;
        public const int kRTColHeader = 21007;
        public const int kRTColSeparator = 21008;
    }

    // The kind of a TBSearchResult (Type); numbered nowhere in the tree: 21009 collides with none of 133's
    // TBSearchResult.TBSearchResultType codes (1..6).
    internal enum SearchResultType
    {
        IsString = 21009
    }

    // An entry of the trial balance combo: shows the workpaper's name and keeps its GUID.
    internal class ListItem
    {
        public ListItem(string id, string name)
        {
            ID = id;
            Name = name;
        }

        public string ID { get; }

        public string Name { get; }

        public override string ToString() => Name;
    }
}

namespace EL
{
    // The exception tracer the converted code calls in its catch blocks: traces the exception and rethrows it as it was.
    internal static class Tracer
    {
        public static void TraceMethodExceptionAndRethrow(System.Exception exception)
        {
            System.Diagnostics.Trace.TraceError(exception.ToString());
            ExceptionDispatchInfo.Capture(exception).Throw();
        }
    }
}

namespace PostSharp.ImplementationDetails_10a9015c
{
    // The aspect holder the weaver emitted for LegacyReportPropertiesView's woven method (see AspectHolders.cs).
    internal static class ExceptionTraceAspectHolder1
    {
        internal static readonly Galdalin.CommonLibrary.ExceptionTraceAttribute ExceptionTraceAspect4163 = new Galdalin.CommonLibrary.ExceptionTraceAttribute();
    }
}
