/*
 * Shows fund sub types in a read-only grid where only one row can be selected and the focused cell
 * is not highlighted. Header text is neither wrapped nor trimmed. Whenever a non-null data source
 * is set, the fund type and sub type ID columns are hidden if they are present.
 */
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.Helpers;
using System;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid;

namespace Galdalin.TrialBalance.UI.UserControls
{
	[Trace]
	internal class FundTypeSubTypeGridControl : TrialBalanceGridControl
	{
		public FundTypeSubTypeGridControl()
			: base()
		{
			GridView.Appearance.HeaderPanel.TextOptions.Trimming = Trimming.None;
			GridView.Appearance.HeaderPanel.TextOptions.WordWrap = WordWrap.NoWrap;
			GridView.OptionsBehavior.Editable = false;
			GridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			GridView.OptionsSelection.EnableAppearanceHideSelection = false;
			GridView.OptionsSelection.MultiSelect = false;

			GridView.FocusRectStyle = DrawFocusRectStyle.None;

			GridControl.DataSourceChanged += GridControl_DataSourceChanged;
		}

		private void GridControl_DataSourceChanged(object sender, EventArgs e)
		{
			// A null source has no columns to adjust, so the setup is skipped when the grid is
			// cleared.
			if (GridControl.DataSource != null)
			{
				if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundTypeIntID.ToString()) != null)
				{
					GridView.Columns[GridHelper.ColumnName.FundTypeIntID.ToString()].Visible = false;
				}
				if (GridView.Columns.ColumnByFieldName(GridHelper.ColumnName.FundSubTypeIntID.ToString()) != null)
				{
					GridView.Columns[GridHelper.ColumnName.FundSubTypeIntID.ToString()].Visible = false;
				}
			}
		}
	}
}
