// Stands in for Infragistics' UltraGridColumn (Infragistics4.Win.UltraWinGrid.v11.2): what the trial balance import
// (009) reads of a grid column: its key, its tag and its position among the band's columns (its header knows it).
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGridColumn
    {
        public UltraGridColumn(string key) : this(key, 0) { }

        public UltraGridColumn(string key, int index)
        {
            Key = key;
            Index = index;
            Header.Column = this;
        }

        public string Key { get; }

        public object Tag { get; set; }

        public int Index { get; internal set; }
    }
}
