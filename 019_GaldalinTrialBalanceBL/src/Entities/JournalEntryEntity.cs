/*
 * Wraps one journal entry header row and its detail rows as an entity tied to a trial balance. The
 * constructor keeps only the detail rows whose JournalEntryGuid matches this header, turns them
 * into line entities through the query object, and seeds the line property with them. Header
 * properties read straight from the data model, so any change made by Handle shows at once. Handle
 * writes the editable header fields from an update request and then resets the line property.
 */
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Entities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Data.BusinessObjects.Bin;
    using Data.DataModels.TbBin;
    using Infrastructure;
    using Galdalin.CommonLibrary.Infrastructure;
    using Queries;
    using Requests;

    public class JournalEntryEntity : IJournalEntryEntity
    {
        public JournalEntryEntity(
            ITrialBalanceEntity trialBalance,
            JournalEntryHeaderDataModel dataModel,
            List<JournalEntryDetailDataModel> journalEntryLineDataModels,
            IJournalEntryEntityQueries entityQueries)
        {
            _trialBalance = trialBalance;
            _dataModel = dataModel;
            _entityQueries = entityQueries;
            // This must come after the _dataModel assignment, because JournalEntryGuid reads
            // _dataModel and the filter would otherwise hit a null model. The caller may pass rows
            // for several entries; only this entry's rows are kept, and the filtered list may be
            // empty.
            journalEntryLineDataModels = journalEntryLineDataModels
                .Where(l => l.JournalEntryGuid == JournalEntryGuid).ToList();
            // ToList runs the query once, so the line property is seeded with a fixed list rather
            // than a deferred sequence.
            var lines = _entityQueries.AllLines(this, _dataModel, journalEntryLineDataModels).ToList();
            _lines.Initialize(lines);
        }

        public Guid JournalEntryGuid
        {
            get => _dataModel.JournalEntryGuid;
        }

        public short PeriodTypeIntId
        {
            get => _dataModel.PeriodTypeIntId;
        }

        public short PeriodIntNo
        {
            get => _dataModel.PeriodIntNo;
        }

        public IJournalEntryTypeEntity JournalEntryType
        {
            get
            {
                // The type is looked up by its id in the trial balance's type list on every read.
                // The result is null when no type has that id, for example after Handle sets an id
                // that is not in the list.
                return _trialBalance.JournalEntryTypes.FirstOrDefault(j =>
                    j.JournalEntryTypeIntId == _dataModel.JournalEntryTypeIntId);
            }
        }

        public string Note
        {
            get => _dataModel.Note;
        }

        public int JournalEntryNo
        {
            get => _dataModel.JournalEntryNo;
        }

        public DateTime TranDate
        {
            get => _dataModel.TranDate;
        }

        public string Description
        {
            get => _dataModel.Description;
        }

        public string WorkpaperReference
        {
            get => _dataModel.WorkpaperReference;
        }

        public string RecurringOnRollforwardFlg
        {
            get => _dataModel.RecurringOnRollforwardFlg;
        }

        public string ReversingOnRollforwardFlg
        {
            get => _dataModel.ReversingOnRollforwardFlg;
        }

        public string EmptyRecurringOnRollForwardFlg
        {
            get => _dataModel.EmptyRecurringOnRollForwardFlg;
        }

        public DateTime LastUpdatedDtTm
        {
            get => _dataModel.LastUpdatedDtTm;
        }

        public ITrialBalanceEntity TrialBalance
        {
            get => _trialBalance;
        }

        public IEnumerable<IJournalEntryLineEntity> Lines
        {
            // The factory asks the query object for lines using only the header, without the
            // preloaded detail rows. An empty list is passed as the second argument.
            get => _lines.Get(() =>
                _entityQueries.AllLines(this, _dataModel),
                new List<IJournalEntryLineEntity>()
            );
        }

        /// <summary>
        /// Copies the request's header fields onto the shared data model, leaving JournalEntryGuid
        /// and LastUpdatedDtTm as they were. The line property is reset only after the copy.
        /// </summary>
        public void Handle(JournalEntryWithLinesUpdateRequest request)
        {
            _dataModel.JournalEntryNo = request.JournalEntryNo;
            _dataModel.JournalEntryTypeIntId = request.JournalEntryTypeIntId;
            _dataModel.Description = request.Description;
            _dataModel.WorkpaperReference = request.WorkpaperReference;
            _dataModel.RecurringOnRollforwardFlg = request.RecurringOnRollforwardFlg;
            _dataModel.ReversingOnRollforwardFlg = request.ReversingOnRollforwardFlg;
            _dataModel.EmptyRecurringOnRollForwardFlg = request.EmptyRecurringOnRollForwardFlg;
            _dataModel.PeriodTypeIntId = request.PeriodTypeIntId;
            _dataModel.PeriodIntNo = request.PeriodIntNo;
            _dataModel.TranDate = request.TranDate;
            _dataModel.Note = request.Note;
            _lines.Reset();
        }
        private readonly JournalEntryHeaderDataModel _dataModel;
        private readonly IJournalEntryEntityQueries _entityQueries;
        private readonly SemiEagerProperty<List<IJournalEntryLineEntity>> _lines = new SemiEagerProperty<List<IJournalEntryLineEntity>>();
        private readonly ITrialBalanceEntity _trialBalance;
    }
}
