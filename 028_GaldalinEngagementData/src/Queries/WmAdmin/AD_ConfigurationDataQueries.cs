/*
 * Loads the AD_Configuration rows whose guid column equals a given value and returns each one as
 * an AD_ConfigurationDataModel. Each call builds a fresh data context from the injected factory,
 * runs a parameterised select on its admin connection, and maps every row through ToDataModel. No
 * state is kept between calls besides the factory.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data;
using Galdalin.CommonLibrary.Data;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    /// <summary>
    /// Provides query capability for AD_Configuration Groups objects
    /// </summary>
    public class AD_ConfigurationDataQueries : IAD_ConfigurationDataQueries
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public AD_ConfigurationDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Retrieves a list of  <see cref="AD_ConfigurationDataModel"/> objects
        /// based on the passed in guid
        /// </summary>
        /// <returns>A list of <see cref="AD_ConfigurationDataModel"/>s</returns>
        public List<AD_ConfigurationDataModel> GetAll(Guid guid)
        {
            var dataModels = new List<AD_ConfigurationDataModel>();

            // The stacked using blocks dispose the command, connection and data context in reverse
            // order, even if reading throws. NOLOCK reads without shared locks, so rows from
            // uncommitted transactions can appear.
            using (var dataContext = _dataContextFactory())
            using (var connection = dataContext.GetAdminConnection())
            using (var cmd = new SqlCommand(@"
select 
    * 
from 
    AD_Configuration  with (NOLOCK) 
where 
    guid = @guid;
", connection))
            {
                cmd.AddWithValue("@guid", guid);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var details = ToDataModel(reader);
                        dataModels.Add(details);
                    }
                }
            }
            // When no row matches, the list comes back empty, not null.
            return dataModels;
        }

        /// <summary>
        /// Reads columns by name, so the column order that select * returns does not matter.
        /// </summary>
        private AD_ConfigurationDataModel ToDataModel(SqlDataReader reader)
        {
            var details = new AD_ConfigurationDataModel
            {
                guid = reader.GetGuid("guid"),
                GroupName = reader.GetString("GroupName"),
                GroupGuid = reader.GetGuid("GroupGuid"),
                LastImportedDateTime = reader.GetDateTime("LastImportedDateTime"),
                rightsgroupid = reader.GetShort("rightsgroupid"),
                lastchangeddate = reader.GetDateTime("lastchangeddate"),
                dbflag = reader.GetShort("dbflag"),
                DomainName = reader.GetString("DomainName")
            };
            return details;
        }
    }
}
