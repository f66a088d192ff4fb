/*
 * Reads and writes journal entry data for one trial balance in its bin database: lookup types,
 * entry headers, detail lines and write-up entries. Each public method creates a fresh data
 * context from the injected factory, asks it for a bin connection keyed by the trial balance or
 * data model, runs one command, and disposes everything before returning. The command is either
 * inline SQL or a stored procedure. Reads map each row by column name into a new data model and
 * return a list. Inserts hand back keys that the database generates. The only state kept between
 * calls is the factory, and clearing every entry for a trial balance runs its two deletes in one
 * transaction.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Galdalin.CommonLibrary.Data;
using Galdalin.CommonLibrary.Data.SqlClient;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;

#endregion

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    /// <summary>
    /// The JournalEntryGuid that InsertJournalEntryEntry returns is the value that detail lines
    /// carry and that the header overload of GetAllLines, DeleteJournalEntryLine and
    /// DeleteJournalEntryHeader match on. A header and its lines are therefore tied only through
    /// that Guid together with TrialBalanceIntId.
    /// </summary>
    public class JournalEntryDataQueries : IJournalEntryDataQueries
    {
        #region Fields and Constructors

        /// <summary>
        /// The factory is called once per method. No context or connection outlives a single call,
        /// so methods can be used in any order without sharing an open connection.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        public JournalEntryDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        #endregion

        #region JournalEntryDataQueries

        /// <summary>
        /// There is no WHERE clause, so every row of the lookup table comes back. The trialBalance
        /// argument only chooses which bin connection to use. An empty table yields an empty list,
        /// never null.
        /// </summary>
        public List<DataModels.TbBin.JournalEntryTypeDataModel> GetAllTypes(TrialBalanceDataModel trialBalance)
        {
            var rv = new List<DataModels.TbBin.JournalEntryTypeDataModel>();

            // The stacked using blocks dispose the command and then the context even if the reader
            // throws partway through. The same pattern repeats in every method below.
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(trialBalance).CreateCommand())
            {
                // NOLOCK is SQL Server's read-uncommitted hint. Rows written by another open
                // transaction can be returned, and the read does not wait on that transaction's
                // locks.
                command.CommandText = @"
select
    *
from
    luJournalEntryType  with (NOLOCK)
";
                // Columns are read by name rather than position, so the column order produced by
                // select * does not affect the mapping.
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var dataModel = new DataModels.TbBin.JournalEntryTypeDataModel
                        {
                            JournalEntryTypeIntId = reader.GetInt("JournalEntryTypeIntID"),
                            JournalEntryTypeName = reader.GetString("JournalEntryTypeName"),
                            LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm")
                        };

                        rv.Add(dataModel);
                    }
                }
            }
            return rv;
        }

        /// <summary>
        /// Returns the detail lines of every journal entry in the trial balance, not just one
        /// entry. Callers group them by JournalEntryGuid if they need per-entry lists.
        /// </summary>
        public List<DataModels.TbBin.JournalEntryDetailDataModel> GetAllLines(TrialBalanceDataModel trialBalance)
        {
            var rv = new List<DataModels.TbBin.JournalEntryDetailDataModel>();
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(trialBalance).CreateCommand())
            {
                command.CommandText = @"
SELECT
    *
FROM
    JournalEntryDetail  with (NOLOCK)
WHERE TrialBalanceIntId = @1";
                // AddWithValue infers the SQL type from the CLR value, so the long
                // TrialBalanceIntId is sent as bigint.
                command.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // M3Type is filled from the column named iM3Type and read as a short. The
                        // property name and the column name differ, which matters when renaming
                        // either one.
                        var model = new DataModels.TbBin.JournalEntryDetailDataModel
                        {
                            TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
                            JournalEntryDetailIntId = reader.GetInt("JournalEntryDetailIntID"),
                            JournalEntryGuid = reader.GetGuid("JournalEntryGuid"),
                            AccountIntId = reader.GetInt("AccountIntID"),
                            Debit = reader.GetDecimal("Debit"),
                            Credit = reader.GetDecimal("Credit"),
                            M3Type = reader.GetShort("iM3Type"),
                            JournalEntryLink = reader.GetString("JournalEntryLink"),
                            LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm")
                        };

                        rv.Add(model);
                    }
                }
            }
            return rv;
        }

        /// <summary>
        /// Narrows the lines to a single entry. Only JournalEntryGuid is taken from the header
        /// model, while the trial balance id comes from the trialBalance argument. If the two
        /// disagree, the query finds nothing and the result is an empty list.
        /// </summary>
        public List<DataModels.TbBin.JournalEntryDetailDataModel> GetAllLines(TrialBalanceDataModel trialBalance, DataModels.TbBin.JournalEntryHeaderDataModel journalEntryHeaderDataModel)
        {
            var rv = new List<DataModels.TbBin.JournalEntryDetailDataModel>();
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(trialBalance).CreateCommand())
            {
                command.CommandText = @"
SELECT
    *
FROM
    JournalEntryDetail  with (NOLOCK)
WHERE TrialBalanceIntId = @1
AND JournalEntryGuid = @2";
                command.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                command.Parameters.AddWithValue("@2", journalEntryHeaderDataModel.JournalEntryGuid);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var model = new DataModels.TbBin.JournalEntryDetailDataModel
                        {
                            TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
                            JournalEntryDetailIntId = reader.GetInt("JournalEntryDetailIntID"),
                            JournalEntryGuid = reader.GetGuid("JournalEntryGuid"),
                            AccountIntId = reader.GetInt("AccountIntID"),
                            Debit = reader.GetDecimal("Debit"),
                            Credit = reader.GetDecimal("Credit"),
                            M3Type = reader.GetShort("iM3Type"),
                            JournalEntryLink = reader.GetString("JournalEntryLink"),
                            LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm")
                        };

                        rv.Add(model);
                    }
                }
            }
            return rv;
        }

        /// <summary>
        /// Loads every journal entry header for the trial balance without its lines. Pair it with
        /// GetAllLines to rebuild complete entries.
        /// </summary>
        public List<DataModels.TbBin.JournalEntryHeaderDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            var rv = new List<DataModels.TbBin.JournalEntryHeaderDataModel>();
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(trialBalance).CreateCommand())
            {
                command.CommandText = @"
SELECT
    *
FROM
    JournalEntryHeader  with (NOLOCK)
WHERE TrialBalanceIntId = @1";
                command.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The three roll-forward flags are read as strings, and the same string
                        // values are written back by the insert and update procedures.
                        var model = new DataModels.TbBin.JournalEntryHeaderDataModel
                        {
                            TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
                            JournalEntryGuid = reader.GetGuid("JournalEntryGuid"),
                            PeriodTypeIntId = reader.GetShort("PeriodTypeIntID"),
                            PeriodIntNo = reader.GetShort("PeriodIntNo"),
                            JournalEntryTypeIntId = reader.GetInt("JournalEntryTypeIntID"),
                            JournalEntryNo = reader.GetInt("JournalEntryNo"),
                            TranDate = reader.GetDateTime("TranDate"),
                            Description = reader.GetString("Description"),
                            WorkpaperReference = reader.GetString("WorkpaperReference"),
                            RecurringOnRollforwardFlg = reader.GetString("RecurringOnRollforwardFlg"),
                            ReversingOnRollforwardFlg = reader.GetString("ReversingOnRollforwardFlg"),
                            EmptyRecurringOnRollForwardFlg = reader.GetString("EmptyRecurringOnRollForwardFlg"),
                            Note = reader.GetString("Note"),
                            LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm")
                        };

                        rv.Add(model);
                    }
                }
            }
            return rv;
        }

        /// <summary>
        /// Write-up entries keep the account and a single Amount on the entry row itself, unlike
        /// headers, whose amounts sit in separate Debit/Credit detail lines.
        /// </summary>
        public List<DataModels.TbBin.WriteUpJournalEntryDataModel> GetAllWriteUpJournalEntries(TrialBalanceDataModel trialBalance)
        {
            var rv = new List<DataModels.TbBin.WriteUpJournalEntryDataModel>();
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(trialBalance).CreateCommand())
            {
                command.CommandText = @"
SELECT
    *
FROM
    WriteUpJournalEntry  with (NOLOCK)
WHERE TrialBalanceIntId = @1";
                command.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var model = new DataModels.TbBin.WriteUpJournalEntryDataModel
                        {
                            TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
                            JournalEntryGuid = reader.GetGuid("JournalEntryGuid"),
                            JournalEntryIntId = reader.GetInt("JournalEntryIntId"),
                            WriteUpJournalTypeIntId = reader.GetShort("WriteUpJournalTypeIntId"),
                            JournalEntryCharNo = reader.GetString("JournalEntryCharNo"),
                            PeriodTypeIntId = reader.GetShort("PeriodTypeIntID"),
                            PeriodIntNo = reader.GetShort("PeriodIntNo"),
                            AccountIntId = reader.GetInt("AccountIntId"),
                            Description = reader.GetString("Description"),
                            WorkpaperReference = reader.GetString("WorkpaperReference"),
                            TransactionDt = reader.GetDateTime("TransactionDt"),
                            Amount = reader.GetDecimal("Amount"),
                            Note = reader.GetString("Note"),
                            LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm")
                        };

                        rv.Add(model);
                    }
                }
            }
            return rv;
        }

        /// <summary>
        /// JournalEntryGuid and LastUpdatedDtTm from the model are not sent. The procedure produces
        /// the Guid, which is returned but not written back into dataModel, so the caller must copy
        /// it onto the model and onto any lines it creates. InsertJournalEntryLine does write its
        /// key back instead.
        /// </summary>
        public Guid InsertJournalEntryEntry(DataModels.TbBin.JournalEntryHeaderDataModel dataModel)
        {
            Guid rv;

            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(dataModel).CreateCommand())
            {
                command.CommandText = "USP_TB_Bin_JournalEntryHeaderInsSingle";
                command.CommandType = CommandType.StoredProcedure;

                command.Parameters.AddWithValue("@i_iTrialBalanceIntId", dataModel.TrialBalanceIntId);
                command.Parameters.AddWithValue("@i_iPeriodTypeIntID", dataModel.PeriodTypeIntId);
                command.Parameters.AddWithValue("@i_iJournalEntryTypeIntID", dataModel.JournalEntryTypeIntId);
                command.Parameters.AddWithValue("@i_iPeriodIntNo", dataModel.PeriodIntNo);
                command.Parameters.AddWithValue("@i_iJournalEntryNo", dataModel.JournalEntryNo);
                command.Parameters.AddWithValue("@i_sDescription", dataModel.Description);
                command.Parameters.AddWithValue("@i_sWorkpaperReference", dataModel.WorkpaperReference);
                command.Parameters.AddWithValue("@i_cRecurringOnRollforwardFlg", dataModel.RecurringOnRollforwardFlg);
                command.Parameters.AddWithValue("@i_cReversingOnRollforwardFlg", dataModel.ReversingOnRollforwardFlg);
                command.Parameters.AddWithValue("@i_cEmptyRecurringOnRollForwardFlg", dataModel.EmptyRecurringOnRollForwardFlg);
                command.Parameters.AddWithValue("@i_sNote", dataModel.Note);

                // The output parameter is declared as UniqueIdentifier up front, because there is
                // no input value from which its type could be inferred.
                var parameter = new SqlParameter("@o_uJournalEntryGuid", SqlDbType.UniqueIdentifier) { Direction = ParameterDirection.Output };
                command.Parameters.Add(parameter);

                command.ExecuteNonQuery();

                // The output value is converted by text: the boxed value is turned into a string
                // and then parsed back into a Guid.
                rv = new Guid(parameter.Value.ToString());
            }

            return rv;
        }

        /// <summary>
        /// Rewrites a header identified by TrialBalanceIntId and JournalEntryGuid. Each field goes
        /// with its own _ChgFlg parameter, and all of them are passed as "T". The model's current
        /// value for every field is therefore sent as changed, so a partly filled model sends its
        /// blank fields too.
        /// </summary>
        public void UpdateJournalEntry(DataModels.TbBin.JournalEntryHeaderDataModel dataModel)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(dataModel).CreateCommand())
            {
                command.CommandText = "USP_TB_Bin_JournalEntryHeaderUpd";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_iTrialBalanceIntId", dataModel.TrialBalanceIntId);
                command.Parameters.AddWithValue("@i_uJournalEntryGuid", dataModel.JournalEntryGuid);
                command.Parameters.AddWithValue("@i_iJournalEntryTypeIntID", dataModel.JournalEntryTypeIntId);
                // These change flags are string "T". UpdateJournalEntryLine sends char 'T' for its
                // flags instead.
                command.Parameters.AddWithValue("@i_cJournalEntryTypeIntID_ChgFlg", "T");
                command.Parameters.AddWithValue("@i_iJournalEntryNo", dataModel.JournalEntryNo);
                command.Parameters.AddWithValue("@i_cJournalEntryNo_ChgFlg", "T");
                command.Parameters.AddWithValue("@i_sDescription", dataModel.Description);
                command.Parameters.AddWithValue("@i_cDescription_ChgFlg", "T");
                command.Parameters.AddWithValue("@i_sWorkpaperReference", dataModel.WorkpaperReference);
                command.Parameters.AddWithValue("@i_cWorkpaperReference_ChgFlg", "T");
                command.Parameters.AddWithValue("@i_cRecurringOnRollforwardFlg", dataModel.RecurringOnRollforwardFlg);
                command.Parameters.AddWithValue("@i_cRecurringOnRollforwardFlg_ChgFlg", "T");
                command.Parameters.AddWithValue("@i_cReversingOnRollforwardFlg", dataModel.ReversingOnRollforwardFlg);
                command.Parameters.AddWithValue("@i_cReversingOnRollforwardFlg_ChgFlg", "T");
                command.Parameters.AddWithValue("@i_cEmptyRecurringOnRollForwardFlg", dataModel.EmptyRecurringOnRollForwardFlg);
                command.Parameters.AddWithValue("@i_cEmptyRecurringOnRollForwardFlg_ChgFlg", "T");
                command.Parameters.AddWithValue("@i_iPeriodTypeIntID", dataModel.PeriodTypeIntId);
                command.Parameters.AddWithValue("@i_cPeriodTypeIntID_ChgFlg", "T");
                command.Parameters.AddWithValue("@i_iPeriodIntNo", dataModel.PeriodIntNo);
                command.Parameters.AddWithValue("@i_cPeriodIntNo_ChgFlg", "T");
                command.Parameters.AddWithValue("@i_sNote", dataModel.Note);
                command.Parameters.AddWithValue("@i_cNote_ChgFlg", "T");
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The model's JournalEntryDetailIntId is ignored on input. The procedure assigns the key,
        /// and after execution it is stored back into the same dataModel instance, so the caller's
        /// object is changed by this call.
        /// </summary>
        public void InsertJournalEntryLine(DataModels.TbBin.JournalEntryDetailDataModel dataModel)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(dataModel).CreateCommand())
            {
                command.CommandText = "USP_TB_Bin_JournalEntryDetailIns";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_iTrialBalanceIntId", dataModel.TrialBalanceIntId);
                command.Parameters.AddWithValue("@i_uJournalEntryGuid", dataModel.JournalEntryGuid);
                command.Parameters.AddWithValue("@i_iAccountIntID", dataModel.AccountIntId);
                command.Parameters.AddWithValue("@i_mDebit", dataModel.Debit);
                command.Parameters.AddWithValue("@i_mCredit", dataModel.Credit);
                command.Parameters.AddWithValue("@i_iM3TypeIntID", dataModel.M3Type);
                command.Parameters.AddWithValue("@i_cJournalEntryLink", dataModel.JournalEntryLink);
                var outputCommand = command.CreateParameter();
                outputCommand.ParameterName = "@o_iJournalEntryDetailIntId";
                outputCommand.Direction = ParameterDirection.Output;
                // The output is typed as Int32 to match the cast below. The (int) cast unboxes the
                // value and only succeeds when the returned object really is an int.
                outputCommand.DbType = DbType.Int32;
                command.Parameters.Add(outputCommand);
                command.ExecuteNonQuery();
                dataModel.JournalEntryDetailIntId = (int) outputCommand.Value;
            }
        }

        public void UpdateJournalEntryLine(DataModels.TbBin.JournalEntryDetailDataModel dataModel)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(dataModel).CreateCommand())
            {
                command.CommandText = "USP_TB_Bin_JournalEntryDetailUpd";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_iTrialBalanceIntID", dataModel.TrialBalanceIntId);
                command.Parameters.AddWithValue("@i_iJournalEntryDetailIntID", dataModel.JournalEntryDetailIntId);
                command.Parameters.AddWithValue("@i_iJournalEntryGuid", dataModel.JournalEntryGuid);
                command.Parameters.AddWithValue("@i_iAccountIntID", dataModel.AccountIntId);
                // Every change flag is the char 'T', so all five editable fields are sent as
                // changed on each update.
                command.Parameters.AddWithValue("@i_cAccountIntID_ChgFlg", 'T');
                command.Parameters.AddWithValue("@i_iDebit", dataModel.Debit);
                command.Parameters.AddWithValue("@i_cDebit_ChgFlg", 'T');
                command.Parameters.AddWithValue("@i_iCredit", dataModel.Credit);
                command.Parameters.AddWithValue("@i_cCredit_ChgFlg", 'T');
                command.Parameters.AddWithValue("@i_iiM3Type", dataModel.M3Type);
                command.Parameters.AddWithValue("@i_ciM3Type_ChgFlg", 'T');
                command.Parameters.AddWithValue("@i_cJournalEntryLink", dataModel.JournalEntryLink);
                command.Parameters.AddWithValue("@i_cJournalEntryLink_ChgFlg", 'T');
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// All three keys must match, so a line whose Guid or trial balance id is wrong is left
        /// untouched, with no error raised from this code.
        /// </summary>
        public void DeleteJournalEntryLine(DataModels.TbBin.JournalEntryDetailDataModel dataModel)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(dataModel).CreateCommand())
            {
                command.CommandText = @"
DELETE
FROM
    JournalEntryDetail
WHERE TrialBalanceIntId = @1
AND JournalEntryGuid = @2
AND JournalEntryDetailIntID = @3";
                command.Parameters.AddWithValue("@1", dataModel.TrialBalanceIntId);
                command.Parameters.AddWithValue("@2", dataModel.JournalEntryGuid);
                command.Parameters.AddWithValue("@3", dataModel.JournalEntryDetailIntId);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// This statement touches only the JournalEntryHeader table. Detail rows that share the
        /// Guid are not removed here and are deleted separately with DeleteJournalEntryLine.
        /// </summary>
        public void DeleteJournalEntryHeader(DataModels.TbBin.JournalEntryHeaderDataModel dataModel)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(dataModel).CreateCommand())
            {
                command.CommandText = @"
DELETE
FROM
    JournalEntryHeader
WHERE TrialBalanceIntId = @1
AND JournalEntryGuid = @2";
                command.Parameters.AddWithValue("@1", dataModel.TrialBalanceIntId);
                command.Parameters.AddWithValue("@2", dataModel.JournalEntryGuid);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Unlike the other deletes, this one identifies the entry by JournalEntryNo within the
        /// trial balance rather than by JournalEntryGuid. The work is done by the stored procedure.
        /// </summary>
        public void DeleteJournalEntry(DataModels.TbBin.JournalEntryHeaderDataModel model)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(model).CreateCommand())
            {
                command.CommandText = "USP_TB_Bin_JournalEntryDel";
                command.CommandType = CommandType.StoredProcedure;
                command.Parameters.AddWithValue("@i_iTrialBalanceIntID", model.TrialBalanceIntId);
                command.Parameters.AddWithValue("@i_iJournalEntryNo", model.JournalEntryNo);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The connection belongs to the context and is not disposed here on its own. Commit runs
        /// only after both deletes succeed. If either throws, the transaction is disposed
        /// uncommitted, which makes SqlTransaction roll back, so nothing is cleared.
        /// </summary>
        public void DeleteAllJournalEntries(TrialBalanceDataModel dataModel)
        {
            using (var context = _dataContextFactory())
            {
                var connection = context.GetBinConnection(dataModel);
                // BeginTransaction is called on the connection that the context returns, so that
                // connection must already be open when it comes back from GetBinConnection.
                using (var transaction = connection.BeginTransaction())
                {
                    DeleteAllJournalEntries(connection, transaction, dataModel.TrialBalanceIntId);
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// This overload neither begins nor commits a transaction. It lets a caller fold the
        /// clearing of journal entries into its own larger transaction on the same connection.
        /// </summary>
        public void DeleteAllJournalEntries(SqlConnection connection, SqlTransaction transaction, long trialBalanceIntId)
        {
            // Detail rows are deleted before headers. At no point inside the transaction is a
            // detail row left whose header has already gone.
            var query = @"
DELETE
FROM
    JournalEntryDetail
WHERE TrialBalanceIntId = @1";
            using (var command = connection.CreateCommand())
            {
                // SqlClient refuses to run a command on a connection with a pending local
                // transaction unless the command is enlisted, so this assignment is required for
                // both deletes.
                command.Transaction = transaction;
                command.CommandText = query;
                command.Parameters.AddWithValue("@1", trialBalanceIntId);
                command.ExecuteNonQuery();
            }

            // The same variable is reused for the second statement. The header delete needs its
            // own command and parameter, because the first command has already been disposed.
            query = @"
DELETE
FROM
    JournalEntryHeader
WHERE TrialBalanceIntId = @1";
            using (var command = connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandText = query;
                command.Parameters.AddWithValue("@1", trialBalanceIntId);
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// The procedure is given a trial balance, an account and an M3 type, so the update is
        /// scoped to that account within that trial balance.
        /// </summary>
        public void UpdateFederalTaxJournalEntriesM3Type(UpdateFederalTaxJournalEntriesM3TypeRequest request)
        {
            using (var context = _dataContextFactory())
            using (var command = context.GetBinConnection(new TrialBalanceDataModel() { TrialBalanceIntId = request.TrialBalanceId }).CreateCommand())
            {
                command.CommandText = "USP_TB_Bin_UpdDefaultM3";
                command.CommandType = CommandType.StoredProcedure;
                // Parameters are added through a command-level AddWithValue helper rather than
                // Parameters.AddWithValue, and the M3 type goes under the @i_iiM3Type name that
                // the line update also uses.
                command.AddWithValue("@i_iTrialBalanceIntID", request.TrialBalanceId);
                command.AddWithValue("@i_iAccountIntID", request.AccountId);
                command.AddWithValue("@i_iiM3Type", request.JournalEntryM3Type);
                command.ExecuteNonQuery();
            }
        }

        #endregion
    }
}
