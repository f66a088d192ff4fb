/*
 * Drives the account-groups page of a trial-balance report setup: the user picks a trial balance,
 * a grouping list, groups, a report type, a name, an index and a tab location, and each choice is
 * written straight into the GroupsInfo given to the constructor. The host calls SetupTrialBalance,
 * whose combo selection loads the grouping lists, the groups grid and the list of legacy .xls
 * reports, and SetupLocation, which builds the tab tree. Choosing a legacy report copies its type,
 * groups, grouping list, settings and columns into this control, the SettingsControl and the
 * FormatColumnsControl. In edit mode the saved choices are restored and most inputs are locked.
 * Otherwise the report name is generated and made unique in the binder unless the user typed one.
 */
namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
    using Galdalin.CommonLibrary.Infrastructure;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.Engagement.BL;
    using Galdalin.Engagement.BL.Entities;
    using Galdalin.Engagement.Infrastructure.Guids;
    using Galdalin.TrialBalance.BL;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.BL.Enums;
    using Galdalin.TrialBalance.LegacyReports;
    using Galdalin.TrialBalance.LegacyReports.Reports.Properties;
    using Galdalin.TrialBalance.Reports.Engine.Data;
    using Galdalin.TrialBalance.Reports.UI.Properties;
    using Galdalin.TrialBalance.Infrastructure;
    using IWorkpaperEntity = Galdalin.Engagement.BL.Entities.IWorkpaperEntity;
    using FileRoomGuid = Galdalin.Engagement.Infrastructure.Guids.FileRoomGuid;
    using BinderGuid = Galdalin.Engagement.Infrastructure.Guids.BinderGuid;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    public class GroupsControl : UserControl
    {
        /// <summary>
        /// Win32 combo-box message numbers.
        /// </summary>
        public const int CB_SHOWDROPDOWN = 0x14f;
        /// <summary>
        /// CB_GETCURSEL answers with the current item index, or -1 when nothing is selected; the Up
        /// and Down branches of the key handlers step from that value, so Down from -1 selects item
        /// 0.
        /// </summary>
        public const int CB_GETCURSEL = 0x147;
        /// <summary>
        /// CBN_SELCHANGE goes into the high word of the WM_COMMAND wParam built by MakeWParam.
        /// CB_SETCURSEL by itself sends no change notification, so the key handlers post this one
        /// to the combo's parent themselves.
        /// </summary>
        public const int CBN_SELCHANGE = 1;
        public const int CB_SETCURSEL = 0x14e;
        public const int WM_COMMAND = 0x111;
        /// <summary>
        /// Name and display text of the first entry in cbxReports. It carries Guid.Empty as its
        /// workpaper id, and PopulateReportsList finds it again by this name so that it can be
        /// pinned to the top of the sorted list.
        /// </summary>
        private const string SystemDefaultsReportValue = "<System defaults>";

        /// <summary>
        /// Fixed at construction. When true, the handlers skip renaming and most repopulation, and
        /// GroupsControl_Load disables nearly every input so the saved report keeps its trial
        /// balance, grouping list and type.
        /// </summary>
        private readonly bool _EditMode;
        private readonly FormatColumnsControl _formatColumnsControl;
        private readonly GroupsInfo _groupsInfo;
        /// <summary>
        /// The lists below are cleared and refilled in place and never replaced. The BindingSource
        /// and combo that wrap each one therefore keep pointing at the same object and only need
        /// ResetBindings after a refill.
        /// </summary>
        private readonly List<GroupingInfo> _lstGrouping;
        private readonly List<GroupingListInfo> _lstGroupingList;
        private readonly List<TrialBalanceInfo> _lstTBs;
        private readonly ReportsDAL _reportDAL;
        private readonly SettingsControl _settingsControl;
        /// <summary>
        /// Binder and file-room ids as text. SetupTrialBalance sets them, and PopulateReportsList,
        /// cbxReports_SelectedValueChanged and the name-uniqueness checks parse or pass them, so
        /// those paths need SetupTrialBalance to have run first.
        /// </summary>
        private string _binderID;
        private BindingSource _bindGroupingList;
        private BindingSource _bindSource;
        /// <summary>
        /// Grouping list id that PopulateGroupingList tries to select first. It is -1 until
        /// SetupTrialBalance supplies one, and -1 matches no list, so the saved id or the first
        /// list is used instead.
        /// </summary>
        private int _defaultGroupinglistIntID;
        /// <summary>
        /// True once the user has edited the index or name box. While set, SetReportName and the
        /// grid click handler leave that box's text alone. The flags are recomputed from
        /// TextBox.Modified on every text change.
        /// </summary>
        private bool _isReportIndexManuallyChanged;
        private bool _isReportNameManuallyChanged;
        private string _lfrID;
        /// <summary>
        /// Number of groups selected at the moment every group was selected (Select All or an
        /// include-mode change). dtgvGroups_CellContentClick compares the live count with it to
        /// tell when the selection stops being "all".
        /// </summary>
        private int _maxGroups;
        private SettingsInfo _settingsInfo;
        /// <summary>
        /// Stays false until the system-defaults entry of cbxReports has been shown once. The
        /// automatic selection of that entry in PopulateReportsList therefore does not reset
        /// settings, while a later return to it by the user calls DefaultAllSettings.
        /// </summary>
        private bool _skippedLoadFlag;
        private string _tbid;
        /// <summary>
        /// True while a legacy .xls report is the source of the field values. Choosing a real
        /// report sets it, and choosing the defaults entry after the first time or finding no
        /// legacy reports clears it.
        /// </summary>
        private bool _isLegacyReport;
        private IContainer components;
        private Label label1;
        private TextAlignedComboBox cbxTB;
        private Label label2;
        private TextBox tbxRptName;
        private TextBox tbxRptIndex;
        private Label label3;
        private Label label4;
        private TextAlignedComboBox cbxGroupingList;
        private Label label5;
        private Button btnSelectAll;
        private Button btnUnselectAll;
        private CheckBox ckbxCombineGroups;
        private GroupBox gbxRptT;
        private CheckBox ckbxClassifiedReport;
        private GroupBox gbxAG;
        private RadioButton rbtnDetail;
        private RadioButton rbtnSummarySG;
        private RadioButton rbtnSummaryG;
        private RadioButton rbtnIncludeCF;
        private RadioButton rbtnIncludeSelected;
        private DataGridView dtgvGroups;
        private Panel panel1;
        private Label lblError;
        private CustomTreeViewCombo _treeCombo;
        private Label lblReports;
        private TextAlignedComboBox cbxReports;
        private Label lblHelpIcon;
        private ToolTip toolTip1;
        private Panel pnlReports;

        public GroupsControl(GroupsInfo grpInfo, ReportsDAL reportDAL, bool bEditMode, SettingsControl settingControl, FormatColumnsControl formatColumnsControl)
        {
            // Set before anything else so that PopulateGroupingList, if it runs before
            // SetupTrialBalance, finds no matching default list.
            this._defaultGroupinglistIntID = -1;
            try
            {
                // The designer controls must exist before the handlers below are attached and
                // before InitializeControls reads and sets them.
                this.InitializeComponent();
                this._EditMode = bEditMode;
                this._reportDAL = reportDAL;
                this._groupsInfo = grpInfo;
                this._settingsControl = settingControl;
                this._formatColumnsControl = formatColumnsControl;
                this._lstTBs = new List<TrialBalanceInfo>();
                this._lstGroupingList = new List<GroupingListInfo>();
                this._lstGrouping = new List<GroupingInfo>();
                // These anonymous handlers are added after the ones wired in InitializeComponent,
                // so they run second. ckbxClassifiedReport_CheckedChanged and
                // ckbxCombineGroups_CheckedChanged therefore still see the previous check states
                // in _groupsInfo, though they read the boxes directly.
                this.ckbxClassifiedReport.CheckedChanged += delegate (object o, EventArgs e)
                {
                    this._groupsInfo.Classified = this.ckbxClassifiedReport.CheckState;
                };
                this.ckbxCombineGroups.CheckedChanged += delegate (object o, EventArgs e)
                {
                    this._groupsInfo.CombineGroups = this.ckbxCombineGroups.CheckState;
                };
                // Needs _groupsInfo and _EditMode already stored, because it copies the saved
                // name, index, include mode and report type into the controls, and setting the
                // radios raises their CheckedChanged handlers at once.
                this.InitializeControls();
            }
            catch (Exception exception)
            {
                // Rethrows with the original stack trace. The many catch blocks in this class that
                // do only this add no handling. Those that also log or show a message box end the
                // error there, and their callers never see it.
                throw;
            }
        }

        /// <summary>
        /// Reads the radio button itself rather than _groupsInfo.SummaryType, though
        /// rbtnDetail_CheckedChanged keeps both in step with the value 3.
        /// </summary>
        public bool IsDetailChecked
        {
            get
            {
                try
                {
                    return this.rbtnDetail.Checked;
                }
                catch (Exception exception)
                {
                    throw;
                }
            }
        }

        public bool IsLegacyReport
        {
            get
            {
                try
                {
                    return this._isLegacyReport;
                }
                catch (Exception exception)
                {
                    throw;
                }
            }
            set
            {
                try
                {
                    this._isLegacyReport = value;
                }
                catch (Exception exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Plain user32 SendMessage. Window handles are narrowed to int with Handle.ToInt32()
        /// before being passed, and the return value is used only for CB_GETCURSEL results.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(int hWnd, int msg, int wParam, IntPtr lParam);

        /// <summary>
        /// Fills cbxReports with the legacy trial-balance workpapers of this binder that belong to
        /// the selected trial balance, or hides the panel when there are none.
        /// cbxTB_SelectedValueChanged calls it after setting _groupsInfo.EETBGuid, which is read
        /// below.
        /// </summary>
        public void PopulateReportsList()
        {
            try
            {
                using (Galdalin.Engagement.BL.IContext instance = Galdalin.Engagement.BL.Context.Instance)
                {
                    // Keeps workpapers whose path has no ".xlsx" (checked case-insensitively),
                    // that are not in or emptied from the trash, and whose type is the daily or
                    // summary trial balance.
                    List<IWorkpaperEntity> trialBalanceWorkpapers = (from wp in instance.GetBinder((FileRoomGuid) Guid.Parse(this._lfrID), (BinderGuid) Guid.Parse(this._binderID)).Workpapers
                        where wp.FilePath.ToLower().Contains(".xlsx") == false
                        where wp.IsTrash == false && wp.IsEmptiedFromTrash == false && (wp.WorkpaperType == Galdalin.Engagement.BL.Entities.Enums.WorkpaperType.DailyTrialBalance || wp.WorkpaperType == Galdalin.Engagement.BL.Entities.Enums.WorkpaperType.SummaryTrialBalance)
                        select wp).ToList<IWorkpaperEntity>();
                    Dictionary<string, string> dictionary = new Dictionary<string, string>();
                    foreach (IWorkpaperEntity candidate in trialBalanceWorkpapers)
                    {
                        // Each candidate's file is opened for its "TBGUID" custom property.
                        // Dictionary.Add throws on a repeated workpaper guid, so one bad list
                        // stops the whole method.
                        string tbGuidProperty = Galdalin.CommonLibrary.Office.Common.CdpHelper.GetCustomDocumentProperty(candidate.FilePath, "TBGUID").ToString();
                        dictionary.Add((string) candidate.WorkpaperGuid, tbGuidProperty);
                    }
                    // The selected trial balance id is normalised to the braced "B" form, for
                    // example "{0f8fad5b-…}", and compared case-insensitively. Only files that
                    // stored the property in that braced form can match.
                    string tbguid = Guid.Parse(this._groupsInfo.EETBGuid).ToString("B");
                    List<string> reportGuids = (from kv in dictionary
                        where kv.Value.ToLower() == tbguid.ToLower()
                        select kv.Key.ToLower()).ToList<string>();
                    List<IWorkpaperEntity> matchingWorkpapers = (from p in trialBalanceWorkpapers
                        where reportGuids.Contains(p.WorkpaperGuid.ToString().ToLower())
                        select p).ToList<IWorkpaperEntity>();
                    // Reaching this branch means at least one legacy report exists for this trial
                    // balance, so the sentinel is added ahead of the real reports to let the user
                    // decline them.
                    if (matchingWorkpapers.Any<IWorkpaperEntity>())
                    {
                        List<ReportList> source = new List<ReportList>();
                        source.Add(new ReportList {
                            WorkpaperGuid = Guid.Empty,
                            Index = string.Empty,
                            Name = SystemDefaultsReportValue,
                            DisplayName = SystemDefaultsReportValue,
                            FilePath = string.Empty
                        });
                        foreach (IWorkpaperEntity matchingWorkpaper in matchingWorkpapers)
                        {
                            ReportList item = new ReportList {
                                WorkpaperGuid = (Guid) matchingWorkpaper.WorkpaperGuid,
                                TabLocationGuid = (Guid) matchingWorkpaper.Tab.TabGuid,
                                Index = matchingWorkpaper.Index,
                                Name = matchingWorkpaper.Name,
                                DisplayName = matchingWorkpaper.ToString(),
                                FilePath = matchingWorkpaper.FilePath
                            };
                            source.Add(item);
                        }
                        this.cbxReports.ValueMember = "GroupingListIntID";
                        this.cbxReports.DisplayMember = "DisplayName";
                        this.cbxReports.Tag = "FilePath";
                        // The sentinel is pulled out and put first, and the rest are ordered by
                        // Name. With reports "B" and "A", the list reads sentinel, A, B.
                        ReportList defaultReport = (from n in source
                            where n.Name == SystemDefaultsReportValue
                            select n).FirstOrDefault<ReportList>();
                        List<ReportList> otherReports = (from n in source
                            where n != defaultReport
                            orderby n.Name
                            select n).ToList<ReportList>();
                        List<ReportList> orderedReports = new List<ReportList>();
                        if (defaultReport != null)
                        {
                            orderedReports.Add(defaultReport);
                        }
                        orderedReports.AddRange(otherReports);
                        this.cbxReports.DataSource = orderedReports;
                        // Index 0 is always the sentinel here. The resulting
                        // cbxReports_SelectedValueChanged only sets _skippedLoadFlag the first
                        // time, so no defaults are applied just by loading the list.
                        this.cbxReports.SelectedIndex = 0;
                        this.pnlReports.Enabled = true;
                        this.pnlReports.Visible = true;
                    }
                    else
                    {
                        this.pnlReports.Enabled = false;
                        this.pnlReports.Visible = false;
                        if (!this._EditMode)
                        {
                            this.DefaultAllSettings();
                        }
                        this.IsLegacyReport = false;
                    }
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Replaces the grid's check marks and _groupsInfo.ListFirstLevelIndex with exactly the
        /// given groups. A null or empty list leaves every row unchecked and the index list empty.
        /// </summary>
        public void SelectGroups(List<string> groups)
        {
            try
            {
                this._groupsInfo.ListFirstLevelIndex.Clear();
                foreach (DataGridViewRow row in (IEnumerable) this.dtgvGroups.Rows)
                {
                    row.Cells[0].Value = false;
                }
                if ((groups != null) && groups.Any<string>())
                {
                    foreach (DataGridViewRow gridRow in (IEnumerable) this.dtgvGroups.Rows)
                    {
                        DataGridViewCheckBoxCell cell = gridRow.Cells[0] as DataGridViewCheckBoxCell;
                        // Cell 2 is compared with the names in groups, while the index list is
                        // filled from the FirstLevelIndex column by name. A row with a null cell 2
                        // value throws here.
                        string group = gridRow.Cells[2].Value.ToString();
                        if (groups.Any<string>(g => g == group))
                        {
                            cell.Value = groups.Any<string>(g => g == group);
                            this._groupsInfo.ListFirstLevelIndex.Add(Convert.ToString(gridRow.Cells["FirstLevelIndex"].Value));
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Pushes the saved Classified and CombineGroups states back into the checkboxes, which
        /// raises their CheckedChanged handlers. When the report includes current and future groups
        /// and is classified, the grid and Unselect All are locked.
        /// </summary>
        public void SetControls()
        {
            try
            {
                this.ckbxClassifiedReport.CheckState = this._groupsInfo.Classified;
                this.ckbxCombineGroups.CheckState = this._groupsInfo.CombineGroups;

                if (this.rbtnIncludeCF.Checked && this.ckbxClassifiedReport.CheckState == System.Windows.Forms.CheckState.Checked)
                {
                    this.dtgvGroups.Enabled = false;
                    this.btnUnselectAll.Enabled = false;
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        public void SetFocusName()
        {
            try
            {
                this.tbxRptName.Focus();
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Builds the tab tree from dtTabs and shows the chosen location. The height is 17 pixels
        /// per tab, capped at 170: 4 tabs give 68, and 12 tabs give 204, which is cut to 170.
        /// </summary>
        public void SetupLocation(DataTable dtTabs, DataRow drSelectedLocation)
        {
            try
            {
                // Every call adds one more subscription, and each one writes the selected tab into
                // _groupsInfo.Location.
                this._treeCombo.EventItemSelect += new EventHandler(this.treeCombo_EventItemSelect);
                this.ParseBinderTabs(this._treeCombo, dtTabs);
                this._treeCombo.DropDownHeight = System.Math.Min(0x11 * dtTabs.Rows.Count, 170);
                // With no given location, the tab whose id equals this fixed guid is used. If
                // several rows match, the last one wins, and if none does, the combo text and
                // Location stay as they were.
                if (drSelectedLocation == null)
                {
                    string defaultTabGuid = "D0AFCF60-7D0E-11D2-BAA8-0020AF740601";
                    foreach (DataRow tabRow in dtTabs.Select("Tab = '" + defaultTabGuid + "'"))
                    {
                        this._treeCombo.Text = tabRow["Name"].ToString();
                        this._treeCombo.Tag = tabRow["Tab"].ToString();
                        this._groupsInfo.Location = tabRow["Tab"].ToString();
                    }
                }
                else
                {
                    // Same "TabIndex Name" text that ParseBinderTabs gives the tree nodes, so the
                    // shown text matches a node's caption.
                    this._treeCombo.Text = drSelectedLocation["TabIndex"]?.ToString() + " " + drSelectedLocation["Name"]?.ToString();
                    this._treeCombo.Tag = drSelectedLocation["Tab"].ToString();
                    this._groupsInfo.Location = drSelectedLocation["Tab"].ToString();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Stores the binder context, lists the trial balances and selects one, which drives the
        /// whole cascade through cbxTB_SelectedValueChanged. Failures are only traced, so the
        /// caller gets no exception and _groupsInfo may be only partly filled.
        /// </summary>
        public void SetupTrialBalance(DataTable dtTB, string bid, string lfrid, string tbid, int groupinglistid)
        {
            try
            {
                // These ids must be stored before cbxTB is bound, because binding raises
                // cbxTB_SelectedValueChanged, which reaches PopulateReportsList, and that method
                // parses _lfrID and _binderID.
                this._tbid = tbid;
                this._binderID = bid;
                this._lfrID = lfrid;
                this._defaultGroupinglistIntID = groupinglistid;
                // An empty table leaves the combo, the list and _groupsInfo untouched.
                if (dtTB.Rows.Count > 0)
                {
                    this._lstTBs.Clear();
                    int tbIndex = 0;
                    int selectedTbIndex = 0;
                    TrialBalanceInfo info;
                    foreach (DataRow row in dtTB.Rows)
                    {
                        info = new TrialBalanceInfo {
                            TrialBalanceGuid = row["TrialBalanceGuid"].ToString(),
                            EETBGuid = row["ee_tbguid"].ToString(),
                            DocumentId = row["did"].ToString(),
                            Name = row["name"].ToString(),
                            Indx = row["indx"].ToString(),
                            Full_Name = row["full_name"].ToString().Trim()
                        };
                        // Every row costs one DAL lookup for the numeric trial balance and type
                        // ids, which the grouping queries and _groupsInfo need.
                        DataRow tbRow = this._reportDAL.GetTrialBalance(info.TrialBalanceGuid);
                        info.Tbid = Convert.ToInt64(tbRow["TrialBalanceIntID"]);
                        info.TbTypeid = Convert.ToInt16(tbRow["TrialBalanceTypeIntID"]);
                        // In edit mode only the trial balance already saved on the report is
                        // listed, and the loop stops there. tbIndex is not incremented for that row,
                        // so selectedTbIndex stays 0, which is its index.
                        if (this._EditMode)
                        {
                            if (this._groupsInfo.TrialBalanceIntID == Convert.ToInt64(tbRow["TrialBalanceIntID"]))
                            {
                                this._lstTBs.Add(info);
                                break;
                            }
                        }
                        else
                        {
                            this._lstTBs.Add(info);
                        }
                        // Picks the row whose document id matches tbid, ignoring case. With
                        // document ids A, B, C and tbid "b", selectedTbIndex becomes 1. When
                        // nothing matches, the first trial balance is selected.
                        if (tbid.ToUpper() == info.DocumentId.ToUpper())
                        {
                            selectedTbIndex = tbIndex;
                        }
                        tbIndex++;
                    }
                    this.cbxTB.ValueMember = "TBIntID";
                    this.cbxTB.DisplayMember = "Full_Name";
                    this.cbxTB.DataSource = this._lstTBs;
                    this.cbxTB.SelectedIndex = selectedTbIndex;
                    // Copies the selected trial balance's ids into _groupsInfo, the same fields
                    // cbxTB_SelectedValueChanged copies. SelectedValue is expected to be the
                    // TrialBalanceInfo item itself, and a null there ends in the catch below.
                    this._groupsInfo.TrialBalanceIntID = (this.cbxTB.SelectedValue as TrialBalanceInfo).Tbid;
                    this._groupsInfo.TrialBalanceTypeIntID = (this.cbxTB.SelectedValue as TrialBalanceInfo).TbTypeid;
                    this._groupsInfo.TBGuid = (this.cbxTB.SelectedValue as TrialBalanceInfo).TrialBalanceGuid;
                    this._groupsInfo.WBGuid = (this.cbxTB.SelectedValue as TrialBalanceInfo).DocumentId;
                    this._groupsInfo.EETBGuid = (this.cbxTB.SelectedValue as TrialBalanceInfo).EETBGuid;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
            }
        }

        /// <summary>
        /// When the grouping list changes in create mode, clears the selected groups and reloads
        /// the grid for the new list. In edit mode nothing is reloaded, so the grid keeps the saved
        /// report's groups.
        /// </summary>
        protected void cbxGroupingList_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                TrialBalanceInfo info = this.cbxTB.SelectedItem as TrialBalanceInfo;
                GroupingListInfo groupingListInfo = this.cbxGroupingList.SelectedItem as GroupingListInfo;
                // No list is selected, for example after SetGroupingList found no match and set
                // index -1. Groups are then reloaded with list id -1, but only in create mode and
                // only while a legacy report (index above 0) is the source.
                if (groupingListInfo == null)
                {
                    if (!this._EditMode && (this.cbxReports.SelectedIndex > 0))
                    {
                        this._groupsInfo.ListFirstLevelIndex.Clear();
                        this._groupsInfo.GroupingListIntID = -1;
                        this.PopulateGrouping(info.Tbid, -1);
                    }
                }
                else if (!this._EditMode)
                {
                    this._groupsInfo.ListFirstLevelIndex.Clear();
                    this._groupsInfo.GroupingListIntID = groupingListInfo.GroupingListIntID;
                    this.PopulateGrouping(info.Tbid, groupingListInfo.GroupingListIntID);
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Reacts to a new trial balance, in an order that matters: rename, copy its ids into
        /// _groupsInfo, tell subscribers, reload grouping lists and groups, then reload legacy
        /// reports. PopulateReportsList reads the EETBGuid set just above.
        /// </summary>
        protected void cbxTB_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                TrialBalanceInfo item = this.cbxTB.SelectedItem as TrialBalanceInfo;
                if (item != null)
                {
                    if (!this._EditMode)
                    {
                        this.SetReportName();
                    }
                    this._groupsInfo.TrialBalanceIntID = item.Tbid;
                    this._groupsInfo.TrialBalanceTypeIntID = item.TbTypeid;
                    this._groupsInfo.TBGuid = item.TrialBalanceGuid;
                    this._groupsInfo.WBGuid = item.DocumentId;
                    this._groupsInfo.EETBGuid = item.EETBGuid;
                    EventHandler eventHandler = this.EventTrialBalanceSelect;
                    if (eventHandler != null)
                    {
                        string[] args = new string[] { Convert.ToString(item.Tbid), item.Full_Name };
                        // Subscribers get a string array in the sender slot, the numeric id as
                        // text and then the full name, and receive null event args.
                        eventHandler(args, null);
                    }
                    this.PopulateGroupingList(item.Tbid);
                    this.PopulateReportsList();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Gives the tab combo keyboard control: F4 toggles the drop-down, Up and Down move one
        /// item and raise the change notification, and Enter closes the list and renotifies the
        /// current item. Setting Handled for every key stops the combo's own key handling.
        /// </summary>
        private void _treeCombo_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                int selectedIndex;
                this._treeCombo.Focus();
                if (e.KeyData == Keys.F4)
                {
                    if (!this._treeCombo.DroppedDown)
                    {
                        SendMessage(this._treeCombo.Handle.ToInt32(), CB_SHOWDROPDOWN, 1, IntPtr.Zero);
                    }
                    else
                    {
                        SendMessage(this._treeCombo.Handle.ToInt32(), CB_SHOWDROPDOWN, 0, IntPtr.Zero);
                    }
                }
                else if (e.KeyData == Keys.Down)
                {
                    selectedIndex = SendMessage(this._treeCombo.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);
                    // Bounds check for the last item. With 5 items and the selection on 4, 5 <= 4
                    // fails and nothing moves. From -1 (no selection) Down selects item 0.
                    if ((selectedIndex + 1) <= (this._treeCombo.Items.Count - 1))
                    {
                        SendMessage(this._treeCombo.Handle.ToInt32(), CB_SETCURSEL, selectedIndex + 1, IntPtr.Zero);
                        // The low word comes from the combo's handle and the high word holds
                        // CBN_SELCHANGE. The message goes to the parent window with the combo's
                        // handle in lParam.
                        int wParam = this.MakeWParam(this._treeCombo.Handle.ToInt32(), CBN_SELCHANGE);
                        SendMessage(this._treeCombo.Parent.Handle.ToInt32(), WM_COMMAND, wParam, this._treeCombo.Handle);
                    }
                }
                else if (e.KeyData == Keys.Up)
                {
                    selectedIndex = SendMessage(this._treeCombo.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);
                    // Up stops at the first item. From index 0, -1 >= 0 fails.
                    if ((selectedIndex - 1) >= 0)
                    {
                        SendMessage(this._treeCombo.Handle.ToInt32(), CB_SETCURSEL, selectedIndex - 1, IntPtr.Zero);
                        int wParam = this.MakeWParam(this._treeCombo.Handle.ToInt32(), CBN_SELCHANGE);
                        SendMessage(this._treeCombo.Parent.Handle.ToInt32(), WM_COMMAND, wParam, this._treeCombo.Handle);
                    }
                }
                else if (e.KeyData == Keys.Return)
                {
                    SendMessage(this._treeCombo.Handle.ToInt32(), CB_SHOWDROPDOWN, 0, IntPtr.Zero);
                    selectedIndex = SendMessage(this._treeCombo.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);
                    int wParam = this.MakeWParam(this._treeCombo.Handle.ToInt32(), CBN_SELCHANGE);
                    SendMessage(this._treeCombo.Parent.Handle.ToInt32(), WM_COMMAND, wParam, this._treeCombo.Handle);
                }
                else if (e.KeyData == (Keys.RButton | Keys.ShiftKey | Keys.Alt))
                {
                    this.label4.Focus();
                }
                e.Handled = true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Checks every row, records that count as the "all selected" total in _maxGroups, then
        /// regenerates the name, since a detail report's name depends on how many groups are
        /// chosen.
        /// </summary>
        private void btnSelectAll_Click(object sender, EventArgs e)
        {
            try
            {
                this.SelectGroupsInGrid(true);
                this._maxGroups = this._groupsInfo.ListFirstLevelIndex.Count;
                this.SetReportName();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void btnUnselectAll_Click(object sender, EventArgs e)
        {
            try
            {
                this.UnselectAllGroups();
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Attached in InitializeComponent to cbxTB and cbxGroupingList, before the navigation
        /// handlers added in InitializeControls. It stops typed characters from reaching the
        /// combos, so their items change only through the navigation keys or the mouse.
        /// </summary>
        private void cbx_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                e.SuppressKeyPress = true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Same keyboard scheme as _treeCombo_KeyDown, applied to the grouping list combo.
        /// </summary>
        private void cbxGroupingList_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                int selectedIndex = 0;
                this.cbxGroupingList.Focus();
                if (e.KeyData == Keys.F4)
                {
                    if (!this.cbxGroupingList.DroppedDown)
                    {
                        SendMessage(this.cbxGroupingList.Handle.ToInt32(), CB_SHOWDROPDOWN, 1, IntPtr.Zero);
                    }
                    else
                    {
                        SendMessage(this.cbxGroupingList.Handle.ToInt32(), CB_SHOWDROPDOWN, 0, IntPtr.Zero);
                    }
                }
                else if (e.KeyData == Keys.Down)
                {
                    selectedIndex = SendMessage(this.cbxGroupingList.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);
                    if ((selectedIndex + 1) <= (this.cbxGroupingList.Items.Count - 1))
                    {
                        SendMessage(this.cbxGroupingList.Handle.ToInt32(), CB_SETCURSEL, selectedIndex + 1, IntPtr.Zero);
                        int wParam = this.MakeWParam(this.cbxGroupingList.Handle.ToInt32(), CBN_SELCHANGE);
                        SendMessage(this.cbxGroupingList.Parent.Handle.ToInt32(), WM_COMMAND, wParam, this.cbxGroupingList.Handle);
                    }
                }
                else if (e.KeyData == Keys.Up)
                {
                    selectedIndex = SendMessage(this.cbxGroupingList.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);
                    if ((selectedIndex - 1) >= 0)
                    {
                        SendMessage(this.cbxGroupingList.Handle.ToInt32(), CB_SETCURSEL, selectedIndex - 1, IntPtr.Zero);
                        int wParam = this.MakeWParam(this.cbxGroupingList.Handle.ToInt32(), CBN_SELCHANGE);
                        SendMessage(this.cbxGroupingList.Parent.Handle.ToInt32(), WM_COMMAND, wParam, this.cbxGroupingList.Handle);
                    }
                }
                else if (e.KeyData == Keys.Return)
                {
                    SendMessage(this.cbxGroupingList.Handle.ToInt32(), CB_SHOWDROPDOWN, 0, IntPtr.Zero);
                    selectedIndex = SendMessage(this.cbxGroupingList.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);
                    int wParam = this.MakeWParam(this.cbxGroupingList.Handle.ToInt32(), CBN_SELCHANGE);
                    SendMessage(this.cbxGroupingList.Parent.Handle.ToInt32(), WM_COMMAND, wParam, this.cbxGroupingList.Handle);
                }
                else if (e.KeyData == (Keys.RButton | Keys.ShiftKey | Keys.Alt))
                {
                    this.label3.Focus();
                }
                e.Handled = true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Loads every field from the chosen legacy report. The defaults entry (Guid.Empty) resets
        /// to system defaults, but only after it has been shown once, as tracked by
        /// _skippedLoadFlag.
        /// </summary>
        private void cbxReports_SelectedValueChanged(object sender, EventArgs e)
        {
            try
            {
                ReportList selectedItem = this.cbxReports.SelectedItem as ReportList;
                if ((selectedItem != null) && (selectedItem.WorkpaperGuid != Guid.Empty))
                {
                    this.IsLegacyReport = true;
                    DrawingControl.SuspendDrawing(this);
                    using (var scopeWaitCursor = new ScopeWaitCursor(this))
                    using (LegacyReportExcelProperties properties3 = new LegacyReportExcelProperties(selectedItem.FilePath))
                    using (Galdalin.Engagement.BL.IContext instance = Galdalin.Engagement.BL.Context.Instance)
                    {
                        IExcelDocumentProperties response = properties3.GetDocumentProperties();
                        // The trial balance whose EETBGuid equals the report's TbGuid in Guid's
                        // default "D" text form. The exact string comparison needs EETBGuid stored
                        // in that form. FindString then selects the first combo item whose text
                        // starts with that name.
                        string full_Name = this._lstTBs.FirstOrDefault<TrialBalanceInfo>(n => n.EETBGuid == response.TbGuid.ToString()).Full_Name;
                        this.cbxTB.SelectedIndex = this.cbxTB.FindString(full_Name);
                        List<string> groups = properties3.GetGroups();
                        // The order matters. SetClassifiedReport clears IncludeSelected, and
                        // SetCurrentAndFuture may then check IncludeCF. SetCombinedGroups reads
                        // rbtnIncludeCF, so it follows them. SetGroupingList can reload and
                        // reselect the grid, so SelectGroups must come after it to keep the
                        // report's own groups.
                        this.SetClassifiedReport(response.WorkpaperType);
                        this.SetCurrentAndFuture(response);
                        // Each of these three sets its radio to true or false. Setting a radio to
                        // false checks no other, so the one whose codes match the workpaper type
                        // ends up checked. SAOLS and SACLS give summary groups, UAOLS and UACLS
                        // give subgroups, DAOLS and DACLS give detail.
                        this.SetSummaryGroup(response.WorkpaperType);
                        this.SetSubgroups(response.WorkpaperType);
                        this.SetDetail(response.WorkpaperType);
                        this.SetCombinedGroups(groups.Count);
                        this.SetGroupingList(properties3.GetGrouping());
                        this.SelectGroups(groups);
                        this.SetSettings(response);
                        // The non-trashed workpaper whose AlternateWorkpaperId equals the report's
                        // TbGuid. SetColumns takes the trial balance id and the binder's date from
                        // it.
                        IWorkpaperEntity workpaperEntity = instance.GetBinder((FileRoomGuid) Guid.Parse(this._lfrID), (BinderGuid) Guid.Parse(this._binderID)).Workpapers.Find(wp => (wp.IsTrash == false) && (wp.AlternateWorkpaperId == response.TbGuid));
                        System.Collections.Specialized.OrderedDictionary includedColumns = properties3.GetIncludedColumns();
                        this.SetColumns(includedColumns, workpaperEntity);
                        // Runs last, so the tab tree built by SetupLocation can be searched and
                        // the name uniqueness is checked against the binder.
                        this.SetReportNameAndIndexFromLegacyReport();
                    }
                    DrawingControl.ResumeDrawing(this);
                }
                else if ((selectedItem != null) && this._skippedLoadFlag)
                {
                    this.IsLegacyReport = false;
                    this.DefaultAllSettings();
                }
                // Set after the checks above. The first display of the defaults entry does
                // nothing, and later selections of it reset settings.
                if ((selectedItem != null) && (selectedItem.WorkpaperGuid == Guid.Empty))
                {
                    this._skippedLoadFlag = true;
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private void cbxTB_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                int selectedIndex = 0;
                this.cbxTB.Focus();
                if (e.KeyData == Keys.F4)
                {
                    if (!this.cbxTB.DroppedDown)
                    {
                        SendMessage(this.cbxTB.Handle.ToInt32(), CB_SHOWDROPDOWN, 1, IntPtr.Zero);
                    }
                    else
                    {
                        SendMessage(this.cbxTB.Handle.ToInt32(), CB_SHOWDROPDOWN, 0, IntPtr.Zero);
                    }
                }
                else if (e.KeyData == Keys.Down)
                {
                    selectedIndex = SendMessage(this.cbxTB.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);
                    if ((selectedIndex + 1) <= (this.cbxTB.Items.Count - 1))
                    {
                        SendMessage(this.cbxTB.Handle.ToInt32(), CB_SETCURSEL, selectedIndex + 1, IntPtr.Zero);
                        int wParam = this.MakeWParam(this.cbxTB.Handle.ToInt32(), CBN_SELCHANGE);
                        SendMessage(this.cbxTB.Parent.Handle.ToInt32(), WM_COMMAND, wParam, this.cbxTB.Handle);
                    }
                }
                else if (e.KeyData == Keys.Up)
                {
                    selectedIndex = SendMessage(this.cbxTB.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);
                    if ((selectedIndex - 1) >= 0)
                    {
                        SendMessage(this.cbxTB.Handle.ToInt32(), CB_SETCURSEL, selectedIndex - 1, IntPtr.Zero);
                        int wParam = this.MakeWParam(this.cbxTB.Handle.ToInt32(), CBN_SELCHANGE);
                        SendMessage(this.cbxTB.Parent.Handle.ToInt32(), WM_COMMAND, wParam, this.cbxTB.Handle);
                    }
                }
                else if (e.KeyData == Keys.Return)
                {
                    SendMessage(this.cbxTB.Handle.ToInt32(), CB_SHOWDROPDOWN, 0, IntPtr.Zero);
                    selectedIndex = SendMessage(this.cbxTB.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);
                    int wParam = this.MakeWParam(this.cbxTB.Handle.ToInt32(), CBN_SELCHANGE);
                    SendMessage(this.cbxTB.Parent.Handle.ToInt32(), WM_COMMAND, wParam, this.cbxTB.Handle);
                }
                else if (e.KeyData == (Keys.RButton | Keys.ShiftKey | Keys.Alt))
                {
                    this.label2.Focus();
                }
                e.Handled = true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Tells subscribers whether the report is classified by passing a bool in the sender slot.
        /// Both Checked and Indeterminate count as true. The name is regenerated only inside the
        /// subscriber check, so with no subscriber it is left unchanged.
        /// </summary>
        private void ckbxClassifiedReport_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                EventHandler eventHandler = this.EventClassifiedSelect;
                if (eventHandler != null)
                {
                    if (this.ckbxClassifiedReport.CheckState == System.Windows.Forms.CheckState.Unchecked)
                    {
                        eventHandler(false, null);
                    }
                    else
                    {
                        eventHandler(true, null);
                    }
                    if (!this._EditMode)
                    {
                        this.SetReportName();
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// The combine flag changes the detail report name ("Combined Detail" versus
        /// "&lt;Various&gt;"), so the name is rebuilt in create mode.
        /// </summary>
        private void ckbxCombineGroups_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (!this._EditMode)
                {
                    this.SetReportName();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Puts the page back to system defaults: no groups, summary by groups, include selected,
        /// the first grouping list, and the fixed SettingsControl choices below. Setting the radios
        /// here raises their handlers, which rename the report and reapply the include mode.
        /// </summary>
        private void DefaultAllSettings()
        {
            try
            {
                this._groupsInfo.ListFirstLevelIndex.Clear();
                foreach (DataGridViewRow row in (IEnumerable) this.dtgvGroups.Rows)
                {
                    row.Cells[0].Value = false;
                }
                this.rbtnSummaryG.Checked = true;
                this.ckbxCombineGroups.Checked = false;
                this.cbxTB.Enabled = true;
                this.rbtnIncludeSelected.Checked = true;
                // Selecting index 0 reloads the grid through cbxGroupingList_SelectedValueChanged
                // in create mode, which clears the group list again.
                this.cbxGroupingList.SelectedIndex = 0;
                this._settingsControl.HideEmptyGroups(false);
                this._settingsControl.HideEmptyAccounts(false);
                this._settingsControl.PrintAsBlackAndWhite(true);
                this._settingsControl.ShowWorkpaperReference(false);
                this._settingsControl.IncludeSumAg(true);
                this._settingsControl.IncludeNetIncome(true);
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Keeps _groupsInfo.ListFirstLevelIndex in step with a click on the checkbox column. Also
        /// wired to CellContentDoubleClick. Other columns are ignored.
        /// </summary>
        private void dtgvGroups_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == ((DataGridView) sender).Columns[0].Index)
                {
                    Point point = new Point(e.ColumnIndex, e.RowIndex);
                    DataGridViewCheckBoxCell cell = (DataGridViewCheckBoxCell) this.dtgvGroups[point.X, point.Y];
                    int rowIndex = cell.RowIndex;
                    // EditedFormattedValue is the state the click has just produced, before the
                    // cell commits it, so true means the row is being checked now.
                    if (Convert.ToBoolean(cell.EditedFormattedValue))
                    {
                        this._groupsInfo.ListFirstLevelIndex.Add(this.dtgvGroups["FirstLevelIndex", rowIndex].Value.ToString());
                        // A second group checked for a separate-group detail report in create mode
                        // means one name cannot be used. Name and index show "<Various>" and are
                        // locked.
                        if (((((this._groupsInfo.ListFirstLevelIndex.Count > 1) && this.rbtnIncludeSelected.Checked) && this.rbtnDetail.Checked) && (this.ckbxCombineGroups.Checked == false)) && (this._EditMode == false))
                        {
                            this.tbxRptName.Text = "<Various>";
                            this.tbxRptName.Enabled = false;
                            this.tbxRptIndex.Text = "<Various>";
                            this.tbxRptIndex.Enabled = false;
                        }
                    }
                    else
                    {
                        this._groupsInfo.ListFirstLevelIndex.Remove(this.dtgvGroups["FirstLevelIndex", rowIndex].Value.ToString());
                        // Back to one group or none for a detail report: the name is regenerated
                        // unless the user typed it, both boxes are unlocked, and the index is
                        // cleared unless it was typed.
                        if ((this._groupsInfo.ListFirstLevelIndex.Count <= 1) && (this.rbtnIncludeSelected.Checked && this.rbtnDetail.Checked))
                        {
                            TrialBalanceInfo info = this.cbxTB.SelectedItem as TrialBalanceInfo;
                            if ((info != null) && (this._EditMode == false))
                            {
                                if (!this._isReportNameManuallyChanged)
                                {
                                    this.tbxRptName.Text = info.Name + " Combined Detail LS";
                                }
                                this.tbxRptName.Enabled = true;
                                this.tbxRptIndex.Enabled = true;
                                if (!this._isReportIndexManuallyChanged)
                                {
                                    this.tbxRptIndex.Text = string.Empty;
                                }
                            }
                        }
                    }
                    // A count that no longer equals the all-selected total switches to
                    // IncludeSelected. With 10 groups all selected, unchecking one gives 9, which
                    // differs from 10, so IncludeSelected is checked and its CheckedChanged
                    // handler recounts _maxGroups.
                    if (this._groupsInfo.ListFirstLevelIndex.Count != this._maxGroups)
                    {
                        this.rbtnIncludeSelected.Checked = true;
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Clearing the selection on every change keeps rows from showing as highlighted, so only
        /// the check marks show which groups are chosen.
        /// </summary>
        private void dtgvGroups_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                this.dtgvGroups.ClearSelection();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// DACLS, SACLS and UACLS count as classified. GetCurrentAndFutureDefault tests the same
        /// three codes, so every classified legacy report also includes current and future groups.
        /// </summary>
        private bool GetClassifiedDefault(string workpaperType)
        {
            try
            {
                return (((workpaperType == "DACLS") || (workpaperType == "SACLS")) || (workpaperType == "UACLS"));
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private bool GetCurrentAndFutureDefault(string workpaperType)
        {
            try
            {
                return (((workpaperType == "DACLS") || (workpaperType == "SACLS")) || (workpaperType == "UACLS"));
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// DAOLS and DACLS select the detail report type. Any other code leaves rbtnDetail
        /// unchecked.
        /// </summary>
        private bool GetDetailDefault(string workpaperType)
        {
            try
            {
                return ((workpaperType == "DAOLS") || (workpaperType == "DACLS"));
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private bool GetSubgroupsDefault(string workpaperType)
        {
            try
            {
                return ((workpaperType == "UAOLS") || (workpaperType == "UACLS"));
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private bool GetSummaryDefault(string workpaperType)
        {
            try
            {
                return ((workpaperType == "SAOLS") || (workpaperType == "SACLS"));
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Only acts in edit mode. It re-checks the rows of the saved groups and locks every choice
        /// except the group selection, which stays editable only when the report uses "include
        /// selected".
        /// </summary>
        private void GroupsControl_Load(object sender, EventArgs e)
        {
            try
            {
                if (this._EditMode)
                {
                    GaldalinTrace.WriteLine("GroupsControl_Load : Edit Mode");
                    foreach (DataGridViewRow row in (IEnumerable) this.dtgvGroups.Rows)
                    {
                        // Rows match on the FirstLevelIndex text stored in _groupsInfo. The grid
                        // must already hold the groups, loaded through SetupTrialBalance, for any
                        // row to be checked.
                        if (this._groupsInfo.ListFirstLevelIndex.Contains(Convert.ToString(row.Cells["FirstLevelIndex"].Value)))
                        {
                            row.Cells[0].Value = true;
                        }
                    }
                    this.pnlReports.Enabled = false;
                    this.pnlReports.Visible = false;
                    this.cbxTB.Enabled = false;
                    this.tbxRptName.Enabled = false;
                    this.tbxRptIndex.Enabled = false;
                    this._treeCombo.Enabled = false;
                    this.cbxGroupingList.Enabled = false;
                    this.ckbxClassifiedReport.Enabled = false;
                    this.rbtnIncludeSelected.Enabled = false;
                    this.rbtnIncludeCF.Enabled = false;
                    this.rbtnSummaryG.Enabled = false;
                    this.rbtnSummarySG.Enabled = false;
                    this.rbtnDetail.Enabled = false;
                    this.ckbxCombineGroups.Enabled = false;
                    if (this.rbtnIncludeSelected.Checked)
                    {
                        this.btnUnselectAll.Enabled = true;
                        this.btnSelectAll.Enabled = true;
                        this.dtgvGroups.Enabled = true;
                    }
                    else
                    {
                        this.btnUnselectAll.Enabled = false;
                        this.btnSelectAll.Enabled = false;
                        this.dtgvGroups.Enabled = false;
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Wired to both include radios, so a switch between them can run it twice. Each run acts
        /// on whichever radio in gbxAG is checked at that moment and records the resulting
        /// selection size as the all-selected total.
        /// </summary>
        private void IncludeCurrentAndFuture_CheckChanged(object sender, EventArgs e)
        {
            try
            {
                this.SelectAllGroups();
                this._maxGroups = this._groupsInfo.ListFirstLevelIndex.Count;
                if (this.rbtnIncludeCF.Checked)
                {
                    // Ticks every row for include current and future. In edit mode SelectAllGroups
                    // leaves the grid alone, so this is where those rows get their marks, though
                    // the index list stays as saved.
                    foreach (DataGridViewRow row in (IEnumerable) this.dtgvGroups.Rows)
                    {
                        row.Cells[0].Value = true;
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Copies the saved name and index into the boxes and attaches the navigation key handlers.
        /// Create mode starts with "include selected" and summary by groups. Edit mode maps
        /// IncludeGroup 1 to selected and anything else to current and future, and SummaryType 1 to
        /// groups, 2 to subgroups and anything else to detail.
        /// </summary>
        private void InitializeControls()
        {
            try
            {
                this.tbxRptName.Text = this._groupsInfo.Name;
                this.tbxRptIndex.Text = this._groupsInfo.Index;
                // These are added after cbx_KeyDown, which InitializeComponent attached, so for
                // cbxTB and cbxGroupingList the key press is suppressed first and the navigation
                // runs second.
                this.cbxTB.KeyDown += new KeyEventHandler(this.cbxTB_KeyDown);
                this.cbxGroupingList.KeyDown += new KeyEventHandler(this.cbxGroupingList_KeyDown);
                this._treeCombo.KeyDown += new KeyEventHandler(this._treeCombo_KeyDown);
                if (!this._EditMode)
                {
                    this.rbtnIncludeSelected.Checked = true;
                    this.rbtnSummaryG.Checked = true;
                }
                else
                {
                    if (this._groupsInfo.IncludeGroup == 1)
                    {
                        this.rbtnIncludeSelected.Checked = true;
                    }
                    else
                    {
                        this.rbtnIncludeCF.Checked = true;
                    }
                    if (this._groupsInfo.SummaryType == 1)
                    {
                        this.rbtnSummaryG.Checked = true;
                    }
                    else if (this._groupsInfo.SummaryType == 2)
                    {
                        this.rbtnSummarySG.Checked = true;
                    }
                    else
                    {
                        this.rbtnDetail.Checked = true;
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Packs two 16-bit values into one int, with the low word from loWord and the high word
        /// from hiWord. For loWord 0x12345 and hiWord 1 the result is 0x2345 + 0x10000 = 0x12345. A
        /// hiWord of 0x8000 or more sets the sign bit, and the result is negative.
        /// </summary>
        private int MakeWParam(int loWord, int hiWord)
        {
            try
            {
                return ((loWord & 0xffff) + ((hiWord & 0xffff) << 0x10));
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Loads the groups of grouping list glid for trial balance tbid into the grid, then
        /// applies the current include mode through SelectAllGroups. Callers clear
        /// ListFirstLevelIndex first where a fresh selection is needed.
        /// </summary>
        private void PopulateGrouping(long tbid, int glid)
        {
            try
            {
                DataTable table = this._reportDAL.GetGrouping(tbid, glid);
                this._lstGrouping.Clear();
                foreach (DataRow row in table.Rows)
                {
                    GroupingInfo item = new GroupingInfo {
                        Group = Convert.ToInt32(row["GroupingIntID"]),
                        FirstLevelIndex = row["FirstLevelIndex"].ToString(),
                        Description = row["Name"].ToString()
                    };
                    this._lstGrouping.Add(item);
                }
                // First load only. The grid is bound, and the columns generated from GroupingInfo
                // at that moment stay, since AutoGenerateColumns is switched off only afterwards.
                // Later loads just refresh the rows.
                if (this._bindSource == null)
                {
                    this._bindSource = new BindingSource {
                        DataSource = this._lstGrouping,
                        Sort = "Group ASC"
                    };
                    this.dtgvGroups.DataSource = this._bindSource;
                    this.dtgvGroups.AutoGenerateColumns = false;
                    this.dtgvGroups.AllowUserToAddRows = false;
                    this.dtgvGroups.RowHeadersVisible = false;
                    DataGridViewCheckBoxColumn column = new DataGridViewCheckBoxColumn {
                        Name = "   ",
                        AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells,
                        FlatStyle = FlatStyle.Standard,
                        ThreeState = false,
                        CellTemplate = new DataGridViewCheckBoxCell()
                    };
                    // The checkbox column is inserted at index 0, which is why the rest of the
                    // class reads a row's check state from Cells[0].
                    this.dtgvGroups.Columns.Insert(0, column);
                    this.dtgvGroups.Columns["Group"].Visible = false;
                    this.dtgvGroups.Columns["FirstLevelIndex"].ReadOnly = true;
                    this.dtgvGroups.Columns["FirstLevelIndex"].HeaderText = "Group";
                    this.dtgvGroups.Columns["Description"].ReadOnly = true;
                    this.dtgvGroups.Columns[this.dtgvGroups.Columns.Count - 1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                }
                else
                {
                    this._bindSource.ResetBindings(false);
                }
                // Reapplies include mode to the new rows. Under current and future in create mode,
                // every new row is checked and recorded.
                this.SelectAllGroups();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// Reloads the grouping lists for tbid and picks one. The order is the id given to
        /// SetupTrialBalance, then the list saved in _groupsInfo, then the first list, and the
        /// groups are loaded for the chosen one. An empty result selects nothing and leaves the
        /// grid as it was.
        /// </summary>
        private void PopulateGroupingList(long tbid)
        {
            try
            {
                if (!this._EditMode)
                {
                    this.rbtnIncludeSelected.Checked = true;
                }
                DataTable groupingList = this._reportDAL.GetGroupingList(tbid);
                this._lstGroupingList.Clear();
                foreach (DataRow row in groupingList.Rows)
                {
                    GroupingListInfo item = new GroupingListInfo {
                        GroupingListIntID = Convert.ToInt32(row["GroupingListIntID"]),
                        Name = row["Name"].ToString()
                    };
                    this._lstGroupingList.Add(item);
                }
                if (this._bindGroupingList == null)
                {
                    this._bindGroupingList = new BindingSource {
                        DataSource = this._lstGroupingList
                    };
                    this.cbxGroupingList.ValueMember = "GroupingListIntID";
                    this.cbxGroupingList.DisplayMember = "Name";
                    this.cbxGroupingList.DataSource = this._bindGroupingList;
                }
                else
                {
                    this._bindGroupingList.ResetBindings(false);
                }
                // Assigning the FindIndex result, which is -1 when there is no match, clears the
                // selection. Any assignment here also raises cbxGroupingList_SelectedValueChanged,
                // which in create mode loads the groups as well.
                this.cbxGroupingList.SelectedIndex = this._lstGroupingList.FindIndex(param => param.GroupingListIntID == this._defaultGroupinglistIntID);
                if (this.cbxGroupingList.SelectedIndex != -1)
                {
                    this.PopulateGrouping(tbid, this._defaultGroupinglistIntID);
                }
                else
                {
                    // With ids [5, 7, 9] and a saved id of 9, index 2 is selected and list 9
                    // loaded. A saved id of 5 gives index 0, which fails the check below, but the
                    // next branch then selects index 0 and loads list 5 anyway.
                    this.cbxGroupingList.SelectedIndex = this._lstGroupingList.FindIndex(param => param.GroupingListIntID == this._groupsInfo.GroupingListIntID);
                    if (this.cbxGroupingList.SelectedIndex > 0)
                    {
                        this.PopulateGrouping(tbid, this._groupsInfo.GroupingListIntID);
                    }
                    else if (this.cbxGroupingList.Items.Count > 0)
                    {
                        this.cbxGroupingList.SelectedIndex = 0;
                        this.PopulateGrouping(tbid, (this.cbxGroupingList.Items[0] as GroupingListInfo).GroupingListIntID);
                    }
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                throw;
            }
        }

        /// <summary>
        /// When detail becomes the type: rename in create mode, store SummaryType 3, allow
        /// combining groups unless current and future is included, and pass the type to subscribers
        /// as a boxed int in the sender slot.
        /// </summary>
        private void rbtnDetail_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.rbtnDetail.Checked)
                {
                    if (!this._EditMode)
                    {
                        this.SetReportName();
                    }
                    EventHandler eventHandler = this.EventReportTypeSelect;
                    this._groupsInfo.SummaryType = 3;
                    if (!this.rbtnIncludeCF.Checked)
                    {
                        this.ckbxCombineGroups.Enabled = true;
                    }
                    if (eventHandler != null)
                    {
                        eventHandler(3, null);
                    }
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Summary by groups stores SummaryType 1 and disables combining. The subgroup handler
        /// below does the same with 2. InitializeControls reads these values back.
        /// </summary>
        private void rbtnSummaryG_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.rbtnSummaryG.Checked)
                {
                    if (!this._EditMode)
                    {
                        this.SetReportName();
                    }
                    EventHandler eventHandler = this.EventReportTypeSelect;
                    this._groupsInfo.SummaryType = 1;
                    this.ckbxCombineGroups.Enabled = false;
                    if (eventHandler != null)
                    {
                        eventHandler(1, null);
                    }
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private void rbtnSummarySG_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.rbtnSummarySG.Checked)
                {
                    if (!this._EditMode)
                    {
                        this.SetReportName();
                    }
                    EventHandler eventHandler = this.EventReportTypeSelect;
                    this._groupsInfo.SummaryType = 2;
                    this.ckbxCombineGroups.Enabled = false;
                    if (eventHandler != null)
                    {
                        eventHandler(2, null);
                    }
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Despite its name, applies the checked include radio. "Selected" stores IncludeGroup 1,
        /// unticks and disables Classified and unlocks the grid. "Current and future" stores 2,
        /// ticks every row in create mode and forces Combine groups on and locked. With no radio
        /// checked nothing changes.
        /// </summary>
        private void SelectAllGroups()
        {
            try
            {
                RadioButton checkedRadioButton = this.gbxAG.Controls.OfType<RadioButton>().FirstOrDefault<RadioButton>(r => r.Checked);
                if (checkedRadioButton != null)
                {
                    if (checkedRadioButton.Name == "rbtnIncludeSelected")
                    {
                        this._groupsInfo.IncludeGroup = 1;
                        this.ckbxClassifiedReport.CheckState = System.Windows.Forms.CheckState.Unchecked;
                        this.ckbxClassifiedReport.Enabled = false;
                        this.dtgvGroups.Enabled = true;
                        this.btnSelectAll.Enabled = true;
                        this.btnUnselectAll.Enabled = true;
                        // Combining applies only to detail reports, so in create mode it is
                        // enabled for detail and disabled for either summary type. In edit mode
                        // its enabled state is left as it is.
                        if (!this.rbtnSummaryG.Checked && !this.rbtnSummarySG.Checked)
                        {
                            if (!this._EditMode)
                            {
                                this.ckbxCombineGroups.Enabled = true;
                            }
                        }
                        else if (!this._EditMode)
                        {
                            this.ckbxCombineGroups.Enabled = false;
                        }
                    }
                    else if (checkedRadioButton.Name == "rbtnIncludeCF")
                    {
                        if (!this._EditMode)
                        {
                            this.SelectGroupsInGrid(checkedRadioButton.Checked);
                            this.ckbxClassifiedReport.Enabled = true;
                        }
                        this._groupsInfo.IncludeGroup = 2;
                        this.ckbxCombineGroups.Checked = true;
                        this.ckbxCombineGroups.Enabled = false;
                    }
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sets every row's checkbox to check and rebuilds ListFirstLevelIndex to match: all
        /// FirstLevelIndex values when true, empty when false.
        /// </summary>
        private void SelectGroupsInGrid(bool check)
        {
            try
            {
                this._groupsInfo.ListFirstLevelIndex.Clear();
                foreach (DataGridViewRow row in (IEnumerable) this.dtgvGroups.Rows)
                {
                    (row.Cells[0] as DataGridViewCheckBoxCell).Value = check;
                    if (check)
                    {
                        this._groupsInfo.ListFirstLevelIndex.Add(Convert.ToString(row.Cells["FirstLevelIndex"].Value));
                    }
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A classified legacy report unticks IncludeSelected. That checks no other radio, and
        /// SetCurrentAndFuture, called next, decides whether current and future is checked.
        /// </summary>
        private void SetClassifiedReport(string workpaperType)
        {
            try
            {
                bool isClassified = this.GetClassifiedDefault(workpaperType);
                this.ckbxClassifiedReport.Checked = isClassified;
                this.rbtnIncludeSelected.Checked = !isClassified;
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Rebuilds the report's column choices from the legacy report's included columns and hands
        /// them to the FormatColumnsControl. Each entry's Name must parse as a short column id.
        /// Entries with no matching non-computed column of the trial balance are skipped.
        /// </summary>
        private void SetColumns(System.Collections.Specialized.OrderedDictionary includedColumns, IWorkpaperEntity workpaperEntity)
        {
            try
            {
                List<SelectedColumnInfo> selectedColumns = new List<SelectedColumnInfo>();
                using (Galdalin.TrialBalance.BL.IContext context = Galdalin.TrialBalance.BL.Context.Instance)
                {
                    List<IColumnEntity> columns = context.GetTrialBalance((Galdalin.TrialBalance.Infrastructure.TrialBalanceGuid)((EntityGuid)workpaperEntity.TrialBalanceId).Guid).Columns.ToList<IColumnEntity>();
                    foreach (CellInfo info in includedColumns.Values)
                    {
                        IColumnEntity balTypePeriodEntity = (from c in columns where c.BalanceType.Category != BalanceTypeCategory.Computed select c).FirstOrDefault<IColumnEntity>(i => i.Id == short.Parse(info.Name));
                        if (balTypePeriodEntity != null)
                        {
                            SelectedColumnInfo item = new SelectedColumnInfo();
                            string formula = info.Formula;
                            item.Name = balTypePeriodEntity.Description;
                            item.Abbrev = balTypePeriodEntity.Abbreviation;
                            item.Formula = formula;
                            item.BalanceTypePeriodMappingIntID = balTypePeriodEntity.Id;
                            item.BalanceTypeIntID = balTypePeriodEntity.BalanceType.BalanceTypeIntId;
                            item.IsVariance = balTypePeriodEntity.BalanceType.Category == BalanceTypeCategory.Variance;
                            if (balTypePeriodEntity.BalanceType.Category == BalanceTypeCategory.Variance)
                            {
                                item.VariancePercent = balTypePeriodEntity.VarianceType == VarianceType.VarianceType1;
                                // Absolute variance is marked when the formula contains an
                                // uppercase "A". The ordinal Contains does not match a lowercase
                                // one.
                                item.VarianceAbsolute = formula.Contains("A") ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
                                if (!string.IsNullOrEmpty(formula))
                                {
                                    // The two column ids sit between "(" and "," and between ","
                                    // and ")". For "(12,4)", start is 1, the comma is at 3 and ")"
                                    // at 5, giving 12 and 4. A part that fails to parse leaves
                                    // that id at 0.
                                    int startIndex = formula.IndexOf("(", StringComparison.Ordinal) + 1;
                                    int index = formula.IndexOf(",", StringComparison.Ordinal);
                                    int closeIndex = formula.IndexOf(")", StringComparison.InvariantCultureIgnoreCase);
                                    short varianceColumn1 = 0;
                                    short.TryParse(formula.Substring(startIndex, index - startIndex), out varianceColumn1);
                                    short varianceColumn2 = 0;
                                    short.TryParse(formula.Substring(index + 1, closeIndex - (index + 1)), out varianceColumn2);
                                    item.VarianceColumn1 = varianceColumn1;
                                    item.VarianceColumn2 = varianceColumn2;
                                    // Variance types 1 and 2 store the threshold as a percentage
                                    // threshold, and every other variance type stores it in
                                    // VarianceDT.
                                    if ((balTypePeriodEntity.VarianceType == VarianceType.VarianceType1) || (balTypePeriodEntity.VarianceType == VarianceType.VarianceType2))
                                    {
                                        item.VariancePT = info.VarienceThreshold;
                                    }
                                    else
                                    {
                                        item.VarianceDT = info.VarienceThreshold;
                                    }
                                }
                            }
                            // The period is the prior period's end date. Without one, the binder's
                            // CpeDate is used, and without that, the OLE Automation base date from
                            // FromOADate(0). The "/" in the format is the current culture's date
                            // separator.
                            if (balTypePeriodEntity.PriorPeriod != null)
                            {
                                item.Period = balTypePeriodEntity.PriorPeriod.EndDate.ToString("M/d/yyyy");
                            }
                            else
                            {
                                DateTime dateTime = ((workpaperEntity.Binder != null) && workpaperEntity.Binder.CpeDate.HasValue) ? workpaperEntity.Binder.CpeDate.Value : System.DateTime.FromOADate(0.0);
                                item.Period = dateTime.ToString("M/d/yyyy");
                            }
                            selectedColumns.Add(item);
                        }
                    }
                }
                this._formatColumnsControl.UpdateSelectedColumnsForReport(selectedColumns);
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Combine groups is ticked when current and future is included or more than one group is
        /// chosen. With 2 groups it is ticked, and with 1 it is cleared unless IncludeCF is
        /// checked.
        /// </summary>
        private void SetCombinedGroups(int selectedGroupCount)
        {
            try
            {
                if (this.rbtnIncludeCF.Checked || (selectedGroupCount > 1))
                {
                    this.ckbxCombineGroups.Checked = true;
                }
                else
                {
                    this.ckbxCombineGroups.Checked = false;
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Current and future is checked for the classified codes or when the report's IncludeAll
        /// is true, and a null IncludeAll counts as false. Only the classified codes force Combine
        /// groups on here.
        /// </summary>
        private void SetCurrentAndFuture(IExcelDocumentProperties request)
        {
            try
            {
                bool includeCurrentAndFuture = this.GetCurrentAndFutureDefault(request.WorkpaperType);
                this.rbtnIncludeCF.Checked = includeCurrentAndFuture || (request.IncludeAll.HasValue && request.IncludeAll.Value);
                if (includeCurrentAndFuture)
                {
                    this.ckbxCombineGroups.Checked = true;
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private void SetDetail(string workpaperType)
        {
            try
            {
                this.rbtnDetail.Checked = this.GetDetailDefault(workpaperType);
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Selects the report's grouping list, or clears the selection (index -1) when the id is
        /// not in the list. The change handler then reloads the grid in create mode.
        /// </summary>
        private void SetGroupingList(int groupingListId)
        {
            try
            {
                this.cbxGroupingList.SelectedIndex = this._lstGroupingList.FindIndex(param => param.GroupingListIntID == groupingListId);
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Generates the default report name from the trial balance name and the chosen type and
        /// stores the matching worksheet name in _groupsInfo. Typed names are kept. In create mode
        /// the result is then cut to 64 characters and made unique in the binder.
        /// </summary>
        private void SetReportName()
        {
            try
            {
                TrialBalanceInfo selectedItem = this.cbxTB.SelectedItem as TrialBalanceInfo;
                if (selectedItem != null)
                {
                    if (!this._EditMode)
                    {
                        this.tbxRptName.Enabled = true;
                    }
                    else
                    {
                        this.tbxRptName.Enabled = false;
                        this.tbxRptIndex.Enabled = false;
                    }
                    if (this.rbtnSummaryG.Checked)
                    {
                        // A "<Various>" name is left by a multi-group detail selection. Switching
                        // to a summary type replaces it with the plain summary name and unlocks
                        // the index.
                        if (this.tbxRptName.Text != "<Various>")
                        {
                            if (!this.rbtnIncludeSelected.Checked && this.ckbxClassifiedReport.Checked)
                            {
                                if (!this._isReportNameManuallyChanged)
                                {
                                    this.tbxRptName.Text = selectedItem.Name + " Summary Classified LS";
                                }
                                this._groupsInfo.ReportWorkSheetName = "Classified Group Summary";
                            }
                            else
                            {
                                if (!this._isReportNameManuallyChanged)
                                {
                                    this.tbxRptName.Text = selectedItem.Name + " Summary LS";
                                }
                                this._groupsInfo.ReportWorkSheetName = "Account Group Summary";
                            }
                        }
                        else
                        {
                            if (!this._isReportNameManuallyChanged)
                            {
                                this.tbxRptName.Text = selectedItem.Name + " Summary LS";
                            }
                            this._groupsInfo.ReportWorkSheetName = "Account Group Summary";
                            if (!this._EditMode)
                            {
                                this.tbxRptIndex.Enabled = true;
                                if (!this._isReportIndexManuallyChanged)
                                {
                                    this.tbxRptIndex.Text = string.Empty;
                                }
                            }
                        }
                    }
                    else if (this.rbtnSummarySG.Checked)
                    {
                        if (this.tbxRptName.Text != "<Various>")
                        {
                            if (!this.rbtnIncludeSelected.Checked && this.ckbxClassifiedReport.Checked)
                            {
                                if (!this._isReportNameManuallyChanged)
                                {
                                    this.tbxRptName.Text = selectedItem.Name + " Subgroup Classified LS";
                                }
                                this._groupsInfo.ReportWorkSheetName = "Classified Sub-Group Summary";
                            }
                            else
                            {
                                if (!this._isReportNameManuallyChanged)
                                {
                                    this.tbxRptName.Text = selectedItem.Name + " Subgroup LS";
                                }
                                this._groupsInfo.ReportWorkSheetName = "Account Sub-Group Summary";
                            }
                        }
                        else
                        {
                            if (!this._isReportNameManuallyChanged)
                            {
                                this.tbxRptName.Text = selectedItem.Name + " Subgroup LS";
                            }
                            this._groupsInfo.ReportWorkSheetName = "Account Sub-Group Summary";
                            if (!this._EditMode)
                            {
                                this.tbxRptIndex.Enabled = true;
                                if (!this._isReportIndexManuallyChanged)
                                {
                                    this.tbxRptIndex.Text = string.Empty;
                                }
                            }
                        }
                    }
                    else if (this.rbtnDetail.Checked)
                    {
                        // A detail report on two or more selected groups: combined gives one
                        // "Combined Detail" name, and separate groups give "<Various>". In the
                        // "<Various>" case both manual flags are cleared, so a later name is
                        // generated again.
                        if (this.rbtnIncludeSelected.Checked && (this._groupsInfo.ListFirstLevelIndex.Count > 1))
                        {
                            if (this.ckbxCombineGroups.Checked)
                            {
                                if (!this._isReportNameManuallyChanged)
                                {
                                    this.tbxRptName.Text = selectedItem.Name + " Combined Detail LS";
                                }
                                if (!this._EditMode)
                                {
                                    this.tbxRptName.Enabled = true;
                                    this.tbxRptIndex.Enabled = true;
                                    if (!this._isReportIndexManuallyChanged)
                                    {
                                        this.tbxRptIndex.Text = string.Empty;
                                    }
                                }
                            }
                            else if (!this._EditMode)
                            {
                                this.tbxRptName.Text = "<Various>";
                                this.tbxRptIndex.Text = "<Various>";
                                this.tbxRptName.Enabled = false;
                                this.tbxRptIndex.Enabled = false;
                                this._isReportNameManuallyChanged = false;
                                this._isReportIndexManuallyChanged = false;
                            }
                            this._groupsInfo.ReportWorkSheetName = "Account Group Details";
                        }
                        else
                        {
                            if (!this.rbtnIncludeSelected.Checked && this.ckbxClassifiedReport.Checked)
                            {
                                if (!this._isReportNameManuallyChanged)
                                {
                                    this.tbxRptName.Text = selectedItem.Name + " Combined Detail Classified LS";
                                }
                                this._groupsInfo.ReportWorkSheetName = "Classified Detail Summary";
                            }
                            else if (!this._EditMode)
                            {
                                if (!this._isReportNameManuallyChanged)
                                {
                                    this.tbxRptName.Text = selectedItem.Name + " Combined Detail LS";
                                }
                                this._groupsInfo.ReportWorkSheetName = "Account Group Details";
                            }
                            if (!this._EditMode)
                            {
                                this.tbxRptIndex.Enabled = true;
                                if (!this._isReportIndexManuallyChanged)
                                {
                                    this.tbxRptIndex.Text = string.Empty;
                                }
                            }
                        }
                    }
                    // Only generated names in create mode are checked. "<Various>" is skipped
                    // because it is not the final name.
                    if (!this._EditMode && (this.tbxRptName.Text != "<Various>"))
                    {
                        // Every Text assignment below raises tbxRptName_TextChanged, which
                        // recomputes the manual flag from Modified. The value saved here is
                        // restored afterwards so the uniqueness step does not change it.
                        bool wasManuallyChanged = this._isReportNameManuallyChanged;
                        if (this.tbxRptName.Text.Length > 0x40)
                        {
                            this.tbxRptName.Text = this.tbxRptName.Text.Substring(0, 0x40);
                        }
                        LocalAdminDAL ldal = new LocalAdminDAL();
                        ldal.Connect();
                        if (!ldal.IsWorkpaperUnique(this._binderID, this._lfrID, this.tbxRptName.Text))
                        {
                            string baseName = this.tbxRptName.Text;
                            int suffix = 1;
                            // Tries suffixes from 2 upward until the binder accepts the name. A
                            // 62-character base with suffix 2 fits (62 + 1 <= 63) and becomes base
                            // + " 2". A 63-character base fails that test and is cut to 61
                            // characters before " 2" is added, giving 63 characters.
                            while (!ldal.IsWorkpaperUnique(this._binderID, this._lfrID, this.tbxRptName.Text))
                            {
                                suffix++;
                                int length = baseName.Length;
                                int suffixLength = suffix.ToString().Length;
                                if ((length + suffixLength) <= 0x3f)
                                {
                                    this.tbxRptName.Text = baseName + " " + suffix.ToString();
                                }
                                else if ((length + suffixLength) > 0x3f)
                                {
                                    this.tbxRptName.Text = baseName.Substring(0, 0x3f - (suffixLength + 1)) + " " + suffix.ToString();
                                }
                            }
                        }
                        ldal.dbClose();
                        this._isReportNameManuallyChanged = wasManuallyChanged;
                    }
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Names the new report after the chosen legacy report with a numeric suffix, copies its
        /// index and tab location, then raises the suffix until the binder accepts the name. For a
        /// report named X, "X 1" is tried first, then "X 2" and so on, using the same length rule
        /// as SetReportName.
        /// </summary>
        private void SetReportNameAndIndexFromLegacyReport()
        {
            try
            {
                ReportList selectedItem = this.cbxReports.SelectedItem as ReportList;
                string name = selectedItem.Name;
                int suffix = 1;
                this.tbxRptName.Text = name + " " + suffix.ToString();
                this.tbxRptIndex.Text = selectedItem.Index;
                // The tab id is given in the lowercase "D" form, and node names must equal it
                // exactly to be found.
                this.SetTabLocationFromLegacyReport(this._treeCombo.TreeView.Nodes, selectedItem.TabLocationGuid.ToString("D"));
                LocalAdminDAL ldal = new LocalAdminDAL();
                ldal.Connect();
                while (!ldal.IsWorkpaperUnique(this._binderID, this._lfrID, this.tbxRptName.Text))
                {
                    suffix++;
                    int length = name.Length;
                    int suffixLength = suffix.ToString().Length;
                    if ((length + suffixLength) <= 0x3f)
                    {
                        this.tbxRptName.Text = name + " " + suffix.ToString();
                    }
                    else if ((length + suffixLength) > 0x3f)
                    {
                        this.tbxRptName.Text = name.Substring(0, 0x3f - (suffixLength + 1)) + " " + suffix.ToString();
                    }
                }
                ldal.dbClose();
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Copies the legacy report's display settings, with any null flag becoming false. The
        /// enabled state of the sum and net income options then follows the workpaper type: the
        /// three classified codes disable net income, SAOLS disables the sum option, and every
        /// other code enables both.
        /// </summary>
        private void SetSettings(IExcelDocumentProperties settings)
        {
            try
            {
                this._settingsControl.HideEmptyGroups(settings.Settings.HideEmptyGroups.HasValue && settings.Settings.HideEmptyGroups.Value);
                this._settingsControl.HideEmptyAccounts(settings.Settings.HideEmptyAccounts.HasValue && settings.Settings.HideEmptyAccounts.Value);
                this._settingsControl.PrintAsBlackAndWhite(settings.Settings.PrintAsBlackAndWhite.HasValue && settings.Settings.PrintAsBlackAndWhite.Value);
                this._settingsControl.ShowWorkpaperReference(settings.Settings.ShowWorkpaperReference.HasValue && settings.Settings.ShowWorkpaperReference.Value);
                this._settingsControl.IncludeSumAg(settings.Settings.IncludeSumAg.HasValue && settings.Settings.IncludeSumAg.Value);
                this._settingsControl.IncludeNetIncome(settings.Settings.IncludeNetIncome.HasValue && settings.Settings.IncludeNetIncome.Value);
                if (settings.WorkpaperType == "DAOLS")
                {
                    this._settingsControl.EnableSumAg(true);
                    this._settingsControl.EnableNetIncome(true);
                }
                else if (settings.WorkpaperType == "SAOLS")
                {
                    this._settingsControl.EnableSumAg(false);
                    this._settingsControl.EnableNetIncome(true);
                }
                else if (settings.WorkpaperType == "UAOLS")
                {
                    this._settingsControl.EnableSumAg(true);
                    this._settingsControl.EnableNetIncome(true);
                }
                else if (settings.WorkpaperType == "DACLS")
                {
                    this._settingsControl.EnableNetIncome(false);
                    this._settingsControl.EnableSumAg(true);
                }
                else if (settings.WorkpaperType == "SACLS")
                {
                    this._settingsControl.EnableNetIncome(false);
                    this._settingsControl.EnableSumAg(true);
                }
                else if (settings.WorkpaperType == "UACLS")
                {
                    this._settingsControl.EnableNetIncome(false);
                    this._settingsControl.EnableSumAg(true);
                }
                else
                {
                    this._settingsControl.EnableSumAg(true);
                    this._settingsControl.EnableNetIncome(true);
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private void SetSubgroups(string workpaperType)
        {
            try
            {
                this.rbtnSummarySG.Checked = this.GetSubgroupsDefault(workpaperType);
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private void SetSummaryGroup(string workpaperType)
        {
            try
            {
                this.rbtnSummaryG.Checked = this.GetSummaryDefault(workpaperType);
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Depth-first search of the tab tree for the node whose key equals the tab id. The match
        /// sets the combo text and tag and _groupsInfo.Location. The break ends only the current
        /// level, so parent levels keep iterating their remaining siblings.
        /// </summary>
        private void SetTabLocationFromLegacyReport(TreeNodeCollection treeNodes, string tabLocationGuid)
        {
            try
            {
                foreach (TreeNode node in treeNodes)
                {
                    if (node.Name == tabLocationGuid)
                    {
                        this._treeCombo.Text = node.Text;
                        this._treeCombo.Tag = node.Name;
                        this._groupsInfo.Location = node.Name;
                        break;
                    }
                    this.SetTabLocationFromLegacyReport(node.Nodes, tabLocationGuid);
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private void tbxRptIndex_ModifiedChanged(object sender, EventArgs e)
        {
            try
            {
                this._isReportIndexManuallyChanged = true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Stores every index edit in _groupsInfo. Modified is true only after user typing, so the
        /// manual flag follows whether the current text came from the user.
        /// </summary>
        private void tbxRptIndex_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this._groupsInfo.Index = this.tbxRptIndex.Text;
                if (this.tbxRptIndex.Modified)
                {
                    this._isReportIndexManuallyChanged = true;
                }
                else
                {
                    this._isReportIndexManuallyChanged = false;
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private void tbxRptName_ModifiedChanged(object sender, EventArgs e)
        {
            try
            {
                this._isReportNameManuallyChanged = true;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Stores every name edit in _groupsInfo and shows the red asterisk when the name is empty
        /// or only whitespace. The manual flag is set from Modified, as for the index.
        /// </summary>
        private void tbxRptName_TextChanged(object sender, EventArgs e)
        {
            try
            {
                this._groupsInfo.Name = this.tbxRptName.Text;
                this.lblError.Visible = string.IsNullOrEmpty(this._groupsInfo.Name.Trim());
                if (this.tbxRptName.Modified)
                {
                    this._isReportNameManuallyChanged = true;
                }
                else
                {
                    this._isReportNameManuallyChanged = false;
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// The tree combo passes the selected tab id as the sender. A sender that is not a string
        /// sets Location to null.
        /// </summary>
        private void treeCombo_EventItemSelect(object sender, EventArgs e)
        {
            try
            {
                this._groupsInfo.Location = sender as string;
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Clears every check and the index list, then checks "include selected", whose handler
        /// records zero as the all-selected total, and renames the report in create mode. Errors
        /// are shown here, so btnUnselectAll_Click never receives one.
        /// </summary>
        private void UnselectAllGroups()
        {
            try
            {
                this.SelectGroupsInGrid(false);
                this.rbtnIncludeSelected.Checked = true;
                if (!this._EditMode)
                {
                    this.SetReportName();
                }
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException(exception);
                MessageBox.Show(exception.Message, "Audit Workbench", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// The three events carry their value in the sender slot and pass null event args: a bool
        /// for classified, an int of 1, 2 or 3 for the report type, and a string array for the
        /// trial balance.
        /// </summary>
        public event EventHandler EventClassifiedSelect;

        public event EventHandler EventReportTypeSelect;

        public event EventHandler EventTrialBalanceSelect;

        /// <summary>
        /// Adds a child with key rootId and text nodeValue under the node whose key is parentId,
        /// searching recursively below treeNode. When no such node exists the tab is not added, so
        /// parents must come before their children in the table.
        /// </summary>
        private void AddSubTab(TreeNode treeNode, string parentId, string rootId, string nodeValue)
        {
            try
            {
                if (parentId == treeNode.Name)
                {
                    treeNode.Nodes.Add(rootId, nodeValue);
                }
                else if (treeNode.Nodes.Count > 0)
                {
                    foreach (TreeNode node in treeNode.Nodes)
                    {
                        if (parentId == node.Name)
                        {
                            node.Nodes.Add(rootId, nodeValue);
                            break;
                        }
                        this.AddSubTab(node, parentId, rootId, nodeValue);
                    }
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private void ParseTab(CustomTreeViewCombo treeCombo, string parentId, string rootId, string nodeValue)
        {
            // Rows whose ParentTab equals the literal compared here, and the first row added to an
            // empty tree, become root nodes. Every other row is handed to AddSubTab once for each
            // root.
            if ((parentId == "00000000-0000-0000-0000-000000000000") || (treeCombo.TreeView.Nodes.Count == 0))
            {
                treeCombo.TreeView.Nodes.Add(rootId, nodeValue);
            }
            else
            {
                foreach (TreeNode node in treeCombo.TreeView.Nodes)
                {
                    this.AddSubTab(node, parentId, rootId, nodeValue);
                }
            }
        }

        /// <summary>
        /// A single pass in table order. Each node is keyed by its Tab id and captioned "TabIndex
        /// Name", the same caption SetupLocation writes into the combo.
        /// </summary>
        private void ParseBinderTabs(CustomTreeViewCombo treeCombo, DataTable dtTabs)
        {
            foreach (DataRow row in dtTabs.Rows)
            {
                this.ParseTab(treeCombo, row["ParentTab"].ToString(), row["Tab"].ToString(), row["TabIndex"]?.ToString() + " " + row["Name"]?.ToString());
            }
        }

        /// <summary>
        /// Disposes the designer container, which owns the tooltip, then the control and its child
        /// controls through the base class.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && (this.components != null))
                {
                    this.components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Designer layout and event wiring. Both include radios share one CheckedChanged handler,
        /// and a grid double-click goes to the click handler. tbxRptName's MaxLength of 64 matches
        /// the cut in SetReportName, and the index is limited to 8 characters. pnlReports starts
        /// hidden until PopulateReportsList finds legacy reports.
        /// </summary>
        private void InitializeComponent()
        {
            try
            {
                this.components = new Container();
                Panel panel = new Panel();
                DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
                DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
                DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
                DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
                DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
                this.pnlReports = new Panel();
                this.lblHelpIcon = new Label();
                this.lblReports = new Label();
                this.label1 = new Label();
                this.gbxAG = new GroupBox();
                this.panel1 = new Panel();
                this.dtgvGroups = new DataGridView();
                this.rbtnIncludeCF = new RadioButton();
                this.rbtnIncludeSelected = new RadioButton();
                this.ckbxClassifiedReport = new CheckBox();
                this.label5 = new Label();
                this.btnUnselectAll = new Button();
                this.btnSelectAll = new Button();
                this.lblError = new Label();
                this.gbxRptT = new GroupBox();
                this.rbtnDetail = new RadioButton();
                this.rbtnSummarySG = new RadioButton();
                this.rbtnSummaryG = new RadioButton();
                this.ckbxCombineGroups = new CheckBox();
                this.label4 = new Label();
                this.label2 = new Label();
                this.label3 = new Label();
                this.tbxRptName = new TextBox();
                this.tbxRptIndex = new TextBox();
                this.toolTip1 = new ToolTip(this.components);
                this.cbxReports = new TextAlignedComboBox();
                this.cbxTB = new TextAlignedComboBox();
                this._treeCombo = new CustomTreeViewCombo();
                this.cbxGroupingList = new TextAlignedComboBox();
                panel.SuspendLayout();
                this.pnlReports.SuspendLayout();
                this.gbxAG.SuspendLayout();
                this.panel1.SuspendLayout();
                ((ISupportInitialize) this.dtgvGroups).BeginInit();
                this.gbxRptT.SuspendLayout();
                base.SuspendLayout();
                panel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
                panel.Controls.Add(this.pnlReports);
                panel.Controls.Add(this.cbxTB);
                panel.Controls.Add(this._treeCombo);
                panel.Controls.Add(this.label1);
                panel.Controls.Add(this.gbxAG);
                panel.Controls.Add(this.lblError);
                panel.Controls.Add(this.gbxRptT);
                panel.Controls.Add(this.label4);
                panel.Controls.Add(this.label2);
                panel.Controls.Add(this.label3);
                panel.Controls.Add(this.tbxRptName);
                panel.Controls.Add(this.tbxRptIndex);
                panel.Font = new Font("Segoe UI", 9f);
                panel.Location = new Point(0, 0);
                panel.Name = "_panelGroup";
                panel.Size = new Size(0x2f4, 0x1fa);
                panel.TabIndex = 0;
                this.pnlReports.Controls.Add(this.cbxReports);
                this.pnlReports.Controls.Add(this.lblHelpIcon);
                this.pnlReports.Controls.Add(this.lblReports);
                this.pnlReports.Location = new Point(0x17d, 13);
                this.pnlReports.Name = "pnlReports";
                this.pnlReports.Size = new Size(370, 0x2c);
                this.pnlReports.TabIndex = 14;
                this.pnlReports.Visible = false;
                this.lblHelpIcon.Image = Resources.bubble_help;
                this.lblHelpIcon.Location = new Point(0x108, 1);
                this.lblHelpIcon.Name = "lblHelpIcon";
                this.lblHelpIcon.Size = new Size(15, 15);
                this.lblHelpIcon.TabIndex = 13;
                this.toolTip1.SetToolTip(this.lblHelpIcon, "Only legacy .xls reports for the selected trial balance are listed");
                this.lblReports.AutoSize = true;
                this.lblReports.Location = new Point(0, 1);
                this.lblReports.Name = "lblReports";
                this.lblReports.Size = new Size(0x109, 15);
                this.lblReports.TabIndex = 2;
                this.lblReports.Text = "Source for d&efault field values (legacy .xls report):";
                this.label1.AutoSize = true;
                this.label1.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
                this.label1.Location = new Point(10, 13);
                this.label1.Name = "label1";
                this.label1.Size = new Size(0x4c, 15);
                this.label1.TabIndex = 0;
                this.label1.Text = "Tri&al balance:";
                this.gbxAG.Controls.Add(this.panel1);
                this.gbxAG.Controls.Add(this.rbtnIncludeCF);
                this.gbxAG.Controls.Add(this.rbtnIncludeSelected);
                this.gbxAG.Controls.Add(this.ckbxClassifiedReport);
                this.gbxAG.Controls.Add(this.label5);
                this.gbxAG.Controls.Add(this.cbxGroupingList);
                this.gbxAG.Controls.Add(this.btnUnselectAll);
                this.gbxAG.Controls.Add(this.btnSelectAll);
                this.gbxAG.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
                this.gbxAG.ForeColor = SystemColors.HotTrack;
                this.gbxAG.Location = new Point(10, 0x6d);
                this.gbxAG.Name = "gbxAG";
                this.gbxAG.Size = new Size(0x234, 0x164);
                this.gbxAG.TabIndex = 11;
                this.gbxAG.TabStop = false;
                this.gbxAG.Text = "Account groups";
                this.panel1.BackColor = SystemColors.Window;
                this.panel1.Controls.Add(this.dtgvGroups);
                this.panel1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
                this.panel1.ForeColor = SystemColors.ControlText;
                this.panel1.Location = new Point(7, 0xa3);
                this.panel1.Name = "panel1";
                this.panel1.Size = new Size(0x226, 0xb7);
                this.panel1.TabIndex = 7;
                this.dtgvGroups.AllowUserToResizeColumns = false;
                this.dtgvGroups.AllowUserToResizeRows = false;
                dataGridViewCellStyle1.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
                this.dtgvGroups.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
                this.dtgvGroups.BackgroundColor = SystemColors.Window;
                this.dtgvGroups.CellBorderStyle = DataGridViewCellBorderStyle.SingleVertical;
                dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle2.BackColor = SystemColors.Control;
                dataGridViewCellStyle2.Font = new Font("Segoe UI", 9f);
                dataGridViewCellStyle2.ForeColor = SystemColors.WindowText;
                dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
                dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
                dataGridViewCellStyle2.WrapMode = DataGridViewTriState.True;
                this.dtgvGroups.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
                this.dtgvGroups.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
                dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle3.BackColor = SystemColors.Window;
                dataGridViewCellStyle3.Font = new Font("Segoe UI", 9f);
                dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
                dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
                dataGridViewCellStyle3.SelectionForeColor = SystemColors.HighlightText;
                dataGridViewCellStyle3.WrapMode = DataGridViewTriState.False;
                this.dtgvGroups.DefaultCellStyle = dataGridViewCellStyle3;
                this.dtgvGroups.GridColor = SystemColors.ButtonFace;
                this.dtgvGroups.Location = new Point(0, 6);
                this.dtgvGroups.Name = "dtgvGroups";
                dataGridViewCellStyle4.Alignment = DataGridViewContentAlignment.MiddleLeft;
                dataGridViewCellStyle4.BackColor = SystemColors.Control;
                dataGridViewCellStyle4.Font = new Font("Segoe UI", 9f);
                dataGridViewCellStyle4.ForeColor = SystemColors.WindowText;
                dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
                dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
                dataGridViewCellStyle4.WrapMode = DataGridViewTriState.True;
                this.dtgvGroups.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
                dataGridViewCellStyle5.Font = new Font("Segoe UI", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
                this.dtgvGroups.RowsDefaultCellStyle = dataGridViewCellStyle5;
                this.dtgvGroups.Size = new Size(0x223, 0xaf);
                this.dtgvGroups.StandardTab = true;
                this.dtgvGroups.TabIndex = 0;
                this.dtgvGroups.CellContentClick += new DataGridViewCellEventHandler(this.dtgvGroups_CellContentClick);
                this.dtgvGroups.CellContentDoubleClick += new DataGridViewCellEventHandler(this.dtgvGroups_CellContentClick);
                this.dtgvGroups.SelectionChanged += new EventHandler(this.dtgvGroups_SelectionChanged);
                this.rbtnIncludeCF.AutoSize = true;
                this.rbtnIncludeCF.Font = new Font("Segoe UI", 9f);
                this.rbtnIncludeCF.ForeColor = SystemColors.ControlText;
                this.rbtnIncludeCF.Location = new Point(9, 90);
                this.rbtnIncludeCF.Name = "rbtnIncludeCF";
                this.rbtnIncludeCF.Size = new Size(0xa3, 0x13);
                this.rbtnIncludeCF.TabIndex = 3;
                this.rbtnIncludeCF.TabStop = true;
                this.rbtnIncludeCF.Text = "I&nclude current and future";
                this.rbtnIncludeCF.UseVisualStyleBackColor = true;
                this.rbtnIncludeCF.CheckedChanged += new EventHandler(this.IncludeCurrentAndFuture_CheckChanged);
                this.rbtnIncludeSelected.AutoSize = true;
                this.rbtnIncludeSelected.Font = new Font("Segoe UI", 9f);
                this.rbtnIncludeSelected.ForeColor = SystemColors.ControlText;
                this.rbtnIncludeSelected.Location = new Point(9, 0x44);
                this.rbtnIncludeSelected.Name = "rbtnIncludeSelected";
                this.rbtnIncludeSelected.Size = new Size(0x6e, 0x13);
                this.rbtnIncludeSelected.TabIndex = 2;
                this.rbtnIncludeSelected.TabStop = true;
                this.rbtnIncludeSelected.Text = "&Include selected";
                this.rbtnIncludeSelected.UseVisualStyleBackColor = true;
                this.rbtnIncludeSelected.CheckedChanged += new EventHandler(this.IncludeCurrentAndFuture_CheckChanged);
                this.ckbxClassifiedReport.AutoSize = true;
                this.ckbxClassifiedReport.Font = new Font("Segoe UI", 9f);
                this.ckbxClassifiedReport.ForeColor = SystemColors.ControlText;
                this.ckbxClassifiedReport.Location = new Point(0x1f, 0x71);
                this.ckbxClassifiedReport.Name = "ckbxClassifiedReport";
                this.ckbxClassifiedReport.Size = new Size(0x6f, 0x13);
                this.ckbxClassifiedReport.TabIndex = 4;
                this.ckbxClassifiedReport.Text = "Classified &report";
                this.ckbxClassifiedReport.UseVisualStyleBackColor = true;
                this.ckbxClassifiedReport.CheckedChanged += new EventHandler(this.ckbxClassifiedReport_CheckedChanged);
                this.label5.AutoSize = true;
                this.label5.Font = new Font("Segoe UI", 9f);
                this.label5.ForeColor = SystemColors.ControlText;
                this.label5.Location = new Point(9, 20);
                this.label5.Name = "label5";
                this.label5.Size = new Size(78, 15);
                this.label5.TabIndex = 0;
                this.label5.Text = "Grouping &list:";
                this.btnUnselectAll.BackColor = SystemColors.Window;
                this.btnUnselectAll.FlatAppearance.BorderSize = 0;
                this.btnUnselectAll.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
                this.btnUnselectAll.FlatStyle = FlatStyle.Flat;
                this.btnUnselectAll.Font = new Font("Segoe UI", 9f);
                this.btnUnselectAll.ForeColor = SystemColors.ControlText;
                this.btnUnselectAll.Image = Resources.deselect_all_16;
                this.btnUnselectAll.ImageAlign = ContentAlignment.MiddleLeft;
                this.btnUnselectAll.Location = new Point(0x1c6, 0x88);
                this.btnUnselectAll.Name = "btnUnselectAll";
                this.btnUnselectAll.Size = new Size(100, 0x1b);
                this.btnUnselectAll.TabIndex = 6;
                this.btnUnselectAll.Text = "&Unselect All";
                this.btnUnselectAll.TextImageRelation = TextImageRelation.ImageBeforeText;
                this.btnUnselectAll.UseVisualStyleBackColor = false;
                this.btnUnselectAll.Click += new EventHandler(this.btnUnselectAll_Click);
                this.btnSelectAll.BackColor = SystemColors.Window;
                this.btnSelectAll.FlatAppearance.BorderSize = 0;
                this.btnSelectAll.FlatAppearance.MouseOverBackColor = SystemColors.ControlLight;
                this.btnSelectAll.FlatStyle = FlatStyle.Flat;
                this.btnSelectAll.Font = new Font("Segoe UI", 9f);
                this.btnSelectAll.ForeColor = SystemColors.ControlText;
                this.btnSelectAll.Image = Resources.select_all_16;
                this.btnSelectAll.ImageAlign = ContentAlignment.MiddleLeft;
                this.btnSelectAll.Location = new Point(0x15d, 0x88);
                this.btnSelectAll.Name = "btnSelectAll";
                this.btnSelectAll.Size = new Size(100, 0x1b);
                this.btnSelectAll.TabIndex = 5;
                this.btnSelectAll.Text = "&Select All";
                this.btnSelectAll.TextImageRelation = TextImageRelation.ImageBeforeText;
                this.btnSelectAll.UseVisualStyleBackColor = false;
                this.btnSelectAll.Click += new EventHandler(this.btnSelectAll_Click);
                this.lblError.AutoSize = true;
                this.lblError.Font = new Font("Segoe UI", 14f, FontStyle.Bold, GraphicsUnit.Pixel);
                this.lblError.ForeColor = Color.Red;
                this.lblError.Location = new Point(3, 0x38);
                this.lblError.Name = "lblError";
                this.lblError.Size = new Size(15, 0x13);
                this.lblError.TabIndex = 4;
                this.lblError.Text = "*";
                this.lblError.Visible = false;
                this.gbxRptT.Controls.Add(this.rbtnDetail);
                this.gbxRptT.Controls.Add(this.rbtnSummarySG);
                this.gbxRptT.Controls.Add(this.rbtnSummaryG);
                this.gbxRptT.Controls.Add(this.ckbxCombineGroups);
                this.gbxRptT.Font = new Font("Segoe UI", 9f, FontStyle.Bold);
                this.gbxRptT.ForeColor = SystemColors.HotTrack;
                this.gbxRptT.Location = new Point(0x247, 0x6d);
                this.gbxRptT.Name = "gbxRptT";
                this.gbxRptT.Size = new Size(0xa2, 0x6f);
                this.gbxRptT.TabIndex = 12;
                this.gbxRptT.TabStop = false;
                this.gbxRptT.Text = "Report types";
                this.rbtnDetail.AutoSize = true;
                this.rbtnDetail.Font = new Font("Segoe UI", 9f);
                this.rbtnDetail.ForeColor = SystemColors.ControlText;
                this.rbtnDetail.Location = new Point(12, 0x3f);
                this.rbtnDetail.Name = "rbtnDetail";
                this.rbtnDetail.Size = new Size(0x37, 0x13);
                this.rbtnDetail.TabIndex = 2;
                this.rbtnDetail.TabStop = true;
                this.rbtnDetail.Text = "&Detail";
                this.rbtnDetail.UseVisualStyleBackColor = true;
                this.rbtnDetail.CheckedChanged += new EventHandler(this.rbtnDetail_CheckedChanged);
                this.rbtnSummarySG.AutoSize = true;
                this.rbtnSummarySG.Font = new Font("Segoe UI", 9f);
                this.rbtnSummarySG.ForeColor = SystemColors.ControlText;
                this.rbtnSummarySG.Location = new Point(12, 0x29);
                this.rbtnSummarySG.Name = "rbtnSummarySG";
                this.rbtnSummarySG.Size = new Size(0x90, 0x13);
                this.rbtnSummarySG.TabIndex = 1;
                this.rbtnSummarySG.TabStop = true;
                this.rbtnSummarySG.Text = "Summary - Su&bgroups";
                this.rbtnSummarySG.UseVisualStyleBackColor = true;
                this.rbtnSummarySG.CheckedChanged += new EventHandler(this.rbtnSummarySG_CheckedChanged);
                this.rbtnSummaryG.AutoSize = true;
                this.rbtnSummaryG.Font = new Font("Segoe UI", 9f);
                this.rbtnSummaryG.ForeColor = SystemColors.ControlText;
                this.rbtnSummaryG.Location = new Point(12, 0x12);
                this.rbtnSummaryG.Name = "rbtnSummaryG";
                this.rbtnSummaryG.Size = new Size(0x7d, 0x13);
                this.rbtnSummaryG.TabIndex = 0;
                this.rbtnSummaryG.TabStop = true;
                this.rbtnSummaryG.Text = "Summary - &Groups";
                this.rbtnSummaryG.UseVisualStyleBackColor = true;
                this.rbtnSummaryG.CheckedChanged += new EventHandler(this.rbtnSummaryG_CheckedChanged);
                this.ckbxCombineGroups.AutoSize = true;
                this.ckbxCombineGroups.Font = new Font("Segoe UI", 9f);
                this.ckbxCombineGroups.ForeColor = SystemColors.ControlText;
                this.ckbxCombineGroups.Location = new Point(0x1f, 0x54);
                this.ckbxCombineGroups.Name = "ckbxCombineGroups";
                this.ckbxCombineGroups.Size = new Size(0x73, 0x13);
                this.ckbxCombineGroups.TabIndex = 3;
                this.ckbxCombineGroups.Text = "Co&mbine groups";
                this.ckbxCombineGroups.UseVisualStyleBackColor = true;
                this.ckbxCombineGroups.CheckedChanged += new EventHandler(this.ckbxCombineGroups_CheckedChanged);
                this.label4.AutoSize = true;
                this.label4.Font = new Font("Segoe UI", 9f);
                this.label4.Location = new Point(0x17c, 0x3a);
                this.label4.Name = "label4";
                this.label4.Size = new Size(0x4b, 15);
                this.label4.TabIndex = 9;
                this.label4.Text = "&Tab location:";
                this.label2.AutoSize = true;
                this.label2.Font = new Font("Segoe UI", 9f);
                this.label2.Location = new Point(10, 0x3a);
                this.label2.Name = "label2";
                this.label2.Size = new Size(0x6f, 15);
                this.label2.TabIndex = 5;
                this.label2.Text = "&Report name guide:";
                this.label3.AutoSize = true;
                this.label3.Font = new Font("Segoe UI", 9f);
                this.label3.Location = new Point(0x109, 0x3a);
                this.label3.Name = "label3";
                this.label3.Size = new Size(0x63, 15);
                this.label3.TabIndex = 7;
                this.label3.Text = "&Workpaper index:";
                this.tbxRptName.Font = new Font("Segoe UI", 9f);
                this.tbxRptName.Location = new Point(10, 80);
                this.tbxRptName.MaxLength = 0x40;
                this.tbxRptName.Name = "tbxRptName";
                this.tbxRptName.Size = new Size(250, 0x17);
                this.tbxRptName.TabIndex = 6;
                this.tbxRptName.ModifiedChanged += new EventHandler(this.tbxRptName_ModifiedChanged);
                this.tbxRptName.TextChanged += new EventHandler(this.tbxRptName_TextChanged);
                this.tbxRptIndex.Font = new Font("Segoe UI", 9f);
                this.tbxRptIndex.Location = new Point(0x109, 80);
                this.tbxRptIndex.MaxLength = 8;
                this.tbxRptIndex.Name = "tbxRptIndex";
                this.tbxRptIndex.Size = new Size(110, 0x17);
                this.tbxRptIndex.TabIndex = 8;
                this.tbxRptIndex.ModifiedChanged += new EventHandler(this.tbxRptIndex_ModifiedChanged);
                this.tbxRptIndex.TextChanged += new EventHandler(this.tbxRptIndex_TextChanged);
                this.cbxReports.FormattingEnabled = true;
                this.cbxReports.Location = new Point(3, 20);
                this.cbxReports.Name = "cbxReports";
                this.cbxReports.Size = new Size(0x16c, 0x17);
                this.cbxReports.TabIndex = 3;
                this.cbxReports.TextAlign = HorizontalAlignment.Right;
                this.cbxReports.SelectedValueChanged += new EventHandler(this.cbxReports_SelectedValueChanged);
                this.cbxTB.BackColor = SystemColors.Window;
                this.cbxTB.Font = new Font("Segoe UI", 9f);
                this.cbxTB.FormattingEnabled = true;
                this.cbxTB.Location = new Point(10, 0x20);
                this.cbxTB.MaxLength = 380;
                this.cbxTB.Name = "cbxTB";
                this.cbxTB.Size = new Size(0x16d, 0x17);
                this.cbxTB.TabIndex = 1;
                this.cbxTB.TextAlign = HorizontalAlignment.Right;
                this.cbxTB.SelectedValueChanged += new EventHandler(this.cbxTB_SelectedValueChanged);
                this.cbxTB.KeyDown += new KeyEventHandler(this.cbx_KeyDown);
                this._treeCombo.Font = new Font("Segoe UI", 9f);
                this._treeCombo.FormattingEnabled = true;
                this._treeCombo.Location = new Point(380, 80);
                this._treeCombo.Name = "_treeCombo";
                this._treeCombo.Size = new Size(0xc2, 0x17);
                this._treeCombo.TabIndex = 10;
                this.cbxGroupingList.BackColor = SystemColors.Window;
                this.cbxGroupingList.Font = new Font("Segoe UI", 9f);
                this.cbxGroupingList.FormattingEnabled = true;
                this.cbxGroupingList.Location = new Point(9, 0x29);
                this.cbxGroupingList.Name = "cbxGroupingList";
                this.cbxGroupingList.Size = new Size(0x173, 0x17);
                this.cbxGroupingList.TabIndex = 1;
                this.cbxGroupingList.TextAlign = HorizontalAlignment.Right;
                this.cbxGroupingList.SelectedValueChanged += new EventHandler(this.cbxGroupingList_SelectedValueChanged);
                this.cbxGroupingList.KeyDown += new KeyEventHandler(this.cbx_KeyDown);
                base.AutoScaleDimensions = new SizeF(96f, 96f);
                base.AutoScaleMode = AutoScaleMode.Dpi;
                this.BackColor = SystemColors.Window;
                base.Controls.Add(panel);
                this.Font = new Font("Segoe UI", 12f, FontStyle.Regular, GraphicsUnit.Pixel);
                base.Name = "GroupsControl";
                base.Size = new Size(0x2f6, 0x1fa);
                base.Load += new EventHandler(this.GroupsControl_Load);
                panel.ResumeLayout(false);
                panel.PerformLayout();
                this.pnlReports.ResumeLayout(false);
                this.pnlReports.PerformLayout();
                this.gbxAG.ResumeLayout(false);
                this.gbxAG.PerformLayout();
                this.panel1.ResumeLayout(false);
                ((ISupportInitialize) this.dtgvGroups).EndInit();
                this.gbxRptT.ResumeLayout(false);
                this.gbxRptT.PerformLayout();
                base.ResumeLayout(false);
            }
            catch (Exception exception)
            {
                throw;
            }
        }
    }
}
