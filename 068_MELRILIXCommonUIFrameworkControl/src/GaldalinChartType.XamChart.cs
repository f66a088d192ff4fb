/*
 * Chart kinds kept apart from ChartTypeEnumeration: names carry no _Series suffix, and kinds such
 * as Doughnut, Cylinder, Stock and Candlestick appear only here.
 */
namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Implicit values run from Pie at 0 to Point at 24, so order matters wherever integers are
    /// used.
    /// </summary>
    public enum GaldalinChartType
    {
        Pie,
        Line,
        Area,
        Column,
        Bubble,
        Bar,
        Doughnut,
        Cylinder,
        CylinderBar,
        Spline,
        StackedColumn,
        StackedBar,
        StackedArea,
        StackedCylinder,
        StackedCylinderBar,
        Stacked100Column,
        Stacked100Cylinder,
        Stacked100CylinderBar,
        Stacked100Bar,
        Stacked100Area,
        Scatter,
        ScatterLine,
        Stock,
        Candlestick,
        Point
    }
}
