/*
 * Reads rows of the Prior table from the admin database for one file room, binder and period year,
 * optionally narrowed to a single period number, and returns them as PriorDataModel lists. Each
 * query opens a fresh data context from the injected factory and runs a parameterized select.
 * Every row is handed to ToPriorDataModel, which maps columns by name. No state is shared between
 * calls beyond the factory itself.
 */
using System;
using PostSharp.Patterns.Diagnostics;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Diagnostics.Logging.Serilog;
using Galdalin.CommonLibrary.Extensions.POSTSHARP;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Data.Database;
using Galdalin.Engagement.Data.DataModels.WmAdmin;

namespace Galdalin.Engagement.Data.Queries.WmAdmin
{
    [Log]
    [ExceptionTransform]
    public class PriorDataQueries : IPriorDataQueries
    {
        /// <summary>
        /// Invoked once per query, so each call gets its own data context, which is disposed when
        /// that query finishes.
        /// </summary>
        private readonly Func<ISqlDataContext> _dataContextFactory;

        public PriorDataQueries(Func<ISqlDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<PriorDataModel> GetAll(FileRoomGuid lfrGuid, BinderGuid bid, short periodyear)
        {
            // Stays empty rather than null when no row matches, so callers can iterate the result
            // without a check.
            var items = new List<PriorDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();

                // NOLOCK lets the read go ahead without waiting on writers, at the cost of
                // possibly seeing uncommitted rows; the filter values are bound as parameters
                // rather than spliced into the text.
                const string query = @"
select 
    * 
from 
    Prior with (NOLOCK) 
where 
    LfrGuid = @LfrGuid 
    and bid = @bid 
    and periodyear = @periodyear;
";
                using (var cmd = new SqlCommand(query, conn))
                {
                    cmd.AddWithValue("@LfrGuid", lfrGuid);
                    cmd.AddWithValue("@bid", bid);
                    cmd.AddWithValue("@periodyear", periodyear);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dm = ToPriorDataModel(reader);

                            items.Add(dm);
                        }
                    }
                }
            }

            return items;
        }

        /// <summary>
        /// Same query as the three-argument overload with one more equality filter, so the result
        /// is the subset of that overload's rows whose periodnum matches.
        /// </summary>
        public List<PriorDataModel> GetAll(FileRoomGuid lfrGuid, BinderGuid bid, short periodyear, short periodnum)
        {
            var items = new List<PriorDataModel>();

            using (var dataContext = _dataContextFactory())
            {
                var conn = dataContext.GetAdminConnection();

                const string query = @"
select 
    * 
from 
    Prior with (NOLOCK) 
where 
    LfrGuid = @LfrGuid 
    and bid = @bid 
    and periodyear = @periodyear 
    and periodnum = @periodnum;
";
                using (var cmd = new SqlCommand(query, conn))
                {
                    cmd.AddWithValue("@LfrGuid", lfrGuid);
                    cmd.AddWithValue("@bid", bid);
                    cmd.AddWithValue("@periodyear", periodyear);
                    cmd.AddWithValue("@periodnum", periodnum);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            var dm = ToPriorDataModel(reader);

                            items.Add(dm);
                        }
                    }
                }
            }

            return items;
        }

        #region IDataQueries Methods

        /// <summary>
        /// Reads the current row by column name, so it depends on the select * returning these
        /// columns; only dbflag goes through a nullable getter, and the rest use non-nullable ones.
        /// </summary>
        private PriorDataModel ToPriorDataModel(SqlDataReader reader)
        {
            var dm = new PriorDataModel
                         {
                             bid = reader.GetGuid("bid"),
                             dbflag = reader.GetNullableShort("dbflag"),
                             lastchangeddate = reader.GetDateTime("lastchangeddate"),
                             LfrGuid = reader.GetGuid("LfrGuid"),
                             pbdate = reader.GetDateTime("pbdate"),
                             pedate = reader.GetDateTime("pedate"),
                             periodnum = reader.GetShort("periodnum"),
                             periodyear = reader.GetShort("periodyear"),
                             yedate = reader.GetDateTime("yedate")
                         };
            return dm;
        }

        #endregion
    }
}
