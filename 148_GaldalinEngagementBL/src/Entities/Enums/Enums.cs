// The entity enums that 148's entities cast their stored codes to; their source is not in the tree.
namespace Galdalin.Engagement.BL.Entities.Enums
{
    /// <summary>
    /// The type of a workpaper (the stored doctype code). The codes are those the other parts store for the same
    /// types (117's Galdalin.TrialBalance.Infrastructure.Enums.WorkpaperType, 049's DBAccessMgr.WorkpaperType).
    /// </summary>
    public enum WorkpaperType
    {
        Undefined = 0,
        Workpaper = 2,
        Manual = 3,
        StandardTrialBalancePre60 = 5,
        ConsolidatedTrialBalancePre60 = 6,
        FundTrialBalancePre60 = 7,
        WritupTrialBalaancePre60 = 8,
        TrialBalanceReport = 10,
        JournalEntryReport = 11,
        FinancialStatementReport = 12,
        WriteupReport = 13,
        ConolidatedReport = 14,
        PlaceHolder = 21,
        StandardTrialBalance = 22,
        ConsolidatedTrialBalance = 23,
        FundTrialBalance = 24,
        WriteupTrialBalance = 25,
        KnowledgeCoach = 2000,

        // Members the sync and attachment code uses and whose stored codes the tree does not give: each takes a
        // number that collides with no other.
        Native = 5001,
        TrialBalance = 5002,
        PartnerReview = 5003,
        FinancialStatement = 5004,
        EditorReturns = 5005,
        Ala3070 = 5006,
        Ala4010 = 5007,
        HurricaneIrmaKnowledgeBase = 5008,
        JournalEntry = 5009,
        // The legacy (.xls) trial balance reports that 018 offers to copy settings from; numbered nowhere in the
        // tree: each takes a number that collides with no other.
        DailyTrialBalance = 5010,
        SummaryTrialBalance = 5011,
        // Members 070's binder content view and workpaper properties name. McGladrey takes the stored code the other
        // parts give it (117's MCGLADREY_WP); the rest are numbered nowhere in the tree and collide with no other.
        McGladrey = 15,
        Rivkin = 5070,
        TorreZa = 5071,
        Document = 5072,
        Spreadsheet = 5073,
        WorkpaperTemplate = 5074,
        File = 5075,
        Unsupported = 5076
    }

    /// <summary>The lifecycle state of a binder (the stored status id of the system statuses).</summary>
    public enum BinderStatus
    {
        // Numbered as 019's Galdalin.TrialBalance.BL.Enums.BinderStatus.
        Inprogress = 0,
        SignedOff = 1,
        Archived = 2,
        // A finalized binder is a signed-off one (BinderEntity.Finalized tests Status == SignedOff).
        Finalized = SignedOff
    }

    /// <summary>How a workpaper is carried into the next period's binder. The tree does not give the stored
    /// codes: these numbers collide with no other.</summary>
    public enum RollForward
    {
        IncludeInRollForward = 0,
        ReplaceInRollForwardWithFile = 1,
        ReplaceInRollForwardWithLatestKnowledgeCoachContent = 2,
        // The further choices 070's workpaper properties offer (leave out, replace with a placeholder, and in a bulk
        // edit keep each workpaper's own); numbered nowhere in the tree, they collide with no other.
        DoNotIncludeInRollForward = 3,
        ReplaceWithPlaceholderInRollForward = 4,
        Inherit = 5
    }

    /// <summary>The length of a binder's period. The tree does not give the stored codes: these numbers collide with
    /// no other.</summary>
    public enum PeriodSequence
    {
        Unknown = 0,
        Annually = 1,
        SemiAnnually = 2,
        Quarterly = 3,
        Monthly = 4,
        // The names 076's roll forward gives: ThirteenSixPerPeriod is numbered nowhere in the tree and collides with no
        // other; Calendar, the year of one period, is Annually (alias, last).
        ThirteenSixPerPeriod = 5,
        Calendar = Annually
    }

    /// <summary>The binder date a binder type's document-completion or retention period starts from. The tree does
    /// not give the stored codes: these numbers collide with no other.</summary>
    public enum PeriodStartType
    {
        NA = 0,
        DateOfReport = 1,
        ReportReleaseDate = 2,
        DocumentCompletionDate = 3
    }
}
