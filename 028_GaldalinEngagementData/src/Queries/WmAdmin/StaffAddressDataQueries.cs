/*
 * Reads StaffAddress rows from the admin database by address guid and turns each row into a
 * StaffAddressDataModel. Both lookup methods run the same parameterized select, and each call gets
 * its own data context, connection and command from the injected factory and disposes them when
 * done. Get returns the first row read or null, while GetAll collects every matching row into a
 * list. Both pass the open reader to the private mapper, which copies the current row's columns by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    /// <summary>
    /// Definition of <see cref="IStaffAddressDataQueries"/>
    /// </summary>
    public class StaffAddressDataQueries: IStaffAddressDataQueries
    {
        //---------------------------------------------------------
        //Data Members
        private readonly Func<ISqlDataContext> _dataContextFactory;

        //---------------------------------------------------------
        //Constructor

        /// <summary>
        /// Create <see cref="StaffAddressDataQueries"/>
        /// </summary>
        public StaffAddressDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            // The factory is called once per query, so calls never share a context.
            _dataContextFactory = dataContextFactory;
        }

        //---------------------------------------------------------
        //Methods

        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <param name="addressGuid">The address guid.</param>
        /// <returns>StaffAddressDataModel or null if not found.</returns>
        [Log]
        public StaffAddressDataModel Get(Guid addressGuid)
        {
            // NOLOCK lets the read skip shared locks, so it can see uncommitted rows; with no
            // ORDER BY, which row comes first is not fixed when several rows share the guid.
            const string cmdText = @"
select 
    * 
from 
    StaffAddress with (NOLOCK) 
where 
    addressguid = @addressguid;
";
            // The stacked using blocks dispose the command, connection and context in reverse
            // order, including on the early return from inside the reader block.
            using (var context = _dataContextFactory())
            using (var conn = context.GetAdminConnection())
            using (var cmd = new SqlCommand(cmdText, conn))
            {
                // The guid goes in as a parameter rather than being spliced into the SQL text.
                cmd.AddWithValue("@addressguid", addressGuid);
                using (var reader = cmd.ExecuteReader())
                {
                    // Only the first row is read and any further matches are ignored; GetAll
                    // returns them all.
                    if (reader.Read())
                    {
                        return ToStaffAddressDataModel(reader);
                    }
                }
            }
            // Reached when Read finds no row, so an unknown guid yields null rather than an
            // exception.
            return null;
        }

        /// <summary>
        /// Finds all the addresses with the given address guid.
        /// </summary>
        /// <param name="addressGuid">The address guid.</param>
        /// <returns>List of all the matching addresses.</returns>
        [Log]
        public List<StaffAddressDataModel> GetAll(Guid addressGuid)
        {
            const string cmdText = @"
select 
    * 
from 
    StaffAddress with (NOLOCK) 
where 
    addressguid = @addressguid;
";
            // Created before the query runs, so a guid with no matches returns an empty list,
            // never null.
            var ret = new List<StaffAddressDataModel>();
            using (var context = _dataContextFactory())
            using (var conn = context.GetAdminConnection())
            using (var cmd = new SqlCommand(cmdText, conn))
            {
                cmd.AddWithValue("@addressguid", addressGuid);
                using (var reader = cmd.ExecuteReader())
                {
                    // Each Read moves to the next row, and the mapper reads whatever row is
                    // current, so it is called only after Read returns true.
                    while (reader.Read())

                    {
                        var item = ToStaffAddressDataModel(reader);
                        ret.Add(item);

                    }                    
                }
            }
            return ret;
        }

        /// <summary>
        /// MapTo the given <paramref name="reader"/> to a <see cref="StaffAddressDataModel"/>
        /// </summary>
        [Log]
        private StaffAddressDataModel ToStaffAddressDataModel(SqlDataReader reader)
        {
            // Columns are read by name, so the column order of select * does not matter; only
            // DBFlag and lastchangeddate use nullable getters, and the staffguid value is cast to
            // StaffGuid.
            return new StaffAddressDataModel
            {
                addressguid = reader.GetGuid("addressguid"),
                addresstypeid = reader.GetShort("addresstypeid"),
                aptnumber = reader.GetString("aptnumber"),
                city = reader.GetString("city"),
                country = reader.GetString("country"),
                DBFlag = reader.GetNullableShort("DBFlag"),
                defaultflag = reader.GetBool("defaultflag"),
                lastchangeddate = reader.GetNullableDateTime("lastchangeddate"),
                province = reader.GetString("province"),
                staffguid = (StaffGuid)reader.GetGuid("staffguid"),
                state = reader.GetString("state"),
                street1 = reader.GetString("street1"),
                street2 = reader.GetString("street2"),
                zip = reader.GetString("zip"),
            };
        }
    }
}
