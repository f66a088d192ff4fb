/*
 * Deletes, inserts and updates write-up journal entries for a trial balance. Each method creates a
 * new data context from the factory, builds a TrialBalanceDataModel holding only the trial balance
 * id, and runs its command on the connection GetBinConnection returns for that model. Deletion
 * uses inline SQL, while insertion and update call stored procedures. The insert hands the new
 * entry's guid and integer id back to the caller through request.Results instead of a return
 * value.
 */
namespace Galdalin.TrialBalance.Data.DataCommands.TbBin.impl
{
  using Galdalin.TrialBalance.Data.Requests.WriteupJournal;
  using System;
  using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
  using System.Data.SqlClient;
  using System.Data;

  public class WriteupJouralEntryDetailsDataCommands : IWriteupJournalEntryDetailsDataCommands
  {
    /// <summary>
    /// Invoked once per method call; each resulting context is disposed when that call ends.
    /// </summary>
    private readonly Func<ISQLTBDataContext> _dataContextFactory;
    
    public WriteupJouralEntryDetailsDataCommands(Func<ISQLTBDataContext> dataContextFactory)
    {
      _dataContextFactory = dataContextFactory;
    }

    /// <summary>
    /// Removes one entry; the WHERE clause matches on both the guid and the trial balance id, so a
    /// guid belonging to another trial balance deletes nothing.
    /// </summary>
    public void DeleteWriteUpTransaction(WriteupJournalEntryDeleteDataRequest request)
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
DELETE FROM WriteUpJournalEntry 
WHERE 
        JournalEntryGuid = @journalEntryGuid
    AND TrialBalanceIntID = @trialBalanceIntId";
          command.Parameters.AddWithValue("@journalEntryGuid", request.JournalEntryGuid);
          command.Parameters.AddWithValue("@trialBalanceIntId", request.TrialBalanceIntId);

          command.ExecuteNonQuery();
        }
      }
    }

    /// <summary>
    /// Inserts one entry and reports its generated keys through request.Results.
    /// </summary>
    public void InsertWriteUpJournalEntrySingle(WriteupJournalEntryAddDataRequest request)
    {
      using (var dataContext = _dataContextFactory())
      {
        var dataModel = new TrialBalanceDataModel()
        {
          TrialBalanceIntId = request.TrialBalanceIntId
        };
        using (SqlCommand command = dataContext.GetBinConnection(dataModel).CreateCommand())
        {
          command.CommandType = CommandType.StoredProcedure;
          
          command.CommandText = "USP_TB_Bin_WriteUpJournalEntryInsSingle";
          command.Parameters.AddWithValue("@i_iTrialBalanceIntId", request.TrialBalanceIntId);

          command.Parameters.AddWithValue("@i_iWriteUpJournalTypeIntID", request.WriteUpJournalTypeIntId);
          command.Parameters.AddWithValue("@i_iPeriodTypeIntID", request.PeriodTypeIntId);
          command.Parameters.AddWithValue("@i_iPeriodIntNo", request.PeriodIntNo);
          command.Parameters.AddWithValue("@i_iAccountIntID", request.AccountIntId);
          // Null description and entry number go in as empty strings, while a null workpaper
          // reference or note goes in as a database null.
          command.Parameters.AddWithValue("@i_sDescription", request.Description ?? "");
          command.Parameters.AddWithValue("@i_dTransactionDT", request.TransactionDate);
          command.Parameters.AddWithValue("@i_mAmount", request.Amount);
          command.Parameters.AddWithValue("@i_sWorkpaperReference", (object)request.WorkpaperReference ?? DBNull.Value);
          command.Parameters.AddWithValue("@i_sNote", (object)request.Note ?? DBNull.Value);
          command.Parameters.AddWithValue("@i_sJournalEntryCharNo", request.JournalEntryCharNo ?? "");
          // Both outputs are declared with an explicit SqlDbType, UniqueIdentifier and Int, which
          // fixes the types of the values read back below.
          var outGuid = command.Parameters.Add("@o_uJournalEntryGuid", System.Data.SqlDbType.UniqueIdentifier);
          outGuid.Direction = System.Data.ParameterDirection.Output;

          var outId = command.Parameters.Add("@o_iJournalEntryIntID", System.Data.SqlDbType.Int);
          outId.Direction = System.Data.ParameterDirection.Output;

          command.ExecuteNonQuery();

          // Results are reset to Guid.Empty and null before the outputs are read, so values left
          // in Results from earlier use do not survive when an output is null.
          request.Results.NewEntryGuid = Guid.Empty;
          if (outGuid.Value != null)
          {
            // The guid is rebuilt from the output value's string form through the Guid string
            // constructor.
            request.Results.NewEntryGuid = new Guid(outGuid.Value.ToString());
          }
          request.Results.NewEntryId = null;
          if (outId.Value != null)
          {
            // Unboxing to int matches the Int SqlDbType declared for this output.
            request.Results.NewEntryId = (int)outId.Value;
          }
        }
      }
    }

    /// <summary>
    /// Sends every editable field with its change flag set to "T", so each call rewrites journal
    /// type, reference number, account, description, date and amount together, and a caller cannot
    /// mark a single field as unchanged.
    /// </summary>
    public void UpdateWriteUpTransaction(WriteupJournalEntryUpdateDataRequest request)
    {
      using (var dataContext = _dataContextFactory())
      {
        var dataModel = new TrialBalanceDataModel()
        {
          TrialBalanceIntId = request.TrialBalanceIntId
        };
        using (SqlCommand command = dataContext.GetBinConnection(dataModel).CreateCommand())
        {
          command.CommandType = CommandType.StoredProcedure;
          command.CommandText = "USP_TB_Bin_WriteUpJournalEntryUpd";

          command.Parameters.AddWithValue("@i_iTrialBalanceIntID", request.TrialBalanceIntId);
          command.Parameters.AddWithValue("@1_uJournalEntryGuid", request.EntryGuid);
          command.Parameters.AddWithValue("@i_iWriteUpJournalTypeIntID", request.JournalTypeId);
          command.Parameters.AddWithValue("@i_cWriteUpJournalTypeIntID_ChgFlg", "T");
          // The request's ReferenceNumber fills the journal entry character number, and
          // TransactionDescription further down fills the description.
          command.Parameters.AddWithValue("@i_sJournalEntryCharNo", request.ReferenceNumber);
          command.Parameters.AddWithValue("@i_cJournalEntryCharNo_ChgFlg", "T");
          command.Parameters.AddWithValue("@i_iAccountIntID", request.AccountId);
          command.Parameters.AddWithValue("@i_cAccountIntID_ChgFlg", "T");
          command.Parameters.AddWithValue("@i_sDescription", request.TransactionDescription);
          command.Parameters.AddWithValue("@i_cDescription_ChgFlg", "T");
          command.Parameters.AddWithValue("@i_dTransactionDt", request.TransactionDate);
          command.Parameters.AddWithValue("@i_cTransactionDt_ChgFlg", "T");
          command.Parameters.AddWithValue("@i_mAmount", request.Amount);
          command.Parameters.AddWithValue("@i_cAmount_ChgFlg", "T");

          command.ExecuteNonQuery();
        }
      }
    }
  }
}
