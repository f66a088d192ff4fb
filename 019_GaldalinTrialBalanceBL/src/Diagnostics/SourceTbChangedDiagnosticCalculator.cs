/*
 * Reads the import record stored in a trial balance file's custom document properties and rebuilds
 * the import header from it. If the diff checker reports that this destination was imported
 * before, the header is translated into a change-check request. When the source trial balance then
 * shows current- or prior-period balance differences, one SourceTbChangedDiagnostic is returned.
 * Any exception is traced and produces an empty list, so callers never see a failure from this
 * calculator.
 */
#region using

using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Office.Common;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.ImportEngagementTb;
using Galdalin.TrialBalance.Facade;
using Galdalin.TrialBalance.Infrastructure;

#endregion

namespace Galdalin.TrialBalance.BL.Diagnostics
{
    public class SourceTbChangedDiagnosticCalculator : IDiagnosticCalculator
    {
        #region IDiagnosticCalculator Members

        /// <summary>
        /// Returns either an empty list or a list holding one diagnostic.
        /// </summary>
        public List<IDiagnostic> Calculate(ITrialBalanceEntity trialBalance)
        {
            var retVal = new List<IDiagnostic>();
            try
            {
                var customDocumentProperties = CdpHelper.GetCustomDocumentProperties(trialBalance.FilePath);

                // The int and enum parse results are ignored. A missing or unparsable property
                // leaves the int at 0 and the enum at its zero value.
                int importCPBUID, importPPBUID;
                DateTime importDate;
                ImportEngagementTbSourceLogDisplayType displayType;

                int.TryParse(customDocumentProperties.ContainsKey("ImportTB_CPBUID") ? customDocumentProperties["ImportTB_CPBUID"].ToString() : string.Empty, out importCPBUID);
                int.TryParse(customDocumentProperties.ContainsKey("ImportTB_PPBUID") ? customDocumentProperties["ImportTB_PPBUID"].ToString() : string.Empty, out importPPBUID);
                // Only the date keeps its parse result, so that a missing or bad date becomes a
                // null ImportDate rather than DateTime.MinValue.
                bool importDateParseResult = DateTime.TryParse(customDocumentProperties.ContainsKey("ImportTB_ImportDate") ? customDocumentProperties["ImportTB_ImportDate"].ToString() : string.Empty, out importDate);
                Enum.TryParse(customDocumentProperties.ContainsKey("ImportTB_DisplayLOG") ? customDocumentProperties["ImportTB_DisplayLOG"].ToString() : string.Empty, out displayType);

                // The context is disposed when the using block ends, so every lookup and check
                // must happen inside it.
                using (var context = Context.Instance)
                {
                    var blFactory = new ImportEngagementBLFactory(context.EntityQueryFactory);

                    var destinationBinderGuid = trialBalance.BinderGuid;
                    var destinationWorkpaperGuid = trialBalance.WorkpaperGuid;

                    // A missing property is converted from an empty string.
                    var sourceBinderGuid = (BinderGuid)(customDocumentProperties.ContainsKey("ImportTB_BinderGUID") ? customDocumentProperties["ImportTB_BinderGUID"].ToString() : string.Empty);
                    var sourceWorkpaperGuid = (WorkpaperGuid)(customDocumentProperties.ContainsKey("ImportTB_TB") ? customDocumentProperties["ImportTB_TB"].ToString() : string.Empty);

                    // The destination lookup's TrialBalanceGuid is read without a null check. If
                    // that lookup returns null, the exception is caught and the method returns an
                    // empty list.
                    var newTrialBalance = context.GetTrialBalance(destinationBinderGuid, destinationWorkpaperGuid);
                    // The source lookup may yield null, and the header guards against that case.
                    var sourceTrialBalance = context.GetTrialBalance(sourceBinderGuid, sourceWorkpaperGuid);

                    // SourceTrialBalanceGuid falls back to Guid.Empty when the stored TBGUID is
                    // empty or the source lookup failed. Otherwise it takes the looked-up source's
                    // guid, not the stored text. Import and Append are true only for the exact
                    // string "1": "1" gives true, while "0", "true" or a missing property gives
                    // false. The nested column initializers set members on objects the header
                    // already holds rather than replacing them.
                    var headerProperties = new ImportEngagementTrialBalanceBalancesDocumentProperties()
                    {
                        DestinationBinderGuid = destinationBinderGuid,
                        DestinationTrialBalanceGuid = newTrialBalance.TrialBalanceGuid,
                        SourceClientGuid = (ClientGuid)(customDocumentProperties.ContainsKey("ImportTB_ClientGUID") ? customDocumentProperties["ImportTB_ClientGUID"].ToString() : string.Empty),
                        SourceBinderGuid = sourceBinderGuid,
                        SourceTrialBalanceGuid = string.IsNullOrEmpty(customDocumentProperties.ContainsKey("ImportTB_TBGUID") ? customDocumentProperties["ImportTB_TBGUID"].ToString() : string.Empty) || sourceTrialBalance == null ? (TrialBalanceGuid)Guid.Empty : sourceTrialBalance.TrialBalanceGuid,
                        SourceWorkpaperGuid = sourceWorkpaperGuid,
                        CurrentPeriodColumn =
                        {
                            Import = (customDocumentProperties.ContainsKey("ImportTB_SelectCPB") ? customDocumentProperties["ImportTB_SelectCPB"].ToString() : string.Empty) == "1",
                            Name = customDocumentProperties.ContainsKey("ImportTB_CPB") ? customDocumentProperties["ImportTB_CPB"].ToString() : string.Empty,
                            Id = importCPBUID
                        },
                        PriorPeriodColumn =
                        {
                            Import = (customDocumentProperties.ContainsKey("ImportTB_SelectPPB") ? customDocumentProperties["ImportTB_SelectPPB"].ToString() : string.Empty) == "1",
                            Name = customDocumentProperties.ContainsKey("ImportTB_PPB") ? customDocumentProperties["ImportTB_PPB"].ToString() : string.Empty,
                            Id = importPPBUID
                        },
                        Append = (customDocumentProperties.ContainsKey("ImportTB_Append_Overwrite") ? customDocumentProperties["ImportTB_Append_Overwrite"].ToString() : string.Empty) == "1",
                        ImportDate = !(importDateParseResult) ? null : (DateTime?)(importDate),
                        DisplayLog = displayType
                    };

                    var checker = blFactory.GetDiffChecker();
                    // This guid comes from the input entity, while the header's destination guid
                    // comes from the freshly fetched trial balance.
                    var destinationTrialBalanceGuid = trialBalance.TrialBalanceGuid;

                    // A destination that was never imported cannot have a changed source, so the
                    // check stops here.
                    if (checker.HasPreviouslyImported(trialBalance.BinderGuid, destinationTrialBalanceGuid, headerProperties))
                    {
                        // If we've previously imported, check to see if there are any updates and display a diagnostic.

                        var checkRequest = blFactory.GetTranslator().ToCheckForSourceChangesRequest(headerProperties);
                        var balanceChangeResults = checker.DiagnosticsCheckForSourceTrialBalanceChanges(checkRequest);

                        // A check that did not work adds no diagnostic and raises nothing.
                        if (balanceChangeResults.Worked)
                        {
                            // Differences in either period are enough to raise the diagnostic.
                            if (balanceChangeResults.CurrentPeriodDifferences.Any() || balanceChangeResults.PriorPeriodDifferences.Any())
                            {
                                retVal.Add(new SourceTbChangedDiagnostic(sourceTrialBalance, headerProperties.ImportDate));
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // The exception is traced and not rethrown, so whatever was collected, normally
                // nothing, is still returned.
                GaldalinTrace.WriteException(err);
            }

            return retVal;
        }

        #endregion

        /// <summary>
        /// Only the trial balance passed in is reported as affected.
        /// </summary>
        public List<ITrialBalanceEntity> GetAffectedTrialBalances(ITrialBalanceEntity trialBalance)
        {
            return new List<ITrialBalanceEntity> { trialBalance };
        }
    }
}
