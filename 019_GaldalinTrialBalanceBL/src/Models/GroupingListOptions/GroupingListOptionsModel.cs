/*
 * Acts as a facade for editing grouping list options held as DataTable rows in a grid: each public
 * method forwards to one of ten injected collaborators, adding only row-state checks, name
 * trimming and null guards. Saving the name of a newly added row inserts it, saves its M3 status
 * and then accepts changes, so later saves of that row take the update paths. The public M3 status
 * save and validation run only when the US-tax query returns non-zero.
 */
using System;
using System.Data;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
    public class GroupingListOptionsModel : IGroupingListOptionsModel
    {
        private readonly ICopyGroupingListOptions _copier;
        private readonly ICreateGroupingListOptions _creator;
        private readonly IDeleteGroupingListOptions _deleter;
        private readonly IExportGroupingListOptions _exporter;
        private readonly IGroupingListId _idModel;
        private readonly IImportGroupingListOptions _importer;
        private readonly IGroupingListM3Status _m3StatusModel;
        private readonly IGroupingListName _nameModel;
        private readonly IQueryGroupingListOptions _queries;
        private readonly ISaveGroupingListOptions _saver;

        public GroupingListOptionsModel(IGroupingListId idModel, IGroupingListName nameModel,
            IGroupingListM3Status m3StatusModel,
            IQueryGroupingListOptions queries,
            ISaveGroupingListOptions saver,
            ICreateGroupingListOptions creator,
            IImportGroupingListOptions importer,
            ICopyGroupingListOptions copier,
            IDeleteGroupingListOptions deleter,
            IExportGroupingListOptions exporter)
        {
            _importer = importer;
            _copier = copier;
            _deleter = deleter;
            _exporter = exporter;
            _saver = saver;
            _m3StatusModel = m3StatusModel;
            _creator = creator;
            _queries = queries;
            _nameModel = nameModel;
            _idModel = idModel;
        }

        public CreateResult Create(DataTable dataTable)
        {
            return _creator.CreateNewGroupingList(dataTable);
        }

        public void SaveSequenceChanges(DataRow activeRow)
        {
            _saver.UpdateGroupingListSequence(activeRow.GetId(), activeRow.GetSequence());
        }

        public int IsAnyUSTaxExist()
        {
            return _queries.IsAnyUSTaxExist();
        }

        public void SaveIdChanges(DataRow activeRow)
        {
            // Added rows are not stored yet, so an id update against one is refused with an
            // exception; SaveNameChanges is the path that inserts them.
            if (activeRow.RowState == DataRowState.Added)
            {
                throw new Exception("Shouldn't have gotten here.");
            }
            _saver.UpdateGroupingListId(activeRow);
        }

        public void SaveNameChanges(DataRow activeRow)
        {
            // The trimmed name is written back to the row before either branch, so the grid shows
            // the same value that gets stored.
            activeRow.SetName(activeRow.GetName().Trim());
            if (activeRow.RowState == DataRowState.Added)
            {
                _saver.InsertConsGroupingList(activeRow);
                // Unlike the public SaveM3StatusChanges, this call is not gated on the US-tax
                // query.
                _m3StatusModel.SaveM3StatusChanges(activeRow);
                // Accepting changes moves the row from Added to Unchanged, so the next name save
                // takes the update branch instead of inserting again.
                activeRow.AcceptChanges();
            }
            else
            {
                var groupingListId = activeRow.GetId();
                _saver.UpdateGroupingListName(groupingListId, activeRow.GetName());
            }
        }

        public DataView GetGridData()
        {
            return _queries.GetGridData();
        }

        public bool ValidateNameChange(DataRow activeRow, string newName, bool suppressMessages)
        {
            return _nameModel.ValidateName(activeRow, newName, suppressMessages);
        }

        public bool ValidateIdChanges(DataRow activeRow, string newId)
        {
            return _idModel.ValidateIdChanges(activeRow, newId);
        }

        public void SaveM3StatusChanges(DataRow activeRow)
        {
            // A zero result means no US tax data, and the M3 status is then left unsaved.
            if (_queries.IsAnyUSTaxExist() != 0) 
            {
                _m3StatusModel.SaveM3StatusChanges(activeRow);
            } 
        }

        public bool ValidateM3StatusChanges(DataRow activeRow, string newValue)
        {
            // bool.Parse runs before the US-tax check, so a value other than true or false throws
            // a FormatException even when M3 does not apply.
            bool m3BoolNewValue = bool.Parse(newValue);
            return (_queries.IsAnyUSTaxExist() == 0) ? false : _m3StatusModel.ValidateM3StatusChanges(activeRow, m3BoolNewValue);
        }

        public bool IsM3StatusProcessable(DataRow row)
        {
            return _m3StatusModel.IsM3StatusEligible(row);
        }

        public void CancelNameEdit(DataRow row)
        {
            // Only rows still in the Added state can be removed here; stored rows keep their saved
            // name.
            if (row.RowState != DataRowState.Added) return;
            if (!_nameModel.ValidateName(row, row.GetName(), true))
            {
                // Delete on an Added row removes it from the table outright, so a new row whose
                // name fails silent validation disappears when the edit is cancelled.
                row.Delete();
            }
        }

        public bool CanEditId(DataRow row)
        {
            if (row == null) return false;
            // A row whose id is 0 is not editable; any other id, positive or negative, is.
            return row.GetId() != 0;
        }

        public bool CanEditM3Selected(DataRow row)
        {
            if (row == null) return false;

            return IsM3StatusProcessable(row);
        }

        public bool CanEditName(DataRow row)
        {
            if (row == null) return false;
            return true;
        }

        public bool IsM3Applicable(DataTable table)
        {
            return _m3StatusModel.AreAnyOptionsM3StatusEligible(table);
        }

        public void Copy(DataRow fromRow)
        {
            _copier.CopyRow(fromRow);
        }

        public void Import(string importFileName, DataTable table)
        {
            _importer.Import(importFileName, table);
        }

        public string ReplaceExportFileName(DataRow activeRow)
        {
            return _exporter.BuildExportFileName(activeRow);
        }

        public void ProcessExporting(string fileName, DataRow activeRow)
        {
            _exporter.ProcessExporting(fileName, activeRow);
        }

        public void Delete(DataRow activeRow)
        {
            _deleter.Delete(activeRow);
        }
    }
}
