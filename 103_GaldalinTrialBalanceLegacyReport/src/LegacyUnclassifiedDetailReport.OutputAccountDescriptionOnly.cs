/*
 * Lets callers output an account row from just level, row and description by filling the fuller
 * OutputAccount overload's other arguments with empty strings and false.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : Galdalin.TrialBalance.LegacyReports.LegacyReport
    {
        
        [Trace]
        private object OutputAccount(int iLevel, int iRow, string myDescription)
        {
            string sAccount;
            sAccount = "";
            // The ref argument needs a local variable, and whatever the called overload writes
            // into it is ignored.
            return OutputAccount(iLevel, iRow, myDescription, "", ref sAccount, "", "", false);
        }
    }
}
