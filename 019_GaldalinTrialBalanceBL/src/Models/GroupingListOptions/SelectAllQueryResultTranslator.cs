/*
 * Adds a boolean M3IsSelected column to a query result and fills every row: true where the M3
 * status equals 1, false otherwise; a null table is ignored.
 */
using System.Data;

namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
    public class SelectAllQueryResultTranslator : ITranslateSelectAllQueryResult 
    {
        private const int SelectedM3Status = 1;

        public void AddM3IsSelectedColumnAndValues(DataTable table)
        {
            if (table == null) return;

            // Columns.Add throws DuplicateNameException if the column already exists, so each
            // table can pass through here only once.
            table.Columns.Add(new DataColumn("M3IsSelected", typeof(bool)));

            TranslateRows(table);
        }

        private void SetM3IsSelected(DataRow row)
        {
            bool isSelected = SelectedM3Status == row.GetM3Status();
            row.SetM3StatusIsSelected(isSelected);
        }

        private void TranslateRows(DataTable table)
        {
            foreach (DataRow row in table.Rows)
            {
                SetM3IsSelected(row);
            }
        }
    }
}
