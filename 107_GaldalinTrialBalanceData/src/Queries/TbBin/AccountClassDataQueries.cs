/*
 * Reads the AccountClass rows of one trial balance from that trial balance's bin database and
 * returns them as models. Each call makes a new data context from the factory, gets a connection
 * for the given trial balance, filters rows by its integer id and maps each reader row to a model,
 * keeping the order the reader returns.
 */
namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;

    using PostSharp.Aspects;

    using Galdalin.CommonLibrary.Aspects;
    using Galdalin.CommonLibrary.Data;
    using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
    using Galdalin.TrialBalance.Data.DataModels.TbBin;

    public class AccountClassDataQueries : IAccountClassDataQueries
    {
        /// <summary>
        /// Invoked once per GetAll, so each call works with its own context and disposes it.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public AccountClassDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<AccountClassDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            var result = new List<AccountClassDataModel>();

            // The nested using blocks dispose the reader, command and context in reverse order,
            // even when the query throws.
            using (var db = _dataContextFactory())
            using (var cmd = db.GetBinConnection(trialBalance).CreateCommand())
            {
                // The NOLOCK hint reads without taking shared locks, so results may include
                // uncommitted rows.
                cmd.CommandText =
@"
select 
    * 
from 
    AccountClass with (NOLOCK)
where
    TrialBalanceIntId = @1";
                cmd.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);

                using (var reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // TrialBalanceId comes from the argument, not the row. AccountTypeIntId is
                        // the only column read as nullable.
                        var model
                            = new AccountClassDataModel
                              {
                                  TrialBalanceId = trialBalance.TrialBalanceIntId,
                                  AccountClassIntId = reader.GetInt("AccountClassIntId"),
                                  AccountTypeIntId = reader.GetNullableShort("AccountTypeIntId"),
                                  Abbreviation = reader.GetString("Abbreviation"),
                                  Description = reader.GetString("Description"),
                                  Sequence = reader.GetShort("Sequence"),
                                  LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm")
                              };
                        result.Add(model);
                    }
                }
            }

            // Empty when no rows match the trial balance.
            return result;
        }
    }
}
