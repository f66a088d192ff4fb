namespace MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi
{
    /// <summary>
    /// Specifies the input type for import/export
    /// </summary>
    public enum InputType
    {
        /// <summary>
        /// Specifies XML data
        /// </summary>
        Xml,
        /// <summary>
        /// Specifies MS Excel data
        /// </summary>
        Excel,
        /// <summary>
        /// Specifies DataContract data which in turn will provide the XML file.
        /// </summary>
        DataContract
    }
}
