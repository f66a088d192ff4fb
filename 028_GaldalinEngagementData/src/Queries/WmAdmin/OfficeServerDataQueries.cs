/*
 * Reads rows of the CFRServer table through an admin connection and maps each one to a
 * CFRServerDataModel with ToDataModel. The lookups cover all rows, all keys, one key, one page of
 * keys, or a given set of keys. For the set of keys, the keys are staged in #keys by bulk copy and
 * then joined against CFRServer. Every method builds and disposes its own context, so the factory
 * is the only state shared between calls, and every query reads WITH (NOLOCK).
 */
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using Galdalin.CommonLibrary.Data.SqlClient;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
  public class OfficeServerDataQueries : IOfficeServerDataQueries, IDataQueries<OfficeServerGuid, CFRServerDataModel>
  {
    /// <summary>
    /// Invoked once per query method; each context it returns is disposed before the method
    /// returns.
    /// </summary>
    private readonly Func<ISqlDataContext> _dataContextFactory;

    public OfficeServerDataQueries(Func<ISqlDataContext> dataContextFactory)
    {
      _dataContextFactory = dataContextFactory;
    }

    public List<CFRServerDataModel> GetAll()
    {
      var rv = new List<CFRServerDataModel>();
      using (var context = _dataContextFactory())
      {
        var conn = context.GetAdminConnection();
        using (var cmd = new SqlCommand(@"
select 
    * 
from 
    CFRServer with (NOLOCK) 
", conn)) 
        using (var reader = cmd.ExecuteReader())
        {
          while (reader.Read())
          {
            var val = ToDataModel(reader);
            rv.Add(val);
          }
        }
      }
      return rv;
    }

    public List<CFRServerDataModel> GetAll(List<OfficeServerGuid> keys)
    {
      var rv = new List<CFRServerDataModel>();
      using (var context = _dataContextFactory())
      {
        var conn = context.GetAdminConnection();
        // #keys is session scoped in SQL Server, so the create statement, the bulk copy and the
        // join must all use this same conn.
        using (var bulkCopy = new SqlBulkCopy(conn))
        {
          var dt = new System.Data.DataTable();
          var guidColumn = dt.Columns.Add("serverguid", typeof(Guid));
          guidColumn.AllowDBNull = false;
          // Duplicate keys are accepted. A key given twice matches its CFRServer row twice, so
          // that row appears twice in the result. An empty list writes no rows, and the join then
          // returns an empty list.
          guidColumn.Unique = false;
          // The statement built from dt's single non-null serverguid column runs before
          // WriteToServer, which then fills #keys.
          using (var cmd = new SqlCommand(dt.BuildSqlCreateTableStatement("keys"), conn))
            cmd.ExecuteNonQuery();
          foreach (var key in keys)
          {
            var row = dt.NewRow();
            // The OfficeServerGuid is cast to Guid because the DataTable column is typed as Guid.
            row["serverguid"] = (Guid)key;
            dt.Rows.Add(row);
          }
          bulkCopy.DestinationTableName = "#keys";
          bulkCopy.WriteToServer(dt);
        }
        using (
          var cmd = new SqlCommand(@"
SELECT 
    CFRServer.* 
FROM 
    CFRServer WITH (NOLOCK) 
INNER JOIN #keys ON
    CFRServer.serverguid = #keys.serverguid
", conn))
        using (var reader = cmd.ExecuteReader())
        {
          while (reader.Read())
          {
            var val = ToDataModel(reader);
            rv.Add(val);
          }
        }
      }
      return rv;
    }

    public List<OfficeServerGuid> GetAllKeys()
    {
      var rv = new List<OfficeServerGuid>();
      using (var context = _dataContextFactory())
      {
        var conn = context.GetAdminConnection();
        using (var cmd = new SqlCommand(@"
SELECT 
    serverguid 
FROM 
    CFRServer WITH (NOLOCK)
", conn))
        using (var reader = cmd.ExecuteReader())
        {
          while (reader.Read())
          {
            // Column 0 is serverguid, the only selected column; its Guid is cast back to the key
            // type.
            var val = (OfficeServerGuid)reader.GetGuid(0);
            rv.Add(val);
          }
        }
      }
      return rv;
    }

    public CFRServerDataModel Get(OfficeServerGuid officeServerGuid)
    {
      using (var context = _dataContextFactory())
      {
        var conn = context.GetAdminConnection();
        using (var cmd = new SqlCommand(@"
select 
    * 
from 
    CFRServer with (NOLOCK) 
where 
    serverguid = @officeServerGuid
", conn))
        {
          cmd.AddWithValue("@officeServerGuid", (Guid)officeServerGuid);
          using (var reader = cmd.ExecuteReader())
          {
            // Only the first matching row is mapped and returned. If the reader yields no row, the
            // method falls through to return null.
            while (reader.Read())
            {
              return ToDataModel(reader);
            }
          }
        }
      }
      return null;
    }

    public List<OfficeServerGuid> GetPageKeys(
      int pageNumber,
      int pageSize,
      SortHint sortHint)
    {
      var rv = new List<OfficeServerGuid>();
      using (var context = _dataContextFactory())
      {
        var conn = context.GetAdminConnection();
        // The base query is passed to PagingHelper together with this class's OrderBy, so the sort
        // comes from the sortHint.
        using (var cmd = new SqlCommand(
          PagingHelper.AddPagingClause(@"
SELECT 
    serverguid 
FROM 
    CFRServer WITH (NOLOCK)
", sortHint, OrderBy), conn))
        {
          // The page number and size are bound as parameters of the clause added above.
          PagingHelper.AddPagingParameters(cmd, pageNumber, pageSize);
          using (var reader = cmd.ExecuteReader())
          {
            while (reader.Read())
            {
              var val = (OfficeServerGuid)reader.GetGuid(0);
              rv.Add(val);
            }
          }
        }
      }
      return rv;
    }

    private string OrderBy(SortHint sortHint)
    {
      // Every sortHint reaches the default branch, so pages are always ordered by serverguid.
      switch (sortHint)
      {
        default:
          return " order by serverguid ";
      }
    }

    private CFRServerDataModel ToDataModel(SqlDataReader reader)
    {
      // Columns are read by name, so the column order of "select *" does not affect the mapping.
      // The Nullable readers are used for the columns that can hold NULL.
      return new CFRServerDataModel
      {
        dbflag = reader.GetNullableShort("dbflag"),
        lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
        ServerName = reader.GetString("ServerName"),
        DCDReportPath = reader.GetString("DCDReportPath"),
        Description = reader.GetString("Description"),
        lastsyncdate = reader.GetNullableDateTime("lastsyncdate"),
        localflag = reader.GetNullableBool("localflag"),
        mainflag = reader.GetNullableBool("mainflag"),
        mainflaglastchangeddate = reader.GetNullableDateTime("mainflaglastchangeddate"),
        offline = reader.GetNullableBool("offline"),
        serverguid = reader.GetGuid("serverguid"),
        title = reader.GetString("title")
      };
    }
  }
}
