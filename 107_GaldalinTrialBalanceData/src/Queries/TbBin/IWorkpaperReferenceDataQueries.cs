/*
 * Declares a read of the work paper reference text entries of a trial balance, plus add, update
 * and delete for a single entry.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IWorkpaperReferenceDataQueries
    {
        List<WorkPaperReferenceTextDataModel> GetAll(TrialBalanceDataModel trialBalance);
        void Add(WorkPaperReferenceTextDataModel wpRef);
        void Update(WorkPaperReferenceTextDataModel wpRef);
        void Delete(WorkPaperReferenceTextDataModel wpRef);
    }
}
