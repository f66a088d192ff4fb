/*
 * Runs a modal dialog that creates a new trial balance report or edits an existing one, and
 * returns the report parameters as XML elements. A constructor or SetParameters picks New or Edit
 * mode and opens a ReportsDAL connection. On Load, SetupReportInfo reads binder data, Edit mode
 * restores ReportInfo from the supplied XML, and AddTabControls builds the Groups, Funds, Settings
 * and Format Columns pages around parts of that shared ReportInfo. Events from those pages update
 * the flags here and the Settings options. On OK, ValidateValues checks the input, then btnOkClick
 * builds the XML, applies the column and cell limits, and the caller reads the result through
 * GetReportParams or GetReportParamsCreate.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Galdalin.TrialBalance.Reports.Engine.Common;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.CommonLibrary.CommonUI;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.TrialBalance.Reports.UI.Tabs;
using Galdalin.TrialBalance.Bl;
using Galdalin.TrialBalance.Reports.Engagement;
using Galdalin.Engagement.Bl;
using Galdalin.TrialBalance.Reports.Resources;
using Galdalin.CommonLibrary.Tracing;
using System.Xml.Linq;
using System.Collections.Generic;
using Galdalin.TrialBalance.Reports.Interfaces;
using System.Text;
using System.Linq;

namespace Galdalin.TrialBalance.Reports.UI
{
	/// <summary>
	/// Nearly every member dereferences _reportInfo, so nothing here works until ReportMain_Load
	/// has run SetupReportInfo.
	/// </summary>
	public class ReportMain : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		
		System.Windows.Forms.Panel Panel1;
		System.Windows.Forms.Button BtnHelp;
		System.Windows.Forms.TabControl TabControlReport;
		
		#region Private Fields ***********************************************

		/// <summary>
		/// Caption used for every message box this form shows.
		/// </summary>
		private const string MessageBoxTitle = "Audit Workpapers";

		/// <summary>
		/// Built in SetupReportInfo. Its ReportGroup, ReportFunds, ReportSettings and
		/// ReportFormatColumns are handed to the tab controls, and the XML is built from it on OK.
		/// If SetupReportInfo fails, the exception is only logged and this stays null.
		/// </summary>
		private ReportInfo _reportInfo;
		/// <summary>
		/// Opened by the parameterised constructors or SetParameters, never by the parameterless
		/// constructor. It is passed to the tab controls and used on OK for row counts and column
		/// set saving.
		/// </summary>
		private ReportsDAL _reportDAL;
		
		/// <summary>
		/// In Edit mode this is the input XML; after a successful OK it is replaced by the first
		/// generated element.
		/// </summary>
		private XElement _reportParams;
		/// <summary>
		/// Filled on OK in both modes; GetReportParamsCreate returns it and it is null before then.
		/// </summary>
		private List<XElement> _reportParamsList;
		
		private ReportUIMode _reportUIMode;
		
		private string _binderID;
		private string _lfrID;
		private string _wpID;
		/// <summary>
		/// Stays -1 in Edit mode because only the New-mode paths assign it; it is passed to
		/// GroupsControl.SetupTrialBalance.
		/// </summary>
		private int _defaultGroupinglistIntID = -1;
		private int _viewIntID;
		
		/// <summary>
		/// When true, Cancel and the title bar control box are disabled, so OK is the only way out
		/// offered by the dialog.
		/// </summary>
		private bool _isColumnLimitExceeded;
		private DataTable _dtBinderTrialBalances;
		private DataTable _dtBinderTabs;
		private DataRow _drBinderInfo;
		/// <summary>
		/// Assigned only in Edit mode from the workpaper's binder tab; in New mode it stays null
		/// when passed to SetupLocation.
		/// </summary>
		private DataRow _drSelectedLocation;
		
		/// <summary>
		/// Set by the Funds page; combined with isVarianceAdded it makes ValidateValues reject the
		/// report.
		/// </summary>
		private bool isCombineTotalFunds = false;
		private bool isVarianceAdded = false;
        /// <summary>
        /// True when the last report type raised by the Groups page was 1; read by the Classified
        /// handler.
        /// </summary>
        private bool isGroupTypeSelected = true;

		private GroupsControl _groupControl;
		private FormatColumnsControl _formatColumnsControl;
		private FundsControl _fundsControl;
		private SettingsControl _settingControl;
		#endregion Private Fields ********************************************

		/// <summary>
		/// P/Invoke into user32 SystemParametersInfo, called once at the end of AddTabControls.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "SystemParametersInfo", SetLastError = true)]
		private static extern bool SystemParametersInfo(int uiAction, int uiParam, ref int pvParam, int fWinIni);

		#region Public Methods ***********************************************
		
		#region Constructors *************************************************
		public ReportMain()
		{
			InitializeComponent();
		}
		/// <summary>
		/// New mode: stores the binder, lfr and workpaper ids and opens the data connection; the
		/// tabs are built later on Load.
		/// </summary>
		public ReportMain(string bid, string lfrGuid, string wpGuid, int defaultGroupinglistIntID, Int16 viewIntID)
		{
			InitializeComponent();
			_binderID = bid;
			_lfrID = lfrGuid;
			_wpID = wpGuid;
			_viewIntID = viewIntID;
			_reportUIMode = ReportUIMode.New;
			_defaultGroupinglistIntID = defaultGroupinglistIntID;
			_reportDAL = new ReportsDAL();
			_reportDAL.Connect();
		}

		/// <summary>
		/// Edit mode: reportParams is the existing report's XML, applied to ReportInfo on Load.
		/// _defaultGroupinglistIntID keeps its default of -1.
		/// </summary>
		public ReportMain(string bid, string lfrGuid, string wpGuid, Int16 viewIntID,
						  XElement reportParams, bool isColumnLimitExceeded)
		{
			InitializeComponent();
			_binderID = bid;
			_lfrID = lfrGuid;
			_wpID = wpGuid;
			_reportParams = reportParams;
			_reportUIMode = ReportUIMode.Edit;
			_viewIntID = viewIntID;
			_isColumnLimitExceeded = isColumnLimitExceeded;

			// Must run after _isColumnLimitExceeded is assigned, since it reads that field.
			EnableDisableCloseAndEscape();

			_reportDAL = new ReportsDAL();
			_reportDAL.Connect();

			this.Text = "Trial Balance Report Properties";
		}

		#endregion Constructors **********************************************
		/// <summary>
		/// Locks the Cancel button and control box while the column limit flag is set.
		/// </summary>
		private void EnableDisableCloseAndEscape()
		{
			btnCancel.Enabled = !_isColumnLimitExceeded;
			this.ControlBox = !_isColumnLimitExceeded;
		}
		/// <summary>
		/// Does the same setup as the New-mode constructor for a form made with the parameterless
		/// constructor. Call it before the form loads, since Load needs _reportDAL and the ids.
		/// </summary>
		public void SetParameters(string bid, string lfrGuid, string wpGuid, int defaultGroupinglistIntID, Int16 viewIntID)
		{
			_binderID = bid;
			_lfrID = lfrGuid;
			_wpID = wpGuid;
			_viewIntID = viewIntID;
			_reportUIMode = ReportUIMode.New;
			_defaultGroupinglistIntID = defaultGroupinglistIntID;
			_reportDAL = new ReportsDAL();
			_reportDAL.Connect();
		}

		public XElement GetReportParams()
		{
			return _reportParams;
		}
		public List<XElement> GetReportParamsCreate()
		{
			return _reportParamsList;	
		}

		/// <summary>
		/// Delegates to ReportInfo, so it throws if called before Load has created it.
		/// </summary>
		public string GetReportDefinitionName()
		{
			return _reportInfo.GetReportDefinitionName();
		}
		#endregion Public Methods ********************************************



		#region Private Methods **********************************************
		/// <summary>
		/// Loads the binder's trial balances, binder info and tab order through a short-lived
		/// LocalAdminDAL, then creates ReportInfo and seeds its format column part. Errors are
		/// logged and swallowed, leaving later fields unset.
		/// </summary>
		private void SetupReportInfo()
		{
			using (new FunctionTimer())
			{
				try
				{
					LocalAdminDAL localAdminDAL = new LocalAdminDAL();
					localAdminDAL.Connect();

					GaldalinTrace.WriteLine("SetupReportInfo : BinderID : " + _binderID);
					GaldalinTrace.WriteLine("SetupReportInfo : LfrID : " + _lfrID);
					_dtBinderTrialBalances = localAdminDAL.GetBinderTrialBalances(_binderID, _lfrID, false);
					_drBinderInfo = localAdminDAL.GetBinderInfo(_binderID, _lfrID);

					// Tab order is fetched with the lfrguid stored in the binder info row rather
					// than _lfrID.
					_dtBinderTabs = localAdminDAL.GetBinderTabsOrder(_binderID, _drBinderInfo["lfrguid"].ToString());
					
					//For unsort
					DataRow drUnfiledTab = _dtBinderTabs.NewRow();
					// Appends one extra row to the tab table so unfiled workpapers appear as a
					// location choice; its TabIndex is left null.
					drUnfiledTab["Name"] = "Unfiled Workpapers";
					drUnfiledTab["Tab"] = "D0AFCF60-7D0E-11D2-BAA8-0020AF740601";
					drUnfiledTab["ParentTab"] = "00000000-0000-0000-0000-000000000000";
					drUnfiledTab["TabIndex"] = DBNull.Value;
					_dtBinderTabs.Rows.Add(drUnfiledTab);					

					localAdminDAL.dbClose();

					_reportInfo = new ReportInfo(_binderID, _lfrID);
					// Gives the format columns part a back reference to its owning ReportInfo.
					_reportInfo.ReportFormatColumns.ReportInfo = _reportInfo;
					_reportInfo.ReportFormatColumns.ViewIntID = Convert.ToInt16(_viewIntID);

					// Binder year-end and start dates are stored as strings in the regional date
					// format, and the period sequence type as Int16.
					_reportInfo.ReportFormatColumns.BinderYEdate = Convert.ToDateTime(_drBinderInfo["enddate"]).ToString(RegionalSetting.Settings.DateTimeFormat);
					_reportInfo.ReportFormatColumns.BinderSTdate = Convert.ToDateTime(_drBinderInfo["begdate"]).ToString(RegionalSetting.Settings.DateTimeFormat);
					_reportInfo.ReportFormatColumns.PeriodSeq = Convert.ToInt16(_drBinderInfo["periodseqtypeid"]);


				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}
		/// <summary>
		/// Builds the four pages in a fixed order: Groups 0, Funds 1, Settings 2, Format Columns 3.
		/// ValidateValues selects pages by these indices, so reordering the pages breaks its focus
		/// moves. The Settings and Format Columns controls are created first because GroupsControl
		/// takes both in its constructor.
		/// </summary>
		private void AddTabControls()
		{
			using (new FunctionTimer())
			{
				try
				{
					_formatColumnsControl = new FormatColumnsControl(_reportInfo.ReportFormatColumns, _reportDAL, _reportInfo.EditMode);
					_formatColumnsControl.Dock = DockStyle.Fill;
					_formatColumnsControl.EventEnableVaraince += new EventHandler(_formatColumnsControl_EventEnableVaraince);
					_fundsControl = new FundsControl(_reportInfo.ReportFunds, _reportDAL, _reportInfo.EditMode);
					_fundsControl.Dock = DockStyle.Fill;
					_fundsControl.EventCombineSelectFunds += new EventHandler(_fundsControl_EventCombineSelectFunds);

					_settingControl = new SettingsControl(_reportInfo.ReportSettings);
					_settingControl.Dock = DockStyle.Fill;

					GaldalinTrace.WriteLine("AddTabControls : GroupsControl");
					TabPage tabPageGroups = new TabPage();
					tabPageGroups.Text = "   Groups   ";
					_groupControl = new GroupsControl(_reportInfo.ReportGroup, _reportDAL, _reportInfo.EditMode, _settingControl, _formatColumnsControl);
					_groupControl.Dock = DockStyle.Fill;
					// Handlers are attached before SetupTrialBalance, SetupLocation and
					// SetControls run. Any event those calls raise already reaches this form,
					// while _fundsControl and _formatColumnsControl exist.
					_groupControl.EventTrialBalanceSelect += groupsControl_EventTrialBalanceSelect;
					_groupControl.EventReportTypeSelect += groupsControl_EventReportTypeSelect;
					_groupControl.EventClassifiedSelect += groupsControl_EventClassifiedSelect;
					_groupControl.SetupTrialBalance(_dtBinderTrialBalances, _binderID, _lfrID, _wpID, _defaultGroupinglistIntID);
					_groupControl.SetupLocation(_dtBinderTabs, _drSelectedLocation);
					_groupControl.SetControls();
					tabPageGroups.Controls.Add(_groupControl);
					TabControlReport.TabPages.Add(tabPageGroups);

					GaldalinTrace.WriteLine("AddTabControls : FundsControl");
					
					tabPageGroups = new TabPage();
					tabPageGroups.Text = "   Funds   ";
					tabPageGroups.Controls.Add(_fundsControl);
					TabControlReport.TabPages.Add(tabPageGroups);

					GaldalinTrace.WriteLine("AddTabControls : SettingsControl");
					

					tabPageGroups = new TabPage();
					tabPageGroups.Text = "   Settings   ";
					tabPageGroups.Controls.Add(_settingControl);
					TabControlReport.TabPages.Add(tabPageGroups);

					// Sets the initial Settings state from the summary type; this is valid only
					// now that _settingControl exists.
					EnableSettings(_reportInfo.ReportGroup.SummaryType);
					// Outside edit mode, a Classified group report disables the include net income
					// option, matching groupsControl_EventClassifiedSelect.
					if (!_reportInfo.EditMode)
					{
						if (_reportInfo.ReportGroup.Classified == CheckState.Checked)
						{
							_settingControl.EnableIncludeNetInc(false);
						}
						else
						{
							_settingControl.EnableIncludeNetInc(true);
						}
					}

					GaldalinTrace.WriteLine("AddTabControls : FormatColumnsControl");
					tabPageGroups = new TabPage();
					tabPageGroups.Text = " Format Columns ";
					tabPageGroups.Controls.Add(_formatColumnsControl);
					TabControlReport.TabPages.Add(tabPageGroups);

					// pvParam is passed by reference as the Win32 signature requires; the call's
					// return value is not checked.
					int pvParam = 1;
					SystemParametersInfo(0x100B, 0, ref pvParam, 0);

				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		/// <summary>
		/// The sender carries the variance state as a boxed bool; any other sender type throws on
		/// the cast.
		/// </summary>
		private void _formatColumnsControl_EventEnableVaraince(object sender, EventArgs e)
		{
			if ((bool)sender)
			{
				isVarianceAdded = true;
			}
			else
			{
				isVarianceAdded = false;
			}
		}

		/// <summary>
		/// The sender is the combine-funds state. Settings are re-evaluated because the Show WP Ref
		/// option depends on it, and the flag is pushed to Format Columns before EnableVariance.
		/// </summary>
		void _fundsControl_EventCombineSelectFunds(object sender, EventArgs e)
		{
			isCombineTotalFunds = (bool)sender;
			
			EnableSettings(_reportInfo.ReportGroup.SummaryType);

			_formatColumnsControl.isCombineFunds = isCombineTotalFunds;
		 _formatColumnsControl.EnableVariance();

		}

    /// <summary>
    /// type is a summary or report type of 1, 2 or 3. In New mode, types 1 and 2 disable Show WP
    /// Ref and Hide Accounts, and type 3 enables Hide Accounts and enables Show WP Ref unless funds
    /// are combined. In Edit mode, types 1 and 2 disable both, and type 3 sets Hide Accounts, Show
    /// WP Ref and Include Sum. Example: New mode, type 3 with combined funds turns Show WP Ref off
    /// and Hide Accounts on.
    /// </summary>
    private void EnableSettings(int type)
    {
      if (_reportUIMode == ReportUIMode.New)
      {
        if (type == 1 || type == 2)
        {          
          _settingControl.EnableShowWPRef(false); 
          _settingControl.EnableHideAccounts(false); 
        }
        else if (type == 3 )
        {
        
        
          if (!isCombineTotalFunds)
          {
            _settingControl.EnableShowWPRef(true);
          }
          else
          {
            _settingControl.EnableShowWPRef(false);
          }          
          _settingControl.EnableHideAccounts(true); 
        }
        // The flag ends up true exactly when the worksheet name differs from "Account Group
        // Summary", and that value becomes the enabled state of Include Sum; this runs for any
        // type in New mode.
        bool IsAccountGroupSummary = false;
		if (_reportInfo.ReportGroup.ReportWorkSheetName.Equals("Account Group Summary"))
        {
            IsAccountGroupSummary = false;
        }
        else
        {
            IsAccountGroupSummary = true;
        }
        _settingControl.EnableIncludeSum(IsAccountGroupSummary);
        
      }
      else
      {
        if (type == 1 || type == 2 )
        {
          _settingControl.EnableHideAccounts(false);
          _settingControl.EnableShowWPRef(false); 
          // In Edit mode, Include Sum is disabled only for type 1 on the Account Group Summary
          // worksheet; every other type 1 or 2 case calls SetIncludeSum.
          if (type == 1 && _reportInfo.ReportGroup.ReportWorkSheetName.Equals("Account Group Summary"))
          {
            _settingControl.EnableIncludeSum(false);
          }
          else
          {
            _settingControl.SetIncludeSum(); 
          }
        }
        else if (type == 3 )
        {
          _settingControl.SetHideAccounts(true);
          _settingControl.SetShowWPRef(true);
          _settingControl.SetIncludeSum();         
        }
      }
    }
		/// <summary>
		/// The sender is a string array: element 0 is the trial balance id as text and element 1 is
		/// a name shown in the New-mode title. The workpaper type and fund state come from
		/// ReportGroup.TrialBalanceTypeIntID, not from the array.
		/// </summary>
		void groupsControl_EventTrialBalanceSelect(object sender, EventArgs e)
		{
			try
			{
				string[] tbInfo = sender as string[];
				GaldalinTrace.WriteLine("Selected TrialBalanceIntID : " + tbInfo[0]);

				if (_reportInfo.ReportGroup.TrialBalanceTypeIntID == 1)
				{
					_reportInfo.WorkpaperType = WorkpaperTypeInFund.BinderPrint;
				}
				else
				{
					_reportInfo.WorkpaperType = WorkpaperTypeInFund.FormA;
				}
				// A non-numeric id makes Convert.ToInt64 throw; the catch below logs it and shows
				// the message.
				_reportInfo.TrialBalanceIntID = Convert.ToInt64(tbInfo[0]);

				if (_formatColumnsControl != null)
					_formatColumnsControl.SetupControl(Convert.ToInt64(tbInfo[0]), _binderID);

				if (_fundsControl != null)
					_fundsControl.SetupControl(Convert.ToInt64(tbInfo[0]));

				// Only trial balance type 3 enables the Funds page and sets IsFundTB, which turns
				// on the fund check in ValidateValues.
				if (_reportInfo.ReportGroup.TrialBalanceTypeIntID == 3)
				{
					_fundsControl.Enabled = true;
					_reportInfo.IsFundTB = true;
				}
				else
				{
					_fundsControl.Enabled = false;
					_reportInfo.IsFundTB = false;
				}

				if (_reportUIMode == ReportUIMode.New)
				{
					this.Text = "Create Trial Balance Report " + "(" + tbInfo[1] + ")";
				}


			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				MessageBox.Show(ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		void groupsControl_EventReportTypeSelect(object sender, EventArgs e)
		{
			try
			{
				// The sender is the report type, converted to Int16 and passed to EnableSettings.
				EnableSettings(Convert.ToInt16(sender));

        	if (Convert.ToInt16(sender) == 1 )
				{
					isGroupTypeSelected = true;
				}
				else
				{
					isGroupTypeSelected = false;	
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				MessageBox.Show(ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// The sender is the Classified state. Net income is offered only when unclassified, and in
		/// New mode Include Sum is disabled only when group type 1 is selected and the report is
		/// unclassified.
		/// </summary>
		void groupsControl_EventClassifiedSelect(object sender, EventArgs e)
		{
			try
			{
                _settingControl.EnableIncludeNetInc(!Convert.ToBoolean(sender));

                if (_reportUIMode == ReportUIMode.New)
                {
                    if (isGroupTypeSelected && !Convert.ToBoolean(sender))
                    {
                        _settingControl.EnableIncludeSum(false);
                    }
                    else
                    {
                        _settingControl.EnableIncludeSum(true);
                    }
                }
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				MessageBox.Show(ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// OK sequence: validate, copy the Settings checkboxes into ReportInfo, build the XML, then
		/// apply the column, cell and delay limits, and finally save column sets outside edit mode.
		/// ValidateValues sets DialogResult to OK on success, which closes the modal dialog after
		/// the click unless a later step resets it to None.
		/// </summary>
		private void btnOkClick()
		{
			using (new FunctionTimer())
			{
				if (!ValidateValues())
				{
					return;
				}

				int totalAccountCount = 0;
				int totalJERowCount = 0;

				try
				{
					GaldalinTrace.WriteLine("Validate user input");
					// These must be copied before GetXML runs so the generated XML carries the
					// current checkbox states.
					_reportInfo.ReportSettings.HideEmpty = _settingControl.ckbxHideEmptyGroups.CheckState;
					_reportInfo.ReportSettings.HideAccounts = _settingControl.ckbxHideAccounts.CheckState;
					_reportInfo.ReportSettings.PrintBW = _settingControl.ckbxPrintBW.CheckState;
					_reportInfo.ReportSettings.ShowWPRef = _settingControl.ckbxShowWPRef.CheckState;
					_reportInfo.ReportSettings.IncludeSum = _settingControl.ckbxIncludeSum.CheckState;
					_reportInfo.ReportSettings.IncludeNetIncome = _settingControl.ckbxIncludeNetInc.CheckState;

					if (_reportUIMode == ReportUIMode.New)
					{
						GaldalinTrace.WriteLine("NEW Fund Report");
						// The "<Various>" placeholder name is replaced with a fixed default before
						// the XML is built.
						if (_reportInfo.ReportGroup.Name == "<Various>")
						{
							_reportInfo.ReportGroup.Name = "Trial Balance Report";
						}

						// New mode passes the Groups page's legacy flag; Edit mode always passes
						// false.
						_reportParamsList = _reportInfo.GetXML(_groupControl.IsLegacyReport);

						/*
						 * ssrs report creation: pass report name as an attribute
						 */
            foreach (XElement curReportParams in _reportParamsList)
						{
							// Every generated element gets the worksheet name as its "name"
							// attribute.
							curReportParams.Add(new XAttribute("name", _reportInfo.ReportGroup.ReportWorkSheetName));
						}

					}
					else
					{
						GaldalinTrace.WriteLine("Update Existing Fund Report");
						_reportParamsList = _reportInfo.GetXML(false);
						/*
						 * ssrs report creation: pass report name as an attribute
						 */
            foreach (XElement curReportParams in _reportParamsList)
						{
							curReportParams.Add(new XAttribute("name", _reportInfo.ReportGroup.ReportWorkSheetName));
						}
						// Only the first element replaces _reportParams; an empty list leaves the
						// previous XML in place.
						if (_reportParamsList.Count > 0)
						{
							_reportParams = _reportParamsList[0];
						}
					}

          // More than 500 report columns rejects the report and keeps the dialog open; the count
          // appears in the message.
          if(_reportInfo.ReportColumnCount > 500)
					{
						MessageBox.Show(String.Format(ResourceHelper.GetString("ERROR_COLUMN_LIMIT_EXCEEDS_REPORTS"), _reportInfo.ReportColumnCount.ToString()), MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						DialogResult = DialogResult.None;
						return;
					}

					//ssrs report creation: find totalAccountCount value
					totalAccountCount = _reportDAL.GetTrialBalanceAccountCount(_reportInfo.ReportGroup.TrialBalanceIntID,
																			   _reportInfo.ReportFunds.ListFunds,
																			   _reportInfo.ReportGroup.ListFirstLevelIndex,
																			   _reportInfo.ReportGroup.GroupingListIntID);

					//ssrs report creation: find totalJERowCount value
					List<Int16> listBalanceTypePeriodMappingIntID = new List<Int16>(from param in _reportInfo.ReportFormatColumns.ListSelectedColumns
																					select param.BalanceTypePeriodMappingIntID);
					// The account count and the journal entry row count are both queried for the
					// same trial balance, funds, first-level groups and grouping list. The row
					// count also uses the balance type period mapping ids of the selected columns.
					totalJERowCount = _reportDAL.GetJERowCount(_reportInfo.ReportGroup.TrialBalanceIntID,
															   _reportInfo.ReportFunds.ListFunds,
															   _reportInfo.ReportGroup.ListFirstLevelIndex,
															   listBalanceTypePeriodMappingIntID,
															   _reportInfo.ReportGroup.GroupingListIntID);

					  // The cell limit check runs only if the registry key exists under
					  // LocalMachine; a missing or empty CellLimitValue means 8,000,000. A
					  // non-numeric value makes Convert.ToInt32 throw, which reaches the catch
					  // below.
					  using (RegistryKey rk = Registry.LocalMachine.OpenSubKey(RegKeys.WM, false))
					  {
					      if (rk != null)
					      {
					          string cellLimitValue = RegistryHelper.GetStringSafely(rk, "CellLimitValue", string.Empty);
                          if (string.IsNullOrEmpty(cellLimitValue)) cellLimitValue = 8000000.ToString();
                          // Estimated cell count: rows are accounts plus JE rows plus 200, times
                          // columns plus 3, plus 5000 header cells. Example: 1000 accounts, 300 JE
                          // rows and 10 columns give 1500 × 13 + 5000 = 24500.
                          int estimatedColumnCount = (totalAccountCount + totalJERowCount + 200) *
					                                     (_reportInfo.ReportColumnCount + 3) +
                                               5000; //In addition to data-cells we also add cells for the top header area of the report (Client name, period, etc.).
					          GaldalinTrace.WriteLine("*******************************************************************************");
					          GaldalinTrace.WriteLine(" TOTAL CELL: " + estimatedColumnCount.ToString());
					          GaldalinTrace.WriteLine("*******************************************************************************");

					          // Only detailed reports are held to the limit; exceeding it rejects
					          // the report and keeps the dialog open.
					          if (_groupControl.IsDetailChecked &&
					              estimatedColumnCount > Convert.ToInt32(cellLimitValue))
					          {
					              MessageBox.Show(ResourceHelper.GetString("CellLimitExceed_Report_CannotCreate"),
					                              MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					              DialogResult = DialogResult.None;
					              return;
					          }
					      }
					  }
					 
					// The same estimate is compared with a fixed 2,000,000. Example: 20000
					// accounts, 0 JE rows and 100 columns give 20200 × 103 + 5000 = 2,085,600, so
					// the user is warned but can continue under the default limit.
					if (_groupControl.IsDetailChecked &&
                         ((totalAccountCount + totalJERowCount + 200)*(_reportInfo.ReportColumnCount + 3) +
					      5000)     //In addition to data-cells we also add cells for the top header area of the report (Client name, period, etc.).
                        > 2000000)                        
					{
						if (MessageBox.Show(ResourceHelper.GetString("ReportCreationDelayMessage"), MessageBoxTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.Cancel)
						{
							DialogResult = DialogResult.None;
							return;
						}
					}
					

					// Column sets are saved only when ReportInfo is not in edit mode.
					if (!_reportInfo.EditMode)
					{
						//*** code added to save column set - start ***
					    List<int> balanceTypeList = new List<int>();
					    var columnNames = string.Empty;
						int varBtpId = 0;
						int varBtId = 0;
						string varName = string.Empty;
						string varAbb = string.Empty;
						string varFormula = string.Empty;
						int varOrd = 0;
						
						// The existing column set is always deleted first, so with no selected
						// columns none remains saved.
						_reportDAL.DeleteColumnSet(_reportInfo.ReportGroup.TrialBalanceIntID);
						if (_reportInfo.ReportFormatColumns.ListSelectedColumns.Count > 0)
						{
							foreach (var param in _reportInfo.ReportFormatColumns.ListSelectedColumns)
							{
								balanceTypeList.Add(param.BalanceTypePeriodMappingIntID);
							}
							// Example: mapping ids 4, 7 and 9 are saved as "(4,7,9)".
							columnNames = GetStringList(balanceTypeList);
							columnNames = "(" + columnNames + ")";
							_reportDAL.SaveColumnSet(_reportInfo.ReportGroup.TrialBalanceIntID, columnNames);
						}

						if (_reportInfo.ReportFormatColumns.ListSelectedColumns.Count > 0)
						{
							// The counter starts at 2 and increases before each column, so the
							// column at 1-based position k gets ordinal k + 2. A variance column
							// in third place is saved with ordinal 5.
							int varCtr = 2;
							foreach (var param in _reportInfo.ReportFormatColumns.ListSelectedColumns)
							{
								varCtr = varCtr + 1;
								if (param.IsVariance)
								{
									varBtpId = param.BalanceTypePeriodMappingIntID;
									varBtId = param.BalanceTypeIntID;
									varName = param.Name;
									varAbb = param.Abbrev;
									varFormula = param.Formula;
									varOrd = varCtr;
									_reportDAL.SaveColumnVarianceSet(_reportInfo.ReportGroup.TrialBalanceIntID, varBtpId, varBtId, varName, varAbb, varFormula, varOrd);
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					// The exception is rethrown after being logged. btnOK_Click shows the message,
					// and DialogResult is reset to None so the dialog stays open.
					DialogResult = DialogResult.None;
					throw;
				}
			}
		}

		/// <summary>
		/// Joins the ids with commas and no spaces; an empty list gives an empty string.
		/// </summary>
		private string GetStringList(List<int> balanceTypeList)
		{
			var sbColList = new StringBuilder();
			if (balanceTypeList.Count > 0)
			{
				for (var i = 0; i < balanceTypeList.Count; i++)
				{
					if (i != 0)
					{
						sbColList.Append(",");
					}
					sbColList.Append(balanceTypeList[i]);
				}
			}
			return sbColList.ToString();
		}

		/// <summary>
		/// Every failure from btnOkClick, including rethrown and validation exceptions, is logged
		/// and shown here instead of escaping the click handler.
		/// </summary>
		private void btnOK_Click(Object sender, EventArgs e)
		{
			try
			{
				btnOkClick();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				MessageBox.Show(ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		private void Help_Click(Object sender, EventArgs e)
		{
		   LaunchHelp();
		}

		private void ReportMain_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			LaunchHelp();
		}

		/// <summary>
		/// Opens the help file under the application path, with a topic chosen by whether the
		/// selected page title contains "Funds".
		/// </summary>
		private void LaunchHelp()
		{
			try
			{
				HelpFileManager hfm = new HelpFileManager(WMManager.GetAppPath() + "\\Help\\eemain.htm");
				if (TabControlReport.SelectedTab.Text.Contains("Funds"))
				{
					hfm.ShowHTMLHelp(670, 0);
				}
				else
				{
					hfm.ShowHTMLHelp(267, 0);
				}

			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				MessageBox.Show(ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		/// <summary>
		/// Cancel sets the Cancel result explicitly and closes, so callers see DialogResult.Cancel.
		/// </summary>
		private void btnCancel_Click(Object sender, EventArgs e)
		{
			try
			{
				DialogResult = DialogResult.Cancel;
				Close();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				MessageBox.Show(ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		
		/// <summary>
		/// ReportInfo is set up first. In Edit mode, the saved XML is applied and EditMode is set
		/// before AddTabControls, so the pages are built from the restored values in edit state.
		/// </summary>
		private void ReportMain_Load(Object sender, EventArgs e)
		{
			using (new FunctionTimer("", _reportUIMode.ToString()))
			{
				try
				{
					SetupReportInfo();
					if (_reportUIMode == ReportUIMode.Edit)
					{
						GaldalinTrace.WriteLine("ReportMain_Load : Edit Mode");

						_reportInfo.SetXML(_reportParams);

						LocalAdminDAL localAdminDAL = new LocalAdminDAL();
						localAdminDAL.Connect();

                        // The workpaper's binder tab becomes the preselected location given to the
                        // Groups page.
                        _drSelectedLocation = localAdminDAL.GetBinderTab(_binderID, _lfrID, _wpID);

						// The stored workpaper name and index override whatever name and index the
						// XML held.
						if (!string.IsNullOrEmpty(_wpID))
						{
							DataRow dr = localAdminDAL.GetWorkpaperInfo(_binderID, _lfrID, _wpID);
							if (dr != null)
							{
								_reportInfo.ReportGroup.Name = dr["name"].ToString();
								_reportInfo.ReportGroup.Index = dr["indx"].ToString();
							}
						}

						localAdminDAL.dbClose();

						_reportInfo.EditMode = true;

						AddTabControls();

						// The fund tree selection is restored after the Funds page exists, since
						// it needs _fundsControl.
						_fundsControl.SetFundTreeView(_reportInfo.ReportFunds.SelectedTreeViewData);

						// A frozen workpaper opens read-only in effect: OK is disabled, so no new
						// parameters can be returned.
						if (WMManager.IsWorkpaperFrozen(_binderID, _wpID))
						{
							btnOK.Enabled = false;
						}
					}
					else
					{
						AddTabControls();
					}
					this.Icon = GlobalResources.MainIcon;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					MessageBox.Show(ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
		
		/// <summary>
		/// Checks run in order: name, grouping list, at least one group, funds for fund trial
		/// balances, the combine and variance conflict, the variance columns, the column count, and
		/// name uniqueness in New mode. Each failure selects the relevant page, shows a message,
		/// focuses OK and returns false. Success sets DialogResult to OK.
		/// </summary>
		private bool ValidateValues()
		{
			using (new FunctionTimer())
			{
				try
				{
					LocalAdminDAL localAdminDAL = new LocalAdminDAL();
					localAdminDAL.Connect();
					if (string.IsNullOrEmpty(_reportInfo.ReportGroup.Name))
					{
						TabControlReport.SelectTab(0);
						MessageBox.Show(ResourceHelper.GetString("ERROR_REPORTNAME_BLANK"), MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						btnOK.Focus();
						return false;
					}

					if (_reportInfo.ReportGroup.GroupingListIntID == -1)
					{
						TabControlReport.SelectTab(0);
						MessageBox.Show(ResourceHelper.GetString("ERROR_NO_ACCOUNTGROUPING_LIST_SELECTED"), MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						btnOK.Focus();
						return false;
					}

					if (_reportInfo.ReportGroup.ListFirstLevelIndex.Count <= 0)
					{
						TabControlReport.SelectTab(0);
						MessageBox.Show(ResourceHelper.GetString("ERROR_NO_ACCOUNTGROUP_SELECTED"), MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						btnOK.Focus();
						return false;
					}

					if (_reportInfo.IsFundTB)
					{
						// Funds count as missing when nothing is selected, or when the selection
						// is "ALL" in any letter case and the tree has no children.
						if (string.IsNullOrEmpty(_reportInfo.ReportFunds.SelectedTreeViewData) || (_reportInfo.ReportFunds.SelectedTreeViewData.ToUpper() == "ALL" && !_reportInfo.ReportFunds.TreeViewHasChildren))
						{
							TabControlReport.SelectTab(1);
							MessageBox.Show(ResourceHelper.GetString("ERROR_FUND_NOTSELECTED"), MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
							btnOK.Focus();
							return false;
						}
					}

					//Combine MainGroup & Varaince Setting Comparison - Start
					if (isCombineTotalFunds && isVarianceAdded)
					{
						// Page 3 is Format Columns, where both variance checks send the user.
						TabControlReport.SelectTab(3);
						MessageBox.Show(ResourceHelper.GetString("Combine_Varaince_Conflict"), MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						btnOK.Focus();
						return false;
					}
					//Combine MainGroup & Varaince Setting Comparison -End

					//ValidateVarianceColumns
					if (!_formatColumnsControl.ValidateVarianceColumns())
					{
						TabControlReport.SelectTab(3);
						MessageBox.Show(ResourceHelper.GetString("ERROR_VARIANCECOLUMN_INCOMPLETE"), MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						btnOK.Focus();
						return false;
					}
					// ValidateVarianceColumnValue shows no message here; only the page switch and
					// focus happen.
					if (!_formatColumnsControl.ValidateVarianceColumnValue())
					{
						btnOK.Focus();
						TabControlReport.SelectTab(3);
						return false;
					}
					//Validation of maximum number of Selected Balance Columns for the trial balance report 
					if (_reportInfo.ReportFormatColumns.ListSelectedColumns.Count > 983)
					{
						// More than 983 selected balance columns is rejected without switching
						// pages.
						MessageBox.Show(ResourceHelper.GetString("ERROR_MAXIMUM_BALANCECOLUMN"), MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						btnOK.Focus();
						return false;
					}

					if (_reportUIMode == ReportUIMode.New)
					{
						// New reports must have a name and index unique in the binder; edits skip
						// this check.
						if (!WMManager.IsWorkpaperUniqueNoMessage(_binderID, _reportInfo.ReportGroup.Name, _reportInfo.ReportGroup.Index))
						{
							TabControlReport.SelectTab(0);
							_groupControl.SetFocusName();
							localAdminDAL.dbClose();
							MessageBox.Show(ResourceHelper.GetString("ERROR_REPORT_NAME_EXISTS"), MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
							btnOK.Focus();
							return false;
						}
					}


					localAdminDAL.dbClose();
					DialogResult = DialogResult.OK;
					return true;
				}
				catch (Exception ex)
				{
					// Any failure is rethrown as a plain Exception whose message is prefixed
					// "ERROR ValidateValues: "; btnOK_Click displays it.
					throw new Exception("ERROR ValidateValues: " + ex.Message);
				}
			}
		}
		/// <summary>
		/// Moving to any page other than Groups while the report name is empty shows an error and
		/// calls SelectTab(0).
		/// </summary>
		private void tabControlReport_Selecting(object sender, TabControlCancelEventArgs e)
		{
			try
			{
				if (e.TabPageIndex != 0)
				{
					if (string.IsNullOrEmpty(_reportInfo.ReportGroup.Name))
					{
						MessageBox.Show(ResourceHelper.GetString("ERROR_REPORTNAME_BLANK"), MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						TabControlReport.SelectTab(0);
						btnOK.Focus();
					}
				}
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				MessageBox.Show(ex.Message, MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

    #region Designer Code ************************************************

    protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// btnCancel carries DialogResult.Cancel and is the form's CancelButton. btnOK is the
		/// AcceptButton but has no DialogResult, so OK closes the dialog only through the
		/// DialogResult set in code. The tab pages themselves are added later by AddTabControls.
		/// </summary>
		private void InitializeComponent()
		{
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.BtnHelp = new System.Windows.Forms.Button();
            this.TabControlReport = new System.Windows.Forms.TabControl();
            this.Panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCancel.Location = new System.Drawing.Point(705, 15);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 41;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.SystemColors.Control;
            this.btnOK.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnOK.Location = new System.Drawing.Point(624, 15);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 40;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // Panel1
            // 
            this.Panel1.BackColor = System.Drawing.SystemColors.Control;
            this.Panel1.Controls.Add(this.btnCancel);
            this.Panel1.Controls.Add(this.btnOK);
            this.Panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Panel1.Location = new System.Drawing.Point(0, 524);
            this.Panel1.Name = "panel1";
            this.Panel1.Size = new System.Drawing.Size(794, 52);
            this.Panel1.TabIndex = 3;
            // 
            // BtnHelp
            // 
            this.BtnHelp.BackgroundImage = global::Galdalin.TrialBalance.Reports.UI.Properties.Resources.help_16;
            this.BtnHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.BtnHelp.FlatAppearance.BorderSize = 0;
            this.BtnHelp.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
            this.BtnHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnHelp.Font = new System.Drawing.Font("Segoe UI", 1.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.BtnHelp.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            this.BtnHelp.Location = new System.Drawing.Point(764, 3);
            this.BtnHelp.Name = "btnHelp";
            this.BtnHelp.Size = new System.Drawing.Size(16, 16);
            this.BtnHelp.TabIndex = 3;
            this.BtnHelp.UseVisualStyleBackColor = true;
            this.BtnHelp.Click += new System.EventHandler(this.Help_Click);
            // 
            // TabControlReport
            // 
            this.TabControlReport.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.TabControlReport.Location = new System.Drawing.Point(4, 12);
            this.TabControlReport.Name = "tabControlReport";
            this.TabControlReport.SelectedIndex = 0;
            this.TabControlReport.Size = new System.Drawing.Size(758, 506);
            this.TabControlReport.TabIndex = 0;
            this.TabControlReport.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlReport_Selecting);
            // 
            // ReportMain
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(794, 576);
            this.Controls.Add(this.BtnHelp);
            this.Controls.Add(this.TabControlReport);
            this.Controls.Add(this.Panel1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReportMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Create Fund Trial Balance Report";
            this.Load += new System.EventHandler(this.ReportMain_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ReportMain_HelpRequested);
            this.Panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}

		#endregion Designer Code *******************************************************
		#endregion Private Methods *******************************************
	}
}
