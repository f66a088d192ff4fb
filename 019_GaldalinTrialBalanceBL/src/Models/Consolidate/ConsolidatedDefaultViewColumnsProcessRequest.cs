using System.Collections.Generic;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    /// <summary>
    ///     Class that serves as a messaging model, to communicate with
    ///     <seealso cref="Galdalin.TrialBalance.BL.Models.Consolidate.ConsolidatedDefaultViewColumnsProcessRequestHandler" />,
    ///     by packaging the following information:
    ///     <list type="bullet">
    ///         <item>
    ///             <description>Full BinderGuid Object</description>
    ///         </item>
    ///         <item>
    ///             <description>
    ///                 The subsidiaries that will serve as the consolidation members of the consolidated trial
    ///                 balance.
    ///             </description>
    ///         </item>
    ///         <item>
    ///             <description>
    ///                 The Trial Balance Doc Id associated with the BinderGuid Object.  This will serve as the
    ///                 identity of the trial balance designated as the consolidated trial balance.
    ///             </description>
    ///         </item>
    ///         <item>
    ///             <description>
    ///                 Boolean indicating if this is a reconsolidation.
    ///             </description>
    ///         </item>
    ///         <item>
    ///             <description>
    ///                 The existing column sequence.
    ///             </description>
    ///         </item>
    ///     </list>
    /// </summary>
    public class ConsolidatedDefaultViewColumnsProcessRequest
    {
        /// <summary>
        /// The list starts empty, so ExistingColumnSequence is non-null unless a caller assigns
        /// null.
        /// </summary>
        public ConsolidatedDefaultViewColumnsProcessRequest()
        {
            ExistingColumnSequence = new List<ColumnSequence>();
        }

        #region Public Properties

        public BinderGuid BinderGuid { get; set; }

        public AlternateWorkpaperGuid ConsolidationDocId { get; set; }

        /// <summary>
        /// True when the consolidated trial balance is being built again rather than created.
        /// </summary>
        public bool IsReconsolidate { get; set; }

        /// <summary>
        /// Not initialised here, so this stays null unless the caller sets it.
        /// </summary>
        public List<SubsidiaryRequestModel> Subsidiaries { get; set; }

        /// <summary>
        /// The column order already in place. It is empty by default, which means there is no
        /// existing sequence.
        /// </summary>
        public List<ColumnSequence> ExistingColumnSequence { get; set; }

        #endregion Public Properties
    }
}
