using System;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Specifies various data type for a column
    /// </summary>
    public enum ColumnDataType
    {
        /// <summary>
        /// Date
        /// </summary>
        Date = 0,
        /// <summary>
        /// DateTime
        /// </summary>
        DateTime = 1,
        /// <summary>
        /// Decimal
        /// </summary>
        Decimal = 2,
        /// <summary>
        /// List
        /// </summary>
        List = 3,
        /// <summary>
        /// Number
        /// </summary>
        Number = 4,
        /// <summary>
        /// Text
        /// </summary>
        Text = 5,
        /// <summary>
        /// Time
        /// </summary>
        Time = 6
    }
}
