/*
 * Converts the current row of an open SqlDataReader into office-client and file-room-client
 * models, so query classes that receive this type through their constructor can map those rows the
 * same way. Both methods keep no state and read columns by name.
 */
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;
using Galdalin.TrialBalance.Infrastructure.Attributes;
using Galdalin.TrialBalance.Infrastructure.Extensions;
using Galdalin.TrialBalance.Infrastructure.Logging;

namespace Galdalin.TrialBalance.Data.Queries.WmAdmin
{
    [ExceptionAspect]
    public class SharedDataReaderTranslations : ISharedDataReaderTranslations
    {
        /// <summary>
        /// The reader must be on a row containing all five columns. The dbflag, lastchangeddate and
        /// version columns may be null in the row, while both GUIDs are read with non-nullable
        /// getters.
        /// </summary>
        public OfficeClientDataModel ToOfficeClientDataModel(SqlDataReader reader)
        {
            var officeClient = new OfficeClientDataModel();
            officeClient.dbflag = reader.GetNullableShort("dbflag");
            officeClient.lastchangeddate = reader.GetNullableDateTime("lastchangeddate");
            officeClient.clientguid = reader.GetGuid("clientguid");
            officeClient.Officeguid = reader.GetGuid("Officeguid");
            officeClient.version = reader.GetNullableDouble("version");
            return officeClient;
        }

        public LFR_ClientDataModel ToLFRClientDataModel(SqlDataReader reader)
        {
            var lfrClientDataModel = new LFR_ClientDataModel();
            lfrClientDataModel.clientguid = reader.GetGuid("clientguid");
            lfrClientDataModel.lfrguid = reader.GetGuid("lfrguid");
            return lfrClientDataModel;
        }
    }
}
