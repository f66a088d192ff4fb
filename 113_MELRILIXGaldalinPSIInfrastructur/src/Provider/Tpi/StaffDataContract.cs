/*
 * Base settings shared by the staff Excel, export and XML data contracts: a template file path, a
 * silent-mode flag and the SDK staff import type.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Staff;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    public class StaffDataContract : IStaffDataContract
    {
        #region Implementation of IStaffDataContract

        public string TemplateFilePath { get; set; }
        public bool SilentMode { get; set; }
        public StaffImportType ImportType { get; set; } 

        #endregion
    }
}
