/*
 * Looks up one trial balance in the admin database, either by its Guid or by its numeric id. The
 * result is a TrialBalanceDataModel that also carries the name of the Bin database holding that
 * trial balance's data. Each call creates a data context from the injected factory, uses the admin
 * connection that context provides, and disposes the context when done. Both queries inner-join
 * TrialBalance to Bin and read WITH (NOLOCK), so they can see uncommitted rows. When no row
 * matches, the call returns null.
 */
using System;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Data.Queries.TbAdmin
{
    public class TrialBalanceDataQueries : ITrialBalanceDataQueries
    {
        /// <summary>
        /// Invoked once per lookup, so every query gets its own context and disposes it.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public TrialBalanceDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public TrialBalanceDataModel Get(TrialBalanceGuid trialBalanceGuid)
        {
            using (var db = _dataContextFactory())
            {
                var sqlConnection = db.GetAdminConnection();

                using (var cmd = new SqlCommand(@"
SELECT       TrialBalance.TrialBalanceIntID, Bin.DatabaseName, TrialBalanceTypeIntID
FROM         TrialBalance  WITH (NOLOCK)
INNER JOIN   Bin WITH (NOLOCK)
ON           TrialBalance.BinIntID = Bin.BinIntID
WHERE        TrialBalance.TrialBalanceGuid = @trialBalanceGuid", sqlConnection))
                {
                    // The typed TrialBalanceGuid is cast to Guid so that AddWithValue infers a
                    // uniqueidentifier parameter.
                    cmd.Parameters.AddWithValue("@trialBalanceGuid", (Guid)trialBalanceGuid);

                    using (var reader = cmd.ExecuteReader())
                    {
                        // The method returns from inside the loop on the first row, so only the
                        // first match is used; with no rows, control falls through to the null
                        // return.
                        while (reader.Read())
                        {
                            var trialBalanceTypeIntId = reader.GetShort("TrialBalanceTypeIntID");
                            var trialBalanceIntId = reader.GetLong("TrialBalanceIntID");
                            return new TrialBalanceDataModel()
                            {
                                TrialBalanceGuid = trialBalanceGuid,
                                TrialBalanceIntId = trialBalanceIntId,
                                BinDatabaseName = reader.GetString("DatabaseName"),
                                TrialBalanceTypeIntId = trialBalanceTypeIntId
                            };
                        }
                    }
                }
            }
            // Reached when no trial balance has this Guid, or when its BinIntID has no matching
            // Bin row under the inner join.
            return null;
        }

        public TrialBalanceDataModel Get(long trialBalanceIntId)
        {
            using (var db = _dataContextFactory())
            {
                var sqlConnection = db.GetAdminConnection();

                using (var cmd = new SqlCommand(@"
SELECT       TrialBalance.TrialBalanceGuid, Bin.DatabaseName, TrialBalanceTypeIntID
FROM         TrialBalance  WITH (NOLOCK)
INNER JOIN   Bin WITH (NOLOCK)
ON           TrialBalance.BinIntID = Bin.BinIntID
WHERE        TrialBalance.TrialBalanceIntId = @trialBalanceIntId", sqlConnection))
                {
                    // The long is passed as is, so AddWithValue infers a bigint parameter.
                    cmd.Parameters.AddWithValue("@trialBalanceIntId", trialBalanceIntId);

                    using (var reader = cmd.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // The id is copied from the argument; only the Guid, the database name
                            // and the type id are read from the row.
                            return new TrialBalanceDataModel()
                            {
                                TrialBalanceGuid = (TrialBalanceGuid)reader.GetGuid("TrialBalanceGuid"),
                                TrialBalanceIntId = trialBalanceIntId,
                                BinDatabaseName = reader.GetString("DatabaseName"),
                                TrialBalanceTypeIntId = reader.GetShort("TrialBalanceTypeIntID")
                            };
                        }
                    }
                }
            }
            return null;
        }
    }
}
