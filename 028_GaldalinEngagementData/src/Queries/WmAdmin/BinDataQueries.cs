/*
 * Reads Bin rows from the admin database in four ways: all rows, only their BinGuid keys, a chosen
 * set by GUID, or the one bin marked active in BinConfiguration. Every query method takes a fresh
 * data context from the injected factory, runs its SQL on the admin connection and disposes
 * everything before returning. Rows are mapped through ToDataModel. The keyed GetAll first loads
 * the requested GUIDs into a #keys temporary table with SqlBulkCopy and then joins Bin against it,
 * all on one connection.
 */
namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using Galdalin.CommonLibrary.Aspects;
	using Galdalin.CommonLibrary.Data;
	using Galdalin.CommonLibrary.Data.SqlClient;
	using Galdalin.Engagement.Data.DataModels.WmAdmin;

	public class BinDataQueries : IBinDataQueries, IDataQueries<System.Guid, BinDataModel>
	{
	  private readonly Func<ISqlDataContext> _dataContextFactory;

	  public BinDataQueries(Func<ISqlDataContext> dataContextFactory)
	  {
	    _dataContextFactory = dataContextFactory;
	  }

	  public List<BinDataModel> GetAll()
      {
        var list = new List<BinDataModel>();

        using (var _dataContext = _dataContextFactory())
        {
          var connection = _dataContext.GetAdminConnection();

          using (var command = new SqlCommand(
          @"
SELECT 
    * 
FROM 
    Bin  WITH (NOLOCK)
", connection))
          {

            using (var reader = command.ExecuteReader())
            {
              while (reader.Read())
              {
			  var dataModel = ToDataModel(reader);
                list.Add(dataModel);
              }
            }
          }
        }

        return list;
      }

	  /// <summary>
	  /// A null keys list throws at the foreach after the temporary table has already been created.
	  /// An empty list leaves #keys empty and so gives an empty result.
	  /// </summary>
	  public List<BinDataModel> GetAll(List<System.Guid> keys)
      {
        var list = new List<BinDataModel>();

        using (var _dataContext = _dataContextFactory())
        {
          var connection = _dataContext.GetAdminConnection();

		  using (var sqlBulkCopy = new SqlBulkCopy(connection))
		  {
		    var keysLookup = new DataTable();
            var column = keysLookup.Columns.Add("BinGuid", typeof(System.Guid));
            column.AllowDBNull = false;
            // Unique is false, so duplicate keys are kept: passing the same GUID twice puts two
            // rows in #keys, and the inner join then returns that bin twice.
            column.Unique = false;

		    // Creates the temporary table before the bulk copy writes to #keys. A #-prefixed table
		    // lives only in the session that made it, so the create, the bulk copy and the join
		    // must all run on this same connection.
		    using (var cmd = new SqlCommand(keysLookup.BuildSqlCreateTableStatement("keys"), connection))
		    {
		      cmd.ExecuteNonQuery();
		    }

		    foreach (var key in keys)
		    {
		      var row = keysLookup.NewRow();
		      row["BinGuid"] = key.ToString();
		      keysLookup.Rows.Add(row);
		    }

		    sqlBulkCopy.DestinationTableName = "#keys";
		    sqlBulkCopy.WriteToServer(keysLookup);

		  }

          using (var command = new SqlCommand(
          @"
SELECT 
    Bin.* 
FROM 
    Bin WITH (NOLOCK)
INNER JOIN #keys ON
    Bin.BinGuid = #keys.BinGuid
", connection))
          {

            using (var reader = command.ExecuteReader())
            {
              while (reader.Read())
              {
			  var dataModel = ToDataModel(reader);
                list.Add(dataModel);
              }
            }
          }
        }

        return list;
      }

	  public List<System.Guid> GetAllKeys()
        {
          var list = new List<System.Guid>();

          using (var _dataContext = _dataContextFactory())
          {
            var connection = _dataContext.GetAdminConnection();

            using (var command = new SqlCommand(@"
SELECT 
    BinGuid 
FROM 
    Bin WITH (NOLOCK)
", connection))
            {

              using (var reader = command.ExecuteReader())
              {
                while (reader.Read())
                {
                  var key = reader.GetGuid("BinGuid");

				  list.Add(key);
  
                }
              }
            }
          }

          return list;
        }


	  public BinDataModel GetActiveBin()
      {
        using (var _dataContext = _dataContextFactory())
        {
          var connection = _dataContext.GetAdminConnection();

          using (var command = new SqlCommand(
@"
SELECT 
    Bin.* 
FROM 
    Bin  WITH (NOLOCK)
INNER JOIN BinConfiguration WITH (NOLOCK)
ON BinConfiguration.ActiveBin = Bin.BinGuid
", connection))
          {

            using (var reader = command.ExecuteReader())
            {
              // Only the first joined row is returned. The query has no ORDER BY, so when several
              // BinConfiguration rows point at existing bins, it does not fix which one comes
              // first. Returning here still disposes the reader, command and context.
              while (reader.Read())
              {
                return ToDataModel(reader);
              }
            }
          }
        }
	    // Reached when no BinConfiguration.ActiveBin matches a Bin row, including when either
	    // table is empty.
	    return null;
      }

	  private BinDataModel ToDataModel(SqlDataReader reader)
	  {
		return new BinDataModel
		{
            BinDBName = reader.GetString("BinDBName"),
            BinGuid = reader.GetGuid("BinGuid"),
            BinName = reader.GetString("BinName"),
            CreateDateTime = reader.GetDateTime("CreateDateTime"),
            DBFlag = reader.GetShort("DBFlag"),
            Full = reader.GetBool("Full"),
            LastChangedDate = reader.GetNullableDateTime("LastChangedDate"),
            MaxBinders = reader.GetInt("MaxBinders"),
            MDBSize = reader.GetNullableInt("MDBSize"),
            Offline = reader.GetBool("Offline"),
            Path = reader.GetString("Path"),
            ServerGuid = reader.GetNullableGuid("ServerGuid"),
		};
	  }

	}
}
