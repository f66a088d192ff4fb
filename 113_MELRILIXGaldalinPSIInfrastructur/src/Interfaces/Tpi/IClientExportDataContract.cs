/*
 * Client data contract for exports; adds the export criteria, the output file path and the
 * ExportType.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IClientExportDataContract : IClientDataContract, IDataContract, IDataContractCommon
    {
        IClientExportCriteria ExportCriteria { get; set; }

        string OutputFilePath { get; set; }

        ExportType ExportType { get; set; }
    }
}
