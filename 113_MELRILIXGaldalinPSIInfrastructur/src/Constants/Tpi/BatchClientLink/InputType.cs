namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi.BatchClientLink
{
    /// <summary>
    /// Specifies the input type for batch client link.
    /// </summary>
    public enum InputType
    {
        /// <summary>
        /// Default value
        /// </summary>
        Undefined,

        /// <summary>
        /// Specifies CSV data.
        /// </summary>
        CSV,

        /// <summary>
        /// Specifies XLS data.
        /// </summary>
        XLS,

        /// <summary>
        /// Specifies XLSX data.
        /// </summary>
        XLSX
    }
}
