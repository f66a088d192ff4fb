/*
 * Copies a grouping-list row into a new row in the same DataTable, saves it, and then copies the
 * source grouping and its account mapping to the new ID. CopyRow derives a copy-style name.
 * AddNewGroupingListToDataSource builds, validates and saves the row. Only after that succeeds
 * does ProcessCopying copy the grouping data, so nothing is copied for a row that failed
 * validation. Pending table changes are accepted on success and rejected on failure.
 */
using System.Data;
using System.Globalization;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
    public class Copier : ICopyGroupingListOptions
    {
        readonly ICreateGroupingListOptions _creator;
        readonly IGroupingListId _idModel;
        readonly IGroupingListM3Status _m3Status;
        readonly IGroupingListName _nameModel;
        readonly ISaveGroupingListOptions _saver;

        public Copier(IGroupingListId idModel, IGroupingListName nameModel,
            IGroupingListM3Status m3Status, ICreateGroupingListOptions creator,
            ISaveGroupingListOptions saver)
        {
            _saver = saver;
            _idModel = idModel;
            _creator = creator;
            _m3Status = m3Status;
            _nameModel = nameModel;
        }

        /// <summary>
        /// The source name is trimmed before a copy name is requested, so surrounding spaces never
        /// reach the new name.
        /// </summary>
        public void CopyRow(DataRow fromRow)
        {
            var fromRowName = fromRow.GetName().Trim();
            var newName = _nameModel.GetNewGroupName(fromRowName, GroupingListName.NewNameStyle.Copy);
            if (ProcessCopying(newName, fromRow))
            {
                fromRow.Table.AcceptChanges();
            }
            else
            {
                fromRow.Table.RejectChanges();
            }
        }

        /// <summary>
        /// Returns false only when the new row failed ID or name validation. The source ID is read
        /// from the row and the new ID from the insert result.
        /// </summary>
        protected virtual bool ProcessCopying(string copyGroupingName, DataRow fromRow)
        {
            var insertResult = AddNewGroupingListToDataSource(copyGroupingName, fromRow);
            if (!insertResult.Succeeded) return false;
            var id = fromRow.GetId();
            _saver.CopyGroupingAndMapAccount(id, insertResult.NewId);
            return true;
        }

        /// <summary>
        /// The sequence is computed while the new row is not yet in the table, so it is the current
        /// maximum plus one. The copy is never marked as the selected M3 status.
        /// </summary>
        DataRow BuildNewRow(DataTable table, DataRow fromRow, int newId, string newName)
        {
            var taxEntityNumber = fromRow.GetTaxEntityNumber();
            var row = table.NewRow();
            row.SetName(newName);
            row.SetId(newId);
            row.SetTaxEntityNumber(taxEntityNumber);
            row.SetDoNotDelete(fromRow.GetDoNotDelete());
            row.SetVendorTypeId(fromRow.GetVendorTypeId());
            row.SetRowIsSelected(fromRow.GetRowIsSelected());
            var newSequence = _creator.NextSequence(table);
            row.SetSequence(newSequence);
            row.SetM3Status(fromRow.GetM3Status());
            row.SetCreationYear(fromRow.GetCreationYear());
            row.SetM3StatusIsSelected(false);
            return row;
        }

        CreateResult AddNewGroupingListToDataSource(string newName, DataRow fromRow)
        {
            var newId = _creator.CreateNewGroupingListId();
            var results = new CreateResult();
            var table = fromRow.Table;
            var newRow = BuildNewRow(table, fromRow, newId, newName);
            table.Rows.Add(newRow);
            // Name validation runs only if ID validation passes. On failure the added row is
            // deleted, which removes it outright because it was never accepted, and nothing is
            // saved.
            if (!(_idModel.ValidateIdChanges(newRow, newId.ToString(CultureInfo.InvariantCulture)) &&
                  _nameModel.ValidateName(newRow, newName, false)))
            {
                newRow.Delete();
                table.AcceptChanges();
                results.Succeeded = false;
                return results;
            }
            table.AcceptChanges();
            _saver.InsertConsGroupingList(newRow);
            _m3Status.SaveM3StatusChanges(newRow);
            results.Succeeded = true;
            results.NewId = newId;
            return results;
        }
    }
}
