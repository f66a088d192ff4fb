using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.TrialBalance
{
    #region RollforwardTrialBalanceRequest

    /// <summary>
    /// Request to roll forward a trial balance.
    /// </summary>
    public class RollforwardTrialBalanceRequest
    {
        /// <summary>
        /// Gets the file room global unique identifier.
        /// </summary>
        /// <value>
        /// The file room global unique identifier.
        /// </value>
        public FileRoomGuid FileRoomGuid;
        /// <summary>
        /// Gets the source binder unique identifier.
        /// </summary>
        /// <value>
        /// The source binder unique identifier.
        /// </value>
        public BinderGuid SourceBinderGuid;
        /// <summary>
        /// Gets the target binder unique identifier.
        /// </summary>
        /// <value>
        /// The target binder unique identifier.
        /// </value>
        public BinderGuid TargetBinderGuid;
        /// <summary>
        /// Gets the workpaper unique identifier.
        /// </summary>
        /// <value>
        /// The workpaper unique identifier.
        /// </value>
        public WorkpaperGuid WorkpaperGuid;
        /// <summary>
        /// Gets the source trial balance unique identifier.
        /// </summary>
        /// <value>
        /// The source trial balance unique identifier.
        /// </value>
        public TrialBalanceGuid SourceTrialBalanceGuid;
        /// <summary>
        /// Gets the target trial balance unique identifier.
        /// </summary>
        /// <value>
        /// The target trial balance unique identifier.
        /// </value>
        public TrialBalanceGuid TargetTrialBalanceGuid;
        /// <summary>
        /// Gets a value indicating whether [to roll writeup balance to beginning].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [to roll writeup balance to beginning]; otherwise, <c>false</c>.
        /// </value>
        public int WriteupBalanceToRollToBeginning;
    }
    #endregion
}
