/*
 * Holds one request to import trial balance data from a source client, binder, trial balance and
 * workpaper into a destination binder and trial balance. It also holds the choice of current and
 * prior period columns. The constructor creates the nested results object, and its setter is
 * private, so each request keeps one results instance whose properties are filled in afterwards.
 */
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class ImportEngagementRequestModel
    {
        public ImportEngagementRequestModel()
        {
            // Created here so Results is never null on a new request, since no other code assigns
            // it.
            Results = new RequestResults();
        }

        public ImportEngagementTrialBalanceBalancesDocumentProperties DestinationDocumentProperties { get; set; }

        public ClientGuid SourceClientGuid { get; set; }
        public BinderGuid SourceBinderGuid { get; set; }
        public TrialBalanceGuid SourceTrialBalanceGuid { get; set; }
        public WorkpaperGuid SourceWorkpaperGuid { get; set; }

        public bool Append { get; set; }
        public bool ImportCurrentPeriodColumn { get; set; }
        /// <summary>
        /// Nullable, so a source column can be left unset by its id.
        /// </summary>
        public int? SourceCurrentPeriodColumnId { get; set; }
        public string SourceCurrentPeriodColumnName { get; set; }
        public bool ImportPriorPeriodColumn { get; set; }
        public int? SourcePriorPeriodColumnId { get; set; }
        public string SourcePriorPeriodColumnName { get; set; }

        public BinderGuid DestinationBinderGuid { get; set; }
        public TrialBalanceGuid DestinationTrialBalanceGuid { get; set; }

        public int WindowHandle { get; set; }

        public RequestResults Results { get; private set; }

        public bool DestinationIsDynaLink { get; set; }

        public override string ToString()
        {
            // The seventeen placeholders match the seventeen arguments by position, in
            // alphabetical order. A new property needs both a placeholder and an argument at the
            // same index. Results and DestinationDocumentProperties are written through their own
            // ToString, and null values come out empty.
            return string.Format("Append: {0}, DestinationBinderGuid: {1}, DestinationDocumentProperties: {2}, DestinationIsDynaLink: {3}, DestinationTrialBalanceGuid: {4}, ImportCurrentPeriodColumn: {5}, ImportPriorPeriodColumn: {6}, Results: {7}, SourceBinderGuid: {8}, SourceClientGuid: {9}, SourceCurrentPeriodColumnId: {10}, SourceCurrentPeriodColumnName: {11}, SourcePriorPeriodColumnId: {12}, SourcePriorPeriodColumnName: {13}, SourceTrialBalanceGuid: {14}, SourceWorkpaperGuid: {15}, WindowHandle: {16}", Append, DestinationBinderGuid, DestinationDocumentProperties, DestinationIsDynaLink, DestinationTrialBalanceGuid, ImportCurrentPeriodColumn, ImportPriorPeriodColumn, Results, SourceBinderGuid, SourceClientGuid, SourceCurrentPeriodColumnId, SourceCurrentPeriodColumnName, SourcePriorPeriodColumnId, SourcePriorPeriodColumnName, SourceTrialBalanceGuid, SourceWorkpaperGuid, WindowHandle);
        }

        public class RequestResults
        {
            public bool ImportOk { get; set; }

            public bool DestinationIsInConflict { get; set; }

            /// <summary>
            /// This is separate from the request's own DestinationDocumentProperties, so the two
            /// can hold different values.
            /// </summary>
            public ImportEngagementTrialBalanceBalancesDocumentProperties DestinationDocumentProperties { get; set; }

            public override string ToString()
            {
                return string.Format("DestinationDocumentProperties: {0}, DestinationIsInConflict: {1}, ImportOk: {2}", DestinationDocumentProperties, DestinationIsInConflict, ImportOk);
            }
        }
    }
}
