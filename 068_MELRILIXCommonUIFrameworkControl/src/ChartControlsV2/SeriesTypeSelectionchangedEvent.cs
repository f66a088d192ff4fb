/*
 * Callback signature carrying one string that names the selected series type.
 */
namespace MELRILIX.CommonUIFramework.Controls.ChartControlsV2
{
    public delegate void SeriesTypeSelectionchangedEvent(string SeriesTypeSelected);
}
