using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using ISQLTBDataContext = Galdalin.TrialBalance.Data.ISQLTBDataContext;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    /// <summary>
    /// Default implementation of Write Up Journal Entry Data Queries.
    /// </summary>
    public class WriteUpJournalEntryDataQueries : IWriteUpJournalEntryDataQueries
    {
        /// <summary>
        /// Called once per query so each call gets its own context, which is disposed when the
        /// query ends.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        /// <summary>
        /// Initializes an instance of <see cref="WriteUpJournalEntryDataQueries"/>.
        /// </summary>
        /// <param name="dataContextFactory">Data context factory.</param>
        public WriteUpJournalEntryDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Retrieves all Write Up Journal Entry in a Trial Balance
        /// </summary>
        /// <param name="trialBalance">Trial Balance on which to operate.</param>
        /// <returns>A list of Write Up Journal Entry in the given Trial Balance.</returns>
        /// <exception cref="Exception">A general exception occurred.</exception>
        public List<WriteUpJournalEntryDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            var results = new List<WriteUpJournalEntryDataModel>();
            // The context is disposed after the command. Readers are fully drained before either
            // goes away, so the returned list holds no open connection.
            using (var ctx = _dataContextFactory())
            using (var con = ctx.GetBinConnection(trialBalance).CreateCommand())
            {
                // NOLOCK reads uncommitted rows, so an entry being written at the same moment can
                // appear or vanish. SELECT * means columns are looked up by name below, and a
                // renamed column fails at read time, not here.
                con.CommandText = @"
SELECT
    *
FROM
    WriteUpJournalEntry  with (NOLOCK)
WHERE
    TrialBalanceIntId = @1;
";
                // The identifier is always passed as a parameter and never spliced into the SQL
                // text. An empty trial balance yields an empty list, not null.
                con.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);

                using (var reader = con.ExecuteReader())
                    while (reader.Read())
                    {
                        // Column names are matched as written here, including the "IntID"
                        // spelling. Changing the casing in a query needs care if the reader lookup
                        // is case-sensitive.
                        var model = new WriteUpJournalEntryDataModel()
                        {
                            TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
                            JournalEntryGuid = reader.GetGuid("JournalEntryGuid"),
                            WriteUpJournalTypeIntId = reader.GetShort("WriteUpJournalTypeIntID"),
                            JournalEntryIntId = reader.GetInt("JournalEntryIntID"),
                            JournalEntryCharNo = reader.GetString("JournalEntryCharNo"),
                            PeriodTypeIntId = reader.GetShort("PeriodTypeIntID"),
                            PeriodIntNo = reader.GetShort("PeriodIntNo"),
                            AccountIntId = reader.GetInt("AccountIntID"),
                            Description = reader.GetString("Description"),
                            TransactionDt = reader.GetDateTime("TransactionDt"),
                            Amount = reader.GetDecimal("Amount"),
                            WorkpaperReference = reader.GetString("WorkpaperReference"),
                            Note = reader.GetString("Note")
                        };

                        results.Add(model);
                    }
            }

            return results;
        }
    }
}
