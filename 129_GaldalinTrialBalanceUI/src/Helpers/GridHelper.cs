/*
 * Holds the ColumnName enum and a set of caption string constants. The private constructor stops
 * instances from being created, so every member is reached through the type name.
 */
using System;

namespace Galdalin.TrialBalance.UI.Helpers
{
    public sealed class GridHelper
    {
        /// <summary>
        /// Member order fixes each integer value: TrialBalanceIntID is 0 and Balance is 17.
        /// Inserting or reordering members shifts the values of those after it.
        /// </summary>
        public enum ColumnName
        {
            TrialBalanceIntID,
            FundTypeIntID,
            FundTypeIndex,
            Description,
            FundCharIDRangeStart,
            FundCharIDRangeEnd,
            Sequence,
            CreatedDtTm,
            LastUpdatedDtTm,
            FundIntID,
            FundCharID,
            FundTypeIntIDForSubType,
            FundSubTypeIntID,
            FundSubTypeIndex,
            FundRangeStart,
            FundRangeEnd,
            AccountIntID,
            Balance
        }
        public const string fundType = "Fund Type";
        public const string fundSubType = "Fund Subtype";
        public const string fundTypeSubType = "Fund Type/Subtype";
        public const string funds = "Funds";
        public const string Accounts = "Accounts";

        private GridHelper()
        {
        }
    }
}
