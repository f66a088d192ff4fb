using System;

namespace Galdalin.TrialBalance.Reports.Interfaces
{
    #region WorkpaperType Enum

    /// <summary>
    /// RST- W130007 : TB Workpapers by Fund Enhancements
    /// Enum of the Workpaper Type in the Workpaper tree in fund
    /// </summary>
    public enum WorkpaperTypeInFund
    {        
        /// <summary>
        /// Values are explicit and not in declaration order, so each member keeps its number if
        /// members are reordered. Any value stored or compared elsewhere depends on these numbers
        /// staying fixed.
        /// </summary>
        TB = 0,
        WriteupTB = 2,
        ConsolidatedTB = 1,
        FundTB = 3,
        FundTBInWM = 24,
        TBReport = 10,
        TBView = 7,
        JEReport = 11,
        ConsolidatedReport = 14,
        /// <summary>
        /// None is 15, not 0; a default-initialized value is TB.
        /// </summary>
        None = 15,
        /// <summary>
        /// A trial balance template (declared nowhere in the first commit; 030's WMManager sends it to the
        /// engagement program as TB).
        /// </summary>
        TBTemplate = 16,
        /// <summary>
        /// A firm's TB template and an account-only trial balance: 092's renderer parses them by name from the
        /// parameter XML "type" (declared nowhere in the first commit; their numbers are free ones).
        /// </summary>
        FirmTemplate = 17,
        AccountOnlyTrialBalance = 18,
        /// <summary>
        /// The report kinds that 018's setup forms write as the parameter XML "type": not yet chosen (NA), a
        /// trial balance view, the trial balance itself, the binder print and Form A reports of a trial balance,
        /// the fund statement of changes, the contribution report and the JE report (declared nowhere in the first
        /// commit; their numbers are free ones).
        /// </summary>
        NA = 30,
        TrialBalanceView = 31,
        TrialBalance = 32,
        BinderPrint = 33,
        FormA = 34,
        FundStatementofChanges = 35,
        Contribution = 36,
        rdlgJE = 37,
        /// <summary>
        /// The funds-entered and delta views and "no type yet" that 034's ParameterHelper reads from the parameter
        /// XML "type"/"tbTypeID" (declared nowhere in the first commit; their numbers are free ones).
        /// </summary>
        FundsEnteredView = 38,
        DeltaView = 39,
        NotSet = 40,
        /// <summary>
        /// The TB report workpaper kind that 147's ReportIntegration files a new report under (declared nowhere in
        /// the first commit; a free number).
        /// </summary>
        TrialBalanceReportTBWP = 41,
        /// <summary>
        /// The workpaper kinds that 140's report engine tests the report type against (declared nowhere in the first
        /// commit; free numbers).
        /// </summary>
        TransactionList = 42,
        Trial_Balance = 43,
        Working_Trial_Balance = 44,
        FinancialStatementsLite = 45,
        BankDetails = 46,
        JETB = 47,
        Undefined = 48,
        JournalEntries = 49,
        CurATB = 50
    }

    /// <summary>
    /// Help topic ids
    /// </summary>
    public enum Help_Report_TopicId : int
    {
        /// <summary>
        /// Help topic for Create TB Workpaper
        /// </summary>
        CreateTrialBalanceReport = 267,
        /// <summary>
        /// Help topic for Create TB Fund Workpaper
        /// </summary>
        CreateTrialBalanceFundReport = 670,
        /// <summary>
        /// Help topic for JE Report
        /// </summary>
        JEReport = 671,
        /// <summary>
        /// Help topic for Fund Selection
        /// </summary>
        SelectFunds = 672
    }
    #endregion
}
