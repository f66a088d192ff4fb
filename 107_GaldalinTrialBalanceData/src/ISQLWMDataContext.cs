/*
 * WM context that adds an admin connection and bin connections, located either by file room and
 * binder GUIDs or directly by database name.
 */
using Galdalin.Engagement.Data;
using Galdalin.TrialBalance.Infrastructure;
using System.Data.SqlClient;

namespace Galdalin.TrialBalance.Data
{
    /// <summary>
    /// Provides WM database access resources.
    /// </summary>
    public interface ISQLWMDataContext : Galdalin.Engagement.Data.IWMDataContext, ISQLDataContext
    {
        SqlConnection GetAdminConnection();

        SqlConnection GetBinConnection(FileRoomGuid lfrGuid, BinderGuid binderGuid);

        SqlConnection GetBinConnection(string binDatabaseName);
    }
}
