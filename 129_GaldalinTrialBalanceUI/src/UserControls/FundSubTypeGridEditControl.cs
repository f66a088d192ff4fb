/*
 * Supplies a drop-down editor for choosing a fund subtype. The stored value is FundSubTypeIntID,
 * and the choice is displayed as its index plus description. The constructor sets the Sort of the
 * DataView it is given, so the caller's view is reordered by Sequence.
 */
using DevExpress.XtraEditors.Controls;
using Galdalin.TrialBalance.UI.Helpers;
using System.Data;

namespace Galdalin.TrialBalance.UI.UserControls
{
    internal class FundSubTypeGridEditControl : RepositoryItemLookupEditWithNullItem
    {
        public FundSubTypeGridEditControl(DataView data) : 
            base(data, GridHelper.ColumnName.FundSubTypeIndex.ToString(), true)
        {
            data.Sort = "Sequence";
            this.ValueMember = GridHelper.ColumnName.FundSubTypeIntID.ToString();
            this.DisplayMember = GridHelper.ColumnName.FundSubTypeIndex.ToString();

            // Only the index column (60 wide) and the description column remain visible in the
            // drop-down, and every other column is hidden.
            foreach (LookUpColumnInfo colInfo in this.Columns)
            {
                if (colInfo.FieldName == GridHelper.ColumnName.FundSubTypeIndex.ToString())
                {
                    colInfo.Width = 60;
                }
                else if (colInfo.FieldName != GridHelper.ColumnName.Description.ToString())
                {
                    colInfo.Visible = false;
                }
            }

            this.NullText = "<Select a fund subtype>";
        }

        public override object GetDisplayValueByKeyValue(object keyValue)
        {
            var row = this.GetDataSourceRowByKeyValue(keyValue) as DataRowView;

            // For example, an index "A1" with description "General" displays as "A1 - General". A
            // key with no matching row falls back to the base display value.
            return (row != null) ? row[GridHelper.ColumnName.FundSubTypeIndex.ToString()]?.ToString() + " - " + row[GridHelper.ColumnName.Description.ToString()]?.ToString() : base.GetDisplayValueByKeyValue(keyValue);
        }
    }
}
