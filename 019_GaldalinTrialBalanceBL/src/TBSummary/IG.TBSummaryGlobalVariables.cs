/*
 * Fetches a trial-balance data connection by handing shared static fields to AoDB.Configure by
 * reference and returning the connection it stores.
 */
namespace Galdalin.TrialBalance.BL.TBSummary
{
	using System;

	using Galdalin.Common;
    using Galdalin.TrialBalance;

    public static class TBSummaryGlobalVariables
    {
        public static Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer gConnectionObject;
        public static int gTrialBalanceIntID;

        public static Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer GetTBConn(string binderGuid, string tbGuid)
        {
            Galdalin.TrialBalance.DAL.COMInterop.AccessDataLayer returnConn = default;

            try
            {
                // Both static fields are passed by ref, so each call overwrites the values every
                // caller sees.
                AoDB.Configure(binderGuid, tbGuid, ref gTrialBalanceIntID, ref gConnectionObject);
                returnConn = gConnectionObject;

            }
            catch (Exception ex)
            {
                // Bare throw rethrows with the original stack trace.
                throw;
            }
            return returnConn;
        }
    }
}
