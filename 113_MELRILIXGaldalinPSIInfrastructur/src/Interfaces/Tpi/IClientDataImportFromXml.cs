/*
 * Adds a method that imports a DataTable, the type GetDataFromXml returns, for a client type,
 * office and business unit.
 */
using System;
using System.Data;

using MELRILIX.Galdalin.TPI.SDK.Client;
using MELRILIX.Galdalin.PSI.Infrastructure.Constants.Tpi;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Tpi
{
    public interface IClientDataImportFromXml : IDataImportFromXml
    {
        void ImportDataFromXml(DataTable dtblXmlData, ClientType clientType, Guid officeGuid, Guid businessGuid);
    }
}
