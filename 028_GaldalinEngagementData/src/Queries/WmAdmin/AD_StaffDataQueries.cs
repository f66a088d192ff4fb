/*
 * Reads AD_Staff rows for one staff GUID and maps each to an AD_StaffDataModel. Each GetAll call
 * builds a fresh data context from the injected factory, runs one parameterised select on the
 * admin connection and passes every reader row through ToDataModel. The context, command and
 * reader are all disposed before the list is returned.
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

	public class AD_StaffDataQueries
	{
	  /// <summary>
	  /// Called once per query, so no context or connection is held between calls.
	  /// </summary>
	  private readonly Func<ISqlDataContext> _dataContextFactory;

	  public AD_StaffDataQueries(Func<ISqlDataContext> dataContextFactory)
	  {
	    _dataContextFactory = dataContextFactory;
	  }

	  public List<AD_StaffDataModel> GetAll(System.Guid guid)
      {
        // Stays empty, and is still returned, when no row has the given StaffGuid.
        var list = new List<AD_StaffDataModel>();

        using (var _dataContext = _dataContextFactory())
        {
          var connection = _dataContext.GetAdminConnection();

          using (var command = new SqlCommand(
          @"
select 
    * 
from 
    AD_Staff  with (NOLOCK) 
where 
    StaffGuid = @StaffGuid;
", connection))
          {
            command.AddWithValue("@StaffGuid", guid);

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

	  private AD_StaffDataModel ToDataModel(SqlDataReader reader)
	  {
		return new AD_StaffDataModel
		{
            StaffGuid = reader.GetGuid("StaffGuid"),
            AD_StaffGuid = reader.GetGuid("AD_StaffGuid"),
            AD_LastModifiedDate = reader.GetDateTime("AD_LastModifiedDate"),
            LocalLastModifiedDate = reader.GetDateTime("LocalLastModifiedDate"),
            lastchangeddate = reader.GetDateTime("lastchangeddate"),
            dbflag = reader.GetShort("dbflag"),
		};
	  }

	}
}
