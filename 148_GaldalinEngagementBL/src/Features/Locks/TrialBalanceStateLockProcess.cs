namespace Galdalin.Engagement.BL.Features.Locks
{
    /// <summary>
    /// Can not be flags since this is used in DATABASE for stored procedures
    /// </summary>
    public static class TrialBalanceStateLockProcess
    {
        /// <summary>
        /// Value read by stored procedures; keep it fixed.
        /// </summary>
        public const int Sync = 122;
    }
}
