/*
 * Reads rows of the LU_StaffTitle table over the admin connection of a data context that each
 * method creates from the injected factory and disposes before returning. Full-row reads all pass
 * through ToDataModel, while key reads return only stafftitleid values as shorts. The keyed bulk
 * lookup copies the requested keys into a session temporary table and joins against it, so the
 * create, the copy and the join must all run on one connection. Paging appends a clause built from
 * the sort hint and OrderBy, and the command then receives matching paging parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    [Log]
    public class PositionDataQueries: IPositionDataQueries
    {
        /// <summary>
        /// Called once per public method; each call yields a fresh context that the method's using
        /// block disposes.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;
        public PositionDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory; 
        }
        
        public List<LU_StaffTitleDataModel> GetAll()
        {
            var dm = new List<LU_StaffTitleDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand(@"
select 
    * 
from 
    LU_StaffTitle  with (NOLOCK)
", connection))
                {
                    // Every returned row is mapped and appended in reader order; an empty table
                    // gives an empty list, not null.
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while(reader.Read())
                        {
                            LU_StaffTitleDataModel m = ToDataModel(reader);
                            dm.Add(m);
                        }
                    }
                }
            }
            
            return dm;
        }

        public List<LU_StaffTitleDataModel> GetAll(List<short> keys)
        {
            var dm = new List<LU_StaffTitleDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                // The anonymous object exists only so nameof yields "stafftitleid", keeping the
                // DataTable column name and the joined column name in step.
                var bulkTableDefn = new 
                {
                    stafftitleid = default(short)
                };
                
                using (var bulkCopy = new SqlBulkCopy(connection))
                {
                    var dt = new DataTable(); 
                    // Int16 matches the short keys, so each row value needs no conversion before
                    // the bulk copy.
                    var column = dt.Columns.Add(nameof(bulkTableDefn.stafftitleid), typeof(System.Int16));
                    column.AllowDBNull = false;
                    // Duplicate keys are accepted, and the inner join then returns the matching
                    // staff title once per copy of the key.
                    column.Unique = false;
                    
                    // Create the Temp Table....
                    using (var cmd = new SqlCommand(dt.BuildSqlCreateTableStatement("keys"), connection))
                    {
                        // The temporary table must exist before WriteToServer targets "#keys" on
                        // the same connection.
                        cmd.ExecuteNonQuery();
                    }
                    
                    
                    // An empty key list writes no rows, so the join below returns an empty list.
                    foreach (var key in keys)
                    {
                        var row = dt.NewRow();
                        row[nameof(bulkTableDefn.stafftitleid)] = key;
                        dt.Rows.Add(row);
                    }
                    
                    bulkCopy.DestinationTableName = ("#keys");
                    bulkCopy.WriteToServer(dt);
                }
            
                // This runs after the bulk copy is disposed but on the same connection, which
                // keeps the session's #keys table visible to the join.
                using (var cmd = new SqlCommand(@"
SELECT 
    LU_StaffTitle.* 
FROM 
    LU_StaffTitle WITH (NOLOCK)
INNER JOIN #keys ON
    LU_StaffTitle.stafftitleid = #keys.stafftitleid
", connection))
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while(reader.Read())
                    {
                        LU_StaffTitleDataModel m = ToDataModel(reader);
                        dm.Add(m);
                    }
                }
                
            }
            
            return dm;
        }
        
        public List<short> GetAllKeys()
        {
            var keys = new List<short>();
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand(@"
SELECT 
    stafftitleid 
FROM 
    LU_StaffTitle WITH (NOLOCK)
", connection))
                using (SqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Column 0 is the only selected column, stafftitleid.
                        var key = reader.GetShort(0);
                        keys.Add(key);
                    }
                }
            }

            return keys;
        }
        
        public List<short> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint)
        {
            var keys = new List<short>();
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand(@"
SELECT 
    stafftitleid 
FROM 
    LU_StaffTitle WITH (NOLOCK)
".AddPagingClause(sortHint, OrderBy), connection))
                {
                    // Supplies the parameters for the paging clause appended to the query text
                    // above, using pageNumber and pageSize as given.
                    cmd.AddPagingParameters(pageNumber, pageSize);
                    
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var key = reader.GetShort(0);
                            keys.Add(key);
                        }
                    }
                }
            }

            return keys;
        }
        
        /// <summary>
        /// The sortHint argument is not read, so every page is ordered by stafftitleid.
        /// </summary>
        private string OrderBy(SortHint sortHint)
        {
            return " order by stafftitleid ";
        }




        /// <summary>
        /// Returns null when no row matches the key, and the first row read when several do.
        /// </summary>
        public LU_StaffTitleDataModel Get(short key)
        {
            var dm = new List<LU_StaffTitleDataModel>();
            using (var dataContext = _dataContextFactory())
            {
                var connection = dataContext.GetAdminConnection();
                using (var cmd = new SqlCommand(@"
select 
    * 
from 
    LU_StaffTitle  with (NOLOCK)
where 
    stafftitleid = @key
", connection))
                {
                    cmd.AddWithValue("@key", key);
                    using (SqlDataReader reader = cmd.ExecuteReader())
                    {
                        while(reader.Read())
                        {
                            LU_StaffTitleDataModel m = ToDataModel(reader);
                            dm.Add(m);
                        }
                    }
                }
            }
                
            return dm.FirstOrDefault();
        }

        /// <summary>
        /// Columns are read by name, so column order in "select *" does not matter; dbflag and
        /// lastchangeddate are read into nullable fields, the other four through GetShort and
        /// GetString.
        /// </summary>
        private LU_StaffTitleDataModel ToDataModel(SqlDataReader reader)
        {
            return new LU_StaffTitleDataModel()
            {
                stafftitleid = reader.GetShort("stafftitleid"),
                accams_acctnum = reader.GetString("accams_acctnum"),
                name = reader.GetString("name"),
                description = reader.GetString("description"),
                dbflag = reader.GetNullableShort("dbflag"),
                lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
				};            
        }
    }
}
