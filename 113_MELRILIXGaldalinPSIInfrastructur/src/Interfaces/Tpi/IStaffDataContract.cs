using MELRILIX.Galdalin.TPI.SDK.Staff;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides the common methods for StaffImportDataContract
    /// </summary>
    public interface IStaffDataContract : IDataContractCommon
    {
        /// <summary>
        /// Gets or Sets the template file path (for create/update)
        /// </summary>
        string TemplateFilePath
        {
            // Used by both create and update, so one contract type carries the path for either
            // import type.
            get;
            set;
        }

        /// <summary>
        /// Gets or Sets the staff import wizard type (add/update)
        /// </summary>
        StaffImportType ImportType
        {
            // The add or update choice travels in the contract, so AddStaff and UpdateStaff on the
            // adapter take the same validation result type.
            get;
            set;
        }
    }
}
