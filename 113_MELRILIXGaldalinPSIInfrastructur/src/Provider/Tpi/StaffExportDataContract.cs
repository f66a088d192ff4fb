/*
 * Staff data contract that adds export settings: criteria, export type, output file path and a
 * minimal-export flag.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;
using MELRILIX.Galdalin.TPI.SDK.Staff;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    public class StaffExportDataContract : StaffDataContract, IStaffExportDataContract
    {
        public StaffExportDataContract()
        {
            // Minimal data export is on by default, so callers must set it false to turn it off.
            this.IsMinimalDataExport = true;
        }

        #region Implementation of IStaffExportDataContract


        public IStaffExportCriteria ExportCriteria { get; set; }
        public ExportType ExportType { get; set; }
        public bool IsMinimalDataExport { get; set; }
        public string OutputFilePath {get; set;}

        #endregion
    }
}
