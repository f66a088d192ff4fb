/*
 * Fetches the fund types defined for one trial balance and maps each row to a FundTypeDataModel.
 * Each GetAll call owns a short-lived data context from the injected factory. It queries the bin
 * connection for that trial balance by its integer id and returns a list that is empty when no row
 * matches.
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
    public class FundTypeDataQueries : IFundTypeDataQueries
    {
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public FundTypeDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        public List<FundTypeDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            var result = new List<FundTypeDataModel>();

            using (var dataContext = _dataContextFactory()) 
            using (var command = dataContext.GetBinConnection(trialBalance).CreateCommand())
            {
                command.CommandText = @"
select
    *
from
    FundType  with (NOLOCK)
where
    TrialBalanceIntId = @1
";
                command.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);


                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var model = new FundTypeDataModel();

                        // TrialBalanceIntId is read as a long, while the other ids are read as
                        // ints.
                        model.TrialBalanceIntId = reader.GetLong("TrialBalanceIntId");
                        model.FundTypeIntId = reader.GetInt("FundTypeIntId");
                        model.FundTypeIndex = reader.GetString("FundTypeIndex");
                        model.Description = reader.GetString("Description");
                        // The start and end of the FundCharId range come back as plain strings,
                        // with no parsing.
                        model.FundCharIdRangeStart = reader.GetString("FundCharIdRangeStart");
                        model.FundCharIdRangeEnd = reader.GetString("FundCharIdRangeEnd");
                        model.Sequence = reader.GetInt("Sequence");
                        // The model property is spelled CreateDtTm while the column is
                        // CreatedDtTm, so renaming either side means changing this line too.
                        model.CreateDtTm = reader.GetDateTime("CreatedDtTm");
                        model.LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm");


                        result.Add(model);
                    }
                }
            }
            return result;
        }
    }
}
