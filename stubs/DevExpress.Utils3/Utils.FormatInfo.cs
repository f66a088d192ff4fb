// Stand-in for the vendor's utility library (DevExpress.Utils): a column's display format (033_QuaneDor's grid
// columns).
namespace DevExpress.Utils
{
    public enum FormatType { None, Numeric, DateTime, Custom }

    public class FormatInfo
    {
        public FormatInfo() { FormatString = string.Empty; }
        public string FormatString { get; set; }
        public FormatType FormatType { get; set; }
    }
}
