/*
 * Adds a client type, an import type, a template path and a custom client type string to the
 * office, business-unit and SilentMode settings.
 */
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IClientDataContract : IDataContract, IDataContractCommon
    {
        ClientType TypeOfClient { get; set; }
        ClientImportType ImportType { get; set; }
        string TemplateFilePath { get; set; }

        string CustomClientType { get; set; }
    }
}
