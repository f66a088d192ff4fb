/*
 * Rebuilds the column order of a consolidated trial balance's default view, which is the view with
 * Id 0, after consolidation. Handle copies the request's existing column sequences and appends one
 * for each subsidiary column not yet present. It then drops sequences whose column is no longer in
 * the trial balance and, when not reconsolidating, pushes columns with ids below 10000 behind the
 * others. Everything is then renumbered 1..n and written back as insert or update data requests
 * through the data context's request sink. Last, it updates the timestamp and passes the request
 * to the trial balance.
 */
namespace Galdalin.TrialBalance.BL.Models.Consolidate
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using PostSharp.Patterns.Diagnostics;
    using Galdalin.CommonLibrary.Infrastructure.Requests;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.Data.DataModels.TbBin;
    using Galdalin.TrialBalance.Data.Requests;

    public class ConsolidatedDefaultViewColumnsProcessRequestHandler : IRequestHandler
    {
        #region Constructors and Destructors

        [Log]
        public ConsolidatedDefaultViewColumnsProcessRequestHandler(IContext context)
        {
            _context = context;
        }

        #endregion

        #region Public Methods and Operators

        [Log]
        public RequestResult Handle(object request)
        {
            return Handle(request as ConsolidatedDefaultViewColumnsProcessRequest);
        }

        [Log]
        public RequestResult Handle(ConsolidatedDefaultViewColumnsProcessRequest request)
        {
            var tb = _context.GetTrialBalance(request.BinderGuid, request.ConsolidationDocId);
            var defaultView = tb.Tbviews.FirstOrDefault(v => v.Id == 0);
            // Only the list is copied, so adding and removing here leaves the request's list
            // alone, but the ColumnSequence objects are shared and get renumbered in place.
            var columnSequences = new List<ColumnSequence>(request.ExistingColumnSequence);
            AddMissingSubsidiariesToColumnSequences(request, columnSequences);
            RemoveDeletedSubsidiariesFromColumnSequences(tb, columnSequences);
            if (!request.IsReconsolidate)
            {
                // Example, if the old columns have ids below 10000: old columns at 1, 2, 3 and a
                // new subsidiary at 4 become 32765, 32766, 32767 and 4. Compact then gives the
                // subsidiary 1 and the old columns 2, 3, 4 in their old order.
                MoveExistingViewColumnsToTheEndPreservingRelativeSequence(columnSequences);
            }
            // Compact must run after the add, remove and move steps, so that huge sequences and
            // gaps left by removals become 1..n before anything is stored.
            Compact(columnSequences);
            AddOrUpdateViewColumns(columnSequences, defaultView, tb);
            _context.UpdateTimeStamp();
            tb.Handle(request);
            return RequestResult.Success;
        }
        #endregion

        #region Methods

        [Log]
        private void AddOrUpdateViewColumns(List<ColumnSequence> columnSequences, ITbviewEntity defaultView,
            ITrialBalanceEntity consolidatedTrialBalance)
        {
            // Key of the trial balance, sent with every insert and update request.
            var trialBalanceIntId = consolidatedTrialBalance.DataModel.TrialBalanceIntId;
            foreach (var columnSequence in columnSequences)
            {
                var subsidiaryColumn = consolidatedTrialBalance.Columns.FirstOrDefault(c => c.Id == columnSequence.ColumndId);
                // Sequences whose column is absent from the trial balance are skipped, so no view
                // column is written for them.
                if (subsidiaryColumn == null) continue;

                var viewColumn = defaultView.ViewColumns.FirstOrDefault(vc => vc.Column.Id == columnSequence.ColumndId);
                // A column with no view column yet gets one at its computed position. An existing
                // one is updated only when its position changed, so unchanged columns send no data
                // request.
                if (viewColumn == null)
                {
                    InsertViewColumn(trialBalanceIntId, defaultView.Id, columnSequence.ColumndId, columnSequence.ViewColumnSequence);
                }
                else
                {
                    if (viewColumn.Sequence != columnSequence.ViewColumnSequence)
                    {
                        UpdateViewColumn(trialBalanceIntId, defaultView.Id, viewColumn.Column.Id, columnSequence.ViewColumnSequence);
                    }
                }
            }
        }

        [Log]
        private void RemoveDeletedSubsidiariesFromColumnSequences(ITrialBalanceEntity consolidatedTrialBalance, List<ColumnSequence> columnSequences)
        {
            // Iterates over a snapshot because removing from a List while enumerating it directly
            // would throw.
            foreach (var columnSequence in new List<ColumnSequence>(columnSequences))
            {
                var subsidiaryColumn = consolidatedTrialBalance.Columns.FirstOrDefault(c => c.Id == columnSequence.ColumndId);
                if (subsidiaryColumn == null)
                    columnSequences.Remove(columnSequence);
            }
        }

        [Log]
        private void AddMissingSubsidiariesToColumnSequences(ConsolidatedDefaultViewColumnsProcessRequest request, List<ColumnSequence> columnSequences)
        {
            // Subsidiaries are taken in their Sequence order, so new columns are appended in that
            // order, and OrderBy keeps request order for ties.
            foreach (var subsidiary in request.Subsidiaries.OrderBy(s => s.Sequence).ToList())
            {
                // Nullable.Value throws InvalidOperationException if a subsidiary has no
                // consolidated column id.
                var subsidiaryConsolidatedColumnId = subsidiary.ConsolidatedColumnId.Value;
                var existingColumnSequence = columnSequences.FirstOrDefault(cs => cs.ColumndId == subsidiaryConsolidatedColumnId);
                if (existingColumnSequence != null) continue;

                // Each new column goes after the current maximum: with a maximum of 5, the first
                // added subsidiary gets 6 and the next gets 7.
                var viewColumnSequence = GetNextNewSequence(columnSequences);
                var columnSequence = new ColumnSequence { ColumndId = subsidiaryConsolidatedColumnId, ViewColumnSequence = viewColumnSequence };
                columnSequences.Add(columnSequence);
            }
        }

        [Log]
        private static void Compact(List<ColumnSequence> columnSequences)
        {
            short i = 1;
            // Ranks by current sequence and numbers from 1. For example, 4, 32765 and 32767 become
            // 1, 2 and 3, and equal sequences keep list order because OrderBy is stable.
            foreach (var columnSequence in columnSequences.OrderBy(cs => cs.ViewColumnSequence).ToList())
            {
                columnSequence.ViewColumnSequence = i;
                i++;
            }
        }

        [Log]
        private void MoveExistingViewColumnsToTheEndPreservingRelativeSequence(List<ColumnSequence> existingColumnSequences)
        {
            // Counts down from the largest short, so the highest old sequence gets 32767 and the
            // rest follow just below in the same relative order. This places them after the small
            // sequences given to new subsidiaries.
            short i = Int16.MaxValue;
            // process in reverse so that it all works out
            foreach (var columnSequence in existingColumnSequences.Where(cs => cs.ColumndId < 10000).OrderByDescending(cs => cs.ViewColumnSequence).ToList())
            {
                columnSequence.ViewColumnSequence = i--;
            }
        }

        [Log]
        private void UpdateViewColumn(long trialBalanceIntId, short viewId, short columnId, short sequence)
        {
            // The trial balance, view and column ids identify the row, and Sequence carries its
            // new position.
            var dataRequest = new ConsolidatedViewColumnUpdateDataRequest
            {
                Model = new ViewColumnDataModel
                {
                    TrialBalanceIntId = trialBalanceIntId,
                    TbviewIntId = viewId,
                    Sequence = sequence,
                    ColumnId = columnId
                }
            };
            _context.TBDataContext.RequestSink.Handle(dataRequest);
        }

        [Log]
        private void InsertViewColumn(long trialBalanceIntId, short viewId, short columnId, short sequence)
        {
            // Creates the view column row for a column that the default view does not show yet.
            var dataRequest = new ConsolidatedViewColumnInsertDataRequest
            {
                Model = new ViewColumnDataModel
                {
                    TrialBalanceIntId = trialBalanceIntId,
                    ColumnId = columnId,
                    TbviewIntId = viewId,
                    Sequence = sequence
                }
            };
            _context.TBDataContext.RequestSink.Handle(dataRequest);
        }

        [Log]
        private short GetNextNewSequence(List<ColumnSequence> columnSequences)
        {
            // An empty list starts numbering at 1.
            if (!columnSequences.Any())
                return 1;
            return (short)(columnSequences.Max(cs => cs.ViewColumnSequence) + 1);
        }
        #endregion

        #region Fields

        private readonly IContext _context;

        #endregion
    }
}
