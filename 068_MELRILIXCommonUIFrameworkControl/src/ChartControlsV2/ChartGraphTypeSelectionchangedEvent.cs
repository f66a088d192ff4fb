/*
 * Callback signature carrying one string, the selected chart graph type.
 */
namespace MELRILIX.CommonUIFramework.Controls.ChartControlsV2
{
    public delegate void ChartGraphTypeSelectionchangedEvent(string chartTypeSelected);
}
