/*
 * Loads the AD_FieldMap rows whose Guid column equals a given value and returns them as
 * AD_FieldMapDataModel objects. Each row pairs an admin table and field name with an AD field
 * name. GetAll builds a fresh data context per call from the injected factory, runs a
 * parameterised select on the admin connection, and maps each row with ToDataModel.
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
    /// Provides query capability for AD FieldMap objects
    /// </summary>
    public class AD_FieldMapDataQueries : IAD_FieldMapDataQueries
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;
        public AD_FieldMapDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Retrieves a list of  <see cref="AD_FieldMapDataModel"/> objects
        /// based on the passed in guid
        /// </summary>
        /// <returns>A list of <see cref="AD_FieldMapDataModel"/>s</returns>
        public List<AD_FieldMapDataModel> GetAll(Guid guid)
        {
            var dataModels = new List<AD_FieldMapDataModel>();

            // Disposing the reader, command, connection and data context at the end of the block
            // frees them even if reading throws. With NOLOCK the select can return uncommitted
            // rows.
            using (var dataContext = _dataContextFactory())
            using (var connection = dataContext.GetAdminConnection())
            using (var cmd = new SqlCommand(@"
select 
    * 
from 
    AD_FieldMap  with (NOLOCK) 
where 
    Guid = @Guid;
", connection))
            {
                cmd.AddWithValue("@Guid", guid);
                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var details = ToDataModel(reader);
                        dataModels.Add(details);
                    }
                }
            }
            // An unmatched guid yields an empty list, not null.
            return dataModels;
        }

        /// <summary>
        /// Maps the reader's current row by column name, so it is called only after Read has
        /// returned true.
        /// </summary>
        private AD_FieldMapDataModel ToDataModel(SqlDataReader reader)
        {
            var details = new AD_FieldMapDataModel
            {
                Guid = reader.GetGuid("guid"),
                Admin_TableName = reader.GetString("Admin_TableName"),
                Admin_FieldName = reader.GetString("Admin_FieldName"),
                AD_FieldName = reader.GetString("AD_FieldName"),
                LastChangedDate = reader.GetDateTime("LastChangedDate"),
                dbflag = reader.GetShort("dbflag")
            };
            return details;
        }
    }
}
