// Stand-in for the vendor's utility library (DevExpress.Utils, DevExpress.Data): the alignment and sort order
// enums that 088 (MasterListsLib) sets.
namespace DevExpress.Utils
{
    public enum HorzAlignment { Default, Near, Center, Far }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}
