/*
 * Reads and writes tickmark records kept in an Access (Jet) database file named tickmark.mdb
 * inside a given directory, using OleDb. The constructor stores the directory and file path, and
 * these are the only state the instance keeps. Each public method builds a connection string with
 * ConstructConnectionString, opens its own connection and runs one statement, so calls can come in
 * any order. Rows become TickmarkDataModel objects through ReadModel, which reads a ShowIndex
 * column from every row. SchemaIsValid, ShowIndexColumnExists and AddShowIndexColumn let a caller
 * inspect the table's columns and add ShowIndex to the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.OleDb;
using System.IO;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Data;

namespace Galdalin.TrialBalance.BL.Tickmarks

{

	/// <summary>
	/// Holds no connection between calls; every method opens and disposes its own connection.
	/// </summary>
	internal class TickmarkData : ITickmarkData
    {
        /// <summary>
        /// Gets the tickmark database directory.
        /// </summary>
        public string TickmarkDatabaseDirectory { get; private set; }

        /// <summary>
        /// Gets the tickmark MDB path.
        /// </summary>
        public string TickmarkMdbPath { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TickmarkData"/> class.
        /// </summary>
        /// <param name="tickmarkPath">The tickmark path.</param>
        internal TickmarkData(string tickmarkPath)
        {
            // Trailing slashes of either kind are trimmed and exactly one backslash is appended,
            // so "C:\Data/" and "C:\Data" both become "C:\Data\"; a null path throws here.
            this.TickmarkDatabaseDirectory = tickmarkPath.TrimEnd(new[] { '/', '\\' }) + "\\";
            // Path.Combine takes the untrimmed path, and it handles a trailing separator itself.
            this.TickmarkMdbPath = Path.Combine(tickmarkPath, "tickmark.mdb");
        }

        /// <summary>
        /// Gets all tickmarks.
        /// </summary>
        public List<TickmarkDataModel> AllTickmarks()
        {
            var list = new List<TickmarkDataModel>();

            // The using block disposes the connection even if Open, the query or ReadModel throws.
            using (var conn = new OleDbConnection(this.ConstructConnectionString(this.TickmarkMdbPath)))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "select * from Tickmark";

                    using (var dataReader = cmd.ExecuteReader())
                    {
                        // Every row in the table becomes one model, with no filtering or ordering,
                        // so an empty table gives an empty list.
                        while (dataReader != null && dataReader.Read())
                        {
                            var model = ReadModel(dataReader);
                            list.Add(model);
                        }
                    }
                }

                conn.Close();
            }

            return list;
        }

        /// <summary>
        /// Inserts a new tickmark.
        /// </summary>
        /// <param name="tickmarkId">The tickmark id.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="filename">The filename.</param>
        public int InsertNewTickmark(int tickmarkId, string name, string description, string filename)
        {
            // OleDb binds "?" placeholders by position, so the parameter names below are ignored
            // and the AddWithValue order must match the column order here.
            var insertStatement = "insert into Tickmark (UID, Name, Description, Filename) values (?, ?, ?, ?)";

            int recordsAffected;

            using (var conn = new OleDbConnection(this.ConstructConnectionString(this.TickmarkMdbPath)))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = insertStatement;

                    cmd.Parameters.AddWithValue("@id", tickmarkId);
                    cmd.Parameters.AddWithValue("@name", name);
                    cmd.Parameters.AddWithValue("@description", description);
                    // A null, empty or whitespace-only filename is stored as NULL rather than as
                    // text.
                    cmd.Parameters.AddWithValue("@filename", string.IsNullOrWhiteSpace(filename) ? (object)DBNull.Value : (object)filename);

                    // Gives 1 when the row is inserted.
                    recordsAffected = cmd.ExecuteNonQuery();
                }

                conn.Close();
            }

            return recordsAffected;
        }

        /// <summary>
        /// Updates a tickmark.
        /// </summary>
        /// <param name="tickmarkId">The tickmark id.</param>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="filename">The filename.</param>
        public int UpdateTickmark(int tickmarkId, string name, string description, string filename)
        {
            var updateStatement = "update Tickmark set Name = ?, Description = ?, Filename = ? where UID = ?";

            int recordsAffected;

            using (var conn = new OleDbConnection(this.ConstructConnectionString(this.TickmarkMdbPath)))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // Uses the same rule as insert: a blank or whitespace filename becomes NULL.
                    var nameToStore = string.IsNullOrWhiteSpace(filename) ? (object)DBNull.Value : (object)filename;

                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = updateStatement;
                    // The order follows the placeholders: Name, Description and Filename first,
                    // then UID last because the where clause comes last.
                    cmd.Parameters.AddWithValue("@name", name);
                    cmd.Parameters.AddWithValue("@description", description);
                    cmd.Parameters.AddWithValue("@filename", nameToStore);
                    cmd.Parameters.AddWithValue("@id", tickmarkId);

                    // Gives 0 when no row has this UID, so the caller can tell a missing tickmark
                    // from an updated one.
                    recordsAffected = cmd.ExecuteNonQuery();
                }

                conn.Close();
            }

            return recordsAffected;
        }

        /// <summary>
        /// Deletes a tickmark.
        /// </summary>
        /// <param name="tickmarkId">The tickmark id.</param>
        public int DeleteTickmark(int tickmarkId)
        {
            int recordsAffected;

            using (var conn = new OleDbConnection(this.ConstructConnectionString(this.TickmarkMdbPath)))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = "delete from Tickmark where UID = ?";
                    cmd.Parameters.AddWithValue("@id", tickmarkId);

                    // Gives 0 when the id is not present, 1 when the row was removed.
                    recordsAffected = cmd.ExecuteNonQuery();
                }

                conn.Close();
            }

            return recordsAffected;
        }

        /// <summary>
        /// Gets a new tickmark id.
        /// </summary>
        public int NewTickmarkId()
        {
            int maxTickmarkId;

            using (var conn = new OleDbConnection(this.ConstructConnectionString(this.TickmarkMdbPath)))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    // The inner query gives max(UID), which is NULL for an empty table; IIF/Isnull
                    // turns that into 0. An empty table therefore yields id 1, and a largest UID
                    // of 7 yields 8.
                    cmd.CommandText = "select IIF( Isnull(MUID), 0, MUID) from " +
                                      "(select max(UID) as MUID from Tickmark)";
                    
                    cmd.CommandType = CommandType.Text;

                    // The cast unboxes the scalar, so it only works when the provider returns the
                    // value as a 32-bit integer.
                    maxTickmarkId = (int)cmd.ExecuteScalar();
                    maxTickmarkId++;
                }

                conn.Close();
            }

            return maxTickmarkId;
        }

        /// <summary>
        /// Determines whether given tickmark exists.
        /// </summary>
        /// <param name="tickmarkId">The tickmark id.</param>
        public bool TickmarkExists(int tickmarkId)
        {
            // Ids below 1 are rejected before the database is opened, so 0 and negative ids throw
            // instead of returning false.
            if (tickmarkId < 1)
            {
                throw new ArgumentOutOfRangeException("tickmarkId");
            }

            var selectStatement = "select * from Tickmark where UID = ?";

            using (var conn = new OleDbConnection(this.ConstructConnectionString(this.TickmarkMdbPath)))
            {
                conn.Open();
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandText = selectStatement;
                    cmd.Parameters.AddWithValue("@id", tickmarkId);
                    
                    // The first row found returns true; the using blocks still dispose the reader,
                    // command and connection on that early return.
                    using (var dataReader = cmd.ExecuteReader())
                    {
                        while (dataReader != null && dataReader.Read())
                        {
                            return true;
                        }
                    }
                }

                conn.Close();
            }

            return false;
        }

        /// <summary>
        /// Determines whether tickmark name is used.
        /// </summary>
        /// <param name="excludeTickmarkId">The exclude tickmark id.</param>
        /// <param name="name">The name.</param>
        public bool TickmarkNameIsUsed(int? excludeTickmarkId, string name)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                // A null, empty or whitespace name throws before any database access.
                throw new ArgumentOutOfRangeException("name");
            }

            // With no id to exclude, -1 is used, so "UID <> -1" leaves every row with a positive
            // UID in the check; an update passes its own id so its current name doesn't count
            // against it.
            var excludeId = excludeTickmarkId ?? -1;
            name = name.ToUpperInvariant();
            // A row that matches "Name = ?" has a non-null Name, so counting UCASE(Name) gives the
            // same number as counting the matching rows.
            var selectStatement = "select count(UCASE(Name)) from Tickmark where Name = ? and UID <> ?";

            using (var conn = new OleDbConnection(this.ConstructConnectionString(this.TickmarkMdbPath)))
            {
                conn.Open();
                bool isUsed;
                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = selectStatement;
                    cmd.Parameters.AddWithValue("@name", name);
                    cmd.Parameters.AddWithValue("@id", excludeId);

                    // The count is unboxed as int, and any count above 0 means some other row
                    // already uses the name.
                    var countResult = (int)cmd.ExecuteScalar();

                    isUsed = countResult > 0;
                }

                conn.Close();
                return isUsed;
            }
        }

        /// <summary>
        /// Determines whether the schema for tickmark.mdb is valid.
        /// </summary>
        /// <param name="tickmarkMdbPath">Path to tickmark.mdb.</param>
        public bool SchemaIsValid(string tickmarkMdbPath)
        {
            // These five columns are what the Tickmark table must contain; they include ShowIndex,
            // which ReadModel reads.
            string[] tickmarkColumnNames = { "UID", "Name", "Description", "Filename", "ShowIndex" };

            try
            {
                // Uses the path argument rather than TickmarkMdbPath, so a file other than this
                // instance's can be checked.
                using (var conn = new OleDbConnection(this.ConstructConnectionString(tickmarkMdbPath)))
                {
                    conn.Open();
                    // Four null restrictions (catalog, schema, table, column) mean no filter, so
                    // the provider returns every column of every table.
                    var restrictions = new object[4];
                    var tables = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, restrictions);
                    // The schema DataTable is already in memory, so the connection can be closed
                    // before filtering.
                    conn.Close();
                    
                    if (tables == null)
                    {
                        return false;
                    }

                    // Keeps only rows of the Tickmark table whose column name is in the list,
                    // matched with == and therefore case-sensitively.
                    var columns = tables.AsEnumerable()
                        .Where(row => row.Field<string>("TABLE_NAME") == "Tickmark" &&
                                      tickmarkColumnNames.Contains(row.Field<string>("COLUMN_NAME")))
                        .ToList();

                    // Extra columns are ignored; a table lacking only ShowIndex matches 4 names,
                    // not 5, and fails.
                    return columns.Count == tickmarkColumnNames.Length;
                }
            }
            catch (Exception exception)
            {
                // Any failure, such as a missing or unreadable file, is traced and reported as an
                // invalid schema rather than thrown.
                GaldalinTrace.WriteException(exception);
            }

            return false;
        }

        /// <summary>
        /// Checks for ShowIndex by reading the result schema of a query on Tickmark, not the
        /// catalog; the name must match exactly, including case.
        /// </summary>
        public bool ShowIndexColumnExists()
        {
            var sql = "SELECT * FROM Tickmark";

            using (var conn = new OleDbConnection(this.ConstructConnectionString(TickmarkMdbPath)))
            {
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql;

                    using (var dataReader = cmd.ExecuteReader())
                    {
                        // GetSchemaTable describes the result columns with one row each, and its
                        // ColumnName column holds each name; no data rows are read.
                        var tbl = dataReader.GetSchemaTable();
                        var colName = tbl.Columns["ColumnName"];

                        foreach (DataRow row in tbl.Rows)
                        {
                            if (row[colName].ToString().Equals("ShowIndex"))
                            {
                                return true;
                            }
                        }
                    }
                }

                conn.Close();
            }

            return false;
        }

        /// <summary>
        /// Adds ShowIndex as an integer column, and existing rows get NULL in it, which ReadModel
        /// turns into 0.
        /// </summary>
        public void AddShowIndexColumn()
        {
            var sql = "ALTER TABLE Tickmark ADD COLUMN ShowIndex integer";

            using (var conn = new OleDbConnection(this.ConstructConnectionString(TickmarkMdbPath)))
            {
                conn.Open();

                using (var cmd = conn.CreateCommand())
                {
                    cmd.CommandType = CommandType.Text;
                    cmd.CommandText = sql;
                    cmd.ExecuteNonQuery();
                }
                
                conn.Close();
            }
        }

        /// <summary>
        /// Constructs the connection string.
        /// </summary>
        /// <param name="tickmarkMdbPath">The tickmark MDB path.</param>
        private string ConstructConnectionString(string tickmarkMdbPath)
        {
            // The provider name comes from JetDBHelper, and the file path goes into Data Source as
            // given.
            return string.Format("Provider={0};Data Source={1};Persist Security Info=False", JetDBHelper.Provider, tickmarkMdbPath);
        }

        /// <summary>
        /// Reads the model.
        /// </summary>
        /// <param name="dataReader">The data reader.</param>
        private static TickmarkDataModel ReadModel(IDataReader dataReader)
        {
            // ShowIndex is read by name through GetOrdinal, so the table must have that column;
            // its value is turned into text and parsed, so DBNull becomes "" and then 0.
            return new TickmarkDataModel
            {
                Id = dataReader.GetInt("UID"),
                Name = dataReader.GetString("Name"),
                Filename = dataReader.GetString("Filename"),
                Description = dataReader.GetString("Description"),
                ShowIndex = ToInt32Safely(dataReader.GetValue(dataReader.GetOrdinal("ShowIndex")).ToString()),
            };
        }
        
        /// <summary>
        /// Parses with int.TryParse: "3" gives 3, while "", "abc" or a number too large for int
        /// gives resultIfError (0 by default).
        /// </summary>
        private static int ToInt32Safely(string value, int resultIfError = 0)
        {
            int result;
            return !int.TryParse(value, out result) ? resultIfError : result;
        }
    }

}
