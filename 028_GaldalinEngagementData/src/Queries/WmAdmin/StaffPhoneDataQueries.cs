/*
 * Reads StaffPhone rows from the admin database and maps each one to a StaffPhoneDataModel. It
 * offers several selections: every row, the rows matching a list of staff and phone guid pairs,
 * just those key pairs, the rows of one staff member, and a single row by phone guid. Every method
 * gets its own data context from the injected factory and disposes it before returning, so the
 * instance holds no state besides that factory. The per-staff lookup asks the data context's
 * StaffPhone cache first and goes to the database only when that cache is not loaded. Full rows
 * read from the database pass through ToDataModel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Queries;
using Galdalin.CommonLibrary.Data;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    /// <summary>
    /// Provides query capability for Phone objects
    /// </summary>
    public class StaffPhoneDataQueries : IStaffPhoneDataQueries, IDataQueries<(StaffGuid, Guid), StaffPhoneDataModel>
    {
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public StaffPhoneDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Retrieves all <see cref="StaffPhoneDataModel"/>s from the database.
        /// </summary>
        /// <returns>A list of <see cref="StaffPhoneDataModel"/>s</returns>
        public List<StaffPhoneDataModel> GetAll()
        {
            var dataModels = new List<StaffPhoneDataModel>();

            // With no where clause, this loads the whole table into one list. NOLOCK means rows of
            // uncommitted transactions may be included.
            using (var dataContext = _dataContextFactory())
            using (var connection = dataContext.GetAdminConnection())
            using (var cmd = new SqlCommand(@"
select 
    * 
from 
    StaffPhone with (NOLOCK) 
", connection))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    var phone = ToDataModel(reader);

                    dataModels.Add(phone);
                }
            }

            return dataModels;
        }

        /// <summary>
        /// Retrieves the <see cref="StaffPhoneDataModel"/>s matching the given keys from the database.
        /// </summary>
        /// <returns>A list of <see cref="StaffPhoneDataModel"/>s</returns>
        public List<StaffPhoneDataModel> GetAll(List<(StaffGuid, Guid)> keys)
        {
            var dataModels = new List<StaffPhoneDataModel>();

            // The temp table, the bulk copy and the join all run on this one connection, because a
            // #temp table exists only in the session that created it.
            using (var dataContext = _dataContextFactory())
            using (var connection = dataContext.GetAdminConnection())
            {
                using (var bulkCopy = new SqlBulkCopy(connection))
                {
                    // This in-memory table mirrors the temp table's two columns so that
                    // SqlBulkCopy can copy its rows. Both columns reject nulls, and Unique is
                    // false so the same pair may appear more than once.
                    var keysTable = new DataTable();

                    var staffGuidColumn = keysTable.Columns.Add("staffguid", typeof(Guid));
                    staffGuidColumn.AllowDBNull = false;
                    staffGuidColumn.Unique = false;

                    var phoneGuidColumn = keysTable.Columns.Add("phoneguid", typeof(Guid));
                    phoneGuidColumn.AllowDBNull = false;
                    phoneGuidColumn.Unique = false;

                    // The create statement is generated from keysTable and must run before
                    // WriteToServer. WriteToServer targets #keys and fails if that table does not
                    // exist yet.
                    using (var tempCommand = new SqlCommand(keysTable.BuildSqlCreateTableStatement("keys"), connection))
                    {
                        tempCommand.ExecuteNonQuery();
                    }

                    // An empty key list still creates the table. With no rows copied, the join
                    // below matches nothing and an empty list is returned.
                    foreach (var key in keys)
                    {
                        var row = keysTable.NewRow();
                        row["staffguid"] = key.Item1.ToString();
                        row["phoneguid"] = key.Item2.ToString();

                        keysTable.Rows.Add(row);
                    }

                    bulkCopy.DestinationTableName = "#keys";
                    bulkCopy.WriteToServer(keysTable);
                }

                // The inner join returns a StaffPhone row once for each matching key. A pair
                // passed twice therefore yields that phone twice, and pairs with no stored row are
                // simply left out.
                using (var cmd = new SqlCommand(@"
SELECT 
    StaffPhone.* 
FROM 
    StaffPhone WITH (NOLOCK) 
INNER JOIN #keys ON
    StaffPhone.staffguid = #keys.staffguid AND
    StaffPhone.phoneguid = #keys.phoneguid
", connection))
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                    {
                        var phone = ToDataModel(reader);

                        dataModels.Add(phone);
                    }
            }

            return dataModels;
        }

        /// <summary>
        /// Retrieves the keys of all staff phones from the database.
        /// </summary>
        /// <returns>A list of staff and phone guid pairs</returns>
        public List<(StaffGuid, Guid)> GetAllKeys()
        {
            var keys = new List<(StaffGuid, Guid)>();

            using (var dataContext = _dataContextFactory())
            using (var connection = dataContext.GetAdminConnection())
            using (var cmd = new SqlCommand(@"
SELECT 
    staffguid, phoneguid 
FROM 
    StaffPhone WITH (NOLOCK) 
", connection))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Columns are read by ordinal, which works because the select lists staffguid
                    // first and phoneguid second. The first value is cast to StaffGuid to build
                    // the key.
                    var key = ((StaffGuid)reader.GetGuid(0), reader.GetGuid(1));

                    keys.Add(key);
                }
            }

            return keys;
        }

        /// <summary>
        /// Retrieves the <see cref="StaffPhoneDataModel"/>s of a staff member, from the
        /// loaded cache when available, otherwise from the database.
        /// </summary>
        /// <returns>The queried <see cref="StaffPhoneDataModel"/>s</returns>
        public List<StaffPhoneDataModel> GetAll(StaffGuid staffGuid)
        {
            // The catch rethrows with throw;, so exceptions reach the caller unchanged, with their
            // original stack trace.
            try
            {
                using (var dataContext = _dataContextFactory())
                {
                    // When the context's StaffPhone cache reports itself loaded, the result comes
                    // from the cache and no query runs. Otherwise GetAllFromDatabase opens a
                    // second data context of its own while this one is still open.
                    if (dataContext.StaffPhone.IsLoaded)
                        return dataContext.StaffPhone.GetStaffPhone(staffGuid);
                    
                    return GetAllFromDatabase(staffGuid);
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Retrieves a single <see cref="StaffPhoneDataModel"/> from the database
        /// </summary>
        /// <returns>A <see cref="StaffPhoneDataModel"/></returns>
        public StaffPhoneDataModel Get(Guid phoneGuid)
        {
            try
            {
                using (var dataContext = _dataContextFactory())
                using (var connection = dataContext.GetAdminConnection())
                using (var cmd = new SqlCommand(@"
select 
    * 
from 
    StaffPhone with (NOLOCK) 
where 
    phoneguid = @phoneguid
", connection))
                {
                    cmd.AddWithValue("@phoneguid", phoneGuid);

                    using (var reader = cmd.ExecuteReader())
                    {
                        // Only the first row is read. If several rows share the phone guid, which
                        // one is returned is not fixed, because the query has no order by.
                        if (reader.Read())
                        {
                            var staffPhone = ToDataModel(reader);

                            return staffPhone;
                        }

                        // Couldn't find a record for that phone guid...
                        return null;
                    }
                }
            }
            catch (Exception e)
            {
                throw;
            }
        }

        /// <summary>
        /// Retrieves the <see cref="StaffPhoneDataModel"/>s of a staff member from the database.
        /// </summary>
        /// <param name="staffGuid"></param>
        /// <returns>The queried <see cref="StaffPhoneDataModel"/>s</returns>
        private List<StaffPhoneDataModel> GetAllFromDatabase(StaffGuid staffGuid)
        {
            // The list is filled inside the try and returned after it, so on an exception the
            // caller gets the rethrown error, never a partial list.
            var dataModels = new List<StaffPhoneDataModel>();
            try
            {
                using (var dataContext = _dataContextFactory())
                using (var connection = dataContext.GetAdminConnection())
                using (var cmd = new SqlCommand(@"
select 
    * 
from 
    StaffPhone with (NOLOCK) 
where 
    staffguid = @staffGuid
", connection))
                {
                    cmd.AddWithValue("@staffGuid", staffGuid);

                    using (var reader = cmd.ExecuteReader())
                        while (reader.Read())
                        {
                            var phone = ToDataModel(reader);

                            dataModels.Add(phone);
                        }
                }
            }
            catch (Exception e)
            {
                throw;
            }

            return dataModels;
        }

        /// <summary>
        /// Maps the reader's current row by column name. DBFlag and lastchangeddate go through the
        /// nullable readers, while every other column uses a non-nullable one.
        /// </summary>
        private StaffPhoneDataModel ToDataModel(SqlDataReader reader)
        {
            var phone = new StaffPhoneDataModel
            {
                DBFlag = reader.GetNullableShort("DBFlag"),
                defaultflag = reader.GetBool("defaultflag"),
                extension = reader.GetString("extension"),
                lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
                phoneguid = reader.GetGuid("phoneguid"),
                phonenumber = reader.GetString("phonenumber"),
                phonetypeid = reader.GetShort("phonetypeid"),
                staffguid = reader.GetGuid("staffguid")
            };

            return phone;
        }
    }
}
