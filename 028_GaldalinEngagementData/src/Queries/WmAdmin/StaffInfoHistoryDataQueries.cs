/*
 * Loads every history row stored for one staff-info GUID from the admin database and turns each
 * row into a StaffInfoHistoryDataModel. GetAll gets a new data context from the injected factory
 * and opens the admin connection. It runs a parameterized select and hands each reader row to
 * ToDataModel, which copies the columns by name. The context, connection, command and reader are
 * all disposed when the call ends, so no state carries over between calls.
 */
namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    using Galdalin.CommonLibrary.Data;
    using Galdalin.CommonLibrary.Data.SqlClient;
    using Galdalin.CommonLibrary.Infrastructure.FSharp;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.Engagement.Data.DataModels.WmAdmin;
    using Galdalin.Engagement.Infrastructure.Guids;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using static Galdalin.CommonLibrary.Data.DataReaderExtensions;
    using static Galdalin.CommonLibrary.Data.DataTableExtensions;
    using static Galdalin.CommonLibrary.Data.SqlClient.SqlCommandExtensions;

    public class StaffInfoHistoryDataQueries : IStaffInfoHistoryDataQueries
    {
        /// <summary>
        /// Called once per query, so each call works with its own data context and disposes it when
        /// the query finishes.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public StaffInfoHistoryDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<StaffInfoHistoryDataModel> GetAll(Guid staffInfoGuid)
        {
            var result = new List<StaffInfoHistoryDataModel>();

            using (var dataContext = _dataContextFactory())
            using (var connection = dataContext.GetAdminConnection())
            using (var command = new SqlCommand(
@"
select 
    * 
from 
    StaffInfoHistory with (NOLOCK) 
where 
    StaffInfoGUID = @StaffInfoGUID;
",
                connection
                ))
            {
                // The GUID is bound as a parameter, not spliced into the SQL text.
                command.AddWithValue("@StaffInfoGUID", staffInfoGuid);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dataModel = ToDataModel(reader);
                        result.Add(dataModel);
                    }
                }
            }       // using 

            // If no history rows match the GUID, the list is empty rather than null.
            return result;
        }

        /// <summary>
        /// Columns are read by name, so their order in the table does not matter. Only DBFlag and
        /// EndDate use nullable getters, so a database NULL in those two maps to null.
        /// </summary>
        private StaffInfoHistoryDataModel ToDataModel(SqlDataReader reader)
        {
            var dataModel = new StaffInfoHistoryDataModel
            {
                DBFlag = reader.GetNullableShort("DBFlag"),
                EndDate = reader.GetNullableDateTime("EndDate"),
                FirstName = reader.GetString("FirstName"),
                LastName = reader.GetString("LastName"),
                MiddleName = reader.GetString("MiddleName"),
                StaffGuid = reader.GetGuid("StaffGuid"),
                StaffInfoGUID = reader.GetGuid("StaffInfoGUID"),
                StaffInitial = reader.GetString("StaffInitial"),
                StartDate = reader.GetDateTime("StartDate"),
            };
            return dataModel;
        }
    }

}
