/*
 * Client data contract that adds export settings: the criteria to apply, where the output file
 * goes, and the SDK export type, on top of its base client contract.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    public class ClientExportDataContract : ClientDataContract, IClientExportDataContract
    {
        #region Implementation of IClientExportDataContract

        public IClientExportCriteria ExportCriteria { get; set; }
        public string OutputFilePath { get; set; }
        public ExportType ExportType { get; set; }
        #endregion

    }
}
