/*
 * Reads the fund sub-type rows of one trial balance into FundSubTypeDataModel objects. GetAll
 * takes a new data context from the factory, runs a parameterised select on the bin connection for
 * that trial balance and maps each row by column name. The reader, command and context are
 * disposed in reverse order when the using blocks end, and also when a read throws.
 */
using System;
using System.Collections.Generic;
using PostSharp.Aspects;
using Infrastructure.Lib.Transaction;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.DAL;
using Galdalin.TbCommandLibrary.Logging;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class FundSubTypeDataQueries : IFundSubTypeDataQueries
    {
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public FundSubTypeDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<FundSubTypeDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            var result = new List<FundSubTypeDataModel>();

            using (var dataContext = _dataContextFactory()) 
            using (var command = dataContext.GetBinConnection(trialBalance).CreateCommand())
            {
                // NOLOCK reads without taking shared locks, so rows that other transactions are
                // still writing can appear. There is no ORDER BY, so the list comes back in
                // whatever order the server returns rows.
                command.CommandText = @"
select
    *
from
    FundSubType  with (NOLOCK)
where
    TrialBalanceIntId = @1";
                // The trial balance id is bound as a parameter whose name matches the @1
                // placeholder, rather than being concatenated into the SQL text.
                command.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var model = new FundSubTypeDataModel();

                        model.TrialBalanceIntId = reader.GetLong("TrialBalanceIntID");
                        model.FundSubTypeIntId = reader.GetInt("FundSubTypeIntId");
                        model.FundSubTypeIndex = reader.GetString("FundSubTypeIndex");
                        model.Description = reader.GetString("Description");
                        model.FundTypeIntId = reader.GetInt("FundTypeIntId");
                        // The range bounds are kept as the strings read from the row; nothing here
                        // parses or compares them.
                        model.FundRangeStart = reader.GetString("FundRangeStart");
                        model.FundRangeEnd = reader.GetString("FundRangeEnd");
                        model.Sequence = reader.GetInt("Sequence");
                        model.CreatedDtTm = reader.GetDateTime("CreatedDtTm");
                        model.LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm");
                        result.Add(model);
                    }
                }
            }

            return result;
        }
    }
}
