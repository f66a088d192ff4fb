// Stands in for the UltraGrid and UltraGridBand members of Infragistics4.Win.UltraWinGrid.v11.2 that 129's legacy
// report create dialog calls: DataBind (binds the grid to its data source anew), ResetLayouts (empties the saved
// layouts, UltraGrid.LayoutsAndDropDown.cs) and the band's header with its appearance, as the dialog's designer sets it.
namespace Infragistics.Win.UltraWinGrid
{
    public partial class UltraGrid
    {
        public void DataBind()
        {
            Rebind();
        }

        public void ResetLayouts()
        {
            Layouts.Clear();
        }
    }

    public partial class UltraGridBand
    {
        public BandHeader Header { get; } = new BandHeader();
    }

    public class BandHeader
    {
        public Appearance Appearance { get; set; } = new Appearance();
    }
}
