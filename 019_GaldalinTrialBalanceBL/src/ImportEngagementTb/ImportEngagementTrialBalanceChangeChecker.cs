/*
 * Decides whether a target trial balance may receive an import, and compares an imported trial
 * balance against its source. The two HasBeenImported overloads treat a request or stored document
 * properties as imported when any recorded destination or source identifier is non-empty.
 * CheckForSourceTrialBalanceChanges applies that test and asks the difference builder for balance
 * differences. It then has the XML builder save a report when the comparison worked, and asks the
 * displayer to show the log. The diagnostics variant returns the same results without saving or
 * displaying anything.
 */
using PostSharp.Patterns.Diagnostics;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Data.Requests.ImportEngagementTb;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class ImportEngagementTrialBalanceChangeChecker : ICheckSourceTrialBalancesForChanges
    {
        private readonly IBuildDifferencesBetweenTrialBalanceBalances _diffBuilder;
        private readonly IDisplayImportEngagementTrialBalanceDifference _diffDisplayer;
        private readonly IBuildImportEngagementChangesXml _diffXmlBuilder;

        public ImportEngagementTrialBalanceChangeChecker(IBuildImportEngagementChangesXml diffXmlBuilder, IBuildDifferencesBetweenTrialBalanceBalances diffBuilder, IDisplayImportEngagementTrialBalanceDifference diffDisplayer)
        {
            _diffXmlBuilder = diffXmlBuilder;
            _diffBuilder = diffBuilder;
            _diffDisplayer = diffDisplayer;
        }

        [Trace]
        public bool HasPreviouslyImported(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid, ImportEngagementTrialBalanceBalancesDocumentProperties documentProperties)
        {
            // Missing properties mean no import was recorded, so the answer is false without
            // examining any identifiers.
            if (documentProperties == null)
            {
                return false;
            }
            if (!HasBeenImported(documentProperties))
            {
                return false;
            }

            return true;
        }

        [Trace]
        public bool CanImport(BinderGuid binderGuid, TrialBalanceGuid trialBalanceGuid)
        {
            // The context is disposed when the using block ends, including on each early return.
            using (var context = Context.Instance)
            {
                // The binder is checked before the trial balance is looked up, so a missing or
                // finalized binder refuses the import at once.
                IBinderEntity binder = context.GetBinder(binderGuid);
                if (binder == null)
                {
                    return false;
                }
                if (binder.IsFinalized)
                {
                    return false;
                }
                ITrialBalanceEntity destTrialBalance = context.GetTrialBalance(binderGuid, trialBalanceGuid);
                if (destTrialBalance == null)
                {
                    return false;
                }
                // A trial balance that is in the trash or in conflict, consolidated, or read-only
                // is refused; true is returned only after every check passes.
                if (destTrialBalance.IsInTrashOrConflict)
                {
                    return false;
                }
                if (destTrialBalance.IsConsolidated)
                {
                    return false;
                }
                if (destTrialBalance.IsReadOnly)
                {
                    return false;
                }

                return true;
            }
        }

        [Trace]
        public void CheckForSourceTrialBalanceChanges(CheckForSourceChangesRequest request)
        {
            // Short-circuiting stops HasBeenImported from being called with a null request.
            var hasBeenImported = request != null && HasBeenImported(request);
            if (request == null || !hasBeenImported)
            {
                var results = new TrialBalanceBalancesDifferenceResults
                {
                    Worked = false,
                    LogDisplayType = ImportEngagementTbSourceLogDisplayType.NotImported
                };

                // With no request there is no window handle, so 0 is passed as the parent, and the
                // not-imported log is still shown.
                ShowChanges(request == null ? 0 : request.WindowHandle, results);

                return;
            }


            var balancesDifferenceResults = _diffBuilder.BuildDifferences(request);
            // The report file is written only when the comparison worked, but the log is shown
            // either way, using the results' LogDisplayType.
            if (balancesDifferenceResults.Worked)
            {
                SaveChanges(request.WindowHandle, balancesDifferenceResults);
            }

            ShowChanges(request.WindowHandle, balancesDifferenceResults);
        }

        [Trace]
        public TrialBalanceBalancesDifferenceResults DiagnosticsCheckForSourceTrialBalanceChanges(CheckForSourceChangesRequest request)
        {
            var hasBeenImported = request != null && HasBeenImported(request);
            if (request == null || !hasBeenImported)
            {
                var results = new TrialBalanceBalancesDifferenceResults
                {
                    Worked = false,
                    LogDisplayType = ImportEngagementTbSourceLogDisplayType.NotImported
                };
                return results;
            }

            // Unlike CheckForSourceTrialBalanceChanges, this saves and displays nothing and
            // returns the builder's results directly.
            return _diffBuilder.BuildDifferences(request);
        }

        [Trace]
        public TrialBalanceBalancesDifferenceResults SaveChanges(int parentWindowHandle, TrialBalanceBalancesDifferenceResults balancesDifferenceResults)
        {
            // The same results object is passed to the XML builder and then returned unchanged.
            _diffXmlBuilder.BuildAndSaveDifferenceToHtmlFile(balancesDifferenceResults);

            return balancesDifferenceResults;
        }

        [Trace]
        private bool HasBeenImported(CheckForSourceChangesRequest request)
        {
            // result is true only when every identifier is empty, so negating it treats any single
            // non-empty identifier as imported; for example, a request with only SourceBinderGuid
            // set returns true.
            var result = (EntityGuid.IsNullOrEmtpy(request.DestinationBinderGuid) &&
                          EntityGuid.IsNullOrEmtpy(request.DestinationTrialBalanceGuid) &&
                          EntityGuid.IsNullOrEmtpy(request.SourceTrialBalanceGuid) &&
                          EntityGuid.IsNullOrEmtpy(request.SourceClientGuid) &&
                          EntityGuid.IsNullOrEmtpy(request.SourceBinderGuid)) && EntityGuid.IsNullOrEmtpy(request.SourceTrialBalanceGuid);

            return !result;
        }

        [Trace]
        private bool HasBeenImported(ImportEngagementTrialBalanceBalancesDocumentProperties properties)
        {
            // Same rule as the request overload, applied to the stored document properties.
            var result = (EntityGuid.IsNullOrEmtpy(properties.DestinationBinderGuid) &&
                          EntityGuid.IsNullOrEmtpy(properties.DestinationTrialBalanceGuid) &&
                          EntityGuid.IsNullOrEmtpy(properties.SourceTrialBalanceGuid) &&
                          EntityGuid.IsNullOrEmtpy(properties.SourceClientGuid) &&
                          EntityGuid.IsNullOrEmtpy(properties.SourceBinderGuid)) && EntityGuid.IsNullOrEmtpy(properties.SourceTrialBalanceGuid);
            return !result;
        }

        [Trace]
        public void ShowChanges(int parentWindowHandle, TrialBalanceBalancesDifferenceResults balancesDifferenceResults)
        {
            // Only the log display type is forwarded, so the results argument must not be null.
            _diffDisplayer.DisplaySourceLog(parentWindowHandle, balancesDifferenceResults.LogDisplayType);
        }
    }
}
