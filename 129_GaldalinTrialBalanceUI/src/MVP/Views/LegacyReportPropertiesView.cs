/*
 * A Windows Forms dialog that gathers options for a legacy trial balance report and, on OK,
 * rebuilds that report in the active Excel workbook. The caller first passes in the binder guid,
 * the default grouping id and the consolidate flag through the public setters. cmd_Format hands
 * the column collection to a column orchestrator by reference, and the orchestrator can change it.
 * cmd_OK turns the classified check box and the three radio buttons into a sheet type and checks
 * the template file, the name and the group selection. It then adds the columns that formulas
 * refer to, builds the report class for that sheet type, writes the chosen options as document
 * properties, refreshes the workbook and closes. Most key handlers send F1 to the help button.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.TrialBalance.UI.MVP.IViews;
namespace Galdalin.TrialBalance.UI.MVP.Views
{
	public partial class LegacyReportPropertiesView
		: LegacyReportPropertiesView_Base, ILegacyReportPropertiesView, IGenericBaseView<Galdalin.TrialBalance.UI.MVP.Presenters.LegacyReportPropertiesPresenter>
	{
		#region Constants

		const int con_TbReportMainSheet = 4;
		const int con_DataTableUIDCol = 0;
		const int con_DataTableCheckCol = 1;
		const int con_DataTableAccount = 2;
		const int con_DataTableName = 3;
		const int con_RowHeader = 10;
		/// <summary>
		/// Form id given to Localizer.GetFormText with a text id; SetConsolidateTBReport uses it to
		/// pick the window caption.
		/// </summary>
		const int _formId = 5100;

		#endregion Constants

		#region Member Variables

		/// <summary>
		/// Set by SetInputParameter. cmd_Format passes it to the column orchestrator, and cmd_OK
		/// casts it to BinderGuid for AoDB.Configure, so it must be set before either button is
		/// used.
		/// </summary>
		string _binderGuid = string.Empty;

		/// <summary>
		/// Passed by ref to RunFromReportProperties, so the orchestrator can change it and the new
		/// value is kept for the next Format click.
		/// </summary>
		bool _formatReEntry = false;
		/// <summary>
		/// Ordered collection of CellInfo whose Name holds a numeric column UID. cmd_Format can
		/// replace it by ref, and cmd_OK reads it as the starting set of columns.
		/// </summary>
		public System.Collections.Specialized.OrderedDictionary _oColumnCollection;
		/// <summary>
		/// Chosen in cmd_OK from the classified check box and the radio buttons. If no radio button
		/// is checked, it keeps its earlier value, which on the first click is the enum default.
		/// </summary>
		Galdalin.TrialBalance.Infrastructure.Enums.SheetType _sheetType = default(Galdalin.TrialBalance.Infrastructure.Enums.SheetType);


		/// <summary>
		/// Set by SetConsolidateTBReport, where it only picks the caption.
		/// </summary>
		bool bConsolidateTBReport = false;
		string cur_TB_GUID = string.Empty;

		/// <summary>
		/// Search controller that SetoColumnHiddenCollection uses to look up column records by
		/// primary key.
		/// </summary>
		Galdalin.TrialBalance.DAL.TBSearchController g_GlobalTBSearch = null;
		/// <summary>
		/// Result dictionaries passed by ref to Search. The outer lookup (columns in the given
		/// collection) and the inner lookup (columns named in formulas) each keep their own.
		/// </summary>
		Galdalin.TrialBalance.DAL.TBSearchResultDictionary g_oColumnsRS = null;
		Galdalin.TrialBalance.DAL.TBSearchResultDictionary g_oColumnsRS1 = null;

		/// <summary>
		/// Set by SetGroupingListID.
		/// </summary>
		int iDefaultGroupingID = 0;
		int iOldPVCGroupingListIndex = 0;

		/// <summary>
		/// Rebuilt on every OK click. It holds CellInfo entries for columns that formulas refer to
		/// but that are not in _oColumnCollection, each keyed by a new Guid string so keys never
		/// clash.
		/// </summary>
		System.Collections.Specialized.OrderedDictionary oColumnHiddenCollection = null;

		#endregion Member Variables

		#region Windows Form Designer generated code
		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip ToolTipMain;
		public System.Windows.Forms.Button cmdHelp;
		public Infragistics.Win.UltraWinGrid.UltraCombo PVC_Grouping;
		public System.Windows.Forms.GroupBox frame_GrpList;
		public System.Windows.Forms.ComboBox PVCmbTB;
		public System.Windows.Forms.GroupBox frm_tb;
		public Infragistics.Win.UltraWinGrid.UltraGrid DTGroups;
		public System.Windows.Forms.CheckBox chk_ClassifiedReport;
		public System.Windows.Forms.RadioButton opt_Specify;
		public System.Windows.Forms.RadioButton opt_All;
		public System.Windows.Forms.GroupBox frm_Lead;
		public System.Windows.Forms.CheckBox chk_IncludeSumAcc;
		public System.Windows.Forms.CheckBox chk_IncludeNI;
		public System.Windows.Forms.CheckBox chk_ShowWPRef;
		public System.Windows.Forms.CheckBox chk_HideEmptyGroup;
		public System.Windows.Forms.CheckBox chk_ZeroAccounts;
		public System.Windows.Forms.CheckBox chk_PrintBlackWhite;
		public System.Windows.Forms.GroupBox frm_Settings;
		public System.Windows.Forms.Button cmd_Format;
		public System.Windows.Forms.TextBox txt_Name;
		public System.Windows.Forms.Button cmd_Cancel;
		public System.Windows.Forms.Button cmd_OK;
		public System.Windows.Forms.RadioButton opt_Subgroups;
		public System.Windows.Forms.RadioButton opt_Summary;
		public System.Windows.Forms.RadioButton opt_Detail;
		public System.Windows.Forms.CheckBox chk_Combine;
		public System.Windows.Forms.GroupBox frm_LeadsheetType;
		public System.Windows.Forms.Label lbl_Name;
		public System.Windows.Forms.Button cmdSelectAll;
		public System.Windows.Forms.Button cmdUnselectAll;
		/// <summary>
		/// Every handler here catches with a bare throw, which rethrows the same exception with its
		/// stack trace kept, so callers see the same failure as with no try block.
		/// </summary>
		public LegacyReportPropertiesView()
		{
			try
			{
				//This call is required by the Windows Form Designer.
				InitializeComponent();

			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		#endregion Windows Form Designer generated code

		#region Public Methods

		private void ResetGlobalRS()
		{
			try
			{

			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		/// <summary>
		/// Only stores the guid; nothing is checked until Format or OK uses it.
		/// </summary>
		public void SetInputParameter(string binderGuid)
		{
			try
			{

				_binderGuid = binderGuid;

			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		/// <summary>
		/// Records the default grouping id and always returns null.
		/// </summary>
		public object SetGroupingListID(int iGroupID)
		{
			try
			{

				iDefaultGroupingID = iGroupID;
				return null;
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		/// <summary>
		/// Stores the flag and sets the caption: text 2990 when consolidating, 2995 otherwise, both
		/// read under form id 5100. Always returns null.
		/// </summary>
		public object SetConsolidateTBReport(bool bSet)
		{
			try
			{

				bConsolidateTBReport = bSet;
				if (bConsolidateTBReport)
				{
					this.Text = Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(_formId, 2990);
				}
				else
				{
					this.Text = Galdalin.TrialBalance.Infrastructure.Localizer.GetFormText(_formId, 2995);
				}
				return null;
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		/// <summary>
		/// Hides the lead options frame, the Format button, the name box and the leadsheet type
		/// frame, leaving the other settings visible. Always returns null.
		/// </summary>
		public object SetbWUReport()
		{
			try
			{

				frm_Lead.Visible = false;
				cmd_Format.Visible = false;
				txt_Name.Visible = false;
				frm_LeadsheetType.Visible = false;
				return null;
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		#endregion Public Methods

		/// <summary>
		/// For each CellInfo in myCollection, looks up its column record by UID. If that record has
		/// a formula, it reads each formula parameter as a column UID and adds every UID found in
		/// neither _oColumnCollection nor oColumnHiddenCollection as a new hidden CellInfo with
		/// Column 0. Example: MaxFormulaPara gives 2 and the parameters are 12 and 15; 12 is
		/// already shown, so only 15 is looked up and added.
		/// </summary>
		private void SetoColumnHiddenCollection(System.Collections.Specialized.OrderedDictionary myCollection)
		{
			try
			{

				Galdalin.TrialBalance.DAL.TBSearchResult objResult = null;
				Galdalin.TrialBalance.DAL.TBSearchResult objResult1 = null;
				// Errors in the lookup are traced and shown here and not rethrown, so cmd_OK goes
				// on with whatever hidden columns were added before the failure.
				try
				{

					string szToken = string.Empty;
					Galdalin.TrialBalance.LegacyReports.CellInfo oCell = null;
					// Count is read again on each pass. When cmd_OK calls this with
					// oColumnHiddenCollection itself, entries added during the loop are visited
					// too, so columns referred to by hidden columns are picked up at any depth.
					for (var iRow = 1; iRow <= myCollection.Count; iRow++)
					{
						string sLookUpField = "Columns";
						objResult = g_GlobalTBSearch.Search(ref g_oColumnsRS, sLookUpField, "PrimaryKey", GaldalinConvert.ToInt32(((Galdalin.TrialBalance.LegacyReports.CellInfo)myCollection[iRow - 1]).Name), Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables.gTrialBalanceIntID2, Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables.gConnectionObject2);
						if ((object)objResult != null)
						{
							for (var X = 1; X <= myCollection.Count; X++)
							{
								if (objResult.Formula.Length > 0)
								{
									int iMaxPara = Galdalin.TrialBalance.LegacyReports.LegacyReportsStaticFunctions.MaxFormulaPara(objResult.Formula);
									for (var i = 1; i <= iMaxPara; i++)
									{
										szToken = (Galdalin.TrialBalance.BL.TBLink.FormulaHelper.GetParameterAsInt(objResult.Formula, i)).ToString();
										// The duplicate check covers both collections, so a UID is
										// added at most once even when several formulas name it.
										if ((!bFindInColumnCollection(System.Convert.ToInt32(Microsoft.VisualBasic.Conversion.Val(szToken)), _oColumnCollection)))
										{
											if ((!bFindInColumnCollection(System.Convert.ToInt32(Microsoft.VisualBasic.Conversion.Val(szToken)), oColumnHiddenCollection)))
											{
												oCell = new Galdalin.TrialBalance.LegacyReports.CellInfo();
												string sLookUpField1 = "Columns";
												objResult1 = g_GlobalTBSearch.Search(ref g_oColumnsRS1, sLookUpField1, "PrimaryKey", GaldalinConvert.ToInt32(szToken), Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables.gTrialBalanceIntID2, Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables.gConnectionObject2);
												// A parameter with no matching column record is
												// skipped and no cell is added.
												if ((object)objResult1 != null)
												{
													oCell.Abbrev = objResult1.Abbrev;
													oCell.Column = 0;
													oCell.ColumnType = objResult1.Type;
													oCell.Formula = objResult1.Formula;
													oCell.Name = objResult1.UID.ToString();
													oColumnHiddenCollection.Add(Guid.NewGuid().ToString(), oCell);
												}
											}
										}
									}
								}
							}
						}
					}
				}
				catch (Exception catchException)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(catchException);
					Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), catchException);
				}
				finally
				{
					if ((object)objResult != null)
						objResult = null;
					if ((object)objResult1 != null)
						objResult1 = null;
				}
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		/// <summary>
		/// Linear scan that parses each CellInfo Name as an int and compares it to iUID. Returns
		/// true on the first match, and false for an empty collection or no match.
		/// </summary>
		private bool bFindInColumnCollection(int iUID, System.Collections.Specialized.OrderedDictionary myCollection)
		{
			try
			{
				bool bFoundInColumnCollection = false;
				var iColumn = 1;
				// The loop counts from 1 and indexes with iColumn - 1, so it covers positions 0 to
				// Count - 1.
				for (; iColumn <= myCollection.Count; iColumn++)
				{
					if (GaldalinConvert.ToInt32(((Galdalin.TrialBalance.LegacyReports.CellInfo)myCollection[iColumn - 1]).Name) == iUID)
					{
						bFoundInColumnCollection = true;
						break;
					}
				}
				return bFoundInColumnCollection;
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		/// <summary>
		/// Pressing F1 while this control has focus runs the Help button handler. Any other key is
		/// ignored. The KeyDown handlers below do the same for their controls.
		/// </summary>
		private void chk_Combine_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			try
			{


				var KeyCode = (int)(eventArgs.KeyCode);
				switch(KeyCode)
				{
							case (int)System.Windows.Forms.Keys.F1:
							cmdHelp_Click(cmdHelp, new System.EventArgs());
							break;
				}
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		private void chk_HideEmptyGroup_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			try
			{


				var KeyCode = (int)(eventArgs.KeyCode);
				switch(KeyCode)
				{
							case (int)System.Windows.Forms.Keys.F1:
							cmdHelp_Click(cmdHelp, new System.EventArgs());
							break;
				}
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		private void chk_PrintBlackWhite_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			try
			{


				var KeyCode = (int)(eventArgs.KeyCode);
				switch(KeyCode)
				{
							case (int)System.Windows.Forms.Keys.F1:
							cmdHelp_Click(cmdHelp, new System.EventArgs());
							break;
				}
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		private void chk_ShowWPRef_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			try
			{


				var KeyCode = (int)(eventArgs.KeyCode);
				switch(KeyCode)
				{
							case (int)System.Windows.Forms.Keys.F1:
							cmdHelp_Click(cmdHelp, new System.EventArgs());
							break;
				}
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		private void chk_ZeroAccounts_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			try
			{


				var KeyCode = (int)(eventArgs.KeyCode);
				switch(KeyCode)
				{
							case (int)System.Windows.Forms.Keys.F1:
							cmdHelp_Click(cmdHelp, new System.EventArgs());
							break;
				}
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		/// <summary>
		/// Closes the dialog without touching the workbook or the stored settings.
		/// </summary>
		private void cmd_Cancel_Click(Object eventSender, EventArgs eventArgs)
		{
			try
			{


				Close();
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		private void cmd_Cancel_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			try
			{


				var KeyCode = (int)(eventArgs.KeyCode);
				switch(KeyCode)
				{
							case (int)System.Windows.Forms.Keys.F1:
							cmdHelp_Click(cmdHelp, new System.EventArgs());

							break;
						default:
							break;
				}
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		/// <summary>
		/// Creates the column orchestrator with the presenter's command context. The Detail radio
		/// button decides includeDetails, and the column collection and re-entry flag go by ref so
		/// changes reach the fields that cmd_OK later reads. The block runs inside a FunctionTimer
		/// that is disposed when it ends.
		/// </summary>
		private void cmd_Format_Click(Object eventSender, EventArgs eventArgs)
		{
			try
			{
				using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
				{

					var orchestrator = new Galdalin.TrialBalance.UI.MVP.Orchestrators.LegacyReportColumnsOrchestrator(_presenter.CommandContext);
					orchestrator.RunFromReportProperties(
						binderGuid: _binderGuid,
						includeDetails: opt_Detail.Checked,
						parentColumnCollection: ref _oColumnCollection,
						formatReEntry: ref _formatReEntry
						);
				}
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		private void cmd_Format_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			try
			{
				switch((int)eventArgs.KeyCode)
				{
						case (int)System.Windows.Forms.Keys.F1:
							cmdHelp_Click(cmdHelp, new System.EventArgs());

							break;
						default:
							break;
				}
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		private void cmd_OK_Click(Object eventSender, EventArgs eventArgs)
		{
			try
			{
				using (new Galdalin.CommonLibrary.Tracing.FunctionTimer())
				{
					// Shared Excel application object. Every Excel setting changed below is on
					// this one instance.
					var oXLApp = Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables.oxlAPP;
					try
					{
						System.Collections.Specialized.OrderedDictionary GroupsCollection = null;
						string szFormula = string.Empty;

						// Alerts are turned off for the whole run and turned back on after the
						// checks, or in the catch if anything throws.
						oXLApp.DisplayAlerts = false;

						// Six sheet types: the classified check box chooses Classified or
						// Unclassified, and Summary, Subgroups or Detail chooses the level.
						// Example: box checked and Subgroups selected gives
						// ClassifiedSubgroupSheet.
						if (chk_ClassifiedReport.CheckState == System.Windows.Forms.CheckState.Checked)
						{
							if (opt_Summary.Checked)
							{
								_sheetType = Galdalin.TrialBalance.Infrastructure.Enums.SheetType.ClassifiedSummarySheet;
							}
							else if (opt_Subgroups.Checked)
							{
								_sheetType = Galdalin.TrialBalance.Infrastructure.Enums.SheetType.ClassifiedSubgroupSheet;
							}
							else if (opt_Detail.Checked)
							{
								_sheetType = Galdalin.TrialBalance.Infrastructure.Enums.SheetType.ClassifiedDetailSheet;
							}
						}
						else
						{
							if (opt_Summary.Checked)
							{
								_sheetType = Galdalin.TrialBalance.Infrastructure.Enums.SheetType.UnclassifiedSummarySheet;
							}
							else if (opt_Subgroups.Checked)
							{
								_sheetType = Galdalin.TrialBalance.Infrastructure.Enums.SheetType.UnclassifiedSubgroupSheet;
							}
							else if (opt_Detail.Checked)
							{
								_sheetType = Galdalin.TrialBalance.Infrastructure.Enums.SheetType.UnclassifiedDetailSheet;
							}
						}



						// Dir returns an empty string when aotick.xlt is not in the application
						// folder. In that case nothing is built, no message is shown, and only the
						// Excel flags are reset.
						if ((Microsoft.VisualBasic.FileSystem.Dir(Galdalin.TrialBalance.Infrastructure.GlobalPaths.AppPath + "\\aotick.xlt", FileAttribute.Normal).Length > 0))
						{
							if ((Strings.Len(txt_Name.Text) > 0) || (((opt_Detail.Checked ? -1 : 0) & Strings.Len(txt_Name.Text)) == 0))
							{
								// When no group is selected, the SELECT_GROUP message is shown and
								// the dialog stays open.
								if ((IsAtLeastOneSelected()))
								{

									// Fills gTrialBalanceIntID and gConnectionObject by ref for
									// this binder and workpaper before any report work starts.
									Galdalin.TrialBalance.BL.AoDB.Configure((Galdalin.TrialBalance.Infrastructure.BinderGuid)_binderGuid, (Galdalin.TrialBalance.Infrastructure.WorkpaperGuid)Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables.TrialBalanceGuid, ref Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables.gTrialBalanceIntID, ref Galdalin.TrialBalance.LegacyReports.LegacyReportsGlobalVariables.gConnectionObject);

									// The order matters. The first call seeds hidden columns from
									// the visible ones, and the second walks the new hidden
									// entries so their own formula references are added as well.
									oColumnHiddenCollection = new System.Collections.Specialized.OrderedDictionary();
									SetoColumnHiddenCollection(_oColumnCollection);
									SetoColumnHiddenCollection(oColumnHiddenCollection);

									// Recalculation is set to manual before the refresh and is not
									// reset in this method.
									oXLApp.Calculation = Microsoft.Office.Interop.Excel.XlCalculation.xlCalculationManual;

									GroupsCollection = GetGroupsIntoCollection();

									SysColumns((int)_sheetType, oXLApp);

									var xlRBook = oXLApp.ActiveWorkbook;
									// Reads the workbook's custom properties. The "Workpaper Type"
									// value is passed as the first argument of AddLSDocProperties,
									// and a missing property ends in the catch below.
									Microsoft.Office.Core.DocumentProperties ActiveWSPros = (Microsoft.Office.Core.DocumentProperties)xlRBook.CustomDocumentProperties;

									szFormula = System.Convert.ToString(System.Convert.ToString(ActiveWSPros["Workpaper Type"].Value));

									// Each branch builds the report class for the sheet type with
									// a progress bar factory. It then writes the options as
									// document properties, casting check states to int (0
									// unchecked, 1 checked, 2 indeterminate), and calls RefreshWB
									// with the groups collection.
									if ((_sheetType == Galdalin.TrialBalance.Infrastructure.Enums.SheetType.UnclassifiedDetailSheet))
									{
										var leadTbDetReport = new Galdalin.TrialBalance.LegacyReports.LegacyUnclassifiedDetailReport(() => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory());
										Galdalin.TrialBalance.LegacyReports.Helpers.DocPropertyHelper.AddLSDocProperties(szFormula, opt_All.Checked, (int)chk_HideEmptyGroup.CheckState, (int)chk_ZeroAccounts.CheckState, (int)chk_PrintBlackWhite.CheckState, (int)chk_ShowWPRef.CheckState, ActiveWSPros, string.Empty, (int)chk_IncludeSumAcc.CheckState, (int)chk_IncludeNI.CheckState);
										((Galdalin.TrialBalance.LegacyReports.LegacyReport)leadTbDetReport).RefreshWB(oXLApp, (int)_sheetType, true, GroupsCollection);
									}
									else if ((_sheetType == Galdalin.TrialBalance.Infrastructure.Enums.SheetType.UnclassifiedSummarySheet))
									{
										var leadTbSumReport = new Galdalin.TrialBalance.LegacyReports.LegacyUnclassifiedSummaryReport(() => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory());
										Galdalin.TrialBalance.LegacyReports.Helpers.DocPropertyHelper.AddLSDocProperties(szFormula, opt_All.Checked, (int)chk_HideEmptyGroup.CheckState, (int)chk_ZeroAccounts.CheckState, (int)chk_PrintBlackWhite.CheckState, (int)chk_ShowWPRef.CheckState, ActiveWSPros, string.Empty, (int)chk_IncludeSumAcc.CheckState, (int)chk_IncludeNI.CheckState);
										((Galdalin.TrialBalance.LegacyReports.LegacyReport)leadTbSumReport).RefreshWB(oXLApp, (int)_sheetType, true, GroupsCollection);
									}
									else if ((_sheetType == Galdalin.TrialBalance.Infrastructure.Enums.SheetType.UnclassifiedSubgroupSheet))
									{
										var leadTbSubReport = new Galdalin.TrialBalance.LegacyReports.LegacyUnclassifiedSubgroupReport(() => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory());
										Galdalin.TrialBalance.LegacyReports.Helpers.DocPropertyHelper.AddLSDocProperties(szFormula, opt_All.Checked, (int)chk_HideEmptyGroup.CheckState, (int)chk_ZeroAccounts.CheckState, (int)chk_PrintBlackWhite.CheckState, (int)chk_ShowWPRef.CheckState, ActiveWSPros, string.Empty, (int)chk_IncludeSumAcc.CheckState, (int)chk_IncludeNI.CheckState);
										((Galdalin.TrialBalance.LegacyReports.LegacyReport)leadTbSubReport).RefreshWB(oXLApp, (int)_sheetType, true, GroupsCollection);
									}
									else if ((_sheetType == Galdalin.TrialBalance.Infrastructure.Enums.SheetType.ClassifiedSummarySheet))
									{
										var leadTbClassSumReport = new Galdalin.TrialBalance.LegacyReports.LegacyClassifiedSummaryReport(() => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory());
										Galdalin.TrialBalance.LegacyReports.Helpers.DocPropertyHelper.AddLSDocProperties(szFormula, opt_All.Checked, (int)chk_HideEmptyGroup.CheckState, (int)chk_ZeroAccounts.CheckState, (int)chk_PrintBlackWhite.CheckState, (int)chk_ShowWPRef.CheckState, ActiveWSPros, string.Empty, (int)chk_IncludeSumAcc.CheckState, (int)chk_IncludeNI.CheckState);
										((Galdalin.TrialBalance.LegacyReports.LegacyReport)leadTbClassSumReport).RefreshWB(oXLApp, (int)_sheetType, true, GroupsCollection);
									}
									else if ((_sheetType == Galdalin.TrialBalance.Infrastructure.Enums.SheetType.ClassifiedSubgroupSheet))
									{
										var leadTbClassSum = new Galdalin.TrialBalance.LegacyReports.LegacyClassifiedSubgroupReport(() => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory());
										Galdalin.TrialBalance.LegacyReports.Helpers.DocPropertyHelper.AddLSDocProperties(szFormula, opt_All.Checked, (int)chk_HideEmptyGroup.CheckState, (int)chk_ZeroAccounts.CheckState, (int)chk_PrintBlackWhite.CheckState, (int)chk_ShowWPRef.CheckState, ActiveWSPros, string.Empty, (int)chk_IncludeSumAcc.CheckState, (int)chk_IncludeNI.CheckState);
										((Galdalin.TrialBalance.LegacyReports.LegacyReport)leadTbClassSum).RefreshWB(oXLApp, (int)_sheetType, true, GroupsCollection);
									}
									else if ((_sheetType == Galdalin.TrialBalance.Infrastructure.Enums.SheetType.ClassifiedDetailSheet))
									{
										var leadTbClassDet = new Galdalin.TrialBalance.LegacyReports.LegacyClassifiedDetailReport(() => Galdalin.TrialBalance.Infrastructure.DelegateInstances.ProgressBarFactory());
										Galdalin.TrialBalance.LegacyReports.Helpers.DocPropertyHelper.AddLSDocProperties(szFormula, opt_All.Checked, (int)chk_HideEmptyGroup.CheckState, (int)chk_ZeroAccounts.CheckState, (int)chk_PrintBlackWhite.CheckState, (int)chk_ShowWPRef.CheckState, ActiveWSPros, string.Empty, (int)chk_IncludeSumAcc.CheckState, (int)chk_IncludeNI.CheckState);
										((Galdalin.TrialBalance.LegacyReports.LegacyReport)leadTbClassDet).RefreshWB(oXLApp, (int)_sheetType, true, GroupsCollection);
									}

									// The dialog is hidden first and then closed, and only after a
									// successful refresh.
									Hide();
									GroupsCollection = null;
									Close();
								}
								else
								{
									Galdalin.TrialBalance.Infrastructure.ErrorHandler.DisplayMessageBox(Galdalin.TrialBalance.Infrastructure.MessageId.SELECT_GROUP);
								}
							}
							else
							{
								// Shows the missing-name message and leaves the dialog open.
								Galdalin.TrialBalance.Infrastructure.ErrorHandler.DisplayMessageBox(Galdalin.TrialBalance.Infrastructure.MessageId.MSG_NO_NAME);
							}
						}

						oXLApp.ScreenUpdating = true;
						oXLApp.DisplayAlerts = true;
					}
					catch (Exception catchException)
					{
						oXLApp.ScreenUpdating = true;
						oXLApp.DisplayAlerts = true;

						Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(catchException);
						Galdalin.CommonLibrary.AppMessageBox.ShowError(Galdalin.CommonLibrary.Reflector.GetFunctionName(true), catchException);
					}

				}
			}
			catch (Exception catchException)
			{
				throw;
			}
		}

		/// <summary>
		/// F1 while OK has focus opens help instead of submitting.
		/// </summary>
		private void cmd_OK_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			try
			{


				var KeyCode = (int)(eventArgs.KeyCode);
				switch(KeyCode)
				{
							case (int)System.Windows.Forms.Keys.F1:
							cmdHelp_Click(cmdHelp, new System.EventArgs());
							break;
				}
			}
			catch (Exception catchException)
			{
				throw;
			}
		}
	}
}
