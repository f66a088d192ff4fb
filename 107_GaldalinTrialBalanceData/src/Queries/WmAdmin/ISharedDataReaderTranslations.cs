/*
 * Declares mappings from a SqlDataReader to either an office client model or an LFR client model.
 */
using System.Data.SqlClient;
using Galdalin.TrialBalance.Data.DataModels.WmAdmin;

namespace Galdalin.TrialBalance.Data.Queries.WmAdmin
{
    public interface ISharedDataReaderTranslations
    {
        OfficeClientDataModel ToOfficeClientDataModel(SqlDataReader reader);
        LFR_ClientDataModel ToLFRClientDataModel(SqlDataReader reader);
    }
}
