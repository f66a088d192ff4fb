namespace Galdalin.TrialBalance.BL.Office
{
    /// <summary>
    /// The trace level the command bar helper writes its bar lookups at; declared nowhere in the tree. Numbered nowhere
    /// either: 5 is the detail level 037's other trace lines use (GaldalinTrace's normal level is 3).
    /// </summary>
    internal enum TraceTags : uint
    {
        AnalyticsUtil = 5
    }
}
