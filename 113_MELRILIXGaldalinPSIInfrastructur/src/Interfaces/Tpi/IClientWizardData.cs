/*
 * Wizard data that holds the client type as a string and the client export criteria.
 */
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IClientWizardData : IWizardData
    {
        string ClientType { get; set; }
        IClientExportCriteria ExportCriteria { get; set; }
    }
}
