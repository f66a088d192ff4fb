/*
 * Supplies a drop-down editor for picking a fund type. It stores FundTypeIntID as the value, lists
 * fund types in Sequence order showing only Index and Description, and displays the chosen one as
 * "Index - Description". The sort is set on the DataView passed in, so it also applies to anything
 * else using that view.
 */
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.Helpers;
using System.Data;
using System.Diagnostics.Contracts;

namespace Galdalin.TrialBalance.UI.UserControls
{
	[Trace]
	internal class FundTypeGridEditControl : RepositoryItemLookupEditWithNullItem
	{
		public FundTypeGridEditControl(DataView data)
			: base(data, GridHelper.ColumnName.FundTypeIndex.ToString(), false)
		{
			data.Sort = GridHelper.ColumnName.Sequence.ToString();
			ValueMember = GridHelper.ColumnName.FundTypeIntID.ToString();
			DisplayMember = GridHelper.ColumnName.FundTypeIndex.ToString();

			foreach (LookUpColumnInfo column in Columns)
			{
				if (column.FieldName == GridHelper.ColumnName.FundTypeIndex.ToString()) column.Width = 60;
				else if (column.FieldName != GridHelper.ColumnName.Description.ToString()) column.Visible = false;
			}

			NullText = "<Select a fund type>";
		}

		/// <summary>
		/// For example, index "01" with description "General" is shown as "01 - General". A key
		/// with no matching row falls back to the base display.
		/// </summary>
		public override object GetDisplayValueByKeyValue(object keyValue)
		{
			var rowView = GetDataSourceRowByKeyValue(keyValue) as DataRowView;
			if (rowView != null)
				return rowView[GridHelper.ColumnName.FundTypeIndex.ToString()]?.ToString() + " - " + rowView[GridHelper.ColumnName.Description.ToString()]?.ToString();
			else
				return base.GetDisplayValueByKeyValue(keyValue);
		}

	}
}
