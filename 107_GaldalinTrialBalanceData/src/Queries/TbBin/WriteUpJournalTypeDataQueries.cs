using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Data;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using ISQLTBDataContext = Galdalin.TrialBalance.Data.ISQLTBDataContext;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    /// <summary>
    /// Default implementation of Write Up Journal Type Data Queries.
    /// </summary>
    public class WriteUpJournalTypeDataQueries : IWriteUpJournalTypeDataQueries
    {
        /// <summary>
        /// A new context is created for every call and disposed when that call ends.
        /// </summary>
        private readonly Func<ISQLTBDataContext> _dataContextFactory;

        /// <summary>
        /// Initializes an instance of <see cref="WriteUpJournalTypeDataQueries"/>.
        /// </summary>
        /// <param name="dataContextFactory">Data context factory.</param>
        public WriteUpJournalTypeDataQueries(Func<ISQLTBDataContext> dataContextFactory)
        {
            _dataContextFactory = dataContextFactory;
        }

        /// <summary>
        /// Retrieves all Write Up Journal Type in a Trial Balance
        /// </summary>
        /// <param name="trialBalance">Trial Balance on which to operate.</param>
        /// <returns>A list of Write Up Journal Type in the given Trial Balance.</returns>
        /// <exception cref="Exception">A general exception occurred.</exception>
        public List<WriteUpJournalTypeDataModel> GetAll(TrialBalanceDataModel trialBalance)
        {
            var results = new List<WriteUpJournalTypeDataModel>();
            using (var ctx = _dataContextFactory())
            using (var con = ctx.GetBinConnection(trialBalance).CreateCommand())
            {
                // NOLOCK trades consistency for not blocking writers. Rows in mid-update may be
                // read partially committed.
                con.CommandText = @"
SELECT
    *
FROM
    WriteUpJournalType with (NOLOCK)
WHERE
    TrialBalanceIntId = @1;
";
                // An unknown identifier simply returns an empty list. No error is raised for a
                // missing trial balance.
                con.Parameters.AddWithValue("@1", trialBalance.TrialBalanceIntId);

                using (var reader = con.ExecuteReader())
                    while (reader.Read())
                    {
                        // The flag columns are read as strings, not booleans, so callers compare
                        // their character values themselves.
                        var model = new WriteUpJournalTypeDataModel()
                        {
                            TrialBalanceIntId = reader.GetLong("TrialBalanceIntId"),
                            WriteUpJournalTypeIntId = reader.GetShort("WriteUpJournalTypeIntID"),
                            Abbreviation = reader.GetString("Abbreviation"),
                            Name = reader.GetString("Name"),
                            UsedPrevDtAsDefaultFlg = reader.GetString("UsedPrevDtAsDefaultFlg"),
                            DefaultTransactionDt = reader.GetDateTime("DefaultTransactionDt"),
                            ReferenceIntNo = reader.GetInt("ReferenceIntNo"),
                            RepeatPrevAccountNoFlg = reader.GetString("RepeatPrevAccountNoFlg"),
                            RepeatPrevAccountDescriptionFlg = reader.GetString("RepeatPrevAccountDescriptionFlg"),
                            LastUpdatedDtTm = reader.GetDateTime("LastUpdatedDtTm")
                        };
                        results.Add(model);
                    }
            }

            return results;
        }
    }
}
