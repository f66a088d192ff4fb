/*
 * Staff data contract that adds an Excel file path and sheet name to the shared staff settings.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi;
using MELRILIX.Galdalin.TPI.SDK.Client;
using MELRILIX.Galdalin.TPI.SDK.Staff;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Provider.Tpi
{
    public class StaffExcelDataContract : StaffDataContract, IStaffExcelDataContract
    {
        public StaffExcelDataContract()
        {
            // The sheet name starts as an empty string rather than null, while the file path stays
            // null until set.
            this.ExcelSheetName = string.Empty;
        }
        #region Implementation of IStaffExcelDataContract

        public string ExcelFilePath {get; set;}
        public string ExcelSheetName { get; set; }

        #endregion
    }
}
