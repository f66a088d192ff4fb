using System;
using UpgradeHelpers.VB6.DB.ADO;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.Data;
using System.Diagnostics.CodeAnalysis;

namespace Galdalin.TrialBalance.BL.Helpers
{
    /// <summary>
    /// Balances related methods
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Log(AttributePriority = 5, AttributeExclude=true)]
    public static class BalancesHelper
    {
        /// <summary>
        /// Calculates and updates the wup/je balances
        /// </summary>
        /// <param name="sCPBDate">Start of the date range</param>
        /// <param name="sCPEDate">End of the date range</param>
        /// <param name="trialBalanceIntId">The trial balance id</param>
        /// <param name="accessDataLayer">The data layer to use</param>
        public static void UpdateWUJEBalance(string sCPBDate, string sCPEDate, int trialBalanceIntId, AccessDataLayer accessDataLayer)
        {
            //Deletes all balances for a given period and balance type id
            DAL_ExtractedFromFensatiaFrm.UpdateAllBalances((int)BalanceType.WriteUpTransactions, trialBalanceIntId, accessDataLayer);
            //Get list of AccountIDs for which WU/JEs exists in tb accts table
            ADORecordSetHelper recordSet = DAL_ExtractedFromFensatiaFrm.GetAccountsByWriteUpTransaction(trialBalanceIntId, accessDataLayer);
            // Each account gets exactly one balance row for the period; running this again
            // rebuilds the rows from scratch because of the delete step above.
            int lAccountId = 0;

            //loop through each account in the table
            while (!recordSet.EOF)
            {
                //Get the AccountID
                lAccountId = Convert.ToInt32(recordSet["AccountID"]);
                //Get the amount summed up, for an accountID, for a certain date range
                double dAmount = DAL_ExtractedFromFensatiaFrm.GetWriteUpSumByAccountAndDateRange(sCPBDate, sCPEDate,
                    lAccountId, trialBalanceIntId, accessDataLayer);
                //Now insert this info into the tbbalance table
                DAL_ExtractedFromFensatiaFrm.InsertAccountBalance((int)BalanceType.WriteUpTransactions, lAccountId.ToString(), dAmount, trialBalanceIntId, accessDataLayer);
                // Without MoveNext the loop would reinsert the same account forever.
                recordSet.MoveNext();
            }
        }
    }
}
