/*
 * Declares one read that returns all write-up journal settings of a given trial balance as a List.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IWriteUpJournalSettingsDataQueries
    {
        List<WriteUpJournalSettingDataModel> GetAll(TrialBalanceDataModel trialBalance);
    }
}
