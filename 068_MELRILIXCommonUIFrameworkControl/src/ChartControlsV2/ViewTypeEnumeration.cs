/*
 * Two view modes, chart and data sheet; Chart_View is 0 and so the default value.
 */
namespace MELRILIX.CommonUIFramework.Controls.ChartControlsV2
{
    public enum ViewTypeEnumeration
    {
        Chart_View,
        DataSheet_View
    }
}
