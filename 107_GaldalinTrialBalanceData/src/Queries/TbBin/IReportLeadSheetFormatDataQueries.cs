/*
 * Declares data access for lead sheet report formats: list all formats of a trial balance, insert
 * one, or delete one given its model.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.Data.DataModels.TbAdmin;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.Data.Queries.TbBin
{
    public interface IReportLeadSheetFormatDataQueries
    {
        void Delete(RptLeadSheetFormatDataModel dataModel);
        void Insert(RptLeadSheetFormatDataModel model);
        List<RptLeadSheetFormatDataModel> GetAll(TrialBalanceDataModel trialBalance);
    }
}
