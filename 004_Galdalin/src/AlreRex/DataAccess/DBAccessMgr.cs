using System;

using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using Galdalin.CommonLibrary;

using Galdalin.Tracing;


namespace AlreRex.DataAccess
{

	//*****************************************************************************
	/// <summary>
	///  Database access class
	/// </summary>
	//*****************************************************************************

	public class DBAccessMgr
	{
		#region Read Only Property
		/// Can use read only properties when getting an object from other classes.
		public System.String ComputerName { get { return m_ComputerName; }    }
		public System.String DatabaseName { get { return m_DatabaseName; }    }
		public System.String ConnectionString { get { return m_ConnectionString; } }

		#endregion

		public enum AdminDBType { LocalAdmin, CentralAdmin };

		private int nTimeoutValue;
		private bool bDislpayErrorMsg;

		public SqlTransaction m_Transaction;
		protected SqlConnection m_Connection;
		private System.String m_ComputerName;
		private System.String m_DatabaseName;
		private System.String m_ConnectionString;
		#region Properties

		public int TimeOutSecond
		{
			get
			{
				return nTimeoutValue;
			}
			set
			{
				nTimeoutValue = value;
			}
		}

		public bool DisplayErrorMsg
		{
			get
			{
				return bDislpayErrorMsg;
			}
			set
			{
				bDislpayErrorMsg = value;
			}
		}

		#endregion
	
		//*****************************************************************************
		//
		// Function Name : DBAccessMgr
		// Description : Special Constructor for Object 
		//
		//*****************************************************************************/
		public DBAccessMgr( string computerName, string databaseName )
		{
			m_ComputerName = computerName;
			m_DatabaseName = databaseName;

			// If the registry value SqlCxnName exists, it replaces the server name for the
			// connection and the password lookup. ComputerName still returns the constructor
			// argument.
			string strRegPath = string.Format( "Software\\SelvarenEngagement30\\Admin\\" );
			using ( var keyRoot = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( strRegPath ) )
			{
				if ( keyRoot != null )
				{
					object sqlCxnName = keyRoot.GetValue( "SqlCxnName");

					if ( sqlCxnName != null )
					{
						computerName = sqlCxnName.ToString();
					}
				}
			}

			// The instance name PROFXENGAGEMENT and the 120 second connect timeout are fixed. Only
			// the server and the catalog vary.
			m_ConnectionString = "Data Source="+computerName;
			m_ConnectionString += "\\PROFXENGAGEMENT;Initial Catalog="+DatabaseName+";connection timeout=120";

			m_ConnectionString += ";User ID=se;Password=";
			// The password is looked up with the server name that is actually used, which may be
			// the one from the registry.
			m_ConnectionString += DBPasswordManager.GetPassword(computerName);
		}

		//*****************************************************************************
		//
		// Function Name : ConnectToDB
		// Description : Connect with SQL database
		//
		//*****************************************************************************/
		public void ConnectToDB()
		{
			try
			{
				// Any earlier connection is closed and dropped first, so each call ends with a
				// single new open connection.
				if (m_Connection != null)
				{
					if (m_Connection.State == ConnectionState.Open)
						m_Connection.Close();

					m_Connection = null;
				}

				m_Connection = new SqlConnection(ConnectionString);
				m_Connection.Open();
			}
			catch(Exception exe)
			{
				GaldalinTrace.WriteException( exe );
				throw;
			}	
		}
        //*****************************************************************************
        //
        // Function Name : ExecuteGenericSQL
        //
        // Description : Generic SELECT sql 
        //
        // Return type		: public DataSet
        // Argument			: string strSQL
        //
        //*****************************************************************************/
        public DataSet ExecuteGenericSQL(string strSQL)
		{
			// The timer label includes the server, the database and the full SQL text.
			using (var timer = new FunctionTimer(m_ComputerName + " " + DatabaseName + " : " + strSQL))
			{
				try
				{
					DataSet AccessDataSet = new DataSet();
					SqlDataAdapter dataAdapter1;
					SqlCommand command1;

					//use connection to set command

					try
					{
						// This uses the current m_Connection and does not open it. ConnectToDB
						// must have been called first, and no transaction is attached.
						command1 = new SqlCommand(strSQL, m_Connection);
						
						dataAdapter1 = new SqlDataAdapter(command1);

						dataAdapter1.Fill(AccessDataSet);

						return AccessDataSet;
					}
					catch (Exception ex)
					{						
						GaldalinTrace.WriteException( ex );

						// Query errors are logged and turned into a null result instead of an
						// exception; callers must check for null.
						return null;
					}
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException( ex );

					throw;
				}
			}
		}//end sub ExecuteGenericSQL
        //*****************************************************************************
        //
        // Function Name		: ExecuteNonQuery
        //
        // Return type		: public bool 
        // Argument			: string strSQL.  
        //
        //*****************************************************************************/
        public bool ExecuteNonQuery(string strSQL)
		{
			using (var timer = new FunctionTimer(m_ComputerName + " " + DatabaseName + " : " + strSQL))
			{
				try
				{
					// Outside a transaction, every call opens a fresh connection through ConnectToDB
					// before running the command; inside one, the transaction's connection is kept.
					if ( m_Transaction == null )
						ConnectToDB();
					try
					{
						SqlCommand command1 = new SqlCommand(strSQL, m_Connection);
						// m_Transaction is null unless BeginTransaction was called. SqlCommand
						// accepts a null transaction.
						command1.Transaction = m_Transaction;
						command1.ExecuteNonQuery();
						
						return true;
					}
					catch (Exception ex)
					{
						GaldalinTrace.WriteException( ex );

						throw;
					}
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException( ex );

					throw;
				}
			}
		}
        //*****************************************************************************
        //
        // Function Name		: BeginTransaction
        //
        // Description			: Begin Transaction
        //
        // Return type		: public void 
        // Argument			: none
        //
        //*****************************************************************************/
        public void	BeginTransaction()
		{
			using ( var timer = new FunctionTimer() )
			{
				try
				{
					// This requires an open m_Connection; the transaction is then bound to that
					// connection.
					m_Transaction = m_Connection.BeginTransaction();
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException( ex );

					throw;
				}
			}
		}//end sub BeginTransaction

        //*****************************************************************************
        //
        // Function Name		: CommitTransaction
        //
        // Description			: Commit Transaction
        //
        // Return type		: public 
        // Argument			: none
        //
        //*****************************************************************************/
        public void	CommitTransaction()
		{
			using ( var timer = new FunctionTimer() )
			{
				try
				{
					m_Transaction.Commit();
					// The field is cleared so a later command does not use a finished transaction.
					m_Transaction = null;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException( ex );

					throw;
				}
			}
		}//end sub void CommitTransaction()

        //*****************************************************************************
        //
        // Function Name		: RollbackTransaction
        //
        // Description			: RollBack Transaction
        //
        // Return type		: public void 
        // Argument			: none
        //
        //*****************************************************************************/
        public void	RollbackTransaction()
		{
			using ( var timer = new FunctionTimer() )
			{
				try
				{
					m_Transaction.Rollback();
					m_Transaction = null;
				}
				catch(Exception ex)
				{
					GaldalinTrace.WriteException( ex );

					throw;
				}
			}
		}//end sub RollbackTransaction

		//*****************************************************************************
		//
		// Function Name		: Close
		//
		// Description			: close connection
		//
		// Return type		: public void 
		// Argument			: none
		//
		//*****************************************************************************/
		public void Close()
		{
			try
			{
				//close connection
				m_Connection.Close();
				// Closing the connection also ends any open transaction, so the field is cleared
				// with it.
				m_Transaction = null;
			}
			catch(Exception ex)
			{
				GaldalinTrace.WriteException( ex );

				throw;
			}
		
		}//end sub Close
	}

}
