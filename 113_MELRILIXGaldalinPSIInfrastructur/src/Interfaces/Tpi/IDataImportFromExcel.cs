/*
 * Lists the worksheets of an Excel file, reads one worksheet's column schema, and loads that
 * worksheet's rows into a DataTable.
 */
using System.Collections.Generic;
using System.Data;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IDataImportFromExcel
    {
        List<string> GetWorksheetsFromExcel(string excelFileName);

        List<IColumn> GetTableSchemaFromExcel(string excelFileName, string worksheetName);

        DataTable GetDataFromExcel(string excelFileName, string worksheetName);
    }
}
