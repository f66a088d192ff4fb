/*
 * Callback signature carrying one string that names the selected view type.
 */
namespace MELRILIX.CommonUIFramework.Controls.ChartControlsV2
{
    public delegate void ChartViewTypeSelectionchangedEvent(string ViewTypeSelected);
}
