/*
 * Adds and removes write-up journal setting rows for a trial balance with inline SQL statements.
 * Each method gets a new data context from the factory and runs its statement on the connection
 * GetBinConnection returns for a TrialBalanceDataModel that holds only the trial balance id.
 */
namespace Galdalin.TrialBalance.Data.DataCommands.TbBin.impl
{
  using System;
  using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
  using Galdalin.TrialBalance.Data.Requests.WriteupJournal;
  using System.Data.SqlClient;
  using System.Data;
  
  public class WriteupJournalSettingsDataCommands : IWriteupJournalSettingsDataCommands
  {
    private readonly Func<ISQLTBDataContext> _dataContextFactory;

    public WriteupJournalSettingsDataCommands(Func<ISQLTBDataContext> dataContextFactory)
    {
      _dataContextFactory = dataContextFactory;
    }

    /// <summary>
    /// Deletes the setting for one journal type; both the journal type id and the trial balance id
    /// must match for a row to go.
    /// </summary>
    public void DeleteWriteUpJournalSetting(WriteupJournalOptionsDeleteDataRequest request)
    {
      using (var dataContext = _dataContextFactory())
      {
        var dataModel = new TrialBalanceDataModel()
        {
          TrialBalanceIntId = request.TrialBalanceIntId
        };
        using (SqlCommand command = dataContext.GetBinConnection(dataModel).CreateCommand())
        {
          command.CommandType = CommandType.Text;
          command.CommandText = @"
DELETE FROM WriteUpJournalSetting 
WHERE 
        WriteUpJournalTypeIntID = @journalTypeId
    AND TrialBalanceIntID = @trialBalanceIntId";
          command.Parameters.AddWithValue("@journalTypeId", request.JournalTypeId);
          command.Parameters.AddWithValue("@trialBalanceIntId", request.TrialBalanceIntId);

          command.ExecuteNonQuery();
        }
      }
    }

    /// <summary>
    /// Inserts one setting row whose values come from the request, except the last-updated time.
    /// </summary>
    public void InsertWriteUpJournalSetting(WriteupJournalOptionsAddDataRequest request)
    {
      using (var dataContext = _dataContextFactory())
      {
        var dataModel = new TrialBalanceDataModel()
        {
          TrialBalanceIntId = request.TrialBalanceIntId
        };
        using (SqlCommand command = dataContext.GetBinConnection(dataModel).CreateCommand())
        {
          command.CommandType = CommandType.Text;
          command.CommandText = @"
INSERT INTO WriteUpJournalSetting (
    TrialBalanceIntID, 
    WriteUpJournalTypeIntID, 
    DateTypeIntID, 
    TranDtTm, 
    ReferenceNo, 
    AccountNoDescription, 
    LastUpdatedDtTm
) VALUES (
    @trialBalanceIntId, 
    @journalTypeId, 
    @dateTypeIntId, 
    @transactionDateTime, 
    @refSetting, 
    @accountSetting, 
    @lastUpdatedDateTime
)";
          command.Parameters.AddWithValue("@trialBalanceIntId", request.TrialBalanceIntId);
          command.Parameters.AddWithValue("@journalTypeId", request.JournalTypeId);
          // DateSetting fills the DateTypeIntID column and SpecificDate fills TranDtTm, so the
          // request's property names differ from the column names.
          command.Parameters.AddWithValue("@dateTypeIntId", request.DateSetting);
          command.Parameters.AddWithValue("@transactionDateTime", request.SpecificDate);
          command.Parameters.AddWithValue("@refSetting", request.ReferenceSetting);
          command.Parameters.AddWithValue("@accountSetting", request.AccountSetting);
          // The last-updated time is taken from DateTime.Now at insert, which is the local clock
          // of the process running this code, not a value from the request or from the database
          // server.
          command.Parameters.AddWithValue("@lastUpdatedDateTime", DateTime.Now);
          command.ExecuteNonQuery();
        }
      }
    }
  }
}
