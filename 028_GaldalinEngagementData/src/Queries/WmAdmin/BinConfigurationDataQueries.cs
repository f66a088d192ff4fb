/*
 * Loads the BinConfiguration rows belonging to one server and maps them to
 * BinConfigurationDataModel objects for IBinConfigurationDataQueries. GetAll opens a new data
 * context per call, binds the server id as @ServerID, streams the matching rows through
 * ToDataModel and disposes the reader, command and context before returning.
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

	public class BinConfigurationDataQueries : IBinConfigurationDataQueries
	{
	  /// <summary>
	  /// Invoked at the start of each query; the context it returns is owned and disposed by that
	  /// query.
	  /// </summary>
	  private readonly Func<ISqlDataContext> _dataContextFactory;

	  public BinConfigurationDataQueries(Func<ISqlDataContext> dataContextFactory)
	  {
	    _dataContextFactory = dataContextFactory;
	  }

	  public List<BinConfigurationDataModel> GetAll(int serverId)
      {
        var list = new List<BinConfigurationDataModel>();

        using (var _dataContext = _dataContextFactory())
        {
          var connection = _dataContext.GetAdminConnection();

          // WITH (NOLOCK) reads without taking shared locks, so rows that another transaction is
          // changing can come back in their uncommitted state.
          using (var command = new SqlCommand(
          @"
select 
    * 
from 
    BinConfiguration  with (NOLOCK) 
where 
    ServerID = @ServerID;
", connection))
          {
            command.AddWithValue("@ServerID", serverId);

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
	  /// Maps the reader's current row by column name, so it must only be called after Read has
	  /// returned true; it does not advance the reader.
	  /// </summary>
	  private BinConfigurationDataModel ToDataModel(SqlDataReader reader)
	  {
		return new BinConfigurationDataModel
		{
            ActiveBin = reader.GetGuid("ActiveBin"),
            AlertThreshold = reader.GetInt("AlertThreshold"),
            BinCreationStartTime = reader.GetDateTime("BinCreationStartTime"),
            BinCreationStatus = reader.GetByte("BinCreationStatus"),
            BinCreationTimeOut = reader.GetInt("BinCreationTimeOut"),
            BinderCreationTimeOut = reader.GetInt("BinderCreationTimeOut"),
            DBSizeIsLimited = reader.GetBool("DBSizeIsLimited"),
            LastChangedDate = reader.GetDateTime("LastChangedDate"),
            LastReportedDate = reader.GetDateTime("LastReportedDate"),
            MaxBinders = reader.GetInt("MaxBinders"),
            MaxDBSizeInMB = reader.GetInt("MaxDBSizeInMB"),
            ServerID = reader.GetInt("ServerID"),
            ServerName = reader.GetString("ServerName"),
            SingleBin = reader.GetBool("SingleBin"),
            WarnThreshold = reader.GetInt("WarnThreshold"),
		};
	  }

	}
}
