namespace Galdalin.TrialBalance.ServicesDAL
{
    public static class Constants
    {
        /// <summary>
        /// Bounds of the balance type ids (luBalanceType.BalanceTypeIntID) by the balance table that holds their
        /// column. The ids are 019's ColumnId values (019 casts BalanceTypeIntId to ColumnId and reads Begin..Cje
        /// from ClientBalance, Unadj..FTax from CommonBalance, STje..IBal3 from OtherBalance; 107 reads a
        /// ColumnId as BalanceTypeIntID in luBalanceType), matching the columns 121 copies into each temp table.
        /// </summary>
        public enum BalanceType
        {
            // First CommonBalance type: Unadj = 3 (019 ColumnId; 117 BalanceTypeIndex.Unadjusted = 3); 1 Begin and
            // 2 Cje are ClientBalance's BeginningBalance and ClientJournalEntries.
            TotalStateYear = 3,
            // First OtherBalance type: STje = 10 (019 ColumnId); 3..9 (Unadj..FTax, 117 Final = 7, FederalTax = 9)
            // are CommonBalance's columns.
            BeginningBalancePriorYear = 10,
            // Last balance type with a balance table column: IBal3 = 20 (019 ColumnId; 121 RFBalanceColumn
            // IMPORT_BALANCE3 = LAST_MAIN_CBAL = 20, OtherImportedBalanceThree).
            TotalCurrentYearAdjustments = 20
        }
    }
}
