/*
 * Reads table and practice-table column schemas for a data contract, turns database type names and
 * value-map type names into enums, and exposes its query and connection string.
 */
using System.Collections.Generic;

using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IDBSchemaReaderCommon
    {
        List<IColumn> columns { get; set; }
        IDataContractCommon DataContract { get; set; }

        List<IColumn> GetTableSchema();
        List<IColumn> GetPracticeTableSchema();
        ValueMapType GetValueMapType(string valueMapType);
        ColumnDataType GetUserReadableDataType(string dbDataType);
        string GetQuery();
        string GetConnectionString();
    }
}
