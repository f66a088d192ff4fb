/*
 * Plain data holder with three settable properties, defaulting to -1, null and empty.
 */
namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    class JETypeInfo
    {
        public int JETypeIntID { get; set; } = -1;
        public string JETypeName { get; set; } = null;
        public string JETypeRef { get; set; } = "";
    }
}
