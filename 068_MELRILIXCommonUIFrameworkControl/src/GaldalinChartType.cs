namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Enumeration defined for chart types (Bar or Pie) that to be displayed.
    /// </summary>
    public enum GaldalinChartType
    {
        /// <summary>
        /// Summarized value, and displayed in Bar format.
        /// </summary>
        ColumnStacked = 10,

        /// <summary>
        /// Summarized value, and displayed in Bar format.
        /// </summary>
        ColumnStacked100 = 11,

        /// <summary>
        /// Summarized value, and displayed in Bar format.
        /// </summary>
        Column = 0,

        /// <summary>
        /// Financial Data
        /// </summary>
        OHLC = 2,

        /// <summary>
        /// Summarized value, and displayed in Bar format.
        /// </summary>
        BarStacked = 15,

        /// <summary>
        /// Summarized value, and displayed in Bar format.
        /// </summary>
        BarStacked100 = 16,

        /// <summary>
        /// Summarized value, and displayed in Bar format.
        /// </summary>
        Bar = 3,

        /// <summary>
        /// Summarized value, and displayed in Line format.
        /// </summary>
        Line = 4,

        /// <summary>
        /// Summarized value, and displayed in Pie format.
        /// </summary>
        Pie = 6,

        /// <summary>
        /// Summarized value, and displayed in Scatter format.
        /// </summary>
        Scatter = 7,
        
        /// <summary>
        /// Summarized value, and displayed in Marimekko format.
        /// </summary>
        Marimekko = 8,

        /// <summary>
        /// Financial Data
        /// </summary>
        Candlestick = 9,
    }
}
