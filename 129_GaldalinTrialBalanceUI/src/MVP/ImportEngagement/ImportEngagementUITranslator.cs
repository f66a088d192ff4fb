/*
 * Converts business entities and raw string arrays into view models for the engagement import
 * dialogs, and turns the filled-in dialog view model into an import request. Client and binder
 * rows arrive as string arrays that are read by fixed position. The binder conversion also opens
 * the shared data context to look up sync and finalization details. The instance holds no state,
 * so it can be reused for any number of conversions.
 */
using System;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.ImportEngagementTb;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
    /// <summary>A translator for the imports engagement dialog</summary>
    public class ImportEngagementUITranslator : IImportEngagementUITranslator
    {
        #region constructors

        public ImportEngagementUITranslator()
        {
        }

        #endregion
        #region public functions


        /// <summary>Creates a ViewModel for a column from the given entity.</summary>
        public ColumnViewModel ToViewModel(IColumnEntity column)
        {
            if (column == null)
                throw new ArgumentNullException("column");
            return new ColumnViewModel
            {
                Id = column.Id,
                Name = column.Description,
                Abbreviation = column.Abbreviation,
                Type = column.BalanceType.Category
            };
        }

        /// <summary>Creates a ViewModel for a trial balance from the given entity.</summary>
        public TrialBalanceViewModel ToViewModel(IWorkpaperEntity entity)
        {
            return new TrialBalanceViewModel()
            {
                TrialBalanceGuid = entity.TrialBalanceGuid,
                WorkpaperGuid = entity.WorkpaperGuid,
                TrialBalanceType = entity.GetTrialBalanceType(),
                ImageListIndex = entity.IsWriteUpTrialBalance() ? "2" : "1" ,
                Index = entity.Index,
                Name = entity.Name
            };
        }

        /// <summary>Creates a ViewModel for client from entities.</summary>
        public ClientViewModel ToClientViewModel(string[] entity)
        {
            // Expects at least three elements: the client guid at 0, the index at 1 and the name
            // at 2. A shorter array throws IndexOutOfRangeException.
            return new ClientViewModel
            {
                ClientGuid = (ClientGuid)entity[0],
                Index = entity[1],
                Name = entity[2]
            };
        }

        /// <summary>Creates a ViewModel for a Binder from the given string.</summary>
        public BinderViewModel ToBinderViewModel(string[] entity)
        {
            // Positions used are 0 binder guid, 1 index, 2 name, 3 binder type, 4 year end, 5
            // period end, 6 client guid, 7 client index and 8 client name, so the array needs nine
            // elements.
            int binderTypeInt;
            DateTime yearEndDate;
            DateTime periodEndDate;
            var binderType = entity[3];
            // A type that is not an integer leaves binderTypeInt at 0 instead of throwing. The
            // same applies to the two dates, which fall back to DateTime.MinValue.
            int.TryParse(binderType, out binderTypeInt);

            var yearEndDateStr = entity[4];
            DateTime.TryParse(yearEndDateStr, out yearEndDate);

            var periodEndDateStr = entity[5];
            DateTime.TryParse(periodEndDateStr, out periodEndDate);
            BinderGuid binderGuid = (BinderGuid)entity[0];

            using (var context = Context.Instance)
            {
                var binder = context.GetBinder(binderGuid);
                // An unknown guid stops the conversion with a plain Exception rather than
                // returning a partial view model.
                if (binder == null)
                    throw new Exception("binder was not found");

                var s = string.Empty;
                if (binder.LastSyncDate.HasValue)
                {
                    var x = binder.LastSyncDate.Value;
                    // hh is a 12-hour clock and tt is the AM/PM designator, so a sync at 14:05
                    // shows as 02:05 PM after the date. Without a sync date the string stays
                    // empty.
                    s = x.ToString("MM/dd/yyyy hh:mm tt");
                }

                var status = binder.StatusName;
                // Only finalized binders get a status date. It is converted to local time before
                // formatting, and FinalizedDate is read directly whenever IsFinalized is true.
                var statusDate = !binder.IsFinalized
                    ? string.Empty
                    : binder.FinalizedDate.Value.ToLocalTime().ToString("MM/dd/yyyy hh:mm tt");

                return new BinderViewModel
                {
                    BinderGuid = binderGuid,
                    Index = entity[1],
                    Name = entity[2],
                    BinderType = binderTypeInt,
                    YearEndDate = yearEndDate,
                    PeriodEndDate = periodEndDate,
                    CliendGuid = (ClientGuid)entity[6],
                    ClientIndex = entity[7],
                    ClientName = entity[8],
                    LastSyncDate = s,
                    Status = status,
                    StatusDate = statusDate
                };
            }
        }

        /// <summary>
        /// Each column id and name is read only when its import flag is set; otherwise both are
        /// null. The conditionals short-circuit, so the unset selected column is never touched.
        /// </summary>
        public ImportEngagementRequestModel ToImportEngagementRequestModel(ImportEngagementViewModel viewModel, bool isDynalink)
        {
            var viewRequest = new ImportEngagementRequestModel
            {
                DestinationBinderGuid = viewModel.DestinationBinderGuid,
                DestinationTrialBalanceGuid = viewModel.DestinationTrialBalanceGuid,
                SourceClientGuid = viewModel.SelectedSourceClient.ClientGuid,
                SourceBinderGuid = viewModel.SelectedSourceBinder.BinderGuid,
                SourceTrialBalanceGuid = viewModel.SelectedSourceTrialBalance.TrialBalanceGuid,
                SourceWorkpaperGuid = viewModel.SelectedSourceTrialBalance.WorkpaperGuid,
                ImportCurrentPeriodColumn = viewModel.ImportCurrentPeriodColumn,
                SourceCurrentPeriodColumnId = !viewModel.ImportCurrentPeriodColumn ? (int?) null : viewModel.SelectedSourceCurrentPeriodColumn.Id,
                SourceCurrentPeriodColumnName = viewModel.ImportCurrentPeriodColumn ? viewModel.SelectedSourceCurrentPeriodColumn.Name : null,
                ImportPriorPeriodColumn = viewModel.ImportPriorPeriodColumn,
                SourcePriorPeriodColumnId = !viewModel.ImportPriorPeriodColumn ? (int?)null : viewModel.SelectedSourcePriorPeriodColumn.Id,
                SourcePriorPeriodColumnName = viewModel.ImportPriorPeriodColumn ? viewModel.SelectedSourcePriorPeriodColumn.Name : null,
                Append = viewModel.Append,
                DestinationIsDynaLink = isDynalink
            };
            return viewRequest;
        }

        #endregion
    }
}
