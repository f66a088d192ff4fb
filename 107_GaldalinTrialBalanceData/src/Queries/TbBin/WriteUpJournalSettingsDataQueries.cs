using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using ISQLTBDataContext = Galdalin.TrialBalance.Data.ISQLTBDataContext;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    /// <summary>
    /// Default implementation of Write Up Journal Settings Data Queries.
    /// </summary>
    public class WriteUpJournalSettingsDataQueries : IWriteUpJournalSettingsDataQueries
    {
        /// <summary>
        /// The factory is invoked per call, so this instance holds no connection between queries.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        /// <summary>
        /// Initializes an instance of <see cref="WriteUpJournalSettingsDataQueries"/>.
        /// </summary>
        /// <param name="dataContextFactory">Data context factory.</param>
        public WriteUpJournalSettingsDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Retrieves all Write Up Journal Settings in a Trial Balance
        /// </summary>
        /// <param name="trialBalance">Trial Balance on which to operate.</param>
        /// <returns>A list of Write Up Journal Settings in the given Trial Balance.</returns>
        /// <exception cref="Exception">A general exception occurred.</exception>
        public List<WriteUpJournalSettingDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            var results = new List<WriteUpJournalSettingDataModel>();
            using (var ctx = _dataContextFactory())
            using (var con = ctx.GetBinConnection(trialBalance).CreateCommand())
            {
                // NOLOCK allows dirty reads, so settings saved in a transaction that is later
                // rolled back can still be returned.
                con.CommandText = @"
SELECT
    *
FROM
    WriteUpJournalSetting  with (NOLOCK)
WHERE
    TrialBalanceIntId = @1;
";
                // Filters by the trial balance only, so several settings rows, one per journal
                // type, may come back.
                con.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);

                using (var reader = con.ExecuteReader())
                    while (reader.Read())
                    {
                        // The column WriteUpJournalTypeIntID feeds the property
                        // WriteUpJournalEntryTypeIntId. The names differ, so a rename on either
                        // side must keep this mapping.
                        var model = new WriteUpJournalSettingDataModel()
                        {
                            TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
                            WriteUpJournalEntryTypeIntId = reader.GetShort("WriteUpJournalTypeIntID"),
                            DateTypeIntId = reader.GetShort("DateTypeIntID"),
                            TranDtTm = reader.GetDateTime("TranDtTm"),
                            ReferenceNo = reader.GetShort("ReferenceNo"),
                            AccountNoDescription = reader.GetShort("AccountNoDescription"),
                            LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm")
                        };
                        results.Add(model);
                    }
            }

            return results;
        }
    }
}
