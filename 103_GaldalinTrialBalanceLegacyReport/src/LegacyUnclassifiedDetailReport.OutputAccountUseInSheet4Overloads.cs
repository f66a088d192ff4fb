/*
 * Five shorthand overloads let callers omit trailing arguments; each fills the omitted strings
 * with string.Empty, passes false as the last argument, and delegates to the eight-parameter
 * OutputAccountUseInSheet4, returning its result unchanged.
 */
namespace Galdalin.TrialBalance.LegacyReports
{
    public partial class LegacyUnclassifiedDetailReport : LegacyReport
    {
        private object OutputAccountUseInSheet4(int iLevel, int iRow,
            string myDescription, string myGroups, ref string mySubGroup,
            string myAccount, string UID)
        {
            // The caller's mySubGroup is passed by ref, so any value the full overload assigns
            // flows back to the caller.
            return this.OutputAccountUseInSheet4(iLevel, iRow, myDescription,
                myGroups, ref mySubGroup, myAccount, UID, false);
        }

        private object OutputAccountUseInSheet4(int iLevel, int iRow,
            string myDescription, string myGroups, ref string mySubGroup,
            string myAccount)
        {
            return this.OutputAccountUseInSheet4(iLevel, iRow, myDescription,
                myGroups, ref mySubGroup, myAccount, string.Empty, false);
        }

        private object OutputAccountUseInSheet4(int iLevel, int iRow,
            string myDescription, string myGroups, ref string mySubGroup)
        {
            return this.OutputAccountUseInSheet4(iLevel, iRow, myDescription,
                myGroups, ref mySubGroup, string.Empty, string.Empty, false);
        }

        private object OutputAccountUseInSheet4(int iLevel, int iRow,
            string myDescription, string myGroups)
        {
            // A local is needed because a ref argument must be a variable; anything written to it
            // is discarded on return.
            string mySubGroup = string.Empty;
            return this.OutputAccountUseInSheet4(iLevel, iRow, myDescription,
                myGroups, ref mySubGroup, string.Empty, string.Empty, false);
        }

        private object OutputAccountUseInSheet4(int iLevel, int iRow,
            string myDescription)
        {
            // Only level, row and description are supplied; every other string argument becomes
            // string.Empty.
            string mySubGroup = string.Empty;
            return this.OutputAccountUseInSheet4(iLevel, iRow, myDescription,
                string.Empty, ref mySubGroup, string.Empty, string.Empty,
                false);
        }
    }
}
