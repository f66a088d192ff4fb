/*
 * Reads rows of the CFR_Client table over the admin connection of a data context made by an
 * injected factory, and maps each row to a CFR_ClientDataModel. Callers can fetch every full row,
 * only the cfrguid/clientguid key pairs, the rows matching a list of key pairs, or the rows of one
 * file room. The key-list lookup bulk-copies the pairs into a temporary #keys table on the same
 * connection and joins against it. The per-file-room lookup returns the context's
 * CentralFileRoomClient cache when it reports loaded, and queries the table otherwise.
 */
#pragma warning disable 108 // new keyword hiding
#pragma warning disable 114 // new keyword hiding
namespace Galdalin.Engagement.Data.Queries.WmAdmin {
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::System.Data.SqlClient;
    using global::System.Data;
    using global::Galdalin.Engagement.Infrastructure.Guids;
    using global::Galdalin.Engagement.Data.DataModels.WmAdmin;
    using global::Galdalin.CommonLibrary.Infrastructure;
    using global::Galdalin.CommonLibrary.Data;
    using global::Galdalin.CommonLibrary.Data.SqlClient;

    
    public class CentralFileRoomClientDataQueries: Galdalin.Engagement.Data.Queries.WmAdmin.ICentralFileRoomClientDataQueries {
        
        /// <summary>
        /// Invoked once at the start of each query method, and the resulting context is disposed
        /// when that method ends, so the class itself holds no connection between calls.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;
        
        public CentralFileRoomClientDataQueries( Func<ISqlDataContext> dataContextFactory)
        {
            this._dataContextFactory = dataContextFactory; 
        }
        
        /// <summary>
        /// Selects all Central File Room Client data models
        /// </summary>
        /// <returns>List of all matching models</returns>
        public List<Galdalin.Engagement.Data.DataModels.WmAdmin.CFR_ClientDataModel> GetAll()
        {
            var result = new List<Galdalin.Engagement.Data.DataModels.WmAdmin.CFR_ClientDataModel>();
            using (ISqlDataContext dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                // The NOLOCK hint lets the read proceed without waiting on locks held by other
                // transactions, so rows that are uncommitted or mid-change can appear in the
                // result.
                using (SqlCommand command = new SqlCommand(@"
select 
    * 
from 
    CFR_Client  with (NOLOCK) 
", connection))
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dataModel = ToCFR_ClientDataModel(reader);
                            result.Add(dataModel);
                        }
                    }
                }
            }
            // A table with no rows gives an empty list, not null.
            return result;
        }
        
        /// <summary>
        /// Selects all Central File Room Client data models for the provided keys
        /// </summary>
        /// <returns>List of all matching models</returns>
        public List<Galdalin.Engagement.Data.DataModels.WmAdmin.CFR_ClientDataModel> GetAll(List<(FileRoomGuid cfrGuid, ClientGuid clientGuid)> keys)
        {
            var result = new List<Galdalin.Engagement.Data.DataModels.WmAdmin.CFR_ClientDataModel>();
            using (ISqlDataContext dataContext = _dataContextFactory())
            {
                // The #keys temporary table belongs to this connection's session, so its creation,
                // the bulk copy and the join below must all run on this one connection inside this
                // one context.
                var connection = dataContext.GetAdminConnection();
            
                // create bulk copy for keys
                using (var bulkCopy = new SqlBulkCopy(connection))
                {
                    // create keys table
                    DataTable table = new DataTable();
                    // add cfr guid column
                    DataColumn cfrGuidColumn = table.Columns.Add("cfrguid", typeof(Guid));

                    // don't allow null keys
                    cfrGuidColumn.AllowDBNull = false;

                    // allow duplicates
                    cfrGuidColumn.Unique = false;

                    // add client guid column
                    DataColumn clientGuidColumn = table.Columns.Add("clientguid", typeof(Guid));

                    // don't allow null keys
                    clientGuidColumn.AllowDBNull = false;

                    // allow duplicates
                    clientGuidColumn.Unique = false;

                    // create key table
                    string createKeysTableStatement = table.BuildSqlCreateTableStatement("keys");
                    // The join query reads #keys, so the statement built from the DataTable's two
                    // columns must run before WriteToServer, or the bulk copy has no destination.
                    using (SqlCommand command = new SqlCommand(createKeysTableStatement, connection))
                    {
                        command.ExecuteNonQuery();
                    }                    
                
                    // An empty keys list leaves the table empty, and the join then returns an
                    // empty list. Because duplicates are allowed, a pair listed twice puts two
                    // rows in #keys, and the inner join returns that CFR_Client row twice.
                    foreach(var key in keys)
                    {
                        var row = table.NewRow();
                        row["cfrguid"] = key.cfrGuid.ToString();
                        row["clientguid"] = key.clientGuid.ToString();
                        table.Rows.Add(row);
                    }

                    // This name must match the temporary table the join below reads.
                    bulkCopy.DestinationTableName = "#keys";
                    bulkCopy.WriteToServer(table);
                }
            
                // A row is returned only when both guids match the same key pair. For example, a
                // pair of a right cfrguid and a wrong clientguid matches nothing. There is no
                // ORDER BY, so results need not follow the order of the keys list.
                using (SqlCommand command = new SqlCommand(@"
SELECT 
    CFR_Client.* 
FROM 
    CFR_Client WITH (NOLOCK)
INNER JOIN #keys ON
    CFR_Client.cfrguid = #keys.cfrguid AND
    CFR_Client.clientguid = #keys.clientguid
", connection))
                {
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dataModel = ToCFR_ClientDataModel(reader);
                            result.Add(dataModel);
                        }
                    }
                }                
            }
            return result;
        }
        
        /// <summary>
        /// Selects all keys in Central File Room Client table
        /// </summary>
        /// <returns>List of all keys</returns>
        public List<(FileRoomGuid cfrGuid, ClientGuid clientGuid)> GetAllKeys()
        {
            List<(FileRoomGuid cfrGuid, ClientGuid clientGuid)> result = new List<(FileRoomGuid cfrGuid, ClientGuid clientGuid)>();
            using (ISqlDataContext dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (SqlCommand command = new SqlCommand(@"
SELECT 
    cfrguid, clientguid 
FROM 
    CFR_Client  WITH (NOLOCK) 
", connection))
                {
                    // Values are read by ordinal, so position 0 must stay cfrguid and position 1
                    // clientguid, in the order the select lists them. Swapping the columns in the
                    // SQL would silently swap the two guids in every tuple.
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while(reader.Read())
                        {
                            (FileRoomGuid, ClientGuid) key = ((FileRoomGuid)reader.GetGuid(0), (ClientGuid)reader.GetGuid(1));
                            result.Add(key);
                        }
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Selects all Central File Room Client data models
        /// </summary>
        /// <param name="fileRoomGuid">File room guid to filter on</param>
        /// <returns>List of all matching models</returns>
        public List<Galdalin.Engagement.Data.DataModels.WmAdmin.CFR_ClientDataModel> GetAll(FileRoomGuid fileRoomGuid)
        {
            using (ISqlDataContext dataContext = _dataContextFactory())
            {
                // When the cache reports loaded, the result comes from it with no query, so rows
                // changed in the table after loading are not seen on this path.
                if (dataContext.CentralFileRoomClient.IsLoaded)
                {
                    // if looks like this has been loaded then use the cache
                    return dataContext.CentralFileRoomClient.GetCentralFileRoomClient(fileRoomGuid);
                }
                else
                {
                    // GetAllFromDatabase asks the factory for a second context while this one is
                    // still open, and it reads through that second context's admin connection.
                    return GetAllFromDatabase(fileRoomGuid);
                }
            } 
        }
        
        /// <summary>
        /// Selects all Central File Room Client data models from the database
        /// </summary>
        /// <param name="fileRoomGuid">File room guid to filter on</param>
        /// <returns>List of all matching models</returns>
        private List<Galdalin.Engagement.Data.DataModels.WmAdmin.CFR_ClientDataModel> GetAllFromDatabase(FileRoomGuid fileRoomGuid)
        {
            var result = new List<Galdalin.Engagement.Data.DataModels.WmAdmin.CFR_ClientDataModel>();
            using (ISqlDataContext dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                // Only rows whose cfrguid equals the given file room are returned. A file room
                // with no clients gives an empty list.
                using (SqlCommand command = new SqlCommand(@"
select 
    * 
from 
    CFR_Client  with (NOLOCK) 
where 
    cfrguid = @fileRoomGuid
", connection))
                {
                    // The guid is passed as a parameter instead of being built into the SQL text.
                    command.AddWithValue("@fileRoomGuid", fileRoomGuid);
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dataModel = ToCFR_ClientDataModel(reader);
                            result.Add(dataModel);
                        }
                    }
                }
            }
            return result;
        }
        
        /// <summary>
        /// Converts SqlDataReader to CFR_ClientDataModel
        /// </summary>
        /// <param name="reader">Sql data reader to convert</param>
        /// <returns>CFR_ClientDataModel</returns>
        private Galdalin.Engagement.Data.DataModels.WmAdmin.CFR_ClientDataModel ToCFR_ClientDataModel(SqlDataReader reader)
        {
            // Columns are looked up by name rather than position, so this mapping works for both
            // the select * queries and the joined CFR_Client.* query. The two key columns are read
            // with GetGuid, while lastchangeddate, dbflag and version go through the nullable
            // readers.
            Galdalin.Engagement.Data.DataModels.WmAdmin.CFR_ClientDataModel dataModel = new Galdalin.Engagement.Data.DataModels.WmAdmin.CFR_ClientDataModel
            {
                lastchangeddate =  reader.GetNullableDateTime("lastchangeddate"),
                dbflag =  reader.GetNullableShort("dbflag"),
                cfrguid =  reader.GetGuid("cfrguid"),
                clientguid =  reader.GetGuid("clientguid"),
                version =  reader.GetNullableDouble("version")
            };
            return dataModel;
        }
    }
}
#pragma warning restore 108 // new keyword hiding
#pragma warning restore 114 // new keyword hiding
