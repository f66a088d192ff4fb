/*
 * Client data contract for Excel input; adds the workbook file path and the sheet name.
 */
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IClientExcelDataContract : IClientDataContract, IDataContract, IDataContractCommon
    {
        string ExcelFilePath { get; set; }

        string ExcelSheetName { get; set; }
    }
}
