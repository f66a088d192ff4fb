/*
 * Maps a SqlDataReader's data to an OfficeClientDataModel or an LFR_ClientDataModel, with one
 * method for each target model.
 */
using System.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Enums;

namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public interface ISharedDataReaderTranslations
{
    OfficeClientDataModel ToOfficeClientDataModel(SqlDataReader reader);
    LFR_ClientDataModel ToLFRClientDataModel(SqlDataReader reader);
}
