using System;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    /// <summary>
    ///     Class that serves as a messaging model, to communicate with
    ///     <seealso cref="Galdalin.TrialBalance.BL.Models.Consolidate.ConsolidatedDynaLinkProcessRequestHandler" />,
    ///     by packaging the following information:
    ///     <list type="bullet">
    ///         <item>
    ///             <description>Full BinderGuid Object</description>
    ///         </item>
    ///         <item>
    ///             <description>The Trial Balance Doc Id associated with the BinderGuid Object.</description>
    ///         </item>
    ///         <item>
    ///             <description>
    ///                 A bool flag that, when true, indicates that the Quicklink update is to be applied.
    ///             </description>
    ///         </item>
    ///         <item>
    ///             <description>
    ///                 A bool flag that indicates if the individual trial balance from which the QuickLinkUpdate
    ///                 initiated, is for a Canadian Client.
    ///             </description>
    ///         </item>
    ///     </list>
    /// </summary>
    /// <remarks>
    ///     This request is used by the consolidation process to update Quicklinks in the consolidation binder.
    /// </remarks>
    public class ConsolidatedDynaLinkProcessRequest
    {
        #region Public Properties

        public BinderGuid BinderGuid { get; set; }

        /// <summary>
        /// Identifies the consolidated trial balance within BinderGuid. The handler uses both
        /// values to get the entity from the context.
        /// </summary>
        public AlternateWorkpaperGuid ConsolidatedDocId { get; set; }

        /// <summary>
        /// The handler applies the update only when this is true. When false, it returns Success
        /// without changing anything.
        /// </summary>
        public bool IsDynalink { get; set; }

        public bool AggreeableToContinue { get; set; }

        /// <summary>
        /// When true, the handler skips the update even if IsDynalink is set.
        /// </summary>
        public bool IsCanada { get; set; }

        #endregion Public Properties
    }
}
