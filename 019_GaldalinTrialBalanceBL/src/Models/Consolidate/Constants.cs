/*
 * Named values used when building consolidated trial balances: column and period numbers, balance
 * type codes, record field names, and defaults for accounts, lead sheet formats, subsidiaries and
 * views. Flags are single-letter strings, "T" or "F", and many id defaults are zero. Several codes
 * share a number across groups, so a stored value alone does not show which constant produced it.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    public static class Constants
    {
        /// <summary>
        /// All three placeholder flags hold "F"; changing one leaves the other two as they are.
        /// </summary>
        public const string M3PlaceHolderEmtpyRecurringOnRollForwadFlag = "F";
        public const string M3PlaceHolderReversingOnRollForwardFlag = "F";
        public const string M3PlaceHolderRecurringOnRollForwardFlag = "F";
        /// <summary>
        /// The booked balance column has two markers for missing: -1 here and 0 in the next
        /// constant, so a check against one will not match the other.
        /// </summary>
        public const short M3BookedBalanceColumnIdNonExtant = -1;
        public const short TrialBalanceForM3BookedBalanceColumnIdNonextant = 0;
        public const int SubsidiaryAbbreviationMaxLength = 32;
        public const short AccountBalanceColumnId = 1;
        /// <summary>
        /// Unlike the other column ids, this one is an int, not a short.
        /// </summary>
        public const int M3BookBalanceColumnId = 18;
        /// <summary>
        /// Equals PriorPeriods.SourceSubsidiaryFirstCurrentPeriodNumber (10000), but the two are
        /// separate constants, so changing one does not move the other.
        /// </summary>
        public const int ConsolidatedSubsidiarySourceColumnStartId = 10000;

        public const short CurrentPeriodNo = 0;
        public const int M3BookedBalanceColumnReferencedMappingIntId = 0;
        public const int DefaultM3ColumnPriorPeriodNo = 1;
        public const string M3BookedBalanceColumnName = "Booked Balance";
        public const string M3BookedBalanceColumnAbbreviation = "BBAL";
        public const string M3BookedBalanceColumnFormula = "";

        public const int DefaultSourceColumnReferencedMappingIntId = 0;
        public const int DefaultSourceColumnBalanceTypeIntId = 103;
        public const string DefaultSourceColumnFormula = "";
        public const string RoundAccountIndex = "ROUND";
        public const string RoundAccountDescription = "Rounding Account";
        public const short DefaultConsolidatedViewId = 0;
        public const int ConsolidatedGroupingListId = 0;
        public const short AccountBalanceColumnId3 = 3;
        public const int M3PlaceHolderJournalEntryNumber = 9876;
        public const string M3PlaceHolderJournalEntryDescription = "To Hold M3 Je Information";
        public const int M3PlaceHolderJournalEntryType = 8;
        public const int NullYear = 0;

        public class PeriodType
        {
            public const int M3DefaultPeriodType = 0;
        }

        public class Period
        {
            public const int M3DefaultPerioNumber = 0;
        }

        public static class Accounts
        {
            public const string IsActive = "F";
            public const string DefaultIsRetainedEarningAccoutFlag = "F";
            public const string DefaultInactiveFlag = "F";
            public const string DefaultFlipDisplayFlag = "F";
            public const string DefaultSignFlg = "F";
            public const string DefaultCurrencySymbol = "";
            public const string IsRoundingAccount = "T";
            public const string DefaultAllowDeleteFlag = "T";
            /// <summary>
            /// Each of these ids is zero, the same value as NotFoundAccountId.
            /// </summary>
            public const int ForeignExchangeRateTyepIntIdSameAsNull = 0;
            public const int DivisionIntIdSameAsNull = 0;
            public const int RatioClassIntIdSameAsNull = 0;
            public const int AccountClassIntIdSameAsNull = 0;
            public const int NotFoundAccountId = 0;
        }

        /// <summary>
        /// Codes overlap: BeginningBalance and Preconsul are both 1, and Consul and
        /// UnadjustedBalance are both 3, so one switch cannot have a case for both members of a
        /// pair.
        /// </summary>
        public static class BalanceType
        {
            public const int FederalTaxBalance = 9;
            public const int FinalBalance = 7;
            public const int FederalTaxJournalEntries = 8;
            public const int BeginningBalance = 1;
            public const int Preconsul = 1;
            public const int EJE = 2;
            public const int Consul = 3;
            /// <summary>
            /// Same number, 103, as DefaultSourceColumnBalanceTypeIntId, but typed short instead of
            /// int.
            /// </summary>
            public const short ConsolidationSourceId = 103;
            public const int UnadjustedBalance = 3;
            
        }

        public static class FieldNames
        {
            /// <summary>
            /// Each value spells its member's name, but renaming a member leaves its string
            /// unchanged.
            /// </summary>
            public const string SubsidiaryDocId = "SubsidiaryDocId";
            public const string Abbreviation = "Abbreviation";
            public const string GroupingList = "GroupingList";
            public const string SubsidiaryColumn = "SubsidiaryColumn";
            public const string OverridingList = "OverridingList";
        }

        public static class PriorPeriods
        {
            public const int SourceSubsidiaryFirstCurrentPeriodNumber = 10000;
            /// <summary>
            /// Prior period numbers run from First (1) to LastPriorPeriodNumber (36), which gives
            /// 36 of them; CurrentPriorPerioNumber keeps 0 apart for the current period.
            /// </summary>
            public const short First = 1;
            public const short LastPriorPeriodNumber = 36;
            
            public const short CurrentPriorPerioNumber = 0;
            public const int DefaultPeriodTypeIntId = 0;
            public const int DefaultIntYear = 1;
            public const int DefaultPriorYearNo = 0;
            public const string DefaultCurrentPeriodFlg = "F";
            public const int DefaultPeriodNoInYear = 0;
            public const string DefaultIsOpenFlg = "F";
            public const string ConsolidationPeriodName = "Consolidation";
            public const string ConsolidationPeriodAbbreviation = "Col PP";
            public const int FirstPriorPeriodNumber = 1;
        }

        public static class ReportLeadSheetFormat
        {
            public const int DefaultReferencedMappingIntId = 0;
            public const string DefaultDoNotDeleteFlg = "F";
            public const string DefaultBlockedFlg = "F";
            public const int DefaultFormatIntId = 1;
            public const int DefaultReportListIntId = 0;
            public const string DefaultShowDetailFlg = "F";
            public const int DefaultPriorPeriodNoNullValue = 0;
        }

        public static class Subsidiaries
        {
            /// <summary>
            /// Override state is held as the strings "T" or "F", not as a bool.
            /// </summary>
            public const string IsOverride = "T";
            public const string IsNotOverride = "F";

        }

        public static class Views
        {
            public const int DefaultViewIntId = 0;
            public const string DefaultViewName = "Consolidation View";
            public const string DefaultDoNotDeleteFlg = "F";
        }
    }
}
