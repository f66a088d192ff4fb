/*
 * Client data contract whose source is the XML string in XmlData.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IClientXMLDataContract : IClientDataContract, IDataContract, IDataContractCommon
    {
        string XmlData { get; set; }
    }
}
