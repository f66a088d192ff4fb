/*
 * Implements ISQLWMDataContext by passing every property and method straight to the Instance
 * inherited from DisposableSingletonHandle, with no state or logic of its own. WMDataContext names
 * this type as the handle for its singleton holder. Callers holding a handle therefore reach the
 * shared context's connections, settings and workpaper path.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data
{
    internal class WmDataContextHandle : DisposableSingletonHandle<ISQLWMDataContext>, ISQLWMDataContext
    {
        public string WorkpaperPath
        {
            get { return Instance.WorkpaperPath; }
        }

        public string SqlComputerName
        {
            get { return Instance.SqlComputerName; }
        }

        public string SqlInstanceName
        {
            get { return Instance.SqlInstanceName; }
        }

        public bool IsCentral
        {
            get { return Instance.IsCentral; }
        }

        public System.Data.SqlClient.SqlConnection GetAdminConnection()
        {
            return Instance.GetAdminConnection();
        }

        public System.Data.SqlClient.SqlConnection GetBinConnection(FileRoomGuid lfrGuid, BinderGuid binderGuid)
        {
            return Instance.GetBinConnection(lfrGuid, binderGuid);
        }

        public System.Data.SqlClient.SqlConnection GetBinConnection(string binDatabaseName)
        {
            return Instance.GetBinConnection(binDatabaseName);
        }
    }
}
