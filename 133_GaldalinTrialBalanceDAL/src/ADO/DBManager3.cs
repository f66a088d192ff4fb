/*
 * Holds one process-wide database connection in static fields and runs queries, stored procedures
 * and updates on it, handing results back as ADO Recordset objects. SetAttribute must run first:
 * it records the provider and connection string and builds the connection through DBFactory. Every
 * other member reads that shared state, so all DBManager3 instances use the same connection, and
 * the Rtn methods are only instance wrappers over the static ones. GetDataSetSP converts its rows
 * through ConvertToRecordset, which uses TranslateType to choose each field's ADO type. The four
 * data methods catch exceptions, show the message in a message box and return null or 0 instead of
 * rethrowing.
 */
using ADODB;
using Galdalin.TrialBalance.DAL.ADO;
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;

#nullable disable
namespace Galdalin.TrialBalance.DAL.ADO
{
    internal class DBManager3
    {
        /// <summary>
        /// Static, so every instance and every static call share this one connection; it stays null
        /// until SetAttribute runs, and Open or Close called before that throws
        /// NullReferenceException.
        /// </summary>
        public static DbConnection dbConnection;
        public static string strConnectionString;
        public static DataProviderType2 dataProviderType;

        public DbConnection Connection
        {
            get
            {
                return dbConnection;
            }
        }

        public static string ConnectionString
        {
            get
            {
                return strConnectionString;
            }
        }

        public DataProviderType2 DBProvider
        {
            get
            {
                return dataProviderType;
            }
        }

        /// <summary>
        /// Builds a new connection on every call and points the static field at it; for a provider
        /// other than SqlServer or OleDb, GetConnection returns null and setting ConnectionString
        /// throws NullReferenceException.
        /// </summary>
        public static void SetAttribute(DataProviderType2 providerType, string connectionString)
        {
            DBManager3.strConnectionString = connectionString;
            DBManager3.dataProviderType = providerType;
            dbConnection = DBFactory.GetConnection(providerType);
            dbConnection.ConnectionString = connectionString;
        }

        public void SetAttributeRtn(DataProviderType2 dataProviderType, string connectionString)
        {
            DBManager3.SetAttribute(dataProviderType, connectionString);
        }

        public static void Open()
        {
            if (dbConnection.State != ConnectionState.Open)
            {
                dbConnection.Open();
            }
        }

        public void OpenRtn()
        {
            DBManager3.Open();
        }

        /// <summary>
        /// Disposes the connection whether or not it was open, so later work needs SetAttribute to
        /// build a fresh connection object.
        /// </summary>
        public static void Close()
        {
            if (dbConnection.State != ConnectionState.Closed)
            {
                dbConnection.Close();
            }
            dbConnection.Dispose();
        }

        public void CloseRtn()
        {
            DBManager3.Close();
        }

        /// <summary>
        /// Builds a text command on the shared connection without opening it here and leaves
        /// execution to ADORecordSetHelper.Open, passing the provider as its enum name, for example
        /// "SqlServer".
        /// </summary>
        public UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper GetDataSet(string sqlString)
        {
            try
            {
                DbCommand command = DBFactory.GetCommand(DBProvider);
                command.CommandText=(sqlString);
                command.Connection=(Connection);
                command.CommandType=(CommandType.Text);
                return UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper.Open(command, DBProvider.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return (UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper)null;
            }
        }

        /// <summary>
        /// Runs a stored procedure that takes two integer parameters, iTBID and iViewID, loads its
        /// rows into a DataTable and returns them as a client-side ADO Recordset; the using block
        /// disposes the adapter once that Recordset is built.
        /// </summary>
        public Recordset GetDataSetSP(string sqlString, int iparamID, int iparamID1)
        {
            using (DbDataAdapter adapter = DBFactory.GetDataAdapter(DBProvider))
            {
                try
                {
                    adapter.SelectCommand= DBFactory.GetCommand(DBProvider);
                    adapter.SelectCommand.CommandType=CommandType.StoredProcedure;
                    adapter.SelectCommand.CommandText= sqlString;
                    adapter.SelectCommand.Connection= Connection;
                    SqlParameter sqlParameter1 = new SqlParameter("iTBID", SqlDbType.Int, 10);
                    sqlParameter1.Value=iparamID;
                    adapter.SelectCommand.Parameters.Add((object)sqlParameter1);
                    SqlParameter sqlParameter2 = new SqlParameter("iViewID", SqlDbType.Int, 10);
                    sqlParameter2.Value=iparamID1;
                    adapter.SelectCommand.Parameters.Add((object)sqlParameter2);
                    DataSet dataSet = new DataSet();
                    DataTable table = new DataTable();
                    table.BeginLoadData();
                    // Fill opens the connection itself when it is closed and closes it again
                    // afterwards, so this works whether or not Open was called; BeginLoadData and
                    // EndLoadData suspend notifications and index upkeep during the load.
                    adapter.Fill(table);
                    table.EndLoadData();
                    // The table is put into a DataSet with constraints off, but only Tables[0],
                    // which is this same table, gets converted.
                    dataSet.EnforceConstraints=false;
                    dataSet.Tables.Add(table);
                    return ConvertToRecordset(dataSet.Tables[0]);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return (Recordset)null;
                }
            }
        }

        public int UpdateDataSP(
          string sqlString,
          string sUID,
          string sAccount,
          string sDescription,
          double dBalance,
          int iColumnID)
        {
            int rowsAffected = 0;
            using (DbCommand command = DBFactory.GetCommand(DBProvider))
            {
                try
                {
                    command.CommandType=CommandType.StoredProcedure;
                    command.CommandText= sqlString;
                    command.Connection= Connection;
                    // Opens the shared connection through Open(), which skips opening when the
                    // connection is already open. The connection is not closed afterwards.
                    DBManager3.Open();
                    SqlParameter[] sqlParameters = new SqlParameter[5];
                    sqlParameters[0] = new SqlParameter("@UID", SqlDbType.NVarChar);
                    sqlParameters[0].Value = sUID;
                    sqlParameters[1] = new SqlParameter("@AccountID", SqlDbType.NVarChar);
                    sqlParameters[1].Value = sAccount;
                    sqlParameters[2] = new SqlParameter("@Description", SqlDbType.NVarChar);
                    sqlParameters[2].Value = sDescription;
                    sqlParameters[3] = new SqlParameter("@Balance", SqlDbType.Float);
                    sqlParameters[3].Value = dBalance;
                    sqlParameters[4] = new SqlParameter("@ColumnID", SqlDbType.Int);
                    sqlParameters[4].Value = iColumnID;
                    command.Parameters.AddRange(sqlParameters);
                    // With SqlClient this count is -1 when the procedure sets NOCOUNT on;
                    // rowsAffected stays 0 if anything before this throws, so 0 comes back both on
                    // failure and when no row changed.
                    rowsAffected = command.ExecuteNonQuery();
                    return rowsAffected;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return rowsAffected;
                }
            }
        }

        /// <summary>
        /// Runs sqlString exactly as given, with no parameters, so every value must already be
        /// written into the text; returns the affected row count, or 0 after an error.
        /// </summary>
        public int UpdateDataQuery(string sqlString)
        {
            int rowsAffected = 0;
            using (DbCommand command = DBFactory.GetCommand(DBProvider))
            {
                try
                {
                    command.CommandType=CommandType.Text;
                    command.CommandText=sqlString;
                    command.Connection=Connection;
                    // Same rule as UpdateDataSP: the shared connection is opened if needed
                    // and stays open afterwards.
                    DBManager3.Open();
                    rowsAffected = command.ExecuteNonQuery();
                    return rowsAffected;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return rowsAffected;
                }
            }
        }

        /// <summary>
        /// Builds a disconnected Recordset in three steps: define the fields, open it with
        /// Type.Missing for source and connection, then add one record per DataRow.
        /// </summary>
        public static Recordset ConvertToRecordset(DataTable inTable)
        {
            Recordset recordset = new RecordsetClass();
            recordset.CursorLocation=CursorLocationEnum.adUseClient;
            Fields fields = recordset.Fields;
            DataColumnCollection columns = inTable.Columns;
            // Fields have to be appended before Open because ADO allows appending only on a closed
            // recordset; a column that allows DBNull gets adFldIsNullable and every other column
            // gets adFldUnspecified.
            foreach (DataColumn dataColumn in (InternalDataCollectionBase)columns)
                fields.Append(dataColumn.ColumnName, DBManager3.TranslateType(dataColumn.DataType), dataColumn.MaxLength, dataColumn.AllowDBNull ? FieldAttributeEnum.adFldIsNullable : FieldAttributeEnum.adFldUnspecified, (object)null);
            recordset.Open((object)Type.Missing, (object)Type.Missing, CursorTypeEnum.adOpenStatic, LockTypeEnum.adLockOptimistic, 0);
            foreach (DataRow row in (InternalDataCollectionBase)inTable.Rows)
            {
                recordset.AddNew(Type.Missing, Type.Missing);
                // Values are copied by position, so field order must match column order; a row (5,
                // "Cash") sets fields[0] to 5 and fields[1] to "Cash".
                for (int index = 0; index < columns.Count; ++index)
                    fields[(object)index].Value = row[index];
            }
            return recordset;
        }

        /// <summary>
        /// Matches on the full .NET type name: a System.Decimal column becomes adCurrency, while
        /// System.String and any unlisted type such as System.Guid fall through to adVarChar.
        /// </summary>
        private static DataTypeEnum TranslateType(Type columnType)
        {
            switch (columnType.UnderlyingSystemType.ToString())
            {
                case "System.Boolean":
                    return DataTypeEnum.adBoolean;
                case "System.Byte":
                    return DataTypeEnum.adUnsignedTinyInt;
                case "System.Char":
                    return DataTypeEnum.adChar;
                case "System.DateTime":
                    return DataTypeEnum.adDate;
                case "System.Decimal":
                    return DataTypeEnum.adCurrency;
                case "System.Double":
                    return DataTypeEnum.adDouble;
                case "System.Int16":
                    return DataTypeEnum.adSmallInt;
                case "System.Int32":
                    return DataTypeEnum.adInteger;
                case "System.Int64":
                    return DataTypeEnum.adBigInt;
                case "System.SByte":
                    return DataTypeEnum.adTinyInt;
                case "System.Single":
                    return DataTypeEnum.adSingle;
                case "System.UInt16":
                    return DataTypeEnum.adUnsignedSmallInt;
                case "System.UInt32":
                    return DataTypeEnum.adUnsignedInt;
                case "System.UInt64":
                    return DataTypeEnum.adUnsignedBigInt;
                default:
                    return DataTypeEnum.adVarChar;
            }
        }
    }
}
