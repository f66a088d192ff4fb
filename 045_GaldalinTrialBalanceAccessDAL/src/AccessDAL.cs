using System;
using System.Data;
using System.Data.OleDb;
using Galdalin.CommonLibrary;


namespace Galdalin.TrialBalance.AccessDAL
{
    public class AccessDAL
    {
        private OleDbConnection m_pAccessConn;
        private string m_sConnectionString;


        #region --- constructor ---

        /// <summary>
        /// Public constructor.
        /// </summary>
        /// <param name="sAccessName">The access name.</param>
        /// <param name="sAccessPath">The access path.</param>
        /// <exception cref="System.Exception">
        /// Require Access File and Path not provided.
        /// </exception>
        [ExceptionTrace]
        public AccessDAL(string sAccessName, string sAccessPath)
        {
            // The connection is not opened here; callers must call dbConnect before any read
            // method, or those methods throw.
            m_pAccessConn = null;
            ConnectionString = string.Empty;
            // The connection string is fixed at construction; setting ConnectionString afterwards
            // takes effect only on the next dbConnect.
            ConnectionString = GetConnectionString(sAccessName, sAccessPath);
        }

        #endregion

        [ExceptionTrace]
        public string ConnectionString
        {
            get { return m_sConnectionString; }
            set { m_sConnectionString = value; }
        }

        /// <summary>
        /// Returns the Mdb connection string.
        /// </summary>
        /// <param name="sAccessName">The access name.</param>
        /// <param name="sAccessPath">The access path.</param>
        /// <exception cref="System.Exception">
        /// ERROR GetConnectionString: Require Access File and Path not provided.
        /// </exception>
        [ExceptionTrace]
        private string GetConnectionString(string sAccessName, string sAccessPath)
        {
            // Null and empty are checked separately, so either a null or an empty name or path
            // fails before any path is built; the message is the same in both cases.
            if ((sAccessName == null) || (sAccessPath == null))
            {
                throw new Exception("ERROR GetConnectionString: Require Access File and Path not provided.");
            }

            if ((sAccessName == string.Empty) || (sAccessPath == string.Empty))
            {
                throw new Exception("ERROR GetConnectionString: Require Access File and Path not provided.");
            }

            var sAccessFileName = sAccessPath;
            // A trailing backslash is added only when missing, so "C:\Data" and "C:\Data\" both
            // give "C:\Data\" before the file name is appended.
            if (sAccessPath.LastIndexOf(@"\") != (sAccessPath.Length - 1))
            {
                sAccessFileName = sAccessFileName + @"\";
            }
            sAccessFileName = sAccessFileName + sAccessName;

            const string SPROVIDER = @"Provider=Microsoft.Jet.OLEDB.4.0;";
            const string SPASSWORD = @"Jet OLEDB:Database Password=<MDB_PASSWORD>;"; // MDB Password
            const string SUSERID = @"User ID=admin;";
            var SDATASOURCE = @"Data Source=" + sAccessFileName;
            return (SPROVIDER + SPASSWORD + SUSERID + SDATASOURCE);
        }


        /// <summary>
        /// Connects to the Mdb.
        /// </summary>
        [ExceptionTrace]
        public void dbConnect()
        {
            try
            {
                // Any earlier connection is closed before being replaced, so calling dbConnect
                // twice leaves a single open connection on the new string.
                if (m_pAccessConn != null)
                {
                    if (m_pAccessConn.State == ConnectionState.Open)
                    {
                        m_pAccessConn.Close();
                    }
                    m_pAccessConn = null;
                }

                // The connection string is read at this point, so a value assigned to
                // ConnectionString after construction is used here.
                m_pAccessConn = new OleDbConnection(ConnectionString);
                m_pAccessConn.Open();
            }
            catch (Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace to this method.
                throw e;
            }
        }

        /// <summary>
        /// Closes Connection to Access
        /// </summary>
        [ExceptionTrace]
        public void dbClose()
        {
            try
            {
                // Safe to call repeatedly or before dbConnect, since a null connection is skipped
                // and the field is nulled after disposal.
                if (m_pAccessConn != null)
                {
                    if (m_pAccessConn.State == ConnectionState.Open)
                    {
                        m_pAccessConn.Close();
                    }
                    m_pAccessConn.Dispose();
                    m_pAccessConn = null;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns the vendor/firm.
        /// </summary>        
        /// <exception cref="System.Exception">
        /// Access connection object not established.
        /// </exception>
        [ExceptionTrace]
        public DataTable GetVendorType()
        {
            try
            {
                // Every read requires an open connection from dbConnect; a closed or never-opened
                // connection is rejected before any query runs.
                if ((m_pAccessConn == null) || (m_pAccessConn.State != ConnectionState.Open))
                {
                    throw new Exception("Access connection object not established.");
                }

                var dt = new DataTable("VendorType");
                var command = new OleDbCommand("select UID, Year from VendorType", m_pAccessConn);
                // The reader is closed only on success; if Load throws, it stays open until the
                // connection is closed.
                var reader = command.ExecuteReader();
                dt.Load(reader);
                reader.Close();

                return dt;
            }
            catch (Exception e)
            {                
                throw e;
            }
        }

        /// <summary>
        /// Returns the year of the vendortype.
        /// </summary>     
        /// <param name="iVendorType">Type of the Vendor row ID</param>
        /// <exception cref="System.Exception">
        /// Access connection object not established.
        /// </exception>
        [ExceptionTrace]
        public int GetVendorTypeYear(int iVendorType)
        {
            if (m_pAccessConn == null || m_pAccessConn.State != ConnectionState.Open)
            {
                throw new Exception("Access connection object not established.");                    
            }

            var iVendorTypeYear = 0;

            var dt = new DataTable("VendorType");
            // The id is an int, so formatting it into the SQL text yields only digits and a
            // possible minus sign.
            var command = new OleDbCommand($"select * from VendorType where UID = {Convert.ToString(iVendorType)}", m_pAccessConn);
            var reader = command.ExecuteReader();
            dt.Load(reader);
            // An unknown UID leaves the year at 0, as does a null or empty Year value in a found
            // row.
            if (dt.Rows.Count > 0)
            {
                iVendorTypeYear = 
                    string.IsNullOrEmpty(dt.Rows[0]["Year"].ToString()) 
                    ? 0
                    : GaldalinConvert.ToInt16(dt.Rows[0]["Year"].ToString());
            }
            reader.Close();

            return iVendorTypeYear;
        }

        /// <summary>
        /// Returns the TB Type.
        /// </summary>        
        /// <exception cref="System.Exception">
        /// Access connection object not established.
        /// </exception>
        [ExceptionTrace]
        public int GetTBType()
        {
            if (m_pAccessConn == null || m_pAccessConn.State != ConnectionState.Open)
            {
                throw new Exception("Access connection object not established.");                    
            }

            int iUID;
            try
            {
                // ExecuteScalar returns null when TBType has no rows; the result then depends on
                // how GaldalinConvert.ToInt32 handles null.
                iUID = GaldalinConvert.ToInt32(new OleDbCommand("select Top 1 Type from TBType", m_pAccessConn).ExecuteScalar());
            }
            catch (Exception e)
            {
                throw e;
            }
        
            return iUID;
        }

        /// <summary>
        /// Returns the Grouping List UID.
        /// </summary>
        /// <exception cref="System.Exception">
        /// Access connection object not established.
        /// </exception>
        [ExceptionTrace]
        public int GetGroupingListUID()
        {
            if ((m_pAccessConn == null) || (m_pAccessConn.State != ConnectionState.Open))
            {                    
                throw new Exception("Access connection object not established.");
            }

            // -1 stands for "no grouping list"; a stored UID of 0 is also mapped to -1, so callers
            // cannot tell an empty table from a UID of 0.
            var iUID = -1;
            try
            {
                iUID = GaldalinConvert.ToInt32(new OleDbCommand("SELECT TOP 1 UID FROM GroupingList", m_pAccessConn).ExecuteScalar());
                iUID = (iUID == 0 ? -1 : iUID);
            }
            catch (Exception e)
            {                    
                // The message is wrapped with the method name, but the inner exception is not
                // attached, so only its text survives.
                throw new Exception($"ERROR AccessDAL.GetGroupingListUID: {e.Message}");
            }

            return iUID;
        }

        /// <summary>
        /// Returns the distinct AccountIDs of the AccessDB AccountLinks table.
        /// </summary>
        /// <exception cref="System.Exception">
        /// Access connection object not established.
        /// </exception>
        [ExceptionTrace]
        public DataTable GetDistinctAccountIDFromAccountLinks()
        {
            if (m_pAccessConn == null || m_pAccessConn.State != ConnectionState.Open)
            {                    
                throw new Exception("Access connection object not established.");
            }

            try
            {
                var command = new OleDbCommand("SELECT DISTINCT AccountID FROM AccountLinks", m_pAccessConn);
                var reader = command.ExecuteReader();
                var dt = new DataTable("AccountLinks");
                dt.Load(reader);
                reader.Close();

                return dt;
            }
            catch (Exception e)
            {                    
                throw e;
            }
        }

        /// <summary>
        /// Returns the DataTable for the AccessDB table.
        /// </summary>
        /// <param name="strTable">AccessDB Table name</param>
        /// <param name="iTimeOut">Data TimeOut</param>
        /// <exception cref="System.Exception">
        /// Access connection object not established.
        /// </exception>
        [ExceptionTrace]
        public DataTable GetTable(string strTable, int iTimeOut)
        {
            if (m_pAccessConn == null || m_pAccessConn.State != ConnectionState.Open)
            {                    
                throw new Exception("Access connection object not established.");
            }

            if (string.IsNullOrEmpty(strTable))
            {                    
                throw new Exception("ERROR GetTable: null/empty string value provided for required string parameter.");
            }

            try
            {
                // The table name is placed directly into the SQL, so it must be a name that is
                // valid as written, bracketed if it holds spaces or reserved words.
                var command = new OleDbCommand($"select * from {strTable}", m_pAccessConn) { CommandTimeout = iTimeOut };
                var reader = command.ExecuteReader();                    
                var dt = new DataTable(strTable);
                dt.Load(reader);                    
                reader.Close();

                return dt;
            }
            catch (Exception e)
            {                    
                // Wrapping adds the table name to the message so the failing table can be seen in
                // traces.
                throw new Exception($"ERROR GetTable({strTable}): {e.Message}");
            }
        }

        /// <summary>
        /// Returns the DataTable for the AccessDB table.
        /// </summary>
        /// <param name="strTable">AccessDB Table name</param>
        /// <exception cref="System.Exception">
        /// Access connection object not established.
        /// ERROR GetTable: null/empty string value provided for required string parameter.
        /// </exception>
        [ExceptionTrace]
        public DataTable GetTable(string strTable)
        {
            if (m_pAccessConn == null || m_pAccessConn.State != ConnectionState.Open)
            {                    
                throw new Exception("Access connection object not established.");
            }

            if (string.IsNullOrEmpty(strTable))
            {                    
                throw new Exception("ERROR GetTable: null/empty string value provided for required string parameter.");
            }

            try
            {
                // No CommandTimeout is set here, so the provider default applies, unlike the other
                // overloads.
                var command = new OleDbCommand($"select * from {strTable}", m_pAccessConn);
                var reader = command.ExecuteReader();                    
                var dt = new DataTable(strTable);
                dt.Load(reader);                    
                reader.Close();

                return dt;
            }
            catch (Exception e)
            {                    
                throw e;
            }
        }

        /// <summary>
        /// Returns the DataTable for the AccessDB table wherein the data is sorted by the specified field.
        /// </summary>
        /// <param name="strTable">AccessDB Table name</param>
        /// <param name="strOrderBy">Specified field to sort by</param>
        /// <exception cref="System.Exception">
        /// Access connection object not established.
        /// ERROR GetTable: null/empty string value provided for required string parameters.
        /// </exception>
        [ExceptionTrace]
        public DataTable GetTable(string strTable, string strOrderBy)
        {
            if (m_pAccessConn == null || m_pAccessConn.State != ConnectionState.Open)
            {                    
                throw new Exception("Access connection object not established.");
            }

            if (string.IsNullOrEmpty(strTable) || string.IsNullOrEmpty(strOrderBy))
            {                    
                throw new Exception("ERROR GetTable: null/empty string value provided for required string parameters.");
            }

            try
            {
                // Both the table and the sort field go into the SQL as given; the order-by text
                // may name several fields separated by commas.
                var command = new OleDbCommand($"select * from {strTable} order by {strOrderBy}", m_pAccessConn) { CommandTimeout = 300 };
                var reader = command.ExecuteReader();                    
                var dt = new DataTable(strTable);
                dt.Load(reader);                    
                reader.Close();

                return dt;
            }
            catch (Exception e)
            {                    
                throw e;
            }
        }

        /// <summary>
        /// Returns the DataTable for the AccessDB table filtered to the condition and
        /// sorted by the specified field.
        /// </summary>
        /// <param name="strTable">AccessDB Table name</param>
        /// <param name="strCondition">Condition used to filter</param>
        /// <param name="strOrderBy">Specified field to sort by</param>
        /// <exception cref="System.Exception">
        /// ERROR GetTable: null/empty string value provided for required string parameters.
        /// </exception>
        [ExceptionTrace]
        public DataTable GetTable(string strTable, string strCondition, string strOrderBy)
        {
            // Unlike the other overloads, this one does not check the connection first, so a
            // closed or null connection surfaces as an error from OleDbCommand or ExecuteReader.
            if (string.IsNullOrEmpty(strTable) || string.IsNullOrEmpty(strCondition) || string.IsNullOrEmpty(strOrderBy))
            {                    
                throw new Exception("ERROR GetTable: null/empty string value provided for required string parameters.");
            }
            else
            {
                try
                {
                    // The condition is inserted verbatim as the WHERE clause, so callers must
                    // supply complete, correctly quoted Jet SQL.
                    var command = new OleDbCommand($"select * from {strTable} where {strCondition} order by {strOrderBy}", m_pAccessConn) { CommandTimeout = 300 };
                    var reader = command.ExecuteReader();                        
                    var dt = new DataTable(strTable);
                    dt.Load(reader);                        
                    reader.Close();

                    return dt;
                }
                catch (Exception e)
                {                        
                    throw e;
                }
            }
        }

        /// <summary>
        /// Returns whether the specified AccessDB table exists.
        /// </summary>
        /// <param name="strTable">AccessDB Table name</param>
        /// <exception cref="System.Exception">
        /// ERROR IsTableExists: Access connection object not established.
        /// ERROR IsTableExists: null/empty string value provided for required string parameter.
        /// </exception>
        [ExceptionTrace]
        public bool IsTableExists(string strTable)
        {
            if (m_pAccessConn == null || m_pAccessConn.State != ConnectionState.Open)
            {                    
                throw new Exception("ERROR IsTableExists: Access connection object not established.");
            }

            if (string.IsNullOrEmpty(strTable))
            {                    
                throw new Exception("ERROR IsTableExists: null/empty string value provided for required string parameter.");
            }

            // This starts as true and is cleared only when the schema query returns no rows.
            var bResults = true;

            try
            {
                // The restriction array is catalog, schema, table name and table type; "TABLE"
                // limits the match to user tables, so views and system tables report false.
                var dtTableExist = m_pAccessConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, strTable, "TABLE" });
                if (dtTableExist.Rows.Count == 0)
                {
                    bResults = false;
                }
            }
            catch (Exception e)
            {
                throw new Exception($"ERROR IsTableExists({strTable}): {e.Message}");
            }

            return bResults;
        }        

    }

}
