/*
 * Loads the binder status lookup from SQL Server into an ArrayList of BinderStatusInfo items, one
 * per row, taken from the StatusID and Name columns. The stored procedure is chosen by the bin
 * mode held on MainWindow, so one call serves every mode.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Diagnostics;
using System.Windows.Forms;

using Galdalin.CommonLibrary.Tracing;

namespace DBBinMgr
{
	/// <summary>
	/// Summary description for DBBinderStatus.
	/// </summary>
	public class DBBinderStatus : BinDatabase
	{
		public DBBinderStatus()
		{
		}

		#region "Binder Status Info class"
		/// <summary>
		/// A status row: an integer ID plus a display name, with the name starting as an empty
		/// string.
		/// </summary>
		public class BinderStatusInfo
		{
			private	int	m_nID;
			public int ID
			{
				get{return m_nID;}
				set{m_nID = value;}
			}
			private string m_strName = "";
			public string Name
			{
				get{return m_strName;}
				set{m_strName = value;}
			}
		}// end of binder status info class
		#endregion

		/// <summary>
		/// Returns -1 if Connect fails, leaving the list untouched; otherwise the list is cleared,
		/// refilled and its count returned, and after a caught exception that count covers only the
		/// rows read before the failure.
		/// </summary>
		public int GetBinderStatus(ref ArrayList arBinderStatus)
		{
			try
			{
				if (!Connect())
					return -1;

				// clear out arraylist
				arBinderStatus.Clear();

				SqlCommand dbCommand;
				// WM and KC have their own procedures; every other mode uses the TB one.
				if (BinMgr.MainWindow.m_binMode == BinMgr.BinMode.WM)
				{
					dbCommand = new SqlCommand("USP_Admin_VW_LU_BinderStatus_Sel", m_conn);
				}
				else if (BinMgr.MainWindow.m_binMode == BinMgr.BinMode.KC)
				{
					dbCommand = new SqlCommand("USP_KC_Admin_VW_LU_BinderStatus_Sel", m_conn);
				}
				else
				{
					dbCommand = new SqlCommand("USP_TB_Admin_VW_LU_BinderStatus_Sel", m_conn);
				}

				dbCommand.CommandType = CommandType.StoredProcedure;
				dbCommand.CommandTimeout = BinMgr.MainWindow.m_nCommandTimeout;

				dbCommand.Parameters.Add("@i_FiltorOption",SqlDbType.SmallInt);
				dbCommand.Parameters["@i_FiltorOption"].Value = 2;
				IDataReader reader = dbCommand.ExecuteReader();

				while(reader.Read())
				{
					BinderStatusInfo tmpBinderStatusInfo = new BinderStatusInfo();

					tmpBinderStatusInfo.ID =  Convert.ToInt32(reader["StatusID"]);
					tmpBinderStatusInfo.Name = reader["Name"].ToString();

					arBinderStatus.Add(tmpBinderStatusInfo);
				}

				Disconnect();
			} // end of try
			catch(Exception excThrown)
			{
				GaldalinTrace.WriteException( excThrown );
				Trace.WriteLine(excThrown.Message);
			}

			return arBinderStatus.Count;
		}

	}// end of class
}
