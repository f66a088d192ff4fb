/*
 * Converts the current row of an already positioned SqlDataReader into office-client or
 * file-room-client models by reading columns by name; it holds no state and never advances the
 * reader, so the caller drives Read.
 */
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Extensions.POSTSHARP;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    [ExceptionTransform]
    public class SharedDataReaderTranslations : ISharedDataReaderTranslations
    {
        #region ISharedDataReaderTranslations Members

        /// <summary>
        /// dbflag, lastchangeddate and version go through nullable getters, while the two guid
        /// columns are read as required values.
        /// </summary>
        public OfficeClientDataModel ToOfficeClientDataModel(SqlDataReader reader)
        {
            var dm = new OfficeClientDataModel
                         {
                             dbflag = reader.GetNullableShort("dbflag"),
                             lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
                             clientguid = reader.GetGuid("clientguid"),
                             Officeguid = reader.GetGuid("Officeguid"),
                             version = reader.GetNullableDouble("version")
                         };
            return dm;
        }

        /// <summary>
        /// Maps only the two guid columns, so any other columns in the row are ignored.
        /// </summary>
        public LFR_ClientDataModel ToLFRClientDataModel(SqlDataReader reader)
        {
            var dm = new LFR_ClientDataModel
                         {
                             clientguid = reader.GetGuid("clientguid"),
                             lfrguid = reader.GetGuid("lfrguid")
                         };
            return dm;
        }

        #endregion
    }
}
