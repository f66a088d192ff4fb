/*
 * Declares a read of all views of a trial balance alongside three write methods marked Obsolete.
 * Each attribute names the ITbviewDataCommands method that callers are pointed to instead.
 */
using System;
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface ITbviewDataQueries
    {
        List<TbviewDataModel> GetAll(TrialBalanceDataModel trialBalance);

        [Obsolete("Please use ITbviewDataCommands.InsertTbview()")]
        void InsertView(TbviewDataModel model);

        [Obsolete("Please use ITbviewDataCommands.InsertTbviewWithId")]
        void InsertViewWithId(TbviewDataModel model);

        [Obsolete("Please use ITbviewDataCommands.UpdateTbview")]
        void UpdateView(TbviewDataModel model);
    }
}
