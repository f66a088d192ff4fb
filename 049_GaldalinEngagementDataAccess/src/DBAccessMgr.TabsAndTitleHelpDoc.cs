using System;
using System.Data;
using System.Data.SqlClient;

namespace Galdalin.Engagement.DataAccess
{
    // Binder queries that the TorreZa template generator (022) and the TorreZa Word/Excel workbooks (118, 011) call
    // and that the tree declares nowhere. Each looks up the binder's bin database first, as GetWorkpapersInBinder does.
    public partial class DBAccessMgr
    {
        /// <summary>
        /// The binder's tabs (columns Tab, ParentTab, TabIndex, Name), from the bin database's USP_TabInfo with the
        /// binder and profile (LFR) GUIDs, the procedure the insert-workpaper dialog (022's FormNewWorkpaper) runs.
        /// </summary>
        public bool GetTabsInBinder(String strMachineName, Guid guidBinder, Guid guidProfile, ref DataSet myDataSet, ref string strErrMsg)
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                String strBinDB;
                if (!GetBinDBForBinder(strMachineName, AdminDBType.LocalAdmin, guidBinder, guidProfile, out strBinDB, out strErrMsg))
                {
                    return false;
                }
                SqlCommand mycom = new SqlCommand("EXEC USP_TabInfo @bid, @LfrGuid");
                mycom.Parameters.AddWithValue("@bid", guidBinder.ToString());
                mycom.Parameters.AddWithValue("@LfrGuid", guidProfile.ToString());
                if (myDataSet == null)
                {
                    myDataSet = new DataSet();
                }
                return ExecuteCommandSQL(strMachineName, strBinDB, ref mycom, ref myDataSet, out strErrMsg);
            }
        }

        /// <summary>
        /// The GUID of the binder's title help document: the binder's help file is kept in the binder folder as
        /// {GUID}.chm, so this is the id (did) of the binder's active document whose name is a .chm file.
        /// Guid.Empty when there is none or the lookup fails (strErrMsg then says why).
        /// </summary>
        public Guid GetTitleHelpDocGuid(String strMachineName, Guid guidBinder, Guid guidProfile, out string strErrMsg)
        {
            using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
            {
                DataSet ds = new DataSet();
                if (!GetWorkpapersInBinder(strMachineName, guidBinder, guidProfile, false, ref ds, out strErrMsg) || ds.Tables.Count == 0)
                {
                    return Guid.Empty;
                }
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    if (row["name"].ToString().EndsWith(".chm", StringComparison.OrdinalIgnoreCase))
                    {
                        return new Guid(row["did"].ToString());
                    }
                }
                return Guid.Empty;
            }
        }
    }
}
