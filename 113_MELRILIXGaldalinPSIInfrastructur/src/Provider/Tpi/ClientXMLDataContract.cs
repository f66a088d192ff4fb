/*
 * Client data contract that carries its data as an XML string, alongside the fields of its base
 * client contract.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    public class ClientXMLDataContract : ClientDataContract, IClientXMLDataContract
    {
        #region Implementation of IClientXMLDataContract

        public string XmlData { get; set; }

        #endregion
    }
}
