/*
 * Loads the data behind the lead-sheet creation form and cleans up when the form closes. The
 * column collection is rebuilt from lead-sheet format rows for the current trial balance, keeping
 * only rows that the search controller finds under "Columns". The DTGroups grid gets one unticked
 * row per group and its own layout settings, and the tick column is later read back either to test
 * for any selection or to collect the ticked group names. The grouping list is bound to a
 * recordset and selects the default grouping, falling back to the first row. The closing handlers
 * drop collections, identifiers and child controls, and reset global recordsets.
 */
using Infragistics.Win.UltraWinGrid;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Helpers;
using Galdalin.TrialBalance.DAL;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;
using Globals = Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables;

namespace Galdalin.TrialBalance.UI.MVP.Views
{

	
	public partial class LegacyReportCreateView : LegacyReportCreateView_Base, ILegacyReportCreateView, IGenericBaseView<LegacyReportCreatePresenter>
	{

		#region Private Functions

		/// <summary>
		/// Rebuilds _columnCollection only when gConnectionObject2 is set; otherwise the previous
		/// collection stays as it was. Each entry is keyed by a new GUID string, so keys never
		/// collide and insertion order is the only ordering. Exceptions are traced and shown to the
		/// user, not rethrown.
		/// </summary>
		private void SetoColumnCollection()
		{
			try
			{
				UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper oRs = null;
				TBSearchResultDictionary fdTBSearchResultDic = null;
				TBSearchResult fdTBSearchResult = null;
				TBSearchController fdTBSearchController = null;
				{
					fdTBSearchController = new TBSearchController();
					LegacyReports.CellInfo oColumnInfo = null;
					oRs = new UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper(string.Empty);
					string sSqlQuery = "";
					if (Globals.gConnectionObject2 != null)
					{
						// The aliases UID, Name, Abbrev and Type are the names the loop reads. The
						// trial balance id is embedded as a quoted literal, and the filter uses
						// gTrialBalanceIntID while the search below uses gTrialBalanceIntID2.
						sSqlQuery = "SELECT     RptLeadSheetFormat.BalanceTypePeriodMappingIntID AS UID, RptLeadSheetFormat.ReferencedMappingIntID, RptLeadSheetFormat.Description AS Name, " + "RptLeadSheetFormat.Abbreviation AS Abbrev, RptLeadSheetFormat.Formula, luBalanceType.CategoryIntID as Type Fr" +
						         "om RptLeadSheetFormat INNER JOIN luBalanceType ON RptLeadSheetFormat.BalanceTypeIntID = luBalanceType.Balan" +
						         "ceTypeIntID Where TrialBalanceIntID = '" + Globals.gTrialBalanceIntID.ToString() + "'";
						oRs = Globals.gConnectionObject2.GetConnDataSetCI(sSqlQuery);
						_columnCollection = null;
						_columnCollection = new System.Collections.Specialized.OrderedDictionary();
						while (!(oRs.EOF))
						{
							String hidVarName = "Columns";
							// Looks up the row's UID as a primary key under "Columns". The same
							// dictionary variable goes by reference into every call.
							fdTBSearchResult = fdTBSearchController.Search(ref fdTBSearchResultDic, hidVarName, "PrimaryKey", Convert.ToInt32(oRs["UID"]), Globals.gTrialBalanceIntID2, Globals.gConnectionObject2);
							if (fdTBSearchResult != null)
							{
								oColumnInfo = new LegacyReports.CellInfo();
								oColumnInfo.Abbrev = Convert.ToString(oRs["Abbrev"]);
								oColumnInfo.Column = (short)(0);
								oColumnInfo.ColumnType = Convert.ToInt32(oRs["Type"]);
								// A DBNull formula becomes null rather than an empty string.
								oColumnInfo.Formula = Convert.IsDBNull(oRs["Formula"]) ? null : Convert.ToString(oRs["Formula"]);
								// Name holds the UID text, not the Description column aliased as
								// Name.
								oColumnInfo.Name = Convert.ToString(oRs["UID"]);
								_columnCollection.Add(Guid.NewGuid().ToString(), oColumnInfo);
							} else {
								// Rows the search does not find are deleted from the recordset;
								// MoveNext still runs afterwards.
								oRs.Delete();
							}
							oRs.MoveNext();
						}
					}
				}
				
				return;
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
			}
		}
		
		/// <summary>
		/// Rebinds DTGroups to a fresh four-column table of groups for gTrialBalanceIntID2 and the
		/// given group index. Every tick starts false. There is no try/catch here, so failures
		/// reach the caller. Always returns null.
		/// </summary>
		private object SetDataTable(int iGrpIndex)
		{
			DTGroups.ResetLayouts();
			UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rs = new UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper(string.Empty);
			rs = Globals.gConnectionObject2.SelectLeadsheetGroupsList(Globals.gTrialBalanceIntID2, iGrpIndex);
			System.Data.DataTable dt = new System.Data.DataTable();
			dt.Columns.Add("UID");
			dt.Columns.Add("check");
			dt.Columns.Add("Group");
			dt.Columns.Add("Group Description");
			DataRow drw = default(DataRow);
			while (!(rs.EOF))
			{
				drw = dt.NewRow();
				drw[0] = Convert.ToString(rs["UID"]);
				drw[1] = false;
				drw[2] = Convert.ToString(rs["RootID1"]);
				drw[3] = Convert.ToString(rs["Name"]);
				dt.Rows.Add(drw);
				rs.MoveNext();
			}
			DTGroups.DataSource = dt;
			DTGroups.DataBind();
			return null;
		}
		
		/// <summary>
		/// Lays out DTGroups only when band 0 has columns. Column 0 is hidden with width 0, columns
		/// 1 and 2 each get a sixth of the grid width, and column 3 gets four sixths, using integer
		/// division. For example, a 600-wide grid gives 0, 100, 100 and 400. Rows and columns
		/// cannot be selected.
		/// </summary>
		private void SetDataTableListProperty()
		{
			DTGroups.DisplayLayout.Scrollbars = Scrollbars.Both;
			DTGroups.DisplayLayout.Bands[0].Override.SelectTypeCol = SelectType.None;
			DTGroups.DisplayLayout.Bands[0].Override.SelectTypeRow = SelectType.None;
			DTGroups.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
			if (DTGroups.DisplayLayout.Bands[0].Columns.Count > 0)
			{
				//'ensure that the columns exist
				if (DTGroups.DisplayLayout.Bands[0].Columns.GetItem(0) != null)
				{
					DTGroups.DisplayLayout.Bands[0].Columns[0].CellAppearance.BackColor = System.Drawing.Color.White;
					DTGroups.DisplayLayout.Bands[0].Columns[0].Width = 0;
				}
				if ((DTGroups.DisplayLayout.Bands[0].Columns.GetItem(1) != null))
				{
					DTGroups.DisplayLayout.Bands[0].Columns[1].Width = DTGroups.Width / 6;
					DTGroups.DisplayLayout.Bands[0].Columns[1].CellAppearance.BackColor = System.Drawing.Color.White;
				}
				if ((DTGroups.DisplayLayout.Bands[0].Columns.GetItem(2) != null))
				{
					DTGroups.DisplayLayout.Bands[0].Columns[2].Width = DTGroups.Width / 6;
					DTGroups.DisplayLayout.Bands[0].Columns[2].CellClickAction = CellClickAction.EditAndSelectText;
				}
				if ((DTGroups.DisplayLayout.Bands[0].Columns.GetItem(3) != null))
				{
					DTGroups.DisplayLayout.Bands[0].Columns[3].Width = DTGroups.Width * 4 / 6;
					DTGroups.DisplayLayout.Bands[0].Columns[3].CellClickAction = CellClickAction.EditAndSelectText;
				}
				// Tab leaves the grid for the next control instead of moving between cells.
				DTGroups.DisplayLayout.TabNavigation = TabNavigation.NextControl;
			}
		}
		
		/// <summary>
		/// Walks the recordset in step with the bound rows, so when the record at position n
		/// matches iDefaultGroupingID, Rows[n] is selected. Always returns null.
		/// </summary>
		private object SetPVC_Grouping(AccessDataLayer oCOMTB, int lTBInt)
		{
			try
			{
				UpgradeHelpers.VB6.DB.ADO.ADORecordSetHelper rs = null;
					int lIndex = 0;
					int lCount = 0;
					lIndex = 0;
					if ((Globals.gConnectionObject2 == null) == false)
					{
						rs = oCOMTB.SelectAllGroupingList(lTBInt);
						PVC_Grouping.DataSource = null;
						if ((rs != null && !(rs.EOF)))
						{
							PVC_Grouping.DataSource = rs;
							PVC_Grouping.ValueMember = "UID";
							PVC_Grouping.DisplayMember = "GrpName";
							lIndex = PVC_Grouping.Rows.Count - 1;

							for (lCount = 0; !(rs.EOF); rs.MoveNext(), lCount++)
							{
								if (iDefaultGroupingID == Convert.ToInt32(rs["UID"]))
								{

									// Set to -1 before each selection change.
									_iOldPVCGroupingListIndex = -1;
									PVC_Grouping.SelectedRow = PVC_Grouping.Rows[lCount];
									break;
								}
								// Cleared for every non-matching record, so finishing the loop
								// without a match leaves no selection.
								PVC_Grouping.SelectedRow = null;
							}
						}
						// Fallback: if the default id is absent and there are 3 rows, row 0 is
						// selected.
						if (PVC_Grouping.SelectedRow == null && PVC_Grouping.Rows.Count > 0)
						{
							_iOldPVCGroupingListIndex = -1;
							PVC_Grouping.SelectedRow = PVC_Grouping.Rows[0];
						}
					}
			}
			catch (Exception exc)
			{
				GaldalinTrace.WriteException(exc);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
			}
			return null;
		}
		

		private void frm_LeadsheetCreate_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
		{
		    // The incoming flag is written back unchanged, so this handler never cancels the
		    // close.
		    Int32 Cancel = Convert.ToInt32(eventArgs.Cancel);
		    try
		    {
		        _columnCollection = null;
		        _oColumnHiddenCollection = null;

		        // Removes every child control from the form before the identifiers are cleared.
		        Controls.Clear();
		        _binderGuid = null;
		        _tbGuidCurrent = null;
		        _bConsolidateTBReport = false;

		        eventArgs.Cancel = Convert.ToBoolean(Cancel != 0);
		    }
		    catch (Exception exc)
		    {
		        GaldalinTrace.WriteException(exc);
		    }
		}

		/// <summary>
		/// ResetGlobalRS has its own try block, so if it fails the help window is still closed and
		/// the controls still cleared.
		/// </summary>
		private void frm_LeadsheetCreate_Closed(Object eventSender, EventArgs eventArgs)
		{
		    try
		    {
		        try
		        {
		            ResetGlobalRS();
		        }
		        catch (Exception exc)
		        {
		            GaldalinTrace.WriteException(exc);
		        }

		        // Closes the saved help window tied to this form's handle.
		        ChmHelper.CloseSavedHelpWindow(Handle);

		        Controls.Clear();
		    }
		    catch (Exception exc)
		    {
		        GaldalinTrace.WriteException(exc);
		    }
		}
		/// <summary>
		/// Returns false when DTGroups has no rows.
		/// </summary>
		private bool IsAtLeastOneSelected()
		{
			Boolean blnValue = false;
			int lCount = 0;

			for (lCount = 0; lCount <= DTGroups.Rows.Count - 1; lCount++)
			{
				// con_DataTableCheckCol is the tick column. The loop stops at the first ticked row.
				if (Convert.ToBoolean(DTGroups.Rows[lCount].Cells[con_DataTableCheckCol].Value))
				{
					blnValue = true;
					break;
				}
			}
			return Convert.ToBoolean(blnValue);
		}
		

		/// <summary>
		/// Maps each ticked row to its Group text from cell 2, in grid order. The key is the row
		/// index passed through Str, which adds a leading space for non-negative numbers, then
		/// trimmed and lowercased: row 3 gives " 3", then "3". Indexes are unique, so Add never
		/// meets a duplicate key. Nothing ticked gives an empty collection.
		/// </summary>
		private System.Collections.Specialized.OrderedDictionary GetGroupsIntoCollection()
		{
			string groupName = string.Empty;
			int index = 0;
			System.Collections.Specialized.OrderedDictionary col = new System.Collections.Specialized.OrderedDictionary();

			for (index = 0; index <= DTGroups.Rows.Count - 1; index++)
			{
				if (Convert.ToBoolean(DTGroups.Rows[index].Cells[con_DataTableCheckCol].Value))
				{
					groupName = Convert.ToString(DTGroups.Rows[index].Cells[2].Value);
					col.Add(Microsoft.VisualBasic.Conversion.Str(index).Trim().ToLower(), groupName);
				}
			}

			return col;
		}
		
		/// <summary>
		/// Acts only when the button becomes checked. It ticks all groups through the select-all
		/// handler, forces combine on and locks it. txt_Name is enabled after SetTextNameState
		/// runs, so any Enabled value set there is overridden.
		/// </summary>
		private void opt_All_CheckedChanged(Object eventSender, EventArgs eventArgs)
		{
		    if (((RadioButton)eventSender).Checked) {
		        cmdSelectAll_Click(cmdSelectAll, new EventArgs());
		        chk_Combine.CheckState = CheckState.Checked;
		        chk_Combine.Enabled = false;
		        cmdSelectAll.Enabled = false;
		        SetTextNameState();
		        txt_Name.Enabled = true;
		        chk_ClassifiedReport.Enabled = true;
		    }
		}
		
		private void opt_All_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			int keyCode = (int) eventArgs.KeyCode;
			if (keyCode == (int) Keys.F1)
			{
				// F1 opens help by calling the help handler with Command1 as the sender.
				cmdHelp_Click(Command1, new EventArgs());
			}
		}
		#endregion
	}
}
