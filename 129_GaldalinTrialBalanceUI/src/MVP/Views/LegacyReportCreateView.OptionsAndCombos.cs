/*
 * Event handlers that keep the legacy report form's options consistent. When a report-type radio
 * button becomes checked, its handler enables, disables or sets the dependent check boxes and the
 * name box. Every KeyDown handler here sends F1 to cmdHelp_Click with Command1 as sender. Picking
 * a trial balance in PVCmbTB stores its identifiers and path in the shared
 * LegacyReportsGlobalVariables, configures connections through AoDB.Configure and refills
 * PVC_Grouping. Picking a grouping reloads DTGroups through SetDataTable and activates its first
 * row.
 */
#region Namespaces

using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Galdalin.TrialBalance.Infrastructure;
using Infragistics.Win;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.DALProxy;
using Galdalin.TrialBalance.DAL.COMInterop;
using Galdalin.TrialBalance.BLInterop;
using Galdalin.TrialBalance.DAL.DescriptorWrappers;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Descriptors;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.LegacyReports;
using Galdalin.TrialBalance.LegacyReports.Forms;

#endregion Namespaces

namespace Galdalin.TrialBalance.UI.MVP.Views
{
	/// <summary>
	/// <para class="Title">Legacy Report Create View</para>
	/// <para class="Summary">Creates a Legacy report (index report, good bye report, etc...)</para>
	/// <para class="Module">UI</para>
	/// <para class="SubModule">UI</para>
	/// </summary>
	public partial class LegacyReportCreateView : LegacyReportCreateView_Base, ILegacyReportCreateView
	{
		#region Event handlers

		private void opt_Detail_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			// CheckedChanged fires both for the button being unchecked and for the one being
			// checked, so this guard runs the body only for the newly checked button.
			if  (((eventSender as RadioButton)).Checked == true)
			{
				chk_ZeroAccounts.Enabled = true;
				chk_ShowWPRef.Enabled = true;
				// This handler runs only when opt_Detail is checked, so the second test always
				// holds here and opt_All alone decides whether Combine is offered.
				if (opt_All.Checked == false && opt_Detail.Checked == true)
				{
					chk_Combine.Enabled = true;
				}
				else
				{
					chk_Combine.Enabled = false;
				}
				SetTextNameState();
				chk_IncludeSumAcc.Enabled = true;
			}
		}
		private void opt_Detail_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			Keys intKeyCode = ((Keys)(eventArgs.KeyCode));
			if (intKeyCode == Keys.F1)
			{
				// Command1 is passed as sender whichever control had focus, so help behaves as if
				// that button were clicked.
				cmdHelp_Click(Command1, new System.EventArgs());
			}
		}
		private void opt_Specify_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (((eventSender as RadioButton)).Checked == true)
			{
				// In detail mode with Combine unchecked, the name box is emptied and locked;
				// otherwise its state is left unchanged.
				if (opt_Detail.Checked == true)
				{
					chk_Combine.Enabled = true;
					if (chk_Combine.CheckState == CheckState.Unchecked)
					{
						txt_Name.Text = string.Empty;
						txt_Name.Enabled = false;
					}
				}
				cmdSelectAll.Enabled = true;
				cmdUnselectAll.Enabled = true;
				// Choosing specific items forces the classified report option off and disables it,
				// and no handler in this file enables it again.
				chk_ClassifiedReport.CheckState = CheckState.Unchecked;
				chk_ClassifiedReport.Enabled = false;
			}
		}
		private void opt_Specify_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			Keys intKeyCode = ((Keys)(eventArgs.KeyCode));
			if (intKeyCode == Keys.F1)
			{
				cmdHelp_Click(Command1, new System.EventArgs());
			}
		}
		private void opt_Subgroups_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (((eventSender as RadioButton)).Checked == true)
			{
				chk_Combine.Enabled = false;
				txt_Name.Enabled = true;
				SetTextNameState();
				// Subgroup and summary reports both clear and lock the zero-account and WP
				// reference options.
				chk_ZeroAccounts.CheckState = CheckState.Unchecked;
				chk_ZeroAccounts.Enabled = false;
				chk_ShowWPRef.Enabled = false;
				chk_IncludeSumAcc.Enabled = true;
			}
		}
		private void opt_Subgroups_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			Keys intKeyCode = ((Keys)(eventArgs.KeyCode));
			if (intKeyCode == Keys.F1)
			{
				cmdHelp_Click(Command1, new System.EventArgs());
			}
		}
		private void opt_Summary_CheckedChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (((eventSender as RadioButton)).Checked == true)
			{
				chk_Combine.Enabled = false;
				txt_Name.Enabled = true;
				SetTextNameState();
				chk_ZeroAccounts.CheckState = CheckState.Unchecked;
				chk_ZeroAccounts.Enabled = false;
				chk_ShowWPRef.Enabled = false;
				// If a classified report is checked, the include-summary-accounts box keeps its
				// current state. Otherwise it is forced on and locked.
				if (chk_ClassifiedReport.CheckState == CheckState.Unchecked)
				{
					chk_IncludeSumAcc.CheckState = CheckState.Checked;
					chk_IncludeSumAcc.Enabled = false;
				}
			}
		}
		private void opt_Summary_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			Keys intKeyCode = ((Keys)(eventArgs.KeyCode));
			if (intKeyCode == Keys.F1)
			{
				cmdHelp_Click(Command1, new System.EventArgs());
			}
		}
		private void PVC_Grouping_Change(System.Object eventSender, Infragistics.Win.UltraWinGrid.RowSelectedEventArgs eventArgs)
		{
			if ((PVC_Grouping.SelectedRow != null))
			{
				// The last loaded row index is remembered, so selecting the same grouping again
				// does not reload DTGroups. For example, index 2 followed by index 2 skips
				// SetDataTable, but the first row is still activated.
				if (_iOldPVCGroupingListIndex != PVC_Grouping.SelectedRow.Index)
				{
					_iOldPVCGroupingListIndex = PVC_Grouping.SelectedRow.Index;
					if (Convert.ToString( PVC_Grouping.Text ) != null)
						SetDataTable(Convert.ToInt32( PVC_Grouping.SelectedRow.Cells["UID"].Value));
				}
				// Without this guard, Rows[0] would throw on an empty grid.
				if (DTGroups.Rows.Count > 0)
				{
					DTGroups.ActiveRow = DTGroups.Rows[0];
				}
			}
			cmdSelectAll.Enabled = true;
			cmdUnselectAll.Enabled = true;
			// Rerunning the All handler applies its effect to the newly loaded groups.
			if (opt_All.Checked)
			{
				opt_All_CheckedChanged(opt_All, new EventArgs());
			}
		}
		private void PVC_Grouping_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			Keys intKeyCode = eventArgs.KeyCode;
			if (intKeyCode == Keys.F1)
			{
				cmdHelp_Click(Command1, new System.EventArgs());
			}
		}
		private void PVCmbTB_Change(System.Object eventSender, System.EventArgs eventArgs)
		{
			AccessDataLayer objAoDb = null;
			try
			{
				// The first cell of the selected row holds the trial balance key. A null
				// SelectedRow throws here, and the catch below reports it.
				_tbGuidCurrent = Convert.ToString( PVCmbTB.SelectedRow.Cells[0].Value);

				AutoAppProxy.GetTrialBalanceGUID(_binderGuid, _tbGuidCurrent); //this should get the TB path and set the ADB
				// The path is cleared first, so it stays null if a lookup throws before it is set
				// again below.
				LegacyReportsGlobalVariables.TrialBalanceDbfFullName = null;
				SetTextNameState();

				LegacyReportsGlobalVariables.TrialBalanceKeyGuid = _tbGuidCurrent;
				LegacyReportsGlobalVariables.TrialBalanceName = WorkpaperEntityQueries.GetName(LegacyReportsGlobalVariables.binderGuid,
					LegacyReportsGlobalVariables.TrialBalanceKeyGuid);
				LegacyReportsGlobalVariables.TrialBalanceGuid = AutoAppProxy.WPRefTBNameToTBGUID(_binderGuid, LegacyReportsGlobalVariables.TrialBalanceName);
				LegacyReportsGlobalVariables.TrialBalanceDbfFullName = AutoAppProxy.GetTrialBalanceGUID(_binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid);
				LegacyReportsGlobalVariables.TrialBalanceName = WorkpaperEntityQueries.GetName(_binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid);
				int iTrialBalanceIntID = 0;
				// This fills the global ID and connection for the selected trial balance, and the
				// next two lines copy them into the second global pair.
				TrialBalance.BL.AoDB.Configure(_binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID,
					ref LegacyReportsGlobalVariables.gConnectionObject);

				LegacyReportsGlobalVariables.gTrialBalanceIntID2 = LegacyReportsGlobalVariables.gTrialBalanceIntID;
				LegacyReportsGlobalVariables.gConnectionObject2 = LegacyReportsGlobalVariables.gConnectionObject;
				// A separate configuration into locals is used only as a null check on objAoDb
				// before the grouping list is rebuilt.
				TrialBalance.BL.AoDB.Configure(_binderGuid, _tbGuidCurrent, ref iTrialBalanceIntID, ref objAoDb);

				if ((objAoDb != null))
				{
					// The global connection is configured again for the same key, and PVC_Grouping
					// is filled from it.
					TrialBalance.BL.AoDB.Configure(_binderGuid, LegacyReportsGlobalVariables.TrialBalanceKeyGuid, ref LegacyReportsGlobalVariables.gTrialBalanceIntID,
						ref LegacyReportsGlobalVariables.gConnectionObject);
					SetPVC_Grouping( LegacyReportsGlobalVariables.gConnectionObject,  LegacyReportsGlobalVariables.gTrialBalanceIntID);
				}
			}
			catch (Exception exc)
			{
				// The exception is traced and shown, not rethrown, so any globals set before the
				// failure keep their new values.
				GaldalinTrace.WriteException( exc);
				AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
			}
		}
		private void PVCmbTB_KeyDownEvent(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			Keys intKeyCode = eventArgs.KeyCode;
			if (intKeyCode == Keys.F1)
			{
				cmdHelp_Click(Command1, new System.EventArgs());
			}
		}
		private void txt_Name_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			Keys intKeyCode = ((Keys)(eventArgs.KeyCode));
			// Backspace and Delete set _bTxtNameKeyPress; other keys leave the flag as it was.
			if (intKeyCode == Keys.Back || intKeyCode == Keys.Delete)
			{
				_bTxtNameKeyPress = true;
			}
			if (intKeyCode == Keys.F1)
			{
				cmdHelp_Click(Command1, new System.EventArgs());
			}
		}
		#endregion
	}
}
