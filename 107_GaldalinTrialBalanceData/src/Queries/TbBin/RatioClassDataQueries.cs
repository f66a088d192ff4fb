/*
 * Reads ratio classes for one trial balance from its bin database. The single query method takes a
 * fresh data context from the injected factory, selects every RatioClass row for the trial balance
 * id and maps each row by column name into a model.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class RatioClassDataQueries : IRatioClassDataQueries
  {
    private readonly Func<ISQLTBDataContext> _dataContextFactory;
    public RatioClassDataQueries(Func<ISQLTBDataContext> dataContextFactory)
    {
      _dataContextFactory = dataContextFactory;
    }

    /// <summary>
    /// Returns an empty list when the trial balance has no ratio classes. Each row's
    /// AccountClassIntId and RatioClassIntId are read as ints, and TrialBalanceIntId as a long.
    /// </summary>
    public List<RatioClassDataModel> GetAll(TrialBalanceDataModel trialBalance)
    {
      var ratioClasses = new List<RatioClassDataModel>();

      using (var sqlTb = _dataContextFactory())
      using (var sqlCommand = sqlTb.GetBinConnection(trialBalance).CreateCommand())
      {
        sqlCommand.CommandText = @"
select
    *
from
    RatioClass  with (NOLOCK)
Where
    TrialBalanceIntId = @1";
        // The same trial balance model chooses the connection and supplies the filter value.
        sqlCommand.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);

        using (var sqlDataReader = sqlCommand.ExecuteReader())
        {
            while (sqlDataReader.Read())
            {
                var ratioClass = new RatioClassDataModel
                {
                    Abbreviation = sqlDataReader.GetString("Abbreviation"),
                    AccountClassIntId = sqlDataReader.GetInt("AccountClassIntId"),
                    Description = sqlDataReader.GetString("Description"),
                    LastUpdatedDtTm = sqlDataReader.GetDateTime("LastUpdatedDtTm"),
                    RatioClassIntId = sqlDataReader.GetInt("RatioClassIntId"),
                    TrialBalanceIntId = sqlDataReader.GetLong("TrialBalanceIntId")
                };

                ratioClasses.Add(ratioClass);
            }
        }
      }

      return ratioClasses;
    }
  }
}
