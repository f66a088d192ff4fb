namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AccountingProcessor
{
    /// <summary>
    /// Represents the Engagement Client
    /// </summary>
    public interface IEngagementClient : IClientBase
    {
        /// <summary>
        /// Gets or sets the index of the trial balance.
        /// </summary>
        /// <value>The index of the trial balance.</value>
        string TrialBalanceIndex { get; set; }
        /// <summary>
        /// Gets or sets the name of the trial balance.
        /// </summary>
        /// <value>The name of the trial balance.</value>
        string TrialBalanceName { get; set; }
        /// <summary>
        /// Gets or sets the binder id.
        /// </summary>
        /// <value>The binder id.</value>
        string BinderId{get;set;}
        /// <summary>
        /// Gets or sets the name of the binder.
        /// </summary>
        /// <value>The name of the binder.</value>
        string BinderName { get; set; }
    }
}
