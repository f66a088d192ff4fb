#region Namespaces

using System;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.AccountingProcessor
{
    /// <summary>
    /// Contract defining the methods/events implemented by the QuikLink module
    /// </summary> 
    public interface IQuikLinkServiceContract : IDisposable
    {
        /// <summary>
        /// Method to fire the Contextual Jump contextual jump event.
        /// </summary>
        void PerformContextualJump(IContextualJumpEventArgs args);
        /// <summary>
        /// Write-only, so callers can hand the module return details but can never read them back
        /// through this contract.
        /// </summary>
        IQuiklinkBaseEventArgs ReturnInfo { set; }                

        #region Event Publications

        /// <summary>
        /// The topic string is the Composite UI event broker key, and global scope reaches
        /// subscribers in every work item. Renaming it silently breaks every subscriber that uses
        /// the old string.
        /// </summary>
        [EventPublication("PSI.AccountingProcessor.ContextualJump", PublicationScope.Global)]
        event EventHandler<DataEventArgs<IContextualJumpEventArgs>> PerformContextualJumpEvent;

        /// <summary>
        /// A separate topic from the contextual jump, so data transfer subscribers are not called
        /// on jumps and the reverse.
        /// </summary>
        [EventPublication("PSI.AccountingProcessor.DataTransfer", PublicationScope.Global)]
        event EventHandler<DataEventArgs<IQuikLinkDataTransferEventArgs>> PerformDataTransferEvent;

        #endregion
    }
}
