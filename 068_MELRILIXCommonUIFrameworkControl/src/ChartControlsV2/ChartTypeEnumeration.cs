/*
 * Lists the chart series kinds a chart can be switched between, as a plain enum with implicit
 * values.
 */
namespace MELRILIX.CommonUIFramework.Controls.ChartControlsV2
{
    /// <summary>
    /// No member has an explicit value, so each takes its position from 0: Bubble_Series is 0,
    /// Bar_Series 1 and Pie_Series 37, and inserting or reordering members shifts every later
    /// integer.
    /// </summary>
    public enum ChartTypeEnumeration
    {
        Bubble_Series,
        /// <summary>
        /// Each of Bar, Column, Area, Line, Spline and Spline_Area is followed by its stacked and
        /// stacked-100 variants.
        /// </summary>
        Bar_Series,
        Stacked_Bar_Series,
        Stacked_100_Bar_Series,
        Column_Series,
        Stacked_Column_Series,
        Stacked_100_Column_Series,
        Area_Series,
        Stacked_Area_Series,
        Stacked_100_Area_Series,
        Line_Series,
        Stacked_Line_Series,
        Stacked_100_Line_Series,
        Spline_Series,
        Stacked_Spline_Series,
        Stacked_100_Spline_Series,
        Spline_Area_Series,
        Stacked_Spline_Area_Series,
        Stacked_100_Spline_Area_Series,
        Point_Series,
        Step_Line_Series,
        Step_Area_Series,
        Range_Column_Series,
        Range_Area_Series,
        Waterfall_Series,
        Polar_Area_Series,
        Polar_Line_Series,
        Polar_Spline_Series,
        Polar_Spline_Area_Series,
        Polar_Scatter_Series,
        Radial_Line_Series,
        Radial_Area_Series,
        Radial_Column_Series,
        Radial_Pie_Series,
        Scatter_Series,
        Scatter_Line_Series,
        Scatter_Spline_Series,
        Pie_Series
    }
}
