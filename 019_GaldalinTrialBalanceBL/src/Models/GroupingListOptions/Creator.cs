/*
 * Creates a blank grouping-list row with placeholder values, a next ID taken from the stored
 * maximum and a next sequence taken from the table, then validates the ID before keeping the row.
 * The copier calls the same two numbering methods through ICreateGroupingListOptions.
 */
using System.Data;
using System.Globalization;
using System.Linq;
using Galdalin.TrialBalance.BL.Models.Integration;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
    public class Creator : ICreateGroupingListOptions
    {
        readonly IWrapErrorHandler _errorHandler;
        readonly IGroupingListId _idModel;
        readonly IGroupingListM3Status _m3Status;
        readonly IQueryGroupingListOptions _queries;

        public Creator(IGroupingListId idModel, IQueryGroupingListOptions queries,
            IGroupingListM3Status m3Status, IWrapErrorHandler errorHandler)
        {
            _idModel = idModel;
            _queries = queries;
            _m3Status = m3Status;
            _errorHandler = errorHandler;
        }

        public CreateResult CreateNewGroupingList(DataTable dataTable)
        {
            var newId = CreateNewGroupingListId();
            // The stored M3 status is 2 when the new ID is eligible and 0 otherwise; eligibility
            // is checked with both other arguments as 0.
            var eligibility = _m3Status.IsM3StatusEligible(newId, 0, 0) ? 2 : 0;
            var newRow = BuildNewRow(dataTable, newId, eligibility);
            dataTable.Rows.Add(newRow);
            // On success the row is left in the Added state; it is neither accepted nor saved
            // here.
            if (!_idModel.ValidateIdChanges(newRow, newId.ToString(CultureInfo.InvariantCulture)))
            {
                newRow.Delete();
                dataTable.AcceptChanges();
                return new CreateResult {Succeeded = false};
            }
            return new CreateResult {Succeeded = true, NewId = newId};
        }

        /// <summary>
        /// Example: sequences 1, 3 and 2 give 4; an empty table gives 1.
        /// </summary>
        public int NextSequence(DataTable dataTable)
        {
            var newSequence = 1;
            if (dataTable.Rows.Count > 0)
            {
                newSequence = dataTable.Rows.Cast<DataRow>()
                    .Max(r => r.GetSequence()) + 1;
            }
            return newSequence;
        }

        /// <summary>
        /// A stored maximum of 7 gives 8; a maximum of zero or below gives 1.
        /// </summary>
        public int CreateNewGroupingListId()
        {
            var lastNum = _queries.GetMaxGroupingListId();
            var newGroupingId = 1;
            if (lastNum > 0)
                newGroupingId = lastNum + 1;
            return newGroupingId;
        }

        DataRow BuildNewRow(DataTable dataTable, int newId, int m3Status)
        {
            var row = dataTable.NewRow();
            var newSequence = NextSequence(dataTable);
            row.SetName("<new>");
            row.SetId(newId);
            row.SetTaxEntityNumber(0);
            row.SetDoNotDelete("F");
            row.SetVendorTypeId(0);
            row.SetRowIsSelected("F");
            row.SetSequence(newSequence);
            row.SetM3Status(m3Status);
            row.SetCreationYear(0);
            row.SetM3StatusIsSelected(false);
            return row;
        }
    }
}
