/*
 * Lookup editor for picking a fund. It stores FundIntID, lists funds by FundCharID and description
 * with a blank entry keyed on FundCharID, and shows the chosen fund as its code plus description.
 */
using System;
using System.Data;
using System.Drawing;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.UI.Helpers;


namespace Galdalin.TrialBalance.UI.UserControls
{
    class AccountTabFundEditor : RepositoryItemLookupEditWithNullItem
    {
        protected object NullObject;

        public AccountTabFundEditor(DataView data)
            : base(data, GridHelper.ColumnName.FundCharID.ToString())
        {
            ValueMember = GridHelper.ColumnName.FundIntID.ToString();
            DisplayMember = GridHelper.ColumnName.FundCharID.ToString();

            PopupFormMinSize = new Size(200, 100);
            PopupWidth = 0;
            BestFitWidth = 0;

            // Columns was filled by the base constructor's PopulateColumns, one per data field.
            // Only the code and description stay visible, and the list sorts by code in ascending
            // order.
            foreach (LookUpColumnInfo column in Columns)
            {

                if (column.FieldName == GridHelper.ColumnName.FundCharID.ToString())
                {
                    column.Width = 10;
                    int index = Columns.IndexOf(column);
                    SortColumnIndex = index;
                    column.SortOrder = ColumnSortOrder.Ascending;
                    column.AllowSort = DefaultBoolean.True;
                }
                else if (column.FieldName == GridHelper.ColumnName.Description.ToString())
                {
                    column.Width = 20;
                }
                else
                {
                    column.Visible = false;
                }
            }

            NullText = "<Select a fund>";
        }

        /// <summary>
        /// Builds the cell text. For example, a key whose row has FundCharID GEN and Description
        /// General shows as "GEN - General". When the key matches no DataRowView, the base lookup
        /// decides the text.
        /// </summary>
        public override object GetDisplayValueByKeyValue(object keyValue)
        {
            var row = GetDataSourceRowByKeyValue(keyValue) as DataRowView;
            return row != null
                ? string.Format("{0} - {1}",
                    row[GridHelper.ColumnName.FundCharID.ToString()],
                    row[GridHelper.ColumnName.Description.ToString()])
                : base.GetDisplayValueByKeyValue(keyValue);
        }
    }
}
