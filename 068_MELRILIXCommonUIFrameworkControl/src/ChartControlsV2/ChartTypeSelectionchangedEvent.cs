/*
 * Callback signature carrying one string, the chosen chart type.
 */
namespace MELRILIX.CommonUIFramework.Controls.ChartControlsV2
{
    public delegate void ChartTypeSelectionchangedEvent(string chartTypeSelected);
}
