/*
 * Writes journal type records for one trial balance through three stored procedures: delete,
 * update and insert. Each method gets a new data context from the factory. It builds a
 * TrialBalanceDataModel holding only the trial balance id and uses it to get the bin connection
 * from that context. It then runs a stored-procedure command built from the request and returns
 * nothing. The factory is the only state the methods share, so they can be called in any order.
 */
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure.IoC;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.Requests.WriteupJournal;
using Galdalin.TrialBalance.Data.Responses.WriteupJournal;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Data.SqlClient;

namespace Galdalin.TrialBalance.Data.DataCommands.TbBin.impl
{
    /// <summary>
    /// Jounal Type Maintenance
    /// </summary>
    public class WriteupJournalTypeDataCommands : IWriteupJournalTypeDataCommands
    {
        /// <summary>
        /// The factory is called once per method call, so each operation gets its own context,
        /// which is disposed when that method ends.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        [ExceptionTrace]
        public WriteupJournalTypeDataCommands(Func<ISQLTBDataContext> dataContextFactory)
        {
            // The factory is only stored here; no context is created until one of the command
            // methods runs.
            _dataContextFactory = dataContextFactory;
        }

        [FunctionTrace]
        [ExceptionTrace]
        public void DeleteWriteUpJournalType(WriteupJournalTypeDeleteDataRequest request)
        {
            using (var context = _dataContextFactory())
            {
                // Only the id is set because the model is used just to pick the bin connection;
                // the same id is also passed again below as a procedure parameter.
                var trialBalanceModel = new TrialBalanceDataModel
                {
                    TrialBalanceIntId = request.TrialBalanceIntId
                };

                // Only the command is disposed by this block; the connection is not wrapped here,
                // so its lifetime is left to the context.
                using (SqlCommand command = context.GetBinConnection(trialBalanceModel).CreateCommand())
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;

                    command.CommandText = "USP_TB_Bin_WriteUpJournalTypeDel";
                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", request.TrialBalanceIntId);

                    command.Parameters.AddWithValue("@i_iWriteUpJournalTypeIntID", request.JournalTypeId);

                    // The affected-row count is discarded, so this method cannot tell the caller
                    // whether any row matched JournalTypeId.
                    command.ExecuteNonQuery();
                }
            }
        }

        [FunctionTrace]
        [ExceptionTrace]
        public void UpdateWriteUpJournalType(WriteupJournalTypeUpdateDataRequest request)
        {
            using (var context = _dataContextFactory())
            {
                var trialBalanceModel = new TrialBalanceDataModel
                {
                    TrialBalanceIntId = request.TrialBalanceIntId
                };

                using (SqlCommand command = context.GetBinConnection(trialBalanceModel).CreateCommand())
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;

                    command.CommandText = "USP_TB_Bin_WriteUpJournalTypeUpd";
                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", request.TrialBalanceIntId);

                    command.Parameters.AddWithValue("@i_iWriteUpJournalTypeIntID", request.JournalTypeId);
                    command.Parameters.AddWithValue("@i_sAbbreviation", request.Abbreviation);
                    // Both change flags are always "T", so the abbreviation and the name are both
                    // sent as changed on every update, even if only one differs.
                    command.Parameters.AddWithValue("@i_cAbbreviation_ChgFlg", "T");
                    // As on insert, a null Description is sent as an empty string, so the name
                    // passed to the procedure is never null.
                    command.Parameters.AddWithValue("@i_sName", request.Description ?? string.Empty);
                    command.Parameters.AddWithValue("@i_cName_ChgFlg", "T");
                    command.ExecuteNonQuery();
                }
            }
        }

        [FunctionTrace]
        [ExceptionTrace]
        public void InsertWriteUpJournalType(WriteupJournalTypeAddDataRequest request)
        {
            using (var context = _dataContextFactory())
            {
                var trialBalanceModel = new TrialBalanceDataModel
                {
                    TrialBalanceIntId = request.TrialBalanceIntId
                };

                using (SqlCommand command = context.GetBinConnection(trialBalanceModel).CreateCommand())
                {
                    command.CommandType = System.Data.CommandType.StoredProcedure;

                    command.CommandText = "USP_TB_Bin_WriteUpJournalTypeIns";
                    command.Parameters.AddWithValue("@i_iTrialBalanceIntID", request.TrialBalanceIntId);

                    command.Parameters.AddWithValue("@i_iWriteUpJournalTypeIntID", request.JournalTypeId);
                    command.Parameters.AddWithValue("@i_sAbbreviation", request.Abbreviation);
                    command.Parameters.AddWithValue("@i_sName", request.Description ?? string.Empty);
                    // The values from here on do not come from the request: every insert sends
                    // these flags as "F", no default transaction date and reference number 0.
                    command.Parameters.AddWithValue("@i_cUsedPrevDtAsDefaultFlg", "F");
                    // DBNull.Value is used rather than null, so the parameter is still supplied
                    // and reaches the procedure as SQL NULL.
                    command.Parameters.AddWithValue("@i_dDefaultTransactionDt", System.DBNull.Value);
                    command.Parameters.AddWithValue("@i_iReferenceIntNo", 0);
                    command.Parameters.AddWithValue("@i_cRepeatPrevAccountNoFlg", "F");
                    command.Parameters.AddWithValue("@i_cRepeatPrevAccountDescriptionFlg", "F");
                    command.ExecuteNonQuery();
                }
            }
        }
    }
}
