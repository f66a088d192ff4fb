/*
 * Computes the value of one TBLink from string arguments passed in from Excel: it opens a context,
 * finds the binder from the workbook path, builds the link through TBLinkFactory and returns the
 * link's Value.
 */
using PostSharp.Aspects;
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Commands.Aspects;
using Galdalin.TrialBalance.BL;

using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.Commands.Office.Queries
{
    /// <summary>
    /// This class provides Methods for evaluating the value of a TBLink based on arguments passed in from Excel.
    /// </summary>
    public static class TBLinkQueryExcel
    {
        public static object EvaluateTBLink(string workbookFullName, 
            string trialBalanceNameAndFundLink, 
            string column, 
            string target, 
            string groupingListIntID, 
            string linkType, 
            int iCP = 0)
        {
            using (IContext context = Context.GetInstance(true))
            {
                // linkType and groupingListIntID arrive as text and are parsed with int.Parse, so
                // non-numeric text throws FormatException here.
                ITBLink tbl = TBLinkFactory.CreateTBLink((TBLinkType)int.Parse(linkType), 
                    context.GetBinder(workbookFullName.GetBinderGuidFromPath()), 
                    trialBalanceNameAndFundLink, 
                    column, 
                    int.Parse(groupingListIntID), 
                    target );
                // Value is read inside the using block, before the context is disposed.
                return tbl.Value;
            }
        }
    }
}
