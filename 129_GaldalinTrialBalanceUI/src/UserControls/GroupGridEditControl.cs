/*
 * Supplies a drop-down editor for picking a group by its FirstLevelIndex, which is both the stored
 * value and the display member. The list is sorted by Sequence on the DataView passed in, and only
 * the FirstLevelIndex and Name columns are shown.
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
	internal class GroupGridEditControl : RepositoryItemLookupEditWithNullItem
	{
		public GroupGridEditControl(DataView data)
			: base(data, "FirstLevelIndex", true)
		{
			data.Sort = GridHelper.ColumnName.Sequence.ToString();
			ValueMember = "FirstLevelIndex";
			DisplayMember = "FirstLevelIndex";

			foreach (LookUpColumnInfo column in Columns)
			{
				if (column.FieldName != "FirstLevelIndex"
							&& column.FieldName != GroupBuilderHelper.TBGroupTable.Name.ToString())
				{
					column.Visible = false;
				}
			}

			NullText = "<Select a group>";
		}

		/// <summary>
		/// A found row is shown as "FirstLevelIndex - Name", for example "4 - Assets". An unmatched
		/// key falls back to the base display.
		/// </summary>
		public override object GetDisplayValueByKeyValue(object keyValue)
		{
			var rowView = GetDataSourceRowByKeyValue(keyValue) as DataRowView;
			if (rowView != null)
				return rowView["FirstLevelIndex"]?.ToString()
					+ " - " + rowView[GroupBuilderHelper.TBGroupTable.Name.ToString()]?.ToString();
			else
				return base.GetDisplayValueByKeyValue(keyValue);
		}
	}
}
