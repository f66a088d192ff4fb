/*
 * Carries a localized type and a description that names a grouping list and how many of its
 * accounts are ungrouped. Both texts are fixed at construction and written to the trace.
 */
#region using

using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Facade;
using Galdalin.TrialBalance.Infrastructure;

#endregion

namespace Galdalin.TrialBalance.BL.Diagnostics
{
    public class UngroupedAccountsDiagnostic : IDiagnostic
    {
        private string _type;
        private string _description;

        /// <summary>
        /// The list name and the count are the first and second format arguments of the localized
        /// message.
        /// </summary>
        public UngroupedAccountsDiagnostic(IGroupingListEntity groupingList, int numberOfUngroupedAccounts)
        {
            Type = Localizer.GetMessage(MessageId.UngroupedAccounts);

            Description =
                string.Format(Localizer.GetMessage(MessageId.GroupingListHasUngroupedAccounts), groupingList.Name,
                              numberOfUngroupedAccounts);
            
            // Each construction writes one trace line.
            GaldalinTrace.WriteLine(string.Format("{0}: {1}", Type, Description));
            
        }

        /// <summary>
        /// Private setters keep Type and Description unchanged after the constructor runs.
        /// </summary>
        public string Type
        {
            get => _type;
            private set => _type = value;
        }

        public string Description
        {
            get => _description;
            private set => _description = value;
        }
    }
}
