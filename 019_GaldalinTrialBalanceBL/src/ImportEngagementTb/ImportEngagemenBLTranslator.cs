/*
 * Converts between import engagement trial balance request models, the document properties saved
 * with an imported trial balance, and the requests used to check a source trial balance for
 * changes. The two overloads of ToCheckForSourceChangesRequest build the same kind of request, one
 * from properties already saved on a document and one from a new request model.
 * CreateDestinationDocumentProperties builds the properties for the destination document. It
 * returns nothing and stores them on request.Results instead.
 */
using System;

namespace Galdalin.TrialBalance.BL.ImportEngagementTb
{
    public class ImportEngagemenBLTranslator : IImportEngagementBLTranslator
    {
        /// <summary>
        /// Returns null for null properties, so a caller can tell a document with no saved import
        /// record apart. A period column id is sent only when that column's Import flag is set. For
        /// example, current Import true with Id 3 and prior Import false gives a current id of 3
        /// and a prior id of null.
        /// </summary>
        public CheckForSourceChangesRequest ToCheckForSourceChangesRequest(
            ImportEngagementTrialBalanceBalancesDocumentProperties documentProperties)
        {
            if (documentProperties == null)
                return null;

            var request = new CheckForSourceChangesRequest
                {
                    DestinationBinderGuid = documentProperties.DestinationBinderGuid,
                    DestinationTrialBalanceGuid = documentProperties.DestinationTrialBalanceGuid,
                    SourceClientGuid = documentProperties.SourceClientGuid,
                    SourceBinderGuid = documentProperties.SourceBinderGuid,
                    SourceWorkpaperGuid = documentProperties.SourceWorkpaperGuid,
                    SourceTrialBalanceGuid = documentProperties.SourceTrialBalanceGuid,
                    SourceCurrentPeriodColumnId =
                        documentProperties.CurrentPeriodColumn.Import
                            ? documentProperties.CurrentPeriodColumn.Id
                            : (int?) null,
                    SourcePriorPeriodColumnId =
                        documentProperties.PriorPeriodColumn.Import
                            ? documentProperties.PriorPeriodColumn.Id
                            : (int?)null
                };

            return request;
        }

        /// <summary>
        /// Unlike the properties-based overload, this copies both column ids as they are, without
        /// checking any import flag, and also carries WindowHandle.
        /// </summary>
        public CheckForSourceChangesRequest ToCheckForSourceChangesRequest(ImportEngagementRequestModel request)
        {
            return new CheckForSourceChangesRequest
            {
                DestinationBinderGuid = request.DestinationBinderGuid,
                DestinationTrialBalanceGuid = request.DestinationTrialBalanceGuid,
                SourceClientGuid = request.SourceClientGuid,
                SourceBinderGuid = request.SourceBinderGuid,
                SourceWorkpaperGuid = request.SourceWorkpaperGuid,
                SourceTrialBalanceGuid = request.SourceTrialBalanceGuid,
                SourceCurrentPeriodColumnId = request.SourceCurrentPeriodColumnId,
                SourcePriorPeriodColumnId = request.SourcePriorPeriodColumnId,
                WindowHandle = request.WindowHandle
            };
        }

        /// <summary>
        /// The result reaches the caller only through
        /// request.Results.DestinationDocumentProperties. ImportDate is taken from the local clock
        /// at the moment the properties are built.
        /// </summary>
        public void CreateDestinationDocumentProperties(ImportEngagementRequestModel request,
            TrialBalanceBalancesDifferenceResults trialBalanceBalancesResult)
        {
            var properties = new ImportEngagementTrialBalanceBalancesDocumentProperties
                {
                    DestinationBinderGuid = request.DestinationBinderGuid,
                    DestinationTrialBalanceGuid = request.DestinationTrialBalanceGuid,
                    SourceClientGuid = request.SourceClientGuid,
                    SourceBinderGuid = request.SourceBinderGuid,
                    SourceTrialBalanceGuid = request.SourceTrialBalanceGuid,
                    SourceWorkpaperGuid = request.SourceWorkpaperGuid,
                    Append = request.Append,
                    ImportDate = DateTime.Now
                };

            // Id, name and Import flag are written only for columns the request imports. An
            // unselected column keeps the defaults of the properties object, so the Import check
            // in the first overload leaves its id null later.
            if (request.ImportCurrentPeriodColumn)
            {
                properties.CurrentPeriodColumn.Import = true;
                properties.CurrentPeriodColumn.Id = request.SourceCurrentPeriodColumnId;
                properties.CurrentPeriodColumn.Name = request.SourceCurrentPeriodColumnName;
            }
            if (request.ImportPriorPeriodColumn)
            {
                properties.PriorPeriodColumn.Import = true;
                properties.PriorPeriodColumn.Id = request.SourcePriorPeriodColumnId;
                properties.PriorPeriodColumn.Name = request.SourcePriorPeriodColumnName;
            }
            properties.DisplayLog = trialBalanceBalancesResult.LogDisplayType;
            // A NoChange outcome from the balance comparison is saved as
            // ImportTbAndNoBalanceChanges, so the stored log type still records that an import
            // took place when no balance changed.
            if (properties.DisplayLog == Enums.ImportEngagementTbSourceLogDisplayType.NoChange)
                properties.DisplayLog = Enums.ImportEngagementTbSourceLogDisplayType.ImportTbAndNoBalanceChanges;
            request.Results.DestinationDocumentProperties = properties;
        }
    }
}
