/*
 * Loads every Fund row stored for one trial balance and returns them as FundDataModel objects.
 * GetAll takes a fresh data context from the injected factory on each call. It builds a command on
 * the bin connection that the context gives for the trial balance, filters by the trial balance's
 * integer id and copies each row's columns into a new model.
 */
using System;
using System.Collections.Generic;
using Infrastructure.Lib.Transaction;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using PostSharp.Aspects;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.DAL;
using Galdalin.TbCommandLibrary.Logging;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class FundDataQueries: IFundDataQueries
    {
        /// <summary>
        /// Holding a factory instead of a context means each call creates and disposes its own
        /// context, so the instance keeps no connection state between calls.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;
        public FundDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }
        public List<FundDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            // This list is returned as is when no row matches, so callers get an empty list rather
            // than null.
            var result = new List<FundDataModel>();
            using (var dataContext = _dataContextFactory()) 
            using (var command = dataContext.GetBinConnection(trialBalance).CreateCommand())
            {
                command.CommandText = @"
select
    *
from
    Fund  with (NOLOCK)
where TrialBalanceIntID = @1";
                command.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Columns are read by name, so the column order that select * produces
                        // does not matter to the mapping.
                        var model = new FundDataModel();
                        model.CreatedDtTm = reader.GetDateTime("CreatedDtTm");
                        model.Description = reader.GetString("Description");
                        model.FundCharId = reader.GetString("FundCharId");
                        model.FundIntId = reader.GetInt("FundIntId");
                        model.FundSubTypeIntId = reader.GetNullableInt("FundSubTypeIntId");
                        model.FundTypeIntId = reader.GetInt("FundTypeIntId");
                        model.LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm");
                        model.Sequence = reader.GetInt("Sequence");
                        model.TrialBalanceIntId = reader.GetLong("TrialBalanceIntId");
                        result.Add(model);
                    }
                }
            }

            return result;
        }
    }
}
