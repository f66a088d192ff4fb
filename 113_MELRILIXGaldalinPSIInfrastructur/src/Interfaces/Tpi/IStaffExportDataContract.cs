using MELRILIX.Galdalin.TPI.SDK.Client;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for the Staff Export Data contract
    /// </summary>
    public interface IStaffExportDataContract : IStaffDataContract, IDataContractCommon
    {
        /// <summary>
        /// Gets or sets the export criteria
        /// </summary>
        IStaffExportCriteria ExportCriteria
        {
            // Staff-specific criteria type, unlike the general IExportCriteria taken by the
            // adapter export methods.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the export type
        /// </summary>
        ExportType ExportType
        {
            // The ExportType enum is shared with client export, as ExportStaffToFile and
            // ExportClients show.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets whether only minimal data is exported
        /// </summary>
        bool IsMinimalDataExport
        {
            // When set, the minimal-data path applies; the adapter returns a
            // BasicStaffDataExportResult from it instead of IStaffExportResult.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the output file path
        /// </summary>
        string OutputFilePath
        {
            // Destination for file-based export; the contract also keeps the template path it
            // inherits.
            get;
            set;
        }
    }
}
