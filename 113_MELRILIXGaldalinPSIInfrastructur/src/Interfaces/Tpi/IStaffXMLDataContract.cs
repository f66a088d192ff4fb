namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for the Staff Xml Import Data contract
    /// </summary>
    public interface IStaffXMLDataContract : IStaffDataContract, IDataContractCommon
    {
        /// <summary>
        /// Gets or sets the xml data
        /// </summary>
        string XmlData
        {
            // Holds the XML as a string, not a parsed document, unlike the loader contracts that
            // take XmlDocument.
            get;
            set;
        }
    }
}
