/*
 * Takes an XML data contract string and returns either its column schema or its rows as a
 * DataTable.
 */
using System.Collections.Generic;

using System.Data;

using MELRILIX.Galdalin.TPI.SDK.Client;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IDataImportFromXml
    {
        List<IColumn> GetTableSchemaFromXml(string xmlDataContract);
        DataTable GetDataFromXml(string xmlDataContract);
    }
}
