/*
 * Fetches the binder type lookup into a caller-supplied ArrayList of BinderTypeInfo objects, one
 * per row, mapped from the BinderTypeid and description columns. Which stored procedure runs
 * depends on the bin mode stored on MainWindow.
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
	/// Summary description for DBBinderType.
	/// </summary>
	public class DBBinderType : BinDatabase
	{
		public DBBinderType()
		{
		}

		#region "Binder Type Info class"
		/// <summary>
		/// One binder type: its integer ID and a description exposed as Desc, which is empty until
		/// set.
		/// </summary>
		public class BinderTypeInfo
		{
			private	int	m_nID;
			public int ID
			{
				get{return m_nID;}
				set{m_nID = value;}
			}
			private string m_strDescription = "";
			public string Desc
			{
				get{return m_strDescription;}
				set{m_strDescription = value;}
			}
		}// end of binder type info class
		#endregion

		/// <summary>
		/// Yields -1 when Connect fails; otherwise the list is emptied before reading and its count
		/// is returned. After a caught exception the count still comes back but covers only the
		/// rows added before the error.
		/// </summary>
		public int GetBinderType(ref ArrayList arBinderType)
		{
			try
			{
				if (!Connect())
					return -1;

				// clear out arraylist
				arBinderType.Clear();

				SqlCommand dbCommand;
				// Any mode other than WM or KC uses the TB procedure; the filter option sent is
				// the same in all three modes.
				if (BinMgr.MainWindow.m_binMode == BinMgr.BinMode.WM)
				{
					dbCommand = new SqlCommand("USP_LU_BinderType_sel", m_conn);
				}
				else if (BinMgr.MainWindow.m_binMode == BinMgr.BinMode.KC)
				{
					dbCommand = new SqlCommand("USP_KC_LU_BinderType_sel", m_conn);
				}
				else
				{
					dbCommand = new SqlCommand("USP_TB_LU_BinderType_sel", m_conn);
				}

				dbCommand.CommandType = CommandType.StoredProcedure;
				dbCommand.CommandTimeout = BinMgr.MainWindow.m_nCommandTimeout;

				dbCommand.Parameters.Add("@i_FiltorOption",SqlDbType.SmallInt);
				dbCommand.Parameters["@i_FiltorOption"].Value = 2;
				IDataReader reader = dbCommand.ExecuteReader();

				while(reader.Read())
				{
					BinderTypeInfo tmpBinderTypeInfo = new BinderTypeInfo();

					tmpBinderTypeInfo.ID =  Convert.ToInt32(reader["BinderTypeid"]);
					tmpBinderTypeInfo.Desc = reader["description"].ToString();

					arBinderType.Add(tmpBinderTypeInfo);
				}

				Disconnect();
			} // end of try
			catch(Exception excThrown)
			{
				GaldalinTrace.WriteException( excThrown );
				Trace.WriteLine(excThrown.Message);
			}
			return arBinderType.Count;
		}

	}// end of class
}
