/*
 * Read-only view over one journal entry type row, exposing its integer id, name and last update
 * time straight from the data model. JournalEntryEntity matches its own type id against
 * JournalEntryTypeIntId.
 */
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Entities
{
    using System;
    using Data.DataModels.TbBin;

    public class JournalEntryTypeEntity : IJournalEntryTypeEntity
    {
        public JournalEntryTypeEntity(JournalEntryTypeDataModel dataModel)
        {
            _dataModel = dataModel;
        }

        public int JournalEntryTypeIntId
        {
            get => _dataModel.JournalEntryTypeIntId;
        }

        public string JournalEntryTypeName
        {
            get => _dataModel.JournalEntryTypeName;
        }

        public DateTime LastUpdatedDtTm
        {
            get => _dataModel.LastUpdatedDtTm;
        }

        private readonly JournalEntryTypeDataModel _dataModel;
    }
}
