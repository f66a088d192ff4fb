/*
 * Loads and inserts prior-period rows for one trial balance in its bin database. Each call takes a
 * fresh data context from the injected factory, gets a connection chosen for the passed model,
 * runs one command and disposes both. Reads use SELECT * and map columns by name; inserts go
 * through a stored procedure.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public class PriorPeriodDataQueries : IPriorPeriodDataQueries
  {
    private readonly Func<ISQLTBDataContext> _dataContextFactory;
    public PriorPeriodDataQueries(Func<ISQLTBDataContext> dataContextFactory)
    {
      _dataContextFactory = dataContextFactory;
    }

    /// <summary>
    /// Returns all prior periods for the trial balance, or an empty list when none match.
    /// PriorPeriodNo is read as a short and TrialBalanceIntId as a long.
    /// </summary>
    public List<PriorPeriodDataModel> GetAll(TrialBalanceDataModel trialBalance)
    {
      var priorPeriodDataModels = new List<PriorPeriodDataModel>();

      using (var sqlTb = _dataContextFactory())
      using (var sqlCommand = sqlTb.GetBinConnection(trialBalance).CreateCommand())
      {
        sqlCommand.CommandText = @"
select
    *
from 
    PriorPeriod  with (NOLOCK)
where
    TrialBalanceIntId = @1";

        // The trial balance model chooses the connection above and also supplies the filter id
        // here.
        sqlCommand.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);

        using (var sqlDataReader = sqlCommand.ExecuteReader())
        {
            while (sqlDataReader.Read())
            {
                var priorPeriodDataModel = new PriorPeriodDataModel
                {
                    Abbreviation = sqlDataReader.GetString("Abbreviation"),
                    LastUpdatedDtTm = sqlDataReader.GetDateTime("LastUpdatedDtTm"),
                    Name = sqlDataReader.GetString("Name"),
                    PriorPeriodNo = sqlDataReader.GetShort("PriorPeriodNo"),
                    TrialBalanceIntId = sqlDataReader.GetLong("TrialBalanceIntId")
                };

                priorPeriodDataModels.Add(priorPeriodDataModel);
            }
        }
      }

      return priorPeriodDataModels;
    }

    /// <summary>
    /// Adds one prior period through a stored procedure. The model supplies the trial balance id,
    /// name, abbreviation and period number; its LastUpdatedDtTm is not passed.
    /// </summary>
    public void Insert(PriorPeriodDataModel model)
    {
        using (var sqlTb = _dataContextFactory())
        using (var sqlCommand = sqlTb.GetBinConnection(model).CreateCommand())
        {
            sqlCommand.CommandText = "USP_TB_Bin_PriorPeriodIns";
            sqlCommand.CommandType = System.Data.CommandType.StoredProcedure;
            sqlCommand.Parameters.AddWithValue("@i_iTrialBalanceIntId", model.TrialBalanceIntId);
            sqlCommand.Parameters.AddWithValue("@i_sName", model.Name);
            sqlCommand.Parameters.AddWithValue("@i_sAbbreviation", model.Abbreviation);
            sqlCommand.Parameters.AddWithValue("@i_iPriorPeriodNo", model.PriorPeriodNo);

            sqlCommand.ExecuteNonQuery();
        }
    }
  }
}
