/*
 * Reads rows of the LFR table over the admin connection of a data context made by the injected
 * factory on each call, and maps each row to LFRDataModel through one shared mapper. Callers can
 * get every row, every key, a page of keys, one row by key, or one row by staff and machine. The
 * keyed bulk read copies the requested keys into a temp table with SqlBulkCopy and then joins
 * against it, so creating the table, copying and reading all run on the same connection in that
 * order. Single-row lookups return null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System.Data.SqlClient;
using System.Data;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;


namespace Galdalin.Engagement.Data.Queries.WmAdmin;

public class LocalFileRoomDataQueries : ILocalFileRoomDataQueries
{
    /// <summary>
    /// Invoked once per public call, and the context it yields is disposed when that call ends, so
    /// calls share no connection or temp-table state.
    /// </summary>
    private readonly Func<ISqlDataContext> _dataContextFactory;

    public LocalFileRoomDataQueries(Func<ISqlDataContext> dataContextFactory)
    {
        _dataContextFactory = dataContextFactory;
    }

    public List<LFRDataModel> GetAll()
    {
        var dataModels = new List<LFRDataModel>();

        using (var dataContext = _dataContextFactory())
        {
            var connection = dataContext.GetAdminConnection();
            using (var readCommand = new SqlCommand(
                       @"
select 
    * 
from 
    LFR with (NOLOCK)
"
                       ,connection))
            using (var reader = readCommand.ExecuteReader())
            {
                while (reader.Read())
                {
                    var dataModel = ToDataModel(reader);
                    dataModels.Add(dataModel);
                }
            }
        }
        return dataModels;
    }
    
    /// <summary>
    /// Keys travel as rows of a temp table instead of one SQL parameter each. An empty list copies
    /// nothing and returns an empty list. The key column allows duplicates, so a key passed twice
    /// yields its row twice through the join.
    /// </summary>
    public List<LFRDataModel> GetAll(List<FileRoomGuid> keys)
    {
        var dataModels = new List<LFRDataModel>();

        using (var dataContext = _dataContextFactory())
        {
            var connection = dataContext.GetAdminConnection();
            using (var bulkCopy = new SqlBulkCopy(connection))
            {
                var keyTable = new DataTable();
                // The column name and Guid type must match what the join below reads as
                // #keys.lfrguid.
                var lfrguidCol = keyTable.Columns.Add("lfrguid", typeof(System.Guid));
                lfrguidCol.AllowDBNull = false;
                lfrguidCol.Unique = false;
 
                // The destination table has to exist before WriteToServer runs. It is created on
                // this same connection because a # table is visible only to the session that made
                // it.
                using (var createCommand = new SqlCommand(keyTable.BuildSqlCreateTableStatement("keys"),connection))
                {
                    createCommand.ExecuteNonQuery();
                }
            
                foreach (var key in keys)
                {
                    var row = keyTable.NewRow();
                    // FileRoomGuid is cast to Guid so the value matches the DataTable column type
                    // declared above.
                    row["lfrguid"] = (Guid)key;
                    keyTable.Rows.Add(row);
                }
            
                bulkCopy.DestinationTableName = "#keys";
                bulkCopy.WriteToServer(keyTable);
            }
            
            // Runs on the connection that filled #keys; the inner join keeps only LFR rows whose
            // lfrguid was copied, and keys with no row are skipped.
            using (var readCommand = new SqlCommand(
                       @"
SELECT 
    LFR.* 
FROM 
    LFR WITH (NOLOCK)
INNER JOIN #keys ON
    LFR.lfrguid = #keys.lfrguid
"
                       ,connection))
            using (var reader = readCommand.ExecuteReader())
            {
                while (reader.Read())
                {
                    var dataModel = ToDataModel(reader);
                    dataModels.Add(dataModel);
                }
            }           
        }      
        return dataModels;
    }

    
    public List<FileRoomGuid> GetAllKeys()
    {
        var guids = new List<FileRoomGuid>();
        using (var dataContext = _dataContextFactory())
        {
            var connection = dataContext.GetAdminConnection();
            using (var readCommand = new SqlCommand(
                       @"
SELECT 
    lfrguid 
FROM 
    Lfr WITH (NOLOCK)
"
                       ,connection))
            using (var reader = readCommand.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Column 0 is the only column selected, so the reader's first field is the
                    // key.
                    var key = (FileRoomGuid) reader.GetGuid(0);
                    guids.Add(key);
                }
            }
        }
        return guids;
    }

    /// <summary>
    /// Maps only the first row the reader yields; returns null after the using blocks when no row
    /// has that key.
    /// </summary>
    public LFRDataModel Get(FileRoomGuid fileRoomGuid)
    {
        using (var dataContext = _dataContextFactory())
        {
            var connection = dataContext.GetAdminConnection();
            using (var readCommand = new SqlCommand(
                       @"
select 
    * 
from 
    LFR with (NOLOCK) 
where 
    lfrguid = @fileRoomGuid
"
                       ,connection))
            {
                readCommand.AddWithValue("@fileRoomGuid", (Guid)fileRoomGuid);
                using (var reader = readCommand.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        return  ToDataModel(reader);
                    }
                }            
            }
        }
        return null;
    }

    /// <summary>
    /// The base query is wrapped by PagingHelper together with OrderBy, and the matching paging
    /// parameters are added to the same command before execution.
    /// </summary>
    public List<FileRoomGuid> GetPageKeys(int pageNumber, int pageSize, SortHint sortHint)
    {
        var guids = new List<FileRoomGuid>();
        using (var dataContext = _dataContextFactory())
        {
            var connection = dataContext.GetAdminConnection();
            using (var readCommand = new SqlCommand(
                       PagingHelper.AddPagingClause(
                           @"
SELECT 
    lfrguid 
FROM 
    Lfr WITH (NOLOCK)
", sortHint, OrderBy), connection))
            {
                PagingHelper.AddPagingParameters(readCommand,pageNumber,pageSize);
                using (var reader = readCommand.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var key = (FileRoomGuid) reader.GetGuid(0);
                        guids.Add(key);
                    }
                } 
            }
        }
        return guids;
    }
    
    /// <summary>
    /// Rows with disabled = 1 are excluded, and so are rows where disabled is NULL, since NULL != 1
    /// is not true in SQL. Only the first matching row is mapped; no match returns null.
    /// </summary>
    public LFRDataModel Get(StaffGuid staffGuid, string machine)
    {
        using (var dataContext = _dataContextFactory())
        {
            var connection = dataContext.GetAdminConnection();
            using (var readCommand = new SqlCommand(
                       @"
select 
    * 
from 
    LFR with (NOLOCK) 
where 
    staffguid = @staffGuid and location = @machineName and disabled != 1;
"
                       ,connection))
            {
                readCommand.AddWithValue("@staffGuid", (Guid)staffGuid);
                readCommand.AddWithValue("@machineName", machine);
                using (var reader = readCommand.ExecuteReader())
                {
                    if (reader.Read())
                    {
                        return  ToDataModel(reader);
                    }
                }            
            }
        }
        return null;

    }
    
    /// <summary>
    /// sortHint is ignored, so every page is ordered by lfrguid.
    /// </summary>
    private string OrderBy(SortHint sortHint)
    {
        return " order by lfrguid ";
    }

    /// <summary>
    /// Columns are read by name, so the select * column order does not matter to the mapping. The
    /// nullable getters fill the nullable properties, while GetGuid, GetString and GetBool fill the
    /// rest.
    /// </summary>
    private LFRDataModel ToDataModel(SqlDataReader reader)
    {
        return new LFRDataModel
        {
            lfrguid = reader.GetGuid("lfrguid"),
            lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
            dbflag = reader.GetNullableShort("dbflag"),
            version = reader.GetNullableDouble("version"),
            location = reader.GetString("location"),
            title = reader.GetString("title"),
            DefaultLFR = reader.GetBool("DefaultLFR"),
            LastLogOnDate = reader.GetNullableDateTime("LastLogOnDate"),
            ShareLFRFlag = reader.GetBool("ShareLFRFlag"),
            disabled = reader.GetBool("disabled"),
            lfrname = reader.GetString("lfrname"),
            lfrsharepath = reader.GetString("lfrsharepath"),
            localflag = reader.GetNullableBool("localflag"),
            staffguid = reader.GetGuid("staffguid"),
            ItemXML = reader.GetString("ItemXML")
        };
    } 
}
