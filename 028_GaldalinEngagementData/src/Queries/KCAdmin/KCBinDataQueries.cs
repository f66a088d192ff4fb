/*
 * Reads bin rows from the KC admin connection and maps each one to a KCBinDataModel. Every public
 * method creates a data context from the injected factory and takes its connection. It then runs
 * one query, passes each row through ToDataModel, and disposes the context when the using block
 * ends. Key-filtered loading first creates a table from a one-column DataTable schema and
 * bulk-copies the keys into #keys. It then joins Bin against #keys on the same connection, because
 * a # table is visible only to the session that created it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.Engagement.Data.DataModels.KCAdmin;

namespace Galdalin.Engagement.Data.Queries.KCAdmin
{
    public class KCBinDataQueries : IKCBinDataQueries
    {
        /// <summary>
        /// The constructor only stores the factory; each query method calls it to get its own
        /// context, which that method disposes.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public KCBinDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            this._dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Returns the bin that BinConfiguration.ActiveBin points to, or null when no configuration
        /// row matches any bin.
        /// </summary>
        public KCBinDataModel GetActiveKCBin()
        {
            using (var context = _dataContextFactory())
            {
                var binDb = context.GetKcAdminConnection();

                KCBinDataModel dataModel = null;

                // NOLOCK reads without taking shared locks, so rows from transactions that have
                // not yet committed can be returned.
                using (var command = new SqlCommand($@"SELECT 
                    Bin.* 
                FROM 
                    Bin  WITH (NOLOCK)
                INNER JOIN BinConfiguration WITH (NOLOCK)
                ON BinConfiguration.ActiveBin = Bin.BinGuid
                ", binDb))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        dataModel = ToDataModel(reader);
                        // Only the first row read is used; if the join matches several bins, for
                        // example through two configuration rows, the others are ignored.
                        break;
                    }
                }

                return dataModel;
            }
        }


        /// <summary>
        /// Returns every BinGuid in Bin, or an empty list when the table has no rows.
        /// </summary>
        public List<Guid> GetAllKeys()
        {
            using (var context = _dataContextFactory())
            {
                List<Guid> keys = new List<Guid>();

                var binDb = context.GetKcAdminConnection();

                using (var command = new SqlCommand(@"
SELECT 
    BinGuid 
FROM 
    Bin WITH (NOLOCK)
", binDb))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var id = reader.GetGuid("BinGuid");
                        keys.Add(id);
                    }
                }

                return keys;
            }
        }

        /// <summary>
        /// Loads every bin; an empty table gives an empty list, not null.
        /// </summary>
        public List<KCBinDataModel> GetAll()
        {
            using (var context = _dataContextFactory())
            {
                List<KCBinDataModel> models = new List<KCBinDataModel>();

                var binDb = context.GetKcAdminConnection();

                using (var command = new SqlCommand(@"
SELECT 
    * 
FROM 
    Bin  WITH (NOLOCK)
", binDb))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dataModel = ToDataModel(reader);
                        models.Add(dataModel);
                    }
                }

                return models;
            }
        }

        /// <summary>
        /// Returns the bins whose BinGuid appears in keys, in whatever order the join yields them
        /// rather than the order of keys.
        /// </summary>
        public List<KCBinDataModel> GetAll(List<Guid> keys)
        {
            using (var context = _dataContextFactory())
            {
                List<KCBinDataModel> dm = new List<KCBinDataModel>();

                var binDb = context.GetKcAdminConnection();

                using (var sbc = new SqlBulkCopy(binDb))
                {
                    var table = new System.Data.DataTable();

                    var column = table.Columns.Add("BinGuid", typeof(Guid));

                    column.AllowDBNull = false;
                    // Duplicates are allowed, so a key passed twice joins twice and the same bin
                    // appears twice in the result.
                    column.Unique = false;

                    // The create must run before WriteToServer, which needs the destination table
                    // to exist; it runs on binDb, so the table belongs to the session that the
                    // join later uses.
                    using (var sqlCreateTableCommand = new SqlCommand(table.BuildSqlCreateTableStatement("keys"), binDb))
                    {
                        sqlCreateTableCommand.ExecuteNonQuery();
                    }

                    // With an empty keys list no rows are copied and the join returns an empty
                    // list; a null list throws here, after the table has already been created.
                    foreach (var key in keys)
                    {
                        var row = table.NewRow();

                        row["BinGuid"] = key.ToString();
                        table.Rows.Add(row);
                    }

                    // The leading # names a session-local temporary table in SQL Server, the same
                    // #keys name that the join below reads.
                    sbc.DestinationTableName = "#keys";
                    sbc.WriteToServer(table);
                }


                using (var command = new SqlCommand(@"
SELECT 
    Bin.* 
FROM 
    Bin WITH (NOLOCK)
INNER JOIN #keys ON
    Bin.BinGuid = #keys.BinGuid
", binDb))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dataModel = ToDataModel(reader);
                        dm.Add(dataModel);
                    }
                }

                return dm;
            }
        }

        /// <summary>
        /// Maps the current row; IsFullFlg keeps only the first character of the stored text, so
        /// "Y" becomes 'Y', and an empty string throws IndexOutOfRangeException.
        /// </summary>
        private KCBinDataModel ToDataModel(SqlDataReader reader)
        {
            var dataModel = new KCBinDataModel()
            {
                BinIntID = reader.GetInt("BinIntID"),
                BinName = reader.GetString("BinName"),
                DataBaseName = reader.GetString("DataBaseName"),
                DataBaseSize = reader.GetInt("DataBaseSize"),
                IsFullFlg = reader.GetString("IsFullFlg")[0],
            };

            return dataModel;
        }
    }
}
