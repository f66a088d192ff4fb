/*
 * Runs a dialog that gathers journal entry report settings for a binder, either to create report
 * definitions or to edit a saved one. A constructor or SetParameters stores the binder, lfr and
 * workpaper IDs and opens a ReportsDAL. On Load, SetupReportInfo reads trial balances, binder info
 * and tab order and builds the shared JEReportInfo; edit mode then applies the saved XML and the
 * workpaper's name and index before AddJEReportControl places a JEReportControl in the panel.
 * Choosing a trial balance in that control switches fund options and type flags on JEReportInfo.
 * OK, by button or Enter, validates and turns JEReportInfo into XML, exposed through
 * GetReportParamsCreate and GetReportParams.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.Reports.CommonLibrary;
using Galdalin.TrialBalance.Reports.Engagement;
using Galdalin.TrialBalance.Reports.Engine;
using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.TrialBalance.Reports.Resources;
using Galdalin.TrialBalance.Reports.UI.Tabs;
using System.Runtime.InteropServices;

#pragma warning disable 1591

namespace Galdalin.TrialBalance.Reports.UI
{
    public partial class JEReportMain : Form
    {
        /// <summary>
        /// Created in AddJEReportControl during Load and null before then.
        /// </summary>
        private JEReportControl _JEReportControl;
        /// <summary>
        /// Filled by SetupReportInfo and passed to the hosted control's trial balance setup.
        /// </summary>
        private DataTable _dtBinderTrialBalances;
        /// <summary>
        /// Binder tabs in order, plus one appended "Unfiled Workpapers" row, used as location
        /// choices.
        /// </summary>
        private DataTable _dtBinderTabs;
        private DataRow _drBinderInfo;
        /// <summary>
        /// Set only in edit mode; in new mode it stays null when handed to SetupLocation.
        /// </summary>
        private DataRow _drSelectedLocation;
        /// <summary>
        /// Shared model read and written by this form and the hosted control;
        /// GetReportDefinitionName and the OK path need it, so they depend on Load having run.
        /// </summary>
        private JEReportInfo _JEReportInfo;
        private ReportsDAL _reportDAL;

        /// <summary>
        /// Holds the saved XML in edit mode; after a successful edit OK it is replaced by the first
        /// regenerated element.
        /// </summary>
        private XElement _reportParams;
        private List<XElement> _reportParamsList;

        /// <summary>
        /// Selects the new or edit path in Load, in the OK handling and in the duplicate-name
        /// check.
        /// </summary>
        private ReportUIMode _reportUIMode;
        private string _binderID;
        private string _wpID;
        private string _lfrID;
        /// <summary>
        /// Stays -1 when the edit constructor is used, since only the new-report paths set it.
        /// </summary>
        private int _defaultGroupinglistIntID = -1;

        [DllImport("user32.dll", SetLastError = true)]
        static extern bool SystemParametersInfo(int uiAction, int uiParam, ref int pvParam, int fWinIni);

        /// <summary>
        /// Leaves IDs, DAL and mode unset; SetParameters supplies them before the form is shown.
        /// </summary>
        public JEReportMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// New-report setup; the DAL opened here stays connected and is handed to the hosted
        /// control.
        /// </summary>
        public JEReportMain(string bid, string lfrGuid, string wpGuid, int defaultGroupinglistIntID)
        {
            InitializeComponent();
            _binderID = bid;
            _wpID = wpGuid;
            _lfrID = lfrGuid;
            _reportUIMode = ReportUIMode.New;
            _defaultGroupinglistIntID = defaultGroupinglistIntID;

            _reportDAL = new ReportsDAL();
            _reportDAL.Connect();
        }

        /// <summary>
        /// Edit setup: keeps the saved report XML for Load to apply and retitles the dialog.
        /// </summary>
        public JEReportMain(string bid, string lfrGuid, string wpGuid, XElement reportParams)
        {
            InitializeComponent();
            _binderID = bid;
            _lfrID = lfrGuid;
            _wpID = wpGuid;
            _reportParams = reportParams;
            _reportUIMode = ReportUIMode.Edit;
            Text = "Journal Entry Report Properties";

            _reportDAL = new ReportsDAL();
            _reportDAL.Connect();
        }

        public XElement GetReportParams() { return _reportParams; }

        /// <summary>
        /// Null until OK succeeds in new mode, or set in edit mode to the full regenerated list.
        /// </summary>
        public List<XElement> GetReportParamsCreate()
        {
            return _reportParamsList;
        }

        public string GetReportDefinitionName()
        {
            return _JEReportInfo.GetReportDefinitionName();
        }

        ///<summary>
        ///Process CmdKey
        ///</summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Alt+H and F1 open the same help topic as the help button.
            if (keyData == (Keys.H | Keys.Alt) || keyData == Keys.F1)
            {
                HelpFileManager helpFileManager = new HelpFileManager(WMManager.GetAppPath() + @"\Help\eemain.htm");
                helpFileManager.ShowHTMLHelp(671, 0);
                return true;
            }
            else if (keyData == (Keys.F4 | Keys.Alt))
            {
                // Alt+F4 and Escape both close with Cancel, bypassing validation.
                DialogResult = DialogResult.Cancel;
                Close();
                return true;
            }
            else if (keyData == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return true;
            }
            else if (keyData == Keys.Enter)
            {
                // Enter cancels only when the Cancel button has focus; otherwise it runs the OK
                // handler whatever control is focused, and returning true keeps the key from
                // reaching that control.
                if (btnJECancel.Enabled && ActiveControl.Name == btnJECancel.Name)
                {
                    DialogResult = DialogResult.Cancel;
                    Close();
                }
                else if (btnJEOK.Enabled)
                {
                    // Goes through the click handler rather than btnJEOKClick so that a rethrown
                    // error is shown in a message box.
                    btnJEOK_Click(btnJEOK, EventArgs.Empty);
                }
                return true;
            }
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        private void btnJEHelp_Click(object sender, EventArgs e)
        {
            HelpFileManager helpFileManager = new HelpFileManager(WMManager.GetAppPath() + @"\Help\eemain.htm");
            helpFileManager.ShowHTMLHelp(671, 0);
        }

        /// <summary>
        /// Builds XML only after ValidateValues succeeds; by then DialogResult is already OK, so
        /// the dialog closes when the handler returns unless an error resets it.
        /// </summary>
        private void btnJEOKClick()
        {
            try
            {
                if (ValidateValues())
                {
                    if (_reportUIMode == ReportUIMode.New)
                    {
                        GaldalinTrace.WriteLine("NEW JE Fund Report");
                        // The "<Various>" placeholder name is replaced with a fixed default before
                        // XML is produced.
                        if (_JEReportInfo.Name == "<Various>")
                            _JEReportInfo.Name = "Journal Entry Report";

                        // GetXML may yield several elements, and each one gets its own name
                        // attribute below.
                        _reportParamsList = _JEReportInfo.GetXML();
                        foreach (XElement el in _reportParamsList)
                        {
                            // Looks up the ReportWorkSheetName parameter; a 40-character value is
                            // cut to its first 31 characters, a shorter one is kept as is.
                            var node = el.Elements("parameters").Descendants("parameter").FirstOrDefault(pred => pred.Attribute("name").Value.IsStringEqual("ReportWorkSheetName"));
                            if (node != null)
                                _JEReportInfo.ReportWorkSheetName = node.Attribute("value").Value.Length > 31 ?
                                       node.Attribute("value").Value.Substring(0, 31) : node.Attribute("value").Value;
                            // When no such parameter exists, the worksheet name left from an
                            // earlier element or earlier state is used; Add throws if the element
                            // already has a name attribute, which ends up in the error message
                            // path.
                            el.Add(new XAttribute("name", _JEReportInfo.ReportWorkSheetName));
                        }
                    }
                    else
                    {
                        GaldalinTrace.WriteLine("Update Existing JE Report");

                        _reportParamsList = _JEReportInfo.GetXML();
                        // Only the first element is kept in edit mode; an empty list leaves the
                        // previous XML in place.
                        if (_reportParamsList.Count > 0)
                            _reportParams = _reportParamsList[0];
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // This rethrows so that the OK button handler can show the message. The Enter key
                // path also goes through that handler. DialogResult is reset to None so the dialog
                // stays open.
                DialogResult = DialogResult.None;
                // Rethrown after logging, so btnJEOK_Click also logs it before showing it.
                throw;
            }
        }

        private void btnJEOK_Click(object sender, EventArgs e)
        {
            try
            {
                btnJEOKClick();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, @"Ledger Workpaper Studio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Runs its checks in order (blank name, invalid characters, no JE type, no fund for fund
        /// trial balances, duplicate name for new reports); the first failure shows a message,
        /// focuses OK and returns false. Any exception is rewrapped as a plain Exception carrying
        /// only the message.
        /// </summary>
        private bool ValidateValues()
        {
            try
            {
                var dal = new LocalAdminDAL();
                dal.Connect();

                if (_JEReportInfo.Name.Trim().Length == 0)
                {
                    MessageBox.Show(ResourceHelper.GetString("ERROR_REPORTNAME_BLANK"), @"Ledger Workpaper Studio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btnJEOK.Focus();
                    return false;
                }

                if (_JEReportInfo.Name.IndexOfAny(_JEReportInfo.invalidChars) != -1)
                {
                    MessageBox.Show(ResourceHelper.GetString("ERROR_REPORTNAME_INVALID"), @"Ledger Workpaper Studio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btnJEOK.Focus();
                    return false;
                }

                if (_JEReportInfo.ListJEIndex.Count <= 0)
                {
                    MessageBox.Show(ResourceHelper.GetString("ERROR_JETYPE_NOTSELECTED"), @"Ledger Workpaper Studio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    btnJEOK.Focus();
                    return false;
                }

                // An empty fund selection, or "all" in any letter case with no child nodes in the
                // tree, counts as nothing chosen.
                if (_JEReportInfo.IsFundTB)
                {
                    if (string.IsNullOrEmpty(_JEReportInfo.ReportFunds.SelectedTreeViewData) || (_JEReportInfo.ReportFunds.SelectedTreeViewData.ToUpper() == "ALL" && !_JEReportInfo.ReportFunds.TreeViewHasChildren))
                    {
                        MessageBox.Show(ResourceHelper.GetString("ERROR_FUND_NOTSELECTED"), @"Ledger Workpaper Studio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        btnJEOK.Focus();
                        return false;
                    }
                }

                //validtate duplicate report name
                if (_reportUIMode == ReportUIMode.New)
                {
                    // Uniqueness is judged on both name and index within the binder, and only for
                    // new reports.
                    if (!WMManager.IsWorkpaperUniqueNoMessage(_binderID,  _JEReportInfo.Name,  _JEReportInfo.Index))
                    {
                        dal.dbClose();
                        MessageBox.Show(ResourceHelper.GetString("ERROR_REPORT_NAME_EXISTS"), @"Ledger Workpaper Studio", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        btnJEOK.Focus();
                        return false;
                    }
                }                

                dal.dbClose();

                
                

                // Setting DialogResult on a modal form closes it, so success here is what closes
                // the dialog on OK.
                DialogResult = DialogResult.OK;
                return true;
            }
            catch (Exception ex)
            {
                throw new Exception("ERROR ValidateValues: " + ex.Message);
            }
        }

        private void btnJECancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Explicitly sets Cancel so callers see a cancelled result even when closed
                // through this button.
                DialogResult = DialogResult.Cancel;
                Close();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, @"Ledger Workpaper Studio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Must run before anything touches _JEReportInfo or the tables, since it creates both;
        /// errors are logged and rethrown to Load.
        /// </summary>
        private void SetupReportInfo()
        {
            try
            {
                var dal = new LocalAdminDAL();
                dal.Connect();

                GaldalinTrace.WriteLine("SetupReportInfo : BinderID : " + _binderID);
                GaldalinTrace.WriteLine("SetupReportInfo : LfrID : " + _lfrID);
                
                _dtBinderTrialBalances = dal.GetBinderJETrialBalances(_binderID, _lfrID, false);
                _drBinderInfo = dal.GetBinderInfo(_binderID, _lfrID);

                // Tab order is read with the lfrguid column from the binder info row, not with
                // _lfrID directly.
                _dtBinderTabs = dal.GetBinderTabsOrder(_binderID, _drBinderInfo["lfrguid"].ToString());
                // Appends a synthetic unfiled location with fixed IDs and no tab index so it can
                // be chosen as a destination.
                var dr = _dtBinderTabs.NewRow();
                dr["Name"] = "Unfiled Workpapers";
                dr["Tab"] = "D0AFCF60-7D0E-11D2-BAA8-0020AF740601";
                dr["ParentTab"] = "00000000-0000-0000-0000-000000000000";
                dr["TabIndex"] = DBNull.Value;
                _dtBinderTabs.Rows.Add(dr);
                dal.dbClose();

                // A fresh JEReportInfo is built on each call, discarding any earlier state.
                _JEReportInfo = new JEReportInfo(_binderID, _lfrID);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        private void JEReportMain_Load(object sender, EventArgs e)
        {
            try
            {   
                // Order matters here: SetupReportInfo builds the model, edit mode loads XML into
                // it, and only then is the control built from it.
                SetupReportInfo();

                if (_reportUIMode == ReportUIMode.Edit)
                {
                    GaldalinTrace.WriteLine("JEReportMain_Load : Edit Mode");
                    // Applied before the workpaper lookup so the stored workpaper name and index
                    // override those from the XML.
                    _JEReportInfo.SetXML(_reportParams);

                    var dal = new LocalAdminDAL();
                    dal.Connect();

                    _drSelectedLocation = dal.GetBinderTab(_binderID, _lfrID, _wpID);

                    if (!string.IsNullOrEmpty(_wpID))
                    {
                        var dr = dal.GetWorkpaperInfo(_binderID, _lfrID, _wpID);
                        if (dr != null)
                        {
                            _JEReportInfo.Name = dr["name"].ToString();
                            _JEReportInfo.Index = dr["indx"].ToString();
                        }
                    }

                    dal.dbClose();
                    // Set before AddJEReportControl because the control's constructor takes
                    // EditMode as an argument.
                    _JEReportInfo.EditMode = true;
                    AddJEReportControl();
                    // Restores the saved fund selection once the control exists.
                    _JEReportControl.SetJEFundTreeView(_JEReportInfo.ReportFunds.SelectedTreeViewData);
                    // A frozen workpaper disables OK, which also makes Enter do nothing but be
                    // consumed.
                    if (WMManager.IsWorkpaperFrozen(_binderID, _wpID))
                        btnJEOK.Enabled = false;
                }
                else
                {
                    AddJEReportControl();
                }

                int param = 1;
                // The return value and any last error from this call are ignored.
                SystemParametersInfo(4107, 0, ref param, 0);
                Icon = GlobalResources.MainIcon;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, @"Ledger Workpaper Studio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same setup as the new-report constructor, for a form built with the parameterless one;
        /// each call opens another ReportsDAL.
        /// </summary>
        public void SetParameters(string bid, string lfrGuid, string wpGuid, int defaultGroupinglistIntID)
        {
            _binderID = bid;
            _wpID = wpGuid;
            _lfrID = lfrGuid;
            _defaultGroupinglistIntID = defaultGroupinglistIntID;
            _reportUIMode = ReportUIMode.New;

            _reportDAL = new ReportsDAL();
            _reportDAL.Connect();
        }

        private void _JEReportControl_EventTrialBalanceSelect(object sender, EventArgs e)
        {
            try
            {
                // The sender is the option array, not the control; its first entry is the trial
                // balance ID, so a null or non-numeric entry raises an error that is shown below.
                string[] tbOptions = sender as string[];
                GaldalinTrace.WriteLine("Selected TrialBalanceIntID : " + tbOptions[0]);
                _JEReportControl.SetupFundControl(Convert.ToInt64(tbOptions[0]));

                // Regular trial balances enable fund selection and all sort options; every other
                // type disables them and forces sorting by JE type only.
                if (_JEReportInfo.TrialBalanceTypeIntID == (int)TrialBalanceType.Regular)
                {
                    _JEReportControl.tvJEFunds.Enabled = true;
                    _JEReportInfo.IsFundTB = true;

                    _JEReportControl.rbtnSortByJETypeOnly.Enabled = true;
                    _JEReportControl.rbtnSortByJEType.Enabled = true;
                    _JEReportControl.rbtnSortByFund.Enabled = true;

                    _JEReportControl.btnFundExpandAll.Enabled = true;
                    _JEReportControl.btnFundCollapseAll.Enabled = true;
                    _JEReportControl.btnFundSelectAll.Enabled = true;
                    _JEReportControl.btnFundDeselectAll.Enabled = true;
                }
                else
                {
                    _JEReportControl.tvJEFunds.Enabled = false;
                    _JEReportInfo.IsFundTB = false;

                    _JEReportControl.rbtnSortByJETypeOnly.Enabled = true;
                    _JEReportControl.rbtnSortByJETypeOnly.Checked = true;
                    _JEReportControl.rbtnSortByJEType.Enabled = false;
                    _JEReportControl.rbtnSortByJEType.Checked = false;
                    _JEReportControl.rbtnSortByFund.Enabled = false;
                    _JEReportControl.rbtnSortByFund.Checked = false;

                    _JEReportControl.btnFundExpandAll.Enabled = false;
                    _JEReportControl.btnFundCollapseAll.Enabled = false;
                    _JEReportControl.btnFundSelectAll.Enabled = false;
                    _JEReportControl.btnFundDeselectAll.Enabled = false;
                }

                // Each flag tracks one type ID, so at most one of IsFundTB, IsWriteUpTB and
                // IsConsolidatedTB is true after this runs.
                if (_JEReportInfo.TrialBalanceTypeIntID == (int)TrialBalanceType.Writeup)
                    _JEReportInfo.IsWriteUpTB = true;
                else
                    _JEReportInfo.IsWriteUpTB = false;

                if (_JEReportInfo.TrialBalanceTypeIntID == (int)TrialBalanceType.Consolidated)
                    _JEReportInfo.IsConsolidatedTB = true;
                else
                    _JEReportInfo.IsConsolidatedTB = false;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                MessageBox.Show(ex.Message, @"Ledger Workpaper Studio", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void AddJEReportControl()
        {
            try
            {
                GaldalinTrace.WriteLine("AddJEReportControl : JEReportControl");
                // The control shares the same JEReportInfo and DAL instances, so selections made
                // in it are what btnJEOKClick serializes.
                _JEReportControl = new JEReportControl(_JEReportInfo, _JEReportInfo.ReportFunds, _reportDAL, _JEReportInfo.EditMode, _JEReportInfo.IsReportNameManuallyChanged, _JEReportInfo.IsReportIndexManuallyChanged);
                // Subscribed before SetupTrialBalance, so a selection event raised during setup
                // still reaches the handler.
                _JEReportControl.EventTrialBalanceSelect += new EventHandler(_JEReportControl_EventTrialBalanceSelect);
                _JEReportControl.SetupTrialBalance(_dtBinderTrialBalances, _binderID, _lfrID, _wpID, _defaultGroupinglistIntID);
                _JEReportControl.SetupLocation(_dtBinderTabs, _drSelectedLocation);
                pnlJEReportControl.Controls.Add(_JEReportControl);
            }
            catch (Exception ex)
            {
                // Errors are only logged; the dialog stays open with an empty panel.
                GaldalinTrace.WriteException(ex);
            }
        }       
    }
}
