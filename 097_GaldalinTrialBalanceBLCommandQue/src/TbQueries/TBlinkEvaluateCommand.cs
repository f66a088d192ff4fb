/*
 * Evaluates one trial balance link and returns its value as a string. Invoke gets the binder
 * inside a context scope and has TBLinkFactory build a link whose kind comes from eLevel. It then
 * sets the link's trial balance name, grouping list, balance column and target account before
 * reading Value.
 */
using PostSharp.Aspects;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.CommandQuery.TbQueries
{
    public static class TBLinkEvaluateCommand
    {
        [FunctionTrace]
        public static string Invoke(int iGroupingList, int iBlanceCol, int eLevel, string sAccountName, string binderGuid, string trialBalanceName)
        {
            using (IContext context = Context.Instance)
            {
                IBinderEntity binder = context.GetBinder((BinderGuid)binderGuid);
                // eLevel is cast straight to TBLinkType, so callers pass the enum's numeric value.
                var tblink = TBLinkFactory.CreateTBLink((TBLinkType)eLevel, binder);
                tblink.TrialBalanceName = trialBalanceName;
                tblink.GroupingListIntID = iGroupingList;
                tblink.BalanceTypePeriodMappingIntID = iBlanceCol;
                tblink.Target = sAccountName;
                return tblink.Value.ToString();
            }
        }
    }
}
