namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    /// <summary>
    /// Provides common methods for the Staff Excel Import Data contract
    /// </summary>
    public interface IStaffExcelDataContract : IStaffDataContract, IDataContractCommon
    {
        /// <summary>
        /// Gets or sets the excel file path
        /// </summary>        
        string ExcelFilePath
        {
            // The path and sheet name together pick one worksheet; a workbook can hold several
            // sheets, so the path alone is not enough.
            get;
            set;
        }


        /// <summary>
        /// Gets or sets the excel sheet name
        /// </summary>        
        string ExcelSheetName
        {
            // Matches the sheet name parameter that Initialize and TotalStaff take alongside the
            // file name.
            get;
            set;
        }
    }
}
