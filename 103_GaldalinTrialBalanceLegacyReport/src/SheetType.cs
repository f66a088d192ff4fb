// SheetType: the legacy reports' own sheet kinds (the workpaper codes JAOLS..CAOGL that SheetTypeHelper maps, the
// names SetTBSheetsName gives the trial balance sheets, the report kinds), which 103 names under SheetType and the
// tree declares nowhere (117's Infrastructure.Enums.SheetType numbers other sheets and none of these members).
// Numbered here: NONE is 0, the rest from 1 in the order named; no number repeats.
namespace Galdalin.TrialBalance.LegacyReports
{
    public enum SheetType
    {
        NONE = 0,
        JAOLS = 1,
        WAOLS = 2,
        SAOLS = 3,
        UAOLS = 4,
        DAOLS = 5,
        SACLS = 6,
        UACLS = 7,
        DACLS = 8,
        YAOGL = 9,
        CAOGL = 10,
        All = 11,
        AccountGroupSummary = 12,
        AccountGroupDetail = 13,
        AccountSubGroupSummary = 14,
        ClassifiedGroup = 15,
        ClassifiedSubGroup = 16,
        ClassifiedDetailed = 17,
        CommittedCost = 18,
        AmountDue = 19,
        AdvancedBilling = 20,
        UnclassifiedSummaryReport = 21,
        UnclassifiedSubgroupReport = 22,
        UnclassifiedDetailReport = 23,
        ClassifiedSummaryReport = 24,
        ClassifiedSubgroupReport = 25,
        ClassifiedDetailReport = 26,
        JournalEntrySheet = 27,
        WriteupSheet = 28,
        GeneralLedgerReport = 29,
        GeneralLedger1Report = 30,
        CLASSIFIEDDETAIL = 31,
        eClassifiedReport = 32
    }
}
