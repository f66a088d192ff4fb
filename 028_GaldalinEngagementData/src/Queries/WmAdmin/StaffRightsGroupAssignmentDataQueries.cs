/*
 * Reads Staff_RightsGroup assignment rows from the admin database. The lookups return all rows,
 * the rows matching a list of (staff, rights group) key pairs, only the key pairs, the rows for
 * one rights group, or the rows for one staff member. Each lookup gets its own data context and
 * admin connection from the factory and maps rows through ToDataModel. The key-list lookup first
 * copies the keys into a temporary #keys table and then joins against it. The per-staff lookup
 * uses assignments already loaded in the data context and queries the database only when none are
 * loaded.
 */
namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    using Galdalin.CommonLibrary.Data;
    using Galdalin.CommonLibrary.Data.SqlClient;
    using Galdalin.CommonLibrary.Infrastructure.FSharp;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using static Galdalin.CommonLibrary.Data.DataReaderExtensions;
    using Galdalin.Engagement.Data.DataModels.WmAdmin;
    using System.Data;
    using Galdalin.Engagement.Infrastructure.Guids;

    public class StaffRightsGroupAssignmentDataQueries : IStaffRightsGroupAssignmentDataQueries, IDataQueries<(StaffGuid StaffGuid, short RightsGroupId), Staff_RightsGroupDataModel>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public StaffRightsGroupAssignmentDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Returns every assignment row, unfiltered; an empty table gives an empty list.
        /// </summary>
        public List<Staff_RightsGroupDataModel> GetAll()
        {
            var result = new List<Staff_RightsGroupDataModel>();

            using (var dataContext = _dataContextFactory())
            using (var connection = dataContext.GetAdminConnection())
            using (var command = new SqlCommand(
@"
select 
    * 
from 
    Staff_RightsGroup with (NOLOCK) 
",
                connection
                ))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    var dataModel = ToDataModel(reader);
                    result.Add(dataModel);
                }
            }

            return result;
        }

        /// <summary>
        /// The steps must run in order on one connection: create the temp table, bulk-copy the keys
        /// into it, then join against it. A SQL Server local temp table lives only with the session
        /// that created it, so a second connection could not see #keys. An empty key list leaves
        /// #keys empty, and the join then returns an empty list.
        /// </summary>
        public List<Staff_RightsGroupDataModel> GetAll(List<(StaffGuid StaffGuid, short RightsGroupId)> keys)
        {
            var result = new List<Staff_RightsGroupDataModel>();

            using (var dataContext = _dataContextFactory())
            using (var connection = dataContext.GetAdminConnection())
            {
                using (var bulkCopy = new SqlBulkCopy(connection))
                {
                    // The DataTable plays two roles: its schema builds the CREATE TABLE statement,
                    // and its rows are the data sent by bulk copy.
                    var dataTable = new DataTable();

                    // These column names must match those used in the join below. Unique stays
                    // false, so repeated values are allowed; if the same key pair appears twice,
                    // the inner join returns that assignment row twice.
                    var staffGuid = dataTable.Columns.Add("staffguid", typeof(Guid));
                    staffGuid.AllowDBNull = false;
                    staffGuid.Unique = false;

                    var rightsGroupId = dataTable.Columns.Add("rightsgroupid", typeof(short));
                    rightsGroupId.AllowDBNull = false;
                    rightsGroupId.Unique = false;

                    // This statement must create the table that bulk copy targets as #keys, and it
                    // has to run before WriteToServer.
                    using (var command = new SqlCommand(dataTable.BuildSqlCreateTableStatement("keys"), connection))
                    {
                        command.ExecuteNonQuery();
                    }       // using

                    foreach (var key in keys)
                    {
                        var dataRow = dataTable.NewRow();
                        dataRow["staffguid"] = key.StaffGuid.ToString();
                        dataRow["rightsgroupid"] = key.RightsGroupId;
                        dataTable.Rows.Add(dataRow);
                    }
                    bulkCopy.DestinationTableName = "#keys";

                    // Sends every key row to #keys in a single bulk operation instead of one
                    // insert per key.
                    bulkCopy.WriteToServer(dataTable);
                }       // using 

                // Only rows whose staffguid and rightsgroupid both match a staged key are
                // returned, so keys with no stored assignment simply drop out.
                using (var command = new SqlCommand(
@"
SELECT 
    Staff_RightsGroup.* 
FROM 
    Staff_RightsGroup WITH (NOLOCK) 
INNER JOIN #keys ON
    Staff_RightsGroup.staffguid = #keys.staffguid AND
    Staff_RightsGroup.rightsgroupid = #keys.rightsgroupid
",
                    connection
                    ))
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dataModel = ToDataModel(reader);
                        result.Add(dataModel);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads only the two key columns, which is lighter than loading whole rows; the result
        /// pairs can be passed straight back to GetAll(keys).
        /// </summary>
        public List<(StaffGuid StaffGuid, short RightsGroupId)> GetAllKeys()
        {
            var result = new List<(StaffGuid StaffGuid, short RightsGroupId)>();

            using (var dataContext = _dataContextFactory())
            using (var connection = dataContext.GetAdminConnection())
            using (var command = new SqlCommand(
@"
SELECT 
    staffguid, rightsgroupid 
FROM 
    Staff_RightsGroup WITH (NOLOCK) 
",
                connection
                ))
            using (var reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Ordinals 0 and 1 follow the select list order (staffguid, rightsgroupid);
                    // changing that order would break these reads. The raw Guid is cast to
                    // StaffGuid to match the key type.
                    var key = ((StaffGuid)reader.GetGuid(0), reader.GetShort(1));
                    result.Add(key);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns every staff member's assignment to the given rights group.
        /// </summary>
        public List<Staff_RightsGroupDataModel> GetAll(short staffRightsGroupId)
        {
            var result = new List<Staff_RightsGroupDataModel>();

            using (var dataContext = _dataContextFactory())
            using (var connection = dataContext.GetAdminConnection())
            using (var command = new SqlCommand(
@"
select 
    * 
from 
    Staff_RightsGroup with (NOLOCK) 
where 
    rightsgroupid = @staffRightsGroupId 
",
                connection
                ))
            {
                command.AddWithValue("@staffRightsGroupId", staffRightsGroupId);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dataModel = ToDataModel(reader);
                        result.Add(dataModel);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// If the data context reports the assignments as already loaded, the answer comes from it
        /// with no query. Otherwise GetAllFromDatabase runs, and it gets a second context from the
        /// factory while this one is still open.
        /// </summary>
        public List<Staff_RightsGroupDataModel> GetAll(StaffGuid staffGuid)
        {
            using (var dataContext = _dataContextFactory())
            {
                if(dataContext.StaffRightsGroupAssignment.IsLoaded)
                {
                    return dataContext.StaffRightsGroupAssignment.GetStaffRightsGroupAssignment(staffGuid);
                }
                else
                {
                    return GetAllFromDatabase(staffGuid);
                }
            }
        }

        /// <summary>
        /// Queries the table directly for one staff member's rows, bypassing any loaded data in the
        /// context.
        /// </summary>
        private List<Staff_RightsGroupDataModel> GetAllFromDatabase(StaffGuid staffGuid)
        {
            var result = new List<Staff_RightsGroupDataModel>();

            using (var dataContext = _dataContextFactory())
            using (var connection = dataContext.GetAdminConnection())
            using (var command = new SqlCommand(
@"
select 
    * 
from 
    Staff_RightsGroup with (NOLOCK) 
where 
    staffguid = @staffGuid 
",
                connection
                ))
            {
                command.AddWithValue("@staffGuid", staffGuid);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dataModel = ToDataModel(reader);
                        result.Add(dataModel);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The columns are read by their lower-case names. Only dbflag and lastchangeddate use
        /// nullable getters, so a NULL in either maps to null.
        /// </summary>
        private Staff_RightsGroupDataModel ToDataModel(SqlDataReader reader)
        {
            var dataModel = new Staff_RightsGroupDataModel
            {
                dbflag = reader.GetNullableShort("dbflag"),
                lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
                staffguid = reader.GetGuid("staffguid"),
                rights_no = reader.GetByte("rights_no"),
                rightsgroupid = reader.GetShort("rightsgroupid")
            };
            return dataModel;
        }
    }

}
