/*
 * Reads every account type row belonging to one trial balance from the bin database and returns
 * them as AccountTypeDataModel objects. The only state is the context factory: each GetAll call
 * opens its own data context, builds a command on the bin connection chosen for the given trial
 * balance, reads the rows and disposes everything before returning the list.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class AccountTypeDataQueries : IAccountTypeDataQueries
    {
        /// <summary>
        /// Called once per query, so each call gets and disposes its own context; the class keeps
        /// no other state.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public AccountTypeDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Excluded from PostSharp logging. Returns an empty list, not null, when no rows match the
        /// trial balance's ID.
        /// </summary>
        [Log(AttributePriority = 2, AttributeExclude = true)]
        public List<AccountTypeDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            var result = new List<AccountTypeDataModel>();

            using (var context = _dataContextFactory())
            {
                using (SqlCommand command = context.GetBinConnection(trialBalance).CreateCommand())
                {
                    // NOLOCK reads without taking shared locks, so rows from uncommitted
                    // transactions may appear in the result.
                    command.CommandText = @"
select
    *
from
    AccountType with (NOLOCK)
where
    TrialBalanceIntId = @1";

                    command.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                    using (SqlDataReader rdr = command.ExecuteReader())
                    {
                        while (rdr.Read())
                        {
                            var model = new AccountTypeDataModel
                            {
                                AccountTypeIntId = rdr.GetShort("AccountTypeIntId"),
                                Description = rdr.GetString("Description"),
                                LastUpdatedDtTm = rdr.GetDateTime("LastUpdatedDtTm"),
                                Name = rdr.GetString("Name"),
                                TrialBalanceIntId = rdr.GetLong("TrialBalanceIntId")
                            };
                            result.Add(model);
                        }
                    }
                }
                return result;
            }
            
        }
    }
}
