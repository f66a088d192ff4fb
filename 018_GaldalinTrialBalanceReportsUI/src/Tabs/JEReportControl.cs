/*
 * Collects the settings for a journal entry report in a WinForms user control: trial balance,
 * journal entry types, funds, report name, workpaper index, destination tab, and sort and print
 * options. Each choice is written straight into the JEReportInfo and FundsInfo objects handed to
 * the constructor. The host calls SetupTrialBalance, whose combo selection change loads the JE
 * type grid and fund tree from ReportsDAL, then SetupLocation for the tab tree, and optionally
 * SetJEFundTreeView, which needs the fund tree to exist already. JE type ticks and option changes
 * all end in SetJEReportName, which proposes a name and, for a new report, makes it unique through
 * LocalAdminDAL. Fund tree checks flow through ProcessNodes into the fund id list and through
 * BuildFundIndex into a display string and a restore string; in edit mode naming is skipped and
 * the Load handler locks most inputs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Galdalin.TrialBalance.Reports.Engine.Data;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.TrialBalance.Reports.UI.Tabs
{
   /// <summary>
   /// Keeps no report data of its own beyond control state. The results live in the JEReportInfo
   /// and FundsInfo objects it is given, which its handlers update in place, so the host reads the
   /// outcome from those objects rather than from the control.
   /// </summary>
   public class JEReportControl : UserControl
   {

      /// <summary>
      /// True when an existing report is being edited. In that case the naming branches do nothing,
      /// SetupTrialBalance keeps only the stored trial balance, and the Load handler locks the
      /// inputs.
      /// </summary>
      private bool _EditMode = false;
      /// <summary>
      /// Fund selection owned by the caller. The tree handlers write its ListFunds,
      /// DisplayFundLevel, DisplayFundIndex, SelectedTreeViewData and TreeViewHasChildren.
      /// </summary>
      private FundsInfo _fundsInfo;

      /// <summary>
      /// Supplies trial balances, journal entry types and the fund type, subtype and fund rows for
      /// the selected trial balance.
      /// </summary>
      private ReportsDAL _reportDAL = null;
      List<System.Windows.Forms.TreeNode> visitedNode = new List<System.Windows.Forms.TreeNode>();
      /// <summary>
      /// Rebuilt on each fund tree change. It holds the display indexes of the highest checked
      /// nodes joined by ", ", or "All" when the root counts as checked, and is copied into
      /// DisplayFundIndex.
      /// </summary>
      private System.Text.StringBuilder mulptipleFundIndex;
      /// <summary>
      /// Rebuilt alongside mulptipleFundIndex. Entries have the form id;level, and subtypes are
      /// written as type id|subtype id;2, all joined by ", ". SetJEFundTreeView parses this same
      /// format to restore the checks.
      /// </summary>
      private System.Text.StringBuilder selectedTreeViewList;

      #region Event

      /// <summary>
      /// Raised when a trial balance is chosen. The sender is a string array {trial balance int id,
      /// full name} and the event args are null.
      /// </summary>
      public event System.EventHandler EventTrialBalanceSelect = null;
      /// <summary>
      /// Raised when the sort option changes. The sender is the boxed int 1 (JE type then fund), 2
      /// (JE type only) or 3 (fund then JE type), and the event args are null.
      /// </summary>
      public event System.EventHandler EventJEReportTypeSelect = null;

      #endregion

      #region Constants

      /// <summary>
      /// Win32 combo box messages and notification codes. The key handlers below send them through
      /// SendMessage to open or close the drop-down and to move and announce the selection.
      /// </summary>
      public const int CB_SHOWDROPDOWN = 0x14F;
      public const int CB_GETCURSEL = 0x147;
      public const int CBN_SELCHANGE = 1;
      public const int CB_SETCURSEL = 0x14E;
      public const int WM_COMMAND = 0x111;

      #endregion

      #region Import libraries

      /// <summary>
      /// Win32 SendMessage, declared with int handles and wParam; callers pass Handle.ToInt32() of
      /// the target control.
      /// </summary>
      [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
      public static extern int SendMessage(int hWnd,     // handle to destination window 
        int msg,	// message 
        int wParam,     // first message parameter 
        IntPtr lParam	// second message parameter 
        );

      #endregion


      /// <summary>
      /// Report settings owned by the caller. InitializeControls reads its starting values, and the
      /// constructor lambdas plus the grid, text box and radio handlers write every change back
      /// into it.
      /// </summary>
      private JEReportInfo _JEReportInfo;

      /// <summary>
      /// Binder and lfr ids used by the workpaper uniqueness check in SetJEReportName.
      /// SetupTrialBalance sets them before filling the combo, so they are already in place when
      /// the resulting selection change reaches the naming code.
      /// </summary>
      private string _binderID;
      private string _lfrID;
      /// <summary>
      /// Stored by SetupTrialBalance; it stays -1 until then.
      /// </summary>
      private int _defaultGroupinglistIntID = -1;
      /// <summary>
      /// Data source of the trial balance combo. SetupTrialBalance refills this same list and binds
      /// it again.
      /// </summary>
      private List<TrialBalanceInfo> _lstTBs = null;
      /// <summary>
      /// This same list instance stays bound to the grid through _bindSource. PopulateJETypes
      /// therefore clears and refills it rather than replacing it, and ResetBindings then shows the
      /// new rows.
      /// </summary>
      private List<JETypeInfo> _lstJETypeInfo = new List<JETypeInfo>();
      /// <summary>
      /// Number of selected JE types, recorded when the JE Select All button is clicked.
      /// </summary>
      private int _maxJEs = 0;
      /// <summary>
      /// Created on the first PopulateJETypes call, which also shapes the grid columns. Later calls
      /// only reset the bindings, so the checkbox column is added once.
      /// </summary>
      private BindingSource _bindSource = null;
      /// <summary>
      /// These flags record whether the user typed the report name or index. SetJEReportName keeps
      /// a typed name instead of proposing one, and the combine handler keeps a typed index. Both
      /// start from the constructor arguments.
      /// </summary>
      private bool _isReportNameManuallyChanged = false;
      private bool _isReportIndexManuallyChanged = false;

      #region Controls

      /// <summary>
      /// Container created in InitializeComponent and disposed in Dispose.
      /// </summary>
      private System.ComponentModel.IContainer components = null;
      private System.Windows.Forms.Label lblFundTrialBalance;
      /// <summary>
      /// Trial balance picker. Its keys go through cbx_KeyDown and cbxFundTrialBalance_KeyDown, and
      /// its selection change drives the loading of JE types and funds.
      /// </summary>
      private TextAlignedComboBox cbxFundTrialBalance;
      private System.Windows.Forms.Label lblReportNameGuide;
      private System.Windows.Forms.TextBox tbxReportNameGuide;
      private System.Windows.Forms.TextBox tbxWorkpaperIndex;
      private System.Windows.Forms.Label lblWorkpaperIndex;
      private System.Windows.Forms.Label lblTabLocation;
      /// <summary>
      /// Red asterisk shown beside the name label while the report name is blank or only
      /// whitespace.
      /// </summary>
      private System.Windows.Forms.Label lblError;
      private System.Windows.Forms.GroupBox gbxFundReportOptions;
      public System.Windows.Forms.RadioButton rbtnSortByFund;
      public System.Windows.Forms.RadioButton rbtnSortByJEType;
      public System.Windows.Forms.RadioButton rbtnSortByJETypeOnly;
      private System.Windows.Forms.GroupBox gbxJESettings;
      private System.Windows.Forms.CheckBox ckbxPrintBW;
      private System.Windows.Forms.CheckBox ckbxCombineJETypes;
      /// <summary>
      /// Fund hierarchy with one root, then fund types, fund subtypes and funds. Every non-root
      /// node's Tag has the form index:level:int id, where the level is 1, 2 or 3.
      /// </summary>
      public TriStateTreeView tvJEFunds;
      public System.Windows.Forms.Button btnFundExpandAll;
      public System.Windows.Forms.Button btnFundCollapseAll;
      public System.Windows.Forms.Button btnFundSelectAll;
      public System.Windows.Forms.Button btnFundDeselectAll;
      /// <summary>
      /// JE type grid: an unbound checkbox column at index 0 plus columns bound to JETypeInfo, with
      /// the id and ref columns hidden.
      /// </summary>
      private System.Windows.Forms.DataGridView dtgvJETypes;
      private System.Windows.Forms.GroupBox gbxJETypes;
      private System.Windows.Forms.Button btnJEDeselectAll;
      private System.Windows.Forms.Button btnJESelectAll;
      private System.Windows.Forms.Panel panel1;
      /// <summary>
      /// Drop-down tree of binder tabs for the report location, built by SetupLocation.
      /// </summary>
      private CustomTreeViewCombo _treeCombo;

      #endregion


      /// <summary>
      /// Copies the name, index and options from the report info into the controls, or applies
      /// defaults for a new report, then hooks the tree check and combo key handlers. The
      /// constructor has already attached the CheckedChanged lambdas, so these assignments also
      /// flow back into the report info, and the handlers wired in InitializeComponent run as well.
      /// </summary>
      private void InitializeControls() {
         try {
            
            // grid formatting
            dtgvJETypes.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Pixel);
            dtgvJETypes.ForeColor = SystemColors.ControlText;

            // other label controls
            tbxReportNameGuide.Text = _JEReportInfo.Name;
            // Setting this text fires tbxWorkpaperIndex_TextChanged, which writes the value back
            // into Index. The name line before it likewise runs the name TextChanged handler,
            // which can replace Name with a generic label when the name was not typed by hand.
            tbxWorkpaperIndex.Text = _JEReportInfo.Index;

            // settings
            if (!_EditMode) {
               // New report defaults are combined types, sort by JE type only, and no background
               // colors. Each assignment raises CheckedChanged: the lambdas store the values, and
               // the combine handler clears the index box unless it is marked as typed by hand.
               // SetJEReportName does nothing yet because no trial balance is selected.
               ckbxCombineJETypes.Checked = true;
               rbtnSortByJETypeOnly.Checked = true;
               ckbxPrintBW.Checked = true;
            } else {
               // Edit mode restores the saved states. Checking one radio clears its siblings in
               // the group box, so of the three radio assignments the last one set to true stays
               // checked.
               ckbxCombineJETypes.CheckState = _JEReportInfo.CombineJETypes;

               rbtnSortByJETypeOnly.Checked = _JEReportInfo.SortByJETypeOnly;
               rbtnSortByJEType.Checked = _JEReportInfo.SortByJEType;
               rbtnSortByFund.Checked = _JEReportInfo.SortByFund;

               ckbxPrintBW.CheckState = _JEReportInfo.PrintBW;
            }
            // Attached here rather than in InitializeComponent. tvJEFunds_AfterCheck ignores
            // checks made by code, so code that checks nodes elsewhere has to update the fund info
            // itself.
            tvJEFunds.AfterCheck += new TreeViewEventHandler(tvJEFunds_AfterCheck);

            // Runs after cbx_KeyDown, which was attached in InitializeComponent and has already
            // suppressed the key press. This handler then performs the navigation keys itself.
            cbxFundTrialBalance.KeyDown += new KeyEventHandler(cbxFundTrialBalance_KeyDown);
            // The tab-location combo gets only this navigation handler, without key press
            // suppression.
            _treeCombo.KeyDown += new KeyEventHandler(_treeCombo_KeyDown);
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Packs two 16-bit values into one int, with the low word in bits 0-15 and the high word in
      /// bits 16-31. For example, loWord 0x0002ABCD and hiWord 1 give 0xABCD | 0x10000 = 0x1ABCD,
      /// because bits above 16 in either argument are dropped.
      /// </summary>
      private int MakeWParam(int loWord, int hiWord) {
         try {
            return (loWord & 0xffff) | ((hiWord & 0xffff) << 16);
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Keyboard driver for the tab-location combo. F4 toggles the drop-down, Up and Down move the
      /// selection one step and announce it, Enter closes the list and announces the current item
      /// again, and Alt alone moves focus to the label. Every key ends marked handled.
      /// </summary>
      private void _treeCombo_KeyDown(object sender, KeyEventArgs e) {
         try {
            _treeCombo.Focus();

            if (e.KeyData == Keys.F4) {

               // CB_SHOWDROPDOWN with wParam 1 opens the list and with 0 closes it, so F4 flips
               // whichever state DroppedDown reports.
               if (_treeCombo.DroppedDown) {
                  // Close the list
                  SendMessage(_treeCombo.Handle.ToInt32(), CB_SHOWDROPDOWN, 0, IntPtr.Zero);
               } else {
                  // Open the list
                  SendMessage(_treeCombo.Handle.ToInt32(), CB_SHOWDROPDOWN, 1, IntPtr.Zero);
               }

            } else if (e.KeyData == Keys.Down) {

               int curSel = 0;
               // CB_GETCURSEL returns the zero-based selection, or -1 when nothing is selected, so
               // Down from no selection lands on item 0.
               curSel = SendMessage(_treeCombo.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);
               // Stops at the last item: with 3 items and curSel 2, the test 3 <= 2 fails and
               // nothing changes.
               if ((curSel + 1) <= (_treeCombo.Items.Count - 1)) {
                  SendMessage(_treeCombo.Handle.ToInt32(), CB_SETCURSEL, curSel + 1, IntPtr.Zero);
                  // CB_SETCURSEL does not send CBN_SELCHANGE by itself. A WM_COMMAND carrying that
                  // code is therefore sent to the parent, with the combo's handle as lParam, and
                  // WinForms passes the notification back to the combo, which raises its
                  // selection-change events.
                  int wParam = MakeWParam(_treeCombo.Handle.ToInt32(), CBN_SELCHANGE);
                  SendMessage(_treeCombo.Parent.Handle.ToInt32(), WM_COMMAND, wParam, _treeCombo.Handle);
               }

            } else if (e.KeyData == Keys.Up) {

               int curSel = 0;
               curSel = SendMessage(_treeCombo.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);
               // Stops at the first item: curSel 0 gives -1, which fails the test.
               if ((curSel - 1) >= 0) {
                  SendMessage(_treeCombo.Handle.ToInt32(), CB_SETCURSEL, curSel - 1, IntPtr.Zero);
                  int wParam = MakeWParam(_treeCombo.Handle.ToInt32(), CBN_SELCHANGE);
                  SendMessage(_treeCombo.Parent.Handle.ToInt32(), WM_COMMAND, wParam, _treeCombo.Handle);
               }

            } else if (e.KeyData == Keys.Enter) {

               int curSel = 0;
               // Closes the list, then sends the same selection-change notification as the arrow
               // keys, this time for the item that is already selected.
               SendMessage(_treeCombo.Handle.ToInt32(), CB_SHOWDROPDOWN, 0, IntPtr.Zero);
               curSel = SendMessage(_treeCombo.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);

               int wParam = MakeWParam(_treeCombo.Handle.ToInt32(), CBN_SELCHANGE);
               SendMessage(_treeCombo.Parent.Handle.ToInt32(), WM_COMMAND, wParam, _treeCombo.Handle);

            } else if (e.KeyData == (Keys.Menu | Keys.Alt)) { // ALT pressed; set the focus upon the label.

               lblTabLocation.Focus();
            }
            // Set for every key, including keys that no branch above matched.
            e.Handled = true;
         } catch (Exception ex) {
            // Errors are traced and shown in a message box rather than escaping the key event.
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Same key scheme for the trial balance combo. Because cbx_KeyDown runs first and suppresses
      /// the key press, typed characters never change the selection; only the keys below do.
      /// </summary>
      private void cbxFundTrialBalance_KeyDown(object sender, KeyEventArgs e) {
         try {
            cbxFundTrialBalance.Focus();

            if (e.KeyData == Keys.F4) {

               if (cbxFundTrialBalance.DroppedDown) {
                  // Close the list
                  SendMessage(cbxFundTrialBalance.Handle.ToInt32(), CB_SHOWDROPDOWN, 0, IntPtr.Zero);
               } else {
                  // Open the list
                  SendMessage(cbxFundTrialBalance.Handle.ToInt32(), CB_SHOWDROPDOWN, 1, IntPtr.Zero);
               }

            } else if (e.KeyData == Keys.Down) {

               int curSel = 0;
               curSel = SendMessage(cbxFundTrialBalance.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);
               if ((curSel + 1) <= (cbxFundTrialBalance.Items.Count - 1)) {
                  SendMessage(cbxFundTrialBalance.Handle.ToInt32(), CB_SETCURSEL, curSel + 1, IntPtr.Zero);
                  // Each step that changes the selection goes through
                  // cbxFundTrialBalance_SelectedValueChanged, which reloads the JE types and the
                  // fund tree for the new trial balance.
                  int wParam = MakeWParam(cbxFundTrialBalance.Handle.ToInt32(), CBN_SELCHANGE);
                  SendMessage(cbxFundTrialBalance.Parent.Handle.ToInt32(), WM_COMMAND, wParam, cbxFundTrialBalance.Handle);
               }

            } else if (e.KeyData == Keys.Up) {

               int curSel = 0;
               curSel = SendMessage(cbxFundTrialBalance.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);
               if ((curSel - 1) >= 0) {
                  SendMessage(cbxFundTrialBalance.Handle.ToInt32(), CB_SETCURSEL, curSel - 1, IntPtr.Zero);
                  int wParam = MakeWParam(cbxFundTrialBalance.Handle.ToInt32(), CBN_SELCHANGE);
                  SendMessage(cbxFundTrialBalance.Parent.Handle.ToInt32(), WM_COMMAND, wParam, cbxFundTrialBalance.Handle);
               }

            } else if (e.KeyData == Keys.Enter) {

               int curSel = 0;
               // Closes the list before announcing the current trial balance again, as the Enter
               // branch of the tab combo does.
               SendMessage(cbxFundTrialBalance.Handle.ToInt32(), CB_SHOWDROPDOWN, 0, IntPtr.Zero);
               curSel = SendMessage(cbxFundTrialBalance.Handle.ToInt32(), CB_GETCURSEL, 0, IntPtr.Zero);

               int wParam = MakeWParam(cbxFundTrialBalance.Handle.ToInt32(), CBN_SELCHANGE);
               SendMessage(cbxFundTrialBalance.Parent.Handle.ToInt32(), WM_COMMAND, wParam, cbxFundTrialBalance.Handle);

            } else if (e.KeyData == (Keys.Menu | Keys.Alt)) { // ALT pressed; set the focus upon the label.

               lblFundTrialBalance.Focus();
            }
            e.Handled = true;
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Label captions such as "&amp;Trial balance:" define access keys. Returning false without
      /// Alt means that a plain letter, for example 'T', is not taken as a shortcut and stays with
      /// the focused control.
      /// </summary>
      protected override bool ProcessMnemonic(char charCode) {
         // ignore mnemonics unless the 'Alt' key is held down
         if ((System.Windows.Forms.Control.ModifierKeys & Keys.Alt) == 0) {
            return false;
         }

         // With Alt held, the normal mnemonic search over the child controls runs.
         return base.ProcessMnemonic(charCode);
      }

      /// <summary>
      /// Takes the report settings, the shared fund selection, the data layer, edit mode, and
      /// whether the name and index were already typed by hand. InitializeComponent must come first
      /// so the controls exist, and the lambdas are attached before InitializeControls so that the
      /// values it assigns are mirrored into the report info.
      /// </summary>
      public JEReportControl(JEReportInfo JEReportInfo, FundsInfo fundInfo, ReportsDAL reportDAL, bool bEditMode, bool bReportNameManuallyChanged, bool bReportIndexManuallyChanged) {
         try {

            InitializeComponent();

            _EditMode = bEditMode;
            _reportDAL = reportDAL;

            _JEReportInfo = JEReportInfo;
            _fundsInfo = fundInfo;

            _isReportNameManuallyChanged = bReportNameManuallyChanged;
            _isReportIndexManuallyChanged = bReportIndexManuallyChanged;

            _lstTBs = new List<TrialBalanceInfo>();

            // These lambdas keep the report info in step with every check change, whether the user
            // or code makes it. For the combine box, ckbxCombineJETypes_CheckedChanged was
            // attached earlier and runs before this lambda.
            ckbxCombineJETypes.CheckedChanged += (o, e) => {
               _JEReportInfo.CombineJETypes = ckbxCombineJETypes.CheckState;
            };
            ckbxPrintBW.CheckedChanged += (o, e) => {
               _JEReportInfo.PrintBW = ckbxPrintBW.CheckState;
            };

            // Each radio writes only its own flag. When one becomes checked, the sibling it
            // replaces also raises CheckedChanged and writes false, so the three flags stay in
            // step.
            rbtnSortByJETypeOnly.CheckedChanged += (o, e) => {
               _JEReportInfo.SortByJETypeOnly = rbtnSortByJETypeOnly.Checked;
            };
            rbtnSortByJEType.CheckedChanged += (o, e) => {
               _JEReportInfo.SortByJEType = rbtnSortByJEType.Checked;
            };
            rbtnSortByFund.CheckedChanged += (o, e) => {
               _JEReportInfo.SortByFund = rbtnSortByFund.Checked;
            };

            InitializeControls();

         } catch (Exception) {
            throw;
         }
      }

      /// <summary>
      /// Looks recursively for the node whose Name equals parentId and adds a child keyed rootId
      /// with text nodeValue. The given node is tested first, then each direct child. A direct
      /// match adds the child and ends the loop; otherwise the search descends into that child and
      /// then goes on to the next sibling.
      /// </summary>
      private void AddSubTab(System.Windows.Forms.TreeNode treeNode, string parentId, string rootId, string nodeValue) {
         if (parentId == treeNode.Name) {
            treeNode.Nodes.Add(rootId, nodeValue);
         } else {
            if (treeNode.Nodes.Count > 0) {
               foreach (TreeNode tmpnode in treeNode.Nodes) {
                  if (parentId == tmpnode.Name) {
                     tmpnode.Nodes.Add(rootId, nodeValue);
                     break;
                  }
                  AddSubTab(tmpnode, parentId, rootId, nodeValue);
               }
            }
         }
      }


      /// <summary>
      /// Top-level nodes come from rows whose parent id equals the fixed value compared here, and
      /// from any row while the tree is still empty. Every other row goes to AddSubTab under each
      /// top-level node. A row whose parent is not yet in the tree finds no match and is not added,
      /// so dtTabs must list parents before their children.
      /// </summary>
      private void ParseTab(CustomTreeViewCombo treeCombo, string parentId, string rootId, string nodeValue) {
         if (parentId == "00000000-0000-0000-0000-000000000000" || treeCombo.TreeView.Nodes.Count == 0) {          //* root
            treeCombo.TreeView.Nodes.Add(rootId, nodeValue);
         } else {
            foreach (TreeNode node in treeCombo.TreeView.Nodes) {
               AddSubTab(node, parentId, rootId, nodeValue);
            }
         }
      }

      private void ParseBinderTabs(CustomTreeViewCombo treeCombo, DataTable dtTabs) {
         foreach (DataRow row in dtTabs.Rows) {
            // Each row becomes a node keyed by its Tab id with the text "TabIndex Name"; for
            // example, TabIndex 3 and Name Notes give "3 Notes".
            ParseTab(treeCombo, row["ParentTab"].ToString(), row["Tab"].ToString(), row["TabIndex"].ToString() + " " + row["Name"].ToString());
         }
      }

      /// <summary>
      /// The tree combo passes the chosen tab id as the sender. A sender that is not a string
      /// leaves Location null.
      /// </summary>
      private void treeCombo_EventItemSelect(object sender, EventArgs e) {
         try {
            
            _JEReportInfo.Location = sender as string;
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Fills the trial balance combo from dtTB and stores the binder, lfr and grouping ids. Each
      /// row becomes a TrialBalanceInfo whose int and type ids come from one GetTrialBalance call
      /// per row. A new report keeps all rows; edit mode keeps only the row matching the stored
      /// trial balance. An empty table leaves the combo untouched, and errors are only traced.
      /// </summary>
      public void SetupTrialBalance(DataTable dtTB, string bid, string lfrid, string tbid, int groupinglistid) {
         try {
            _binderID = bid;
            _lfrID = lfrid;
            _defaultGroupinglistIntID = groupinglistid;

            if (dtTB.Rows.Count > 0) {
               _lstTBs.Clear();
               TrialBalanceInfo tbInfo = null;
               int index = 0, indextoselect = 0;
               DataRow selectedtb = null;
               foreach (DataRow dr in dtTB.Rows) {

                  tbInfo = new TrialBalanceInfo();
                  tbInfo.TrialBalanceGuid = dr["TrialBalanceGuid"].ToString();
                  tbInfo.EETBGuid = dr["ee_tbguid"].ToString();
                  tbInfo.DocumentId = dr["did"].ToString();
                  tbInfo.Name = dr["name"].ToString();
                  tbInfo.Indx = dr["indx"].ToString();
                  tbInfo.Full_Name = dr["full_name"].ToString();
                  selectedtb = _reportDAL.GetTrialBalance(tbInfo.TrialBalanceGuid);
                  tbInfo.Tbid = Convert.ToInt64(selectedtb["TrialBalanceIntID"]);
                  tbInfo.TbTypeid = Convert.ToInt16(selectedtb["TrialBalanceTypeIntID"]);

                  if (_EditMode) {
                     // The break comes before the tbid comparison, so indextoselect stays 0, which
                     // is the single kept entry. If no row matches, the list stays empty, the
                     // SelectedIndex = 0 assignment below throws, and the catch traces the
                     // exception.
                     if (_JEReportInfo.TrialBalanceIntID == Convert.ToInt64(selectedtb["TrialBalanceIntID"])) {
                        _lstTBs.Add(tbInfo);
                        break;
                     }
                  } else {
                     _lstTBs.Add(tbInfo);
                  }

                  // The comparison ignores case, so tbid "ab12" matches did "AB12". When nothing
                  // matches, the first entry stays selected.
                  if (tbid.ToUpper() == tbInfo.DocumentId.ToUpper()) {
                     indextoselect = index;
                  }
                  index++;
               }

               // Whenever binding or SelectedIndex changes the selection,
               // cbxFundTrialBalance_SelectedValueChanged runs, and that handler loads the JE
               // types and the fund tree for the selected trial balance.
               cbxFundTrialBalance.ValueMember = "TBIntID";
               cbxFundTrialBalance.DisplayMember = "Full_Name";
               cbxFundTrialBalance.DataSource = _lstTBs;
               cbxFundTrialBalance.SelectedIndex = indextoselect;

               // Copies the selected entry's ids and guids into the report info; these are the
               // same fields the selection-change handler sets.
               _JEReportInfo.TrialBalanceIntID = (cbxFundTrialBalance.SelectedValue as TrialBalanceInfo).Tbid;
               _JEReportInfo.TrialBalanceTypeIntID = (cbxFundTrialBalance.SelectedValue as TrialBalanceInfo).TbTypeid;
               _JEReportInfo.TBGuid = (cbxFundTrialBalance.SelectedValue as TrialBalanceInfo).TrialBalanceGuid;
               _JEReportInfo.WBGuid = (cbxFundTrialBalance.SelectedValue as TrialBalanceInfo).DocumentId;
               _JEReportInfo.EETBGuid = (cbxFundTrialBalance.SelectedValue as TrialBalanceInfo).EETBGuid;
            }

            
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
         }
      }

      /// <summary>
      /// Builds the tab tree, subscribes to its item selection, then sets the shown text, the Tag
      /// and the report Location. For a new report, the tab whose id equals W1 is used and shows
      /// Name alone. If dtTabs has no such row, the combo text and Location stay unchanged.
      /// </summary>
      public void SetupLocation(DataTable dtTabs, DataRow drSelectedLocation) {
         try {
            

            _treeCombo.EventItemSelect += treeCombo_EventItemSelect;
            ParseBinderTabs(_treeCombo, dtTabs);

            //* New worksheet
            if (drSelectedLocation == null) {

               string W1 = "D0AFCF60-7D0E-11D2-BAA8-0020AF740601";
               // DataTable.Select filters on the Tab column. If several rows match, the last one
               // applied wins.
               DataRow[] rows = dtTabs.Select("Tab = '" + W1 + "'");

               foreach (DataRow row in rows) {
                  _treeCombo.Text = row["Name"].ToString();
                  _treeCombo.Tag = row["Tab"].ToString();
                  _JEReportInfo.Location = row["Tab"].ToString();
               }
            }                                                                           
            else {
               // A saved location shows as "TabIndex Name", the same text ParseBinderTabs gives
               // its node. The Tag and Location both receive the tab id.
               _treeCombo.Text = drSelectedLocation["TabIndex"].ToString() + " " + drSelectedLocation["Name"].ToString();
               _treeCombo.Tag = drSelectedLocation["Tab"].ToString();
               _JEReportInfo.Location = drSelectedLocation["Tab"].ToString();
            }
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
         }
      }

      /// <summary>
      /// Lets the host put the caret in the name box.
      /// </summary>
      public void SetFocusName() {
         try {
            tbxReportNameGuide.Focus();
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Proposes a report name from the JE type selection and the combine setting, then, for a new
      /// report, makes that name unique. It does nothing until a trial balance is selected, and in
      /// edit mode every branch is skipped. Each Text assignment reruns the name TextChanged
      /// handler, which decides the final value of Name.
      /// </summary>
      private void SetJEReportName() {
         try {
            if (cbxFundTrialBalance.SelectedItem as TrialBalanceInfo != null) {

               // Combined and not typed by hand: the box gets "Combined Journal Entries Report",
               // while Name and ReportWorkSheetName get "Combined Journal Entries".
               if (ckbxCombineJETypes.Checked && _isReportNameManuallyChanged == false) {
                  if (!_EditMode) {
                     tbxReportNameGuide.Text = "Combined Journal Entries Report";
                     _JEReportInfo.ReportWorkSheetName = "Combined Journal Entries";
                     _JEReportInfo.Name = "Combined Journal Entries";
                     tbxReportNameGuide.Enabled = true;
                     _isReportNameManuallyChanged = false;

                  }
               } else if (ckbxCombineJETypes.Checked && _isReportNameManuallyChanged == true) {
                  // Combined with a typed name: a non-empty name is kept as it is. An empty one
                  // falls back to the combined default and clears the typed flag.
                  if (!_EditMode) {
                     if (!tbxReportNameGuide.Text.Equals("")) {
                        tbxReportNameGuide.Text = tbxReportNameGuide.Text;
                        _JEReportInfo.ReportWorkSheetName = "Combined Journal Entries";
                        _JEReportInfo.Name = tbxReportNameGuide.Text;
                        tbxReportNameGuide.Enabled = true;
                        tbxWorkpaperIndex.Enabled = true;
                        tbxWorkpaperIndex.Text = tbxWorkpaperIndex.Text;
                     } else {
                        tbxReportNameGuide.Text = "Combined Journal Entries Report";
                        _JEReportInfo.ReportWorkSheetName = "Combined Journal Entries";
                        _JEReportInfo.Name = "Combined Journal Entries";
                        tbxReportNameGuide.Enabled = true;
                        tbxWorkpaperIndex.Enabled = true;
                        tbxWorkpaperIndex.Text = tbxWorkpaperIndex.Text;
                        _isReportNameManuallyChanged = false;

                     }
                  }
               } else {
                  // Not combined with several types: both boxes show <Various> and are disabled,
                  // both typed flags are cleared, and the uniqueness step below skips <Various>.
                  if (_JEReportInfo.ListJEIndex.Count > 1) {
                     if (!_EditMode) {
                        tbxReportNameGuide.Text = "<Various>";
                        tbxReportNameGuide.Enabled = false;
                        tbxWorkpaperIndex.Enabled = false;
                        tbxWorkpaperIndex.Text = "<Various>";
                        _isReportNameManuallyChanged = false;
                        _isReportIndexManuallyChanged = false;
                     }


                  } else if (_JEReportInfo.ListJEIndex.Count == 1) {
                     if (!_EditMode) {
                        tbxReportNameGuide.Enabled = true;
                        _JEReportInfo.Name = "Journal Entry Report";
                        // The box takes the text after the first comma of the type's ref, so
                        // "12,Other" gives "Other Report". Name is set to "Journal Entry Report"
                        // before the text changes, and the TextChanged handler then settles its
                        // final value.
                        tbxReportNameGuide.Text = _JEReportInfo.ListJEIndex[0].Split(',')[1] + " Report";
                        _isReportNameManuallyChanged = false;


                     }
                  } else {
                     // No types selected: both boxes are emptied and enabled, and the uniqueness
                     // step is skipped because the name is empty.
                     if (!_EditMode) {
                        tbxReportNameGuide.Enabled = true;
                        tbxReportNameGuide.Text = string.Empty;
                        tbxWorkpaperIndex.Enabled = true;
                        tbxWorkpaperIndex.Text = string.Empty;
                        _JEReportInfo.Name = "Journal Entry Report";
                     }
                  }
               }

               // Uniqueness is checked only for a new report with a real name, never for <Various>
               // or an empty name. A LocalAdminDAL connection is opened here and closed after the
               // check.
               if (!_EditMode && (!string.IsNullOrEmpty(tbxReportNameGuide.Text) && tbxReportNameGuide.Text != "<Various>")) {
                  LocalAdminDAL localAdminDAL = new LocalAdminDAL();
                  localAdminDAL.Connect();
                  // When the name is taken, the suffixes " - 2", " - 3" and so on are tried on the
                  // original name until one is free. For example, "Other Report" taken and "Other
                  // Report - 2" free gives "Other Report - 2". Each pass sets the text, which
                  // reruns the name TextChanged handler.
                  if (!localAdminDAL.IsWorkpaperUnique(_binderID, _lfrID, tbxReportNameGuide.Text)) {

                     string originalWorkpaperName = tbxReportNameGuide.Text;
                     int counter = 1;

                     if (!_EditMode) {
                        while (!localAdminDAL.IsWorkpaperUnique(_binderID, _lfrID, tbxReportNameGuide.Text)) {
                           counter++;
                           int nameLength = originalWorkpaperName.Length;
                           int counterLength = counter.ToString().Length;

                           // The full text is kept when its length plus the counter's digit count
                           // is at most 63. A longer name is first cut to 63 - digits - 1
                           // characters before " - n" is added; for counter 2 that is 61
                           // characters.
                           if (nameLength + counterLength <= 63) {
                              tbxReportNameGuide.Text = originalWorkpaperName + " - " + counter.ToString();
                           } else if (nameLength + counterLength > 63) {
                              tbxReportNameGuide.Text = originalWorkpaperName.Substring(0, 63 - counterLength - 1) + " - " + counter.ToString();
                           }
                        }
                     }
                  } else if (tbxReportNameGuide.Text.Length <= 64) {
                     tbxReportNameGuide.Text = tbxReportNameGuide.Text;
                  } else {
                     tbxReportNameGuide.Text = tbxReportNameGuide.Text.Substring(0, 63);
                  }
                  localAdminDAL.dbClose();
               }
            }
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Handles a new trial balance choice. For a new report it reruns naming and then clears the
      /// selected JE types, so naming still sees the previous selection. In edit mode the saved
      /// list is kept, and the Load handler uses it to tick rows. The handler then copies the ids,
      /// raises EventTrialBalanceSelect, reloads the JE type grid and rebuilds the fund tree.
      /// </summary>
      private void cbxFundTrialBalance_SelectedValueChanged(object sender, EventArgs e) {
         try {

            TrialBalanceInfo tbInfo = cbxFundTrialBalance.SelectedItem as TrialBalanceInfo;

            if (tbInfo != null) {
               if (!_EditMode) {

                  SetJEReportName();

                  _JEReportInfo.ListJEIndex.Clear();
               }

               _JEReportInfo.TrialBalanceIntID = tbInfo.Tbid;
               _JEReportInfo.TrialBalanceTypeIntID = tbInfo.TbTypeid;
               _JEReportInfo.TBGuid = tbInfo.TrialBalanceGuid;
               _JEReportInfo.WBGuid = tbInfo.DocumentId;
               _JEReportInfo.EETBGuid = tbInfo.EETBGuid;
               

               if (EventTrialBalanceSelect != null) {
                  string[] tbSelected = { Convert.ToString(tbInfo.Tbid), tbInfo.Full_Name };
                  EventTrialBalanceSelect(tbSelected, null);
               }
               // IsWriteUpTB and IsConsolidatedTB are taken from the report info, not from the
               // newly chosen entry.
               PopulateJETypes(tbInfo.Tbid, _JEReportInfo.IsWriteUpTB, _JEReportInfo.IsConsolidatedTB);
               SetupFundControl(tbInfo.Tbid);
            }
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Loads the JE types for tbid into _lstJETypeInfo. The first call binds the grid and shapes
      /// its columns; later calls refresh the same binding. Exceptions are traced and rethrown to
      /// the selection-change handler, which shows them.
      /// </summary>
      private void PopulateJETypes(long tbid, bool isWriteUpTB, bool isConsolidatedTB) {
         try {
            DataTable JTs = _reportDAL.GetluJournalTypes(tbid, isWriteUpTB, isConsolidatedTB);
            _lstJETypeInfo.Clear();
            JETypeInfo JT = null;

            foreach (DataRow dr in JTs.Rows) {
               // Each ref is "id,name", for example "4,Sample", which is the format ListJEIndex
               // stores and the naming code splits on the comma.
               JT = new JETypeInfo() {
                  JETypeIntID = Convert.ToInt32(dr["JournalEntryTypeIntID"]),
                  JETypeName = dr["JournalEntryTypeName"].ToString(),
                  JETypeRef = dr["JournalEntryTypeIntID"]?.ToString() + "," + dr["JournalEntryTypeName"].ToString()
               };

               _lstJETypeInfo.Add(JT);
            }

            if (_bindSource == null) {
               _bindSource = new BindingSource();
               _bindSource.DataSource = _lstJETypeInfo;
               dtgvJETypes.DataSource = _bindSource;
               dtgvJETypes.AutoGenerateColumns = false;
               dtgvJETypes.AllowUserToAddRows = false;
               dtgvJETypes.RowHeadersVisible = false;
               DataGridViewCheckBoxColumn checkBoxColumn = new DataGridViewCheckBoxColumn();
               checkBoxColumn.Name = "   ";
               checkBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
               checkBoxColumn.FlatStyle = FlatStyle.Standard;
               checkBoxColumn.ThreeState = false;
               checkBoxColumn.CellTemplate = new DataGridViewCheckBoxCell();
               // The unbound checkbox column goes in at index 0, which the click, select-all and
               // load handlers address as Cells[0].
               dtgvJETypes.Columns.Insert(0, checkBoxColumn);

               // These lookups rely on the bound columns being named after the JETypeInfo
               // properties.
               dtgvJETypes.Columns["JETypeIntID"].Visible = false;
               dtgvJETypes.Columns["JETypeRef"].Visible = false;
               // Count - 2 and index 2 are positional. If the bound columns follow the checkbox in
               // the order JETypeIntID, JETypeName, JETypeRef, both point at the name column,
               // which then fills the width and cannot be edited.
               dtgvJETypes.Columns[dtgvJETypes.Columns.Count - 2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
               dtgvJETypes.Columns[2].ReadOnly = true;

            } else {
               // Redraws the rows from the refilled list. The checkbox column is unbound, so its
               // ticks come only from the handlers that set them.
               _bindSource.ResetBindings(false);
            }
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            throw;
         }
      }

      /// <summary>
      /// Clearing the selection on every change keeps rows from ever showing as selected. Ticks are
      /// read from the checkbox cells, never from the grid selection.
      /// </summary>
      private void dtgvJETypes_SelectionChanged(object sender, EventArgs e) {
         try {
            dtgvJETypes.ClearSelection();
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Runs on single and double clicks of cell content, and only for the checkbox column.
      /// EditedFormattedValue is read because the cell's Value is not yet committed while the click
      /// is being handled. A tick adds the row's ref to ListJEIndex and a clear removes it; the
      /// boxes are then adjusted for the new count, and SetJEReportName runs last.
      /// </summary>
      private void dtgvJETypes_CellContentClick(object sender, DataGridViewCellEventArgs e) {
         try {

            DataGridView grid = (DataGridView)sender;

            if (e.ColumnIndex == grid.Columns[0].Index) {
               Point p = new Point(e.ColumnIndex, e.RowIndex);
               DataGridViewCheckBoxCell checkBoxCell = (DataGridViewCheckBoxCell)dtgvJETypes[p.X, p.Y];
               int rowIndex = checkBoxCell.RowIndex;

               bool bChecked = false;

               // bChecked is true only when the edited value converts to true; any other value
               // leaves it false.
               bChecked = Convert.ToBoolean(checkBoxCell.EditedFormattedValue) == true ?
                  Convert.ToBoolean(checkBoxCell.EditedFormattedValue) : bChecked;
               if (bChecked == true) {

                  _JEReportInfo.ListJEIndex.Add(dtgvJETypes["JETypeRef", rowIndex].Value.ToString());

                  // With several types and combine off, both boxes show <Various> and are locked.
                  if (_JEReportInfo.ListJEIndex.Count > 1) {
                     if (!ckbxCombineJETypes.Checked) {
                        tbxReportNameGuide.Text = "<Various>";
                        tbxReportNameGuide.Enabled = false;
                        tbxWorkpaperIndex.Enabled = false;
                        tbxWorkpaperIndex.Text = "<Various>";
                     }
                  } else {
                     if (ckbxCombineJETypes.Checked) {
                        if (!_EditMode) {
                           tbxReportNameGuide.Enabled = true;
                        }
                     } else {
                        if (!_EditMode) {
                           tbxReportNameGuide.Enabled = true;
                           // The type id before the comma picks a fixed name, and ids not listed
                           // leave the text as it is; for example, a ref starting "6," gives
                           // "Reclassifying Journal Entries Report". For a new report that is not
                           // combined, SetJEReportName at the end then replaces this text with the
                           // type name plus " Report".
                           switch (_JEReportInfo.ListJEIndex[0].Split(',')[0].ToString()) {
                              case "4":
                                 tbxReportNameGuide.Text = "Adjusting Journal Entries Report";
                                 break;
                              case "6":
                                 tbxReportNameGuide.Text = "Reclassifying Journal Entries Report";
                                 break;
                              case "8":
                                 tbxReportNameGuide.Text = "Federal Tax Journal Entries Report";
                                 break;
                              case "10":
                                 tbxReportNameGuide.Text = "State Tax Journal Entries Report";
                                 break;
                              case "12":
                                 tbxReportNameGuide.Text = "Other Journal Entries1 Report";
                                 break;
                              case "14":
                                 tbxReportNameGuide.Text = "Other Journal Entries2 Report";
                                 break;
                              case "16":
                                 tbxReportNameGuide.Text = "Other Journal Entries3 Report";
                                 break;
                              case "9998":
                                 tbxReportNameGuide.Text = "Proposed JE Report";
                                 break;
                              default:
                                 break;
                           }
                        }
                     }
                  }
               } else {
                  // List.Remove drops only the first ref string equal to this row's ref.
                  _JEReportInfo.ListJEIndex.Remove(dtgvJETypes["JETypeRef", rowIndex].Value.ToString());
                  // Back to no types: when combined, only the name box is re-enabled. Otherwise
                  // the name resets to "Journal Entry Report" and both boxes are enabled.
                  if (_JEReportInfo.ListJEIndex.Count == 0) {
                     if (ckbxCombineJETypes.Checked) {
                        if (!_EditMode) {
                           tbxReportNameGuide.Enabled = true;
                        }
                     } else {
                        if (!_EditMode) {
                           tbxWorkpaperIndex.Enabled = true;
                           tbxReportNameGuide.Enabled = true;
                           tbxReportNameGuide.Text = "Journal Entry Report";
                        }
                     }
                  } else if (_JEReportInfo.ListJEIndex.Count == 1) {
                     if (ckbxCombineJETypes.Checked) {
                        if (!_EditMode) {
                           tbxReportNameGuide.Enabled = true;
                        }
                     } else {
                        if (!_EditMode) {
                           tbxReportNameGuide.Enabled = true;
                           tbxWorkpaperIndex.Enabled = true;
                           tbxWorkpaperIndex.Text = string.Empty;
                           switch (_JEReportInfo.ListJEIndex[0].Split(',')[0].ToString()) {
                              case "4":
                                 tbxReportNameGuide.Text = "Adjusting Journal Entries Report";
                                 break;
                              case "6":
                                 tbxReportNameGuide.Text = "Reclassifying Journal Entries Report";
                                 break;
                              case "8":
                                 tbxReportNameGuide.Text = "Federal Tax Journal Entries Report";
                                 break;
                              case "10":
                                 tbxReportNameGuide.Text = "State Tax Journal Entries Report";
                                 break;
                              case "12":
                                 tbxReportNameGuide.Text = "Other Journal Entries1 Report";
                                 break;
                              case "14":
                                 tbxReportNameGuide.Text = "Other Journal Entries2 Report";
                                 break;
                              case "16":
                                 tbxReportNameGuide.Text = "Other Journal Entries3 Report";
                                 break;
                              case "9998":
                                 tbxReportNameGuide.Text = "Proposed JE Report";
                                 break;
                              default:
                                 break;
                           }
                        }
                     }
                  }
               }

               // Runs after every tick change so that the proposed name and any uniqueness suffix
               // reflect the final list.
               SetJEReportName();
            }
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Ticks every type for a new report, then disables the JE Select All button in either mode.
      /// </summary>
      private void SelectAllJEs() {
         if (!_EditMode) {
            SelectJEsInGrid(true);
         }
         btnJESelectAll.Enabled = false;
      }

      /// <summary>
      /// Setting cell values in code does not go through CellContentClick, so SelectJEsInGrid
      /// rebuilds ListJEIndex directly. The count is then recorded and naming rerun.
      /// </summary>
      private void btnJESelectAll_Click(object sender, EventArgs e) {
         try {
            SelectJEsInGrid(true);
            _maxJEs = _JEReportInfo.ListJEIndex.Count;
            SetJEReportName();

         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Clears every tick and empties ListJEIndex, then reruns naming; for a new report that is
      /// not combined, this empties the name and index boxes.
      /// </summary>
      private void btnJEDeselectAll_Click(object sender, EventArgs e) {
         try {
            SelectJEsInGrid(false);
            SetJEReportName();
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// ListJEIndex is cleared first, so after a select it holds one ref per grid row in row
      /// order, and after a deselect it is empty.
      /// </summary>
      private void SelectJEsInGrid(bool check) {
         try {
            _JEReportInfo.ListJEIndex.Clear();
            foreach (DataGridViewRow row in dtgvJETypes.Rows) {

               (row.Cells[0] as DataGridViewCheckBoxCell).Value = check;

               if (check) {
                  _JEReportInfo.ListJEIndex.Add(Convert.ToString(row.Cells["JETypeRef"].Value));
               }
            }
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Suppresses every key press in the trial balance combo. It runs before
      /// cbxFundTrialBalance_KeyDown, which performs the navigation keys itself.
      /// </summary>
      private void cbx_KeyDown(object sender, KeyEventArgs e) {
         try {
            e.SuppressKeyPress = true;
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Mirrors the box into Name and shows the asterisk when the name is blank. If the text has
      /// none of the report info's invalid characters, Name is replaced: "Combined Journal Entries"
      /// when combined and not typed by hand, the text itself when typed by hand, otherwise
      /// "Journal Entry Report". The typed test reads the report info's flag, while the branches
      /// update the local flag that SetJEReportName reads.
      /// </summary>
      private void tbxReportNameGuide_TextChanged(object sender, EventArgs e) {
         try {
            _JEReportInfo.Name = tbxReportNameGuide.Text;
            lblError.Visible = string.IsNullOrEmpty(_JEReportInfo.Name.Trim());

            if (_JEReportInfo.Name.IndexOfAny(_JEReportInfo.invalidChars) == -1) {

               if (ckbxCombineJETypes.Checked && _JEReportInfo.IsReportNameManuallyChanged == false) {
                  _JEReportInfo.Name = "Combined Journal Entries";
                  _isReportNameManuallyChanged = false;
               } else if (_JEReportInfo.IsReportNameManuallyChanged == true) {
                  _JEReportInfo.Name = tbxReportNameGuide.Text;
                  _isReportNameManuallyChanged = true;
               } else {
                  _JEReportInfo.Name = "Journal Entry Report";
               }
            }
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Any ModifiedChanged event, in either direction, marks the name as typed by hand in both
      /// the report info and the local flag.
      /// </summary>
      private void tbxReportNameGuide_ModifiedChanged(object sender, EventArgs e) {
         try {
            _JEReportInfo.IsReportNameManuallyChanged = (_isReportNameManuallyChanged = true);
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Every index change is copied into Index, whether typed or set by code, including
      /// "&lt;Various&gt;".
      /// </summary>
      private void tbxWorkpaperIndex_TextChanged(object sender, EventArgs e) {
         try {
            _JEReportInfo.Index = tbxWorkpaperIndex.Text;
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Any ModifiedChanged event marks the index as typed by hand in both places. Only the local
      /// flag is later cleared, by the combine handler and by SetJEReportName.
      /// </summary>
      private void tbxWorkpaperIndex_ModifiedChanged(object sender, EventArgs e) {
         try {
            _JEReportInfo.IsReportIndexManuallyChanged = (_isReportIndexManuallyChanged = true);
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Expands every level of the fund tree.
      /// </summary>
      private void btnFundExpandAll_Click(object sender, EventArgs e) {
         try {

            tvJEFunds.ExpandAll();
         } catch (Exception ex) {
            throw;
         }
      }

      private void btnFundCollapseAll_Click(object sender, EventArgs e) {
         try {

            tvJEFunds.CollapseAll();
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Checks the root from code, which tvJEFunds_AfterCheck ignores, so this handler syncs
      /// ListFunds through ProcessNodes and rebuilds both selection strings itself. The builders
      /// are replaced first because BuildFundIndex appends to whatever they already hold. The tree
      /// must already have its root node.
      /// </summary>
      private void btnFundSelectAll_Click(object sender, EventArgs e) {
         try {

            tvJEFunds.Nodes[0].Checked = true;
            ProcessNodes(tvJEFunds.Nodes[0]);

            mulptipleFundIndex = new StringBuilder();
            selectedTreeViewList = new StringBuilder();

            BuildFundIndex(tvJEFunds.Nodes[0]);
            _fundsInfo.DisplayFundIndex = mulptipleFundIndex.ToString();
            _fundsInfo.SelectedTreeViewData = selectedTreeViewList.ToString();
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Same steps as Select All, with the root unchecked.
      /// </summary>
      private void btnFundDeselectAll_Click(object sender, EventArgs e) {
         try {

            tvJEFunds.Nodes[0].Checked = false;
            ProcessNodes(tvJEFunds.Nodes[0]);

            mulptipleFundIndex = new StringBuilder();
            selectedTreeViewList = new StringBuilder();

            BuildFundIndex(tvJEFunds.Nodes[0]);
            _fundsInfo.DisplayFundIndex = mulptipleFundIndex.ToString();
            _fundsInfo.SelectedTreeViewData = selectedTreeViewList.ToString();
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Restores checks from a string in the format BuildFundIndex writes to SelectedTreeViewData.
      /// An empty string does nothing, and "All" checks the root. Otherwise the input "5;1, 6|7;2,
      /// 42;3" checks fund type 5, subtype 7 under type 6, and fund 42 wherever it sits below an
      /// unchecked type or subtype. Checks set here are made by code, so tvJEFunds_AfterCheck does
      /// not run its sync for them.
      /// </summary>
      public void SetJEFundTreeView(string fundSelectedIndex) {
         try {

            if (fundSelectedIndex == string.Empty) {
               return;
            }

            if (fundSelectedIndex == "All") {

               tvJEFunds.Nodes[0].Checked = true;
               
            } else {
               foreach (System.Windows.Forms.TreeNode fundTypeTreeNode in tvJEFunds.Nodes[0].Nodes) {
                  // Each entry is split on ';' into id and level, and the id is trimmed because
                  // entries are joined with ", ". Node ids come from the third ':' part of each
                  // Tag. Every entry must contain a ';', or the [1] index throws.
                  if (fundSelectedIndex.Split(',').Where(param => param.Split(';')[1] == "1" && param.Split(';')[0].Trim() == fundTypeTreeNode.Tag.ToString().Split(':')[2]).FirstOrDefault() != null) {
                     fundTypeTreeNode.Checked = true;
                  } else {
                     foreach (System.Windows.Forms.TreeNode fundSubTypeTreeNode in fundTypeTreeNode.Nodes) {
                        if (fundSubTypeTreeNode.Tag.ToString().Split(':')[1] == "2" && fundSelectedIndex.Split(',').Where(param => param.Split(';')[1] == "2" && param.Split(';')[0].Trim() == fundTypeTreeNode.Tag.ToString().Split(':')[2] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[2]).FirstOrDefault() != null) {
                           fundSubTypeTreeNode.Checked = true;
                        } else if (fundSubTypeTreeNode.Tag.ToString().Split(':')[1] == "3" && fundSelectedIndex.Split(',').Where(param => param.Split(';')[1] == "3" && param.Split(';')[0].Trim() == fundSubTypeTreeNode.Tag.ToString().Split(':')[2]).FirstOrDefault() != null) {
                           fundSubTypeTreeNode.Checked = true;
                        } else {
                           foreach (System.Windows.Forms.TreeNode fundTreeNode in fundSubTypeTreeNode.Nodes) {

                              if (fundTreeNode.Tag.ToString().Split(':')[1] == "3" && fundSelectedIndex.Split(',').Where(param => param.Split(';')[1] == "3" && param.Split(';')[0].Trim() == fundTreeNode.Tag.ToString().Split(':')[2]).FirstOrDefault() != null) {
                                 fundTreeNode.Checked = true;
                              }
                           }
                        }
                     }
                  }
               }
            }
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            throw;
         }
      }

      /// <summary>
      /// Adds one node per fund row with the text "FundCharID Description" and the Tag
      /// "FundCharID:3:FundIntID". Any ':' is removed from the char id so the Tag splits into
      /// exactly three parts; for example, char id 10:A with int id 77 gives "10A:3:77". A subtype
      /// id of -1 is passed for funds directly under a fund type.
      /// </summary>
      private void ProcessFund(long tbid, int fundtypeid, int fundsubtypeid, System.Windows.Forms.TreeNode parentNode) {
         try {
            DataTable Funds = _reportDAL.GetAllFunds(tbid, fundtypeid, fundsubtypeid);

            string strFundDisplay = string.Empty;
            System.Windows.Forms.TreeNode tnFund = null;

            foreach (DataRow dr in Funds.Rows) {
               strFundDisplay = string.Empty;

               strFundDisplay = dr["FundCharID"].ToString() + " " + dr["Description"].ToString();

               tnFund = new System.Windows.Forms.TreeNode(strFundDisplay);
               tnFund.Tag = dr["FundCharID"].ToString().Replace(":", string.Empty) + ":3:" + dr["FundIntID"].ToString();

               parentNode.Nodes.Add(tnFund);
            }
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Adds each subtype under its fund type with the text "start - end index description" and
      /// the Tag "index:2:id", then adds that subtype's funds beneath it.
      /// </summary>
      private void ProcessFundSubType(long tbid, int fundtypeid, System.Windows.Forms.TreeNode parentNode) {
         try {
            DataTable FundSubTypes = _reportDAL.GetFundSubType(tbid, fundtypeid);

            string strFundSubTypeDisplay = string.Empty;
            System.Windows.Forms.TreeNode tnFundSubType = null;

            foreach (DataRow dr in FundSubTypes.Rows) {
               strFundSubTypeDisplay = string.Empty;
               strFundSubTypeDisplay = dr["FundRangeStart"].ToString() + " - " + dr["FundRangeEnd"].ToString();
               strFundSubTypeDisplay += " " + dr["FundSubTypeIndex"].ToString() + " " + dr["Description"].ToString();

               tnFundSubType = new System.Windows.Forms.TreeNode(strFundSubTypeDisplay);
               tnFundSubType.Tag = dr["FundSubTypeIndex"].ToString().Replace(":", string.Empty) + ":2:" + dr["FundSubTypeIntID"].ToString();

               parentNode.Nodes.Add(tnFundSubType);

               ProcessFund(tbid, fundtypeid, Convert.ToInt32(dr["FundSubTypeIntID"]), tnFundSubType);
            }
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Rebuilds the fund tree for tbid from scratch. Each fund type (Tag level 1) is followed by
      /// its subtypes with their funds and then by the funds directly under it. The root joins the
      /// tree only once it is complete, and everything is then expanded. TreeViewHasChildren is
      /// only ever set to true here, when at least one fund type exists.
      /// </summary>
      public void SetupFundControl(long tbid) {
         try {
            tvJEFunds.Nodes.Clear();
            System.Windows.Forms.TreeNode tnRoot = new System.Windows.Forms.TreeNode("All fund types, fund subtypes and funds");
            tnRoot.StateImageIndex = 0;
            DataTable FundTypes = _reportDAL.GetFundType(tbid);

            string strFundTypeDisplay = string.Empty;
            System.Windows.Forms.TreeNode tnFundType = null;

            foreach (DataRow dr in FundTypes.Rows) {
               strFundTypeDisplay = string.Empty;
               strFundTypeDisplay = dr["FundCharIDRangeStart"].ToString() + " - " + dr["FundCharIDRangeEnd"].ToString();
               strFundTypeDisplay += " " + dr["FundTypeIndex"].ToString() + " " + dr["Description"].ToString();

               tnFundType = new System.Windows.Forms.TreeNode(strFundTypeDisplay);
               tnFundType.Tag = dr["FundTypeIndex"].ToString().Replace(":", string.Empty) + ":1:" + dr["FundTypeIntID"].ToString();
               tnRoot.Nodes.Add(tnFundType);

               // Subtypes are added before the type's direct funds, so subtype nodes are listed
               // first under each type.
               ProcessFundSubType(tbid, Convert.ToInt32(dr["FundTypeIntID"]), tnFundType);
               ProcessFund(tbid, Convert.ToInt32(dr["FundTypeIntID"]), -1, tnFundType);

            }

            tvJEFunds.Nodes.Add(tnRoot);
            tvJEFunds.ExpandAll();  

            if (tvJEFunds.Nodes[0].Nodes.Count > 0) {
               _fundsInfo.TreeViewHasChildren = true;
            }
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            throw;
         }
      }

      /// <summary>
      /// Walks the tree top-down and appends each highest checked node, never descending below a
      /// checked one. A checked root gives "All", a checked type stops at the type, and a checked
      /// subtype stops there. DisplayFundLevel ends as Fund Type, Fund Subtype or Fund for a single
      /// kind, Multiple once kinds mix, and empty when nothing is checked. A StateImageIndex of 1
      /// counts as checked. Callers must supply fresh builders.
      /// </summary>
      private void BuildFundIndex(System.Windows.Forms.TreeNode treeNode) {
         try {
            _fundsInfo.DisplayFundLevel = string.Empty;
            _fundsInfo.DisplayFundIndex = string.Empty;

            if (treeNode.StateImageIndex == 1) {                              //* Root is checked
               _fundsInfo.DisplayFundLevel = "All";
               mulptipleFundIndex = new StringBuilder();
               selectedTreeViewList = new StringBuilder();
               mulptipleFundIndex.Append("All");
               selectedTreeViewList.Append("All");
            } else {
               foreach (System.Windows.Forms.TreeNode fundTypeTreeNode in treeNode.Nodes) {
                  if (fundTypeTreeNode.StateImageIndex == 1) {                   //* Fund type is checked
                     if (_fundsInfo.DisplayFundLevel == "Fund" || _fundsInfo.DisplayFundLevel == "Fund Subtype" || _fundsInfo.DisplayFundLevel == "Multiple") {    //* If it is either Fund, Fund subtype or Multiple
                        _fundsInfo.DisplayFundLevel = "Multiple";
                     } else {
                        _fundsInfo.DisplayFundLevel = "Fund Type";
                     }

                     if (mulptipleFundIndex.ToString() == string.Empty) {
                        mulptipleFundIndex.Append(fundTypeTreeNode.Tag.ToString().Split(':')[0]);
                        selectedTreeViewList.Append(fundTypeTreeNode.Tag.ToString().Split(':')[2] + ";1");
                     } else {
                        mulptipleFundIndex.Append(", " + fundTypeTreeNode.Tag.ToString().Split(':')[0]);
                        selectedTreeViewList.Append(", " + fundTypeTreeNode.Tag.ToString().Split(':')[2]+ ";1");
                     }
                  } else {
                     foreach (System.Windows.Forms.TreeNode fundSubTypeTreeNode in fundTypeTreeNode.Nodes) {
                        if (fundSubTypeTreeNode.StateImageIndex == 1) {                                           //* Fund subtype is checked       Fund subtype
                           
                           // A level-3 node at this depth is a fund that hangs directly under a
                           // fund type.
                           if (fundSubTypeTreeNode.Tag.ToString().Split(':')[1] == "3") { //* Indicates that is is a Fund
                              if (_fundsInfo.DisplayFundLevel == "Fund Subtype" || _fundsInfo.DisplayFundLevel == "Multiple" || _fundsInfo.DisplayFundLevel == "Fund Type") {    //* If it is either Fund subtype, Multiple or Fund type
                                 _fundsInfo.DisplayFundLevel = "Multiple";
                              } else {
                                 _fundsInfo.DisplayFundLevel = "Fund";
                              }

                              if (mulptipleFundIndex.ToString() == string.Empty) {
                                 mulptipleFundIndex.Append(fundSubTypeTreeNode.Tag.ToString().Split(':')[0]);
                                 selectedTreeViewList.Append(fundSubTypeTreeNode.Tag.ToString().Split(':')[2] +";3");
                              } else {
                                 mulptipleFundIndex.Append(", " + fundSubTypeTreeNode.Tag.ToString().Split(':')[0]);
                                 selectedTreeViewList.Append(", " + fundSubTypeTreeNode.Tag.ToString().Split(':')[2] + ";3");
                              }

                           } else {                            //* Indicates that it is not a Fund and is a Fund Subtype
                              if (_fundsInfo.DisplayFundLevel == "Fund" || _fundsInfo.DisplayFundLevel == "Multiple" || _fundsInfo.DisplayFundLevel == "Fund Type") {    //* If it is either Fund, Multiple or Fund type
                                 _fundsInfo.DisplayFundLevel = "Multiple";
                              } else {
                                 _fundsInfo.DisplayFundLevel = "Fund Subtype";
                              }

                              if (mulptipleFundIndex.ToString() == string.Empty) {
                                 mulptipleFundIndex.Append(fundSubTypeTreeNode.Parent.Tag.ToString().Split(':')[0] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[0]);
                                 // For example, subtype index B (id 7) under type index A (id 5)
                                 // appends "A|B" to the display string and "5|7;2" to the restore
                                 // string.
                                 selectedTreeViewList.Append(fundSubTypeTreeNode.Parent.Tag.ToString().Split(':')[2] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[2] + ";2");
                              } else {
                                 mulptipleFundIndex.Append(", " + fundSubTypeTreeNode.Parent.Tag.ToString().Split(':')[0] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[0]);
                                 selectedTreeViewList.Append(", " + fundSubTypeTreeNode.Parent.Tag.ToString().Split(':')[2] + "|" + fundSubTypeTreeNode.Tag.ToString().Split(':')[2] + ";2");
                              }
                           }

                           
                        } else {
                           foreach (System.Windows.Forms.TreeNode fundTreeNode in fundSubTypeTreeNode.Nodes) {
                              if (fundTreeNode.StateImageIndex == 1) {                     //* Fund is checked
                                 if (fundTreeNode.Parent.Parent.StateImageIndex == 1 || fundTreeNode.Parent.StateImageIndex == 1 || _fundsInfo.DisplayFundLevel == "Fund Subtype" || _fundsInfo.DisplayFundLevel == "Multiple" || _fundsInfo.DisplayFundLevel == "Fund Type") {
                                    _fundsInfo.DisplayFundLevel = "Multiple";
                                 } else {
                                    _fundsInfo.DisplayFundLevel = "Fund";
                                 }

                                 if (mulptipleFundIndex.ToString() == string.Empty) {
                                    // For example, fund 42 with index 10A as the first pick
                                    // appends "10A" and "42;3" and sets the level to Fund.
                                    mulptipleFundIndex.Append(fundTreeNode.Tag.ToString().Split(':')[0]);
                                    selectedTreeViewList.Append(fundTreeNode.Tag.ToString().Split(':')[2] + ";3");
                                 } else {
                                    mulptipleFundIndex.Append(", " + fundTreeNode.Tag.ToString().Split(':')[0]);
                                    selectedTreeViewList.Append(", " + fundTreeNode.Tag.ToString().Split(':')[2] + ";3");
                                 }
                              }
                           }
                        }
                        
                     }
                  }
               }
            }
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Syncs _fundsInfo.ListFunds with the check state of the fund leaves under treeNode, or of
      /// treeNode itself when it has no children. Only level-3 nodes change the list: checked ones
      /// are added once and unchecked ones removed. Nodes with children recurse, so a whole branch
      /// is resynced after its parent changes.
      /// </summary>
      private void ProcessNodes(System.Windows.Forms.TreeNode treeNode) {
         try {
            int FundId = -1;

            if (treeNode.Nodes.Count > 0) {
               foreach (System.Windows.Forms.TreeNode tn in treeNode.Nodes) {
                  if (tn.Nodes.Count > 0) {
                     ProcessNodes(tn);
                  } else {
                     FundId = Convert.ToInt32(tn.Tag.ToString().Split(':')[2]);
                     if (FundId != -1) {
                        if (tn.Checked == true && tn.Tag.ToString().Split(':')[1] == "3") {
                           if (!_fundsInfo.ListFunds.Contains(FundId)) {
                              _fundsInfo.ListFunds.Add(FundId);
                           }
                        } else {
                           if (tn.Tag.ToString().Split(':')[1] == "3") {
                              _fundsInfo.ListFunds.Remove(FundId);
                           }
                        }
                     }
                  }
               }
            } else {
               // The root has no Tag, so a childless root leaves FundId at -1 and nothing changes.
               if (treeNode.Tag != null) {
                  FundId = Convert.ToInt32(treeNode.Tag.ToString().Split(':')[2]);
               }

               if (FundId != -1) {
                  if (treeNode.Checked && treeNode.Tag.ToString().Split(':')[1] == "3") {
                     if (!_fundsInfo.ListFunds.Contains(FundId)) {
                        _fundsInfo.ListFunds.Add(FundId);
                     }
                  } else {
                     if (treeNode.Tag.ToString().Split(':')[1] == "3") {
                        _fundsInfo.ListFunds.Remove(FundId);
                     }
                  }
               }
            }
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Only user checks are handled, because checks made by code arrive with
      /// TreeViewAction.Unknown. A user check resyncs ListFunds below the changed node, then
      /// rebuilds both selection strings from the whole tree.
      /// </summary>
      private void tvJEFunds_AfterCheck(object sender, System.Windows.Forms.TreeViewEventArgs e) {
         try {
            if (e.Action != System.Windows.Forms.TreeViewAction.Unknown) {
               mulptipleFundIndex = new StringBuilder();
               selectedTreeViewList = new StringBuilder();

               ProcessNodes(e.Node);
               BuildFundIndex(tvJEFunds.Nodes[0]);
               _fundsInfo.DisplayFundIndex = mulptipleFundIndex.ToString();
               _fundsInfo.SelectedTreeViewData = selectedTreeViewList.ToString();

            }
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// For a new report only. It reruns naming, then records the combine state and sets up the
      /// index box. Combined: the index is enabled and cleared unless typed by hand. Not combined
      /// with several types: the index is locked as &lt;Various&gt; and its typed flag cleared.
      /// Otherwise the index is cleared unless typed by hand.
      /// </summary>
      private void ckbxCombineJETypes_CheckedChanged(object sender, EventArgs e) {
         try {

            if (!_EditMode) {
               
               SetJEReportName();

               if (ckbxCombineJETypes.Checked) {
                  _JEReportInfo.CombineJETypes = CheckState.Checked;
                  tbxWorkpaperIndex.Enabled = true;
                  if (!_isReportIndexManuallyChanged) {
                     tbxWorkpaperIndex.Text = string.Empty; 
                  }
               } else {
                  _JEReportInfo.CombineJETypes = CheckState.Unchecked;
                  if (_JEReportInfo.ListJEIndex.Count > 1) {
                     tbxWorkpaperIndex.Enabled = false;
                     tbxWorkpaperIndex.Text = "<Various>";
                     _isReportIndexManuallyChanged = false;
                  } else {
                     if (!_isReportIndexManuallyChanged) {
                        tbxWorkpaperIndex.Text = string.Empty;
                     }
                  }
               }
            }
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// In edit mode, ticks each grid row whose type id equals the id before the comma of a saved
      /// ref, so a ref matches even when the names differ. It then locks every input except the JE
      /// Select All and Unselect All buttons. SetupTrialBalance must have filled the grid before
      /// the control loads for any row to be ticked.
      /// </summary>
      private void JEReportControl_Load(object sender, EventArgs e) {
         try {
            if (_EditMode) {
               GaldalinTrace.WriteLine("JEReportControl_Load : Edit Mode");
               foreach (DataGridViewRow row in dtgvJETypes.Rows) {
                  var cell = row.Cells[0] as DataGridViewCheckBoxCell;
                  if (cell != null) {
                     if (_JEReportInfo.ListJEIndex.FirstOrDefault(param => param.Split(',')[0].Equals(Convert.ToString(row.Cells["JETypeRef"].Value.ToString().Split(',')[0].ToString()))) != null) {
                        cell.Value = true;
                     } else {
                        cell.Value = false;
                     }
                  }
               }

               cbxFundTrialBalance.Enabled = false;
               tbxReportNameGuide.Enabled = false;
               tbxWorkpaperIndex.Enabled = false;
               _treeCombo.Enabled = false;
               btnJESelectAll.Enabled = true;
               btnJEDeselectAll.Enabled = true;
               rbtnSortByFund.Enabled = false;
               rbtnSortByJEType.Enabled = false;
               rbtnSortByJETypeOnly.Enabled = false;
               ckbxCombineJETypes.Enabled = false;
            }
         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }
      }

      /// <summary>
      /// Runs for both the radio being cleared and the one being checked. Each time, it finds
      /// whichever radio in the group is now checked, stores that flag and DisplayJEType, raises
      /// EventJEReportTypeSelect with 1, 2 or 3, and reruns naming for a new report. The event is
      /// copied to a local so that the null test and the call use the same delegate.
      /// </summary>
      private void rbtnJERpt_CheckedChanged(object sender, EventArgs e) {
         try {
            RadioButton radbutton = gbxFundReportOptions.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked);
            System.EventHandler eventJESortByType = EventJEReportTypeSelect;

            if (radbutton.Name == "rbtnSortByJEType") {
               _JEReportInfo.SortByJEType = rbtnSortByJEType.Checked;
               _JEReportInfo.DisplayJEType = "SortByJEType";
               if (eventJESortByType != null) {
                  eventJESortByType(1, null);
               }
            } else if (radbutton.Name == "rbtnSortByJETypeOnly") {
               _JEReportInfo.SortByJETypeOnly = rbtnSortByJETypeOnly.Checked;
               _JEReportInfo.DisplayJEType = "SortByJETypeOnly";
               if (eventJESortByType != null) {
                  eventJESortByType(2, null);
               }
            } else if (radbutton.Name == "rbtnSortByFund") {
               _JEReportInfo.SortByFund = rbtnSortByFund.Checked;
               _JEReportInfo.DisplayJEType = "SortByFund";
               if (eventJESortByType != null) {
                  eventJESortByType(3, null);
               }
            }

            if (!_EditMode) {
               
               SetJEReportName();
            }

         } catch (Exception ex) {
            GaldalinTrace.WriteException(ex);
            MessageBox.Show(ex.Message, "MELRILIX SyvaLor fx Engagement", MessageBoxButtons.OK, MessageBoxIcon.Error);
         }

      }

      /// <summary>
      /// Tab without Shift on the checkbox column queues an extra Tab keystroke through SendKeys;
      /// the original key is not marked handled.
      /// </summary>
      private void dtgvJETypes_KeyDown(object sender, KeyEventArgs e) {
         try {
            if (dtgvJETypes.CurrentCell != null) {
               if (dtgvJETypes.CurrentCell.ColumnIndex == 0 && e.KeyCode == Keys.Tab && e.Shift == false) {
                  System.Windows.Forms.SendKeys.Send("{TAB}");
               }
            }
         } catch (Exception ex) {
            throw;
         }
      }

      /// <summary>
      /// Disposes the component container when disposing, then runs the base cleanup.
      /// </summary>
      protected override void Dispose(bool disposing) {
         if (disposing && (components != null)) {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code

      /// <summary>
      /// Creates the child controls, sets their layout and attaches the handlers listed here.
      /// Because these subscriptions happen first in the constructor, they run ahead of handlers
      /// added later for the same events. The name box accepts at most 64 typed characters and the
      /// index box 8.
      /// </summary>
      private void InitializeComponent() {
         this.components = new System.ComponentModel.Container();
         System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
         System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
         this.lblFundTrialBalance = new System.Windows.Forms.Label();
         this.lblReportNameGuide = new System.Windows.Forms.Label();
         this.tbxReportNameGuide = new System.Windows.Forms.TextBox();
         this.tbxWorkpaperIndex = new System.Windows.Forms.TextBox();
         this.lblWorkpaperIndex = new System.Windows.Forms.Label();
         this.lblTabLocation = new System.Windows.Forms.Label();
         this.lblError = new System.Windows.Forms.Label();
         this.gbxFundReportOptions = new System.Windows.Forms.GroupBox();
         this.rbtnSortByFund = new System.Windows.Forms.RadioButton();
         this.rbtnSortByJEType = new System.Windows.Forms.RadioButton();
         this.rbtnSortByJETypeOnly = new System.Windows.Forms.RadioButton();
         this.gbxJESettings = new System.Windows.Forms.GroupBox();
         this.ckbxCombineJETypes = new System.Windows.Forms.CheckBox();
         this.ckbxPrintBW = new System.Windows.Forms.CheckBox();
         this.btnFundExpandAll = new System.Windows.Forms.Button();
         this.btnFundCollapseAll = new System.Windows.Forms.Button();
         this.btnFundSelectAll = new System.Windows.Forms.Button();
         this.btnFundDeselectAll = new System.Windows.Forms.Button();
         this.dtgvJETypes = new System.Windows.Forms.DataGridView();
         this.gbxJETypes = new System.Windows.Forms.GroupBox();
         this.btnJEDeselectAll = new System.Windows.Forms.Button();
         this.btnJESelectAll = new System.Windows.Forms.Button();
         this.panel1 = new System.Windows.Forms.Panel();
         this._treeCombo = new CustomTreeViewCombo();
         this.tvJEFunds = new TriStateTreeView();
         this.cbxFundTrialBalance = new TextAlignedComboBox();
         this.gbxFundReportOptions.SuspendLayout();
         this.gbxJESettings.SuspendLayout();
         ((System.ComponentModel.ISupportInitialize)(this.dtgvJETypes)).BeginInit();
         this.gbxJETypes.SuspendLayout();
         this.panel1.SuspendLayout();
         this.SuspendLayout();
         // 
         // lblFundTrialBalance
         // 
         this.lblFundTrialBalance.AutoSize = true;
         this.lblFundTrialBalance.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.lblFundTrialBalance.Location = new System.Drawing.Point(10, 10);
         this.lblFundTrialBalance.Name = "lblFundTrialBalance";
         this.lblFundTrialBalance.Size = new System.Drawing.Size(71, 13);
         this.lblFundTrialBalance.TabIndex = 0;
         this.lblFundTrialBalance.Text = "&Trial balance:";
         // 
         // lblReportNameGuide
         // 
         this.lblReportNameGuide.AutoSize = true;
         this.lblReportNameGuide.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.lblReportNameGuide.Location = new System.Drawing.Point(10, 58);
         this.lblReportNameGuide.Name = "lblReportNameGuide";
         this.lblReportNameGuide.Size = new System.Drawing.Size(100, 13);
         this.lblReportNameGuide.TabIndex = 2;
         this.lblReportNameGuide.Text = "&Report name guide:";
         // 
         // tbxReportNameGuide
         // 
         this.tbxReportNameGuide.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.tbxReportNameGuide.Location = new System.Drawing.Point(10, 80);
         this.tbxReportNameGuide.MaxLength = 64;
         this.tbxReportNameGuide.Name = "tbxReportNameGuide";
         this.tbxReportNameGuide.Size = new System.Drawing.Size(266, 20);
         this.tbxReportNameGuide.TabIndex = 3;
         this.tbxReportNameGuide.ModifiedChanged += new System.EventHandler(this.tbxReportNameGuide_ModifiedChanged);
         this.tbxReportNameGuide.TextChanged += new System.EventHandler(this.tbxReportNameGuide_TextChanged);
         // 
         // tbxWorkpaperIndex
         // 
         this.tbxWorkpaperIndex.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.tbxWorkpaperIndex.Location = new System.Drawing.Point(289, 80);
         this.tbxWorkpaperIndex.MaxLength = 8;
         this.tbxWorkpaperIndex.Name = "tbxWorkpaperIndex";
         this.tbxWorkpaperIndex.Size = new System.Drawing.Size(101, 20);
         this.tbxWorkpaperIndex.TabIndex = 5;
         this.tbxWorkpaperIndex.ModifiedChanged += new System.EventHandler(this.tbxWorkpaperIndex_ModifiedChanged);
         this.tbxWorkpaperIndex.TextChanged += new System.EventHandler(this.tbxWorkpaperIndex_TextChanged);
         // 
         // lblWorkpaperIndex
         // 
         this.lblWorkpaperIndex.AutoSize = true;
         this.lblWorkpaperIndex.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.lblWorkpaperIndex.Location = new System.Drawing.Point(289, 58);
         this.lblWorkpaperIndex.Name = "lblWorkpaperIndex";
         this.lblWorkpaperIndex.Size = new System.Drawing.Size(91, 13);
         this.lblWorkpaperIndex.TabIndex = 4;
         this.lblWorkpaperIndex.Text = "&Workpaper index:";
         // 
         // lblTabLocation
         // 
         this.lblTabLocation.AutoSize = true;
         this.lblTabLocation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.lblTabLocation.Location = new System.Drawing.Point(410, 58);
         this.lblTabLocation.Name = "lblTabLocation";
         this.lblTabLocation.Size = new System.Drawing.Size(69, 13);
         this.lblTabLocation.TabIndex = 6;
         this.lblTabLocation.Text = "Ta&b location:";
         // 
         // lblError
         // 
         this.lblError.AutoSize = true;
         this.lblError.Font = new System.Drawing.Font("Segoe UI", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
         this.lblError.ForeColor = System.Drawing.Color.Red;
         this.lblError.Location = new System.Drawing.Point(0, 56);
         this.lblError.Name = "lblError";
         this.lblError.Size = new System.Drawing.Size(15, 19);
         this.lblError.TabIndex = 18;
         this.lblError.Text = "*";
         this.lblError.Visible = false;
         // 
         // gbxFundReportOptions
         // 
         this.gbxFundReportOptions.Controls.Add(this.rbtnSortByFund);
         this.gbxFundReportOptions.Controls.Add(this.rbtnSortByJEType);
         this.gbxFundReportOptions.Controls.Add(this.rbtnSortByJETypeOnly);
         this.gbxFundReportOptions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
         this.gbxFundReportOptions.ForeColor = System.Drawing.SystemColors.HotTrack;
         this.gbxFundReportOptions.Location = new System.Drawing.Point(289, 116);
         this.gbxFundReportOptions.Name = "gbxFundReportOptions";
         this.gbxFundReportOptions.Size = new System.Drawing.Size(492, 92);
         this.gbxFundReportOptions.TabIndex = 15;
         this.gbxFundReportOptions.TabStop = false;
         this.gbxFundReportOptions.Text = "Report options";
         // 
         // rbtnSortByFund
         // 
         this.rbtnSortByFund.AutoSize = true;
         this.rbtnSortByFund.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.rbtnSortByFund.ForeColor = System.Drawing.SystemColors.ControlText;
         this.rbtnSortByFund.Location = new System.Drawing.Point(7, 67);
         this.rbtnSortByFund.Name = "rbtnSortByFund";
         this.rbtnSortByFund.Size = new System.Drawing.Size(268, 17);
         this.rbtnSortByFund.TabIndex = 18;
         this.rbtnSortByFund.TabStop = true;
         this.rbtnSortByFund.Text = "Sort journal entries by &Fund then Journal Entry Type";
         this.rbtnSortByFund.UseVisualStyleBackColor = true;
         this.rbtnSortByFund.CheckedChanged += new System.EventHandler(this.rbtnJERpt_CheckedChanged);
         // 
         // rbtnSortByJEType
         // 
         this.rbtnSortByJEType.AutoSize = true;
         this.rbtnSortByJEType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.rbtnSortByJEType.ForeColor = System.Drawing.SystemColors.ControlText;
         this.rbtnSortByJEType.Location = new System.Drawing.Point(7, 42);
         this.rbtnSortByJEType.Name = "rbtnSortByJEType";
         this.rbtnSortByJEType.Size = new System.Drawing.Size(268, 17);
         this.rbtnSortByJEType.TabIndex = 17;
         this.rbtnSortByJEType.TabStop = true;
         this.rbtnSortByJEType.Text = "Sort journal entries by Journal &Entry Type then Fund";
         this.rbtnSortByJEType.UseVisualStyleBackColor = true;
         this.rbtnSortByJEType.CheckedChanged += new System.EventHandler(this.rbtnJERpt_CheckedChanged);
         // 
         // rbtnSortByJETypeOnly
         // 
         this.rbtnSortByJETypeOnly.AutoSize = true;
         this.rbtnSortByJETypeOnly.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.rbtnSortByJETypeOnly.ForeColor = System.Drawing.SystemColors.ControlText;
         this.rbtnSortByJETypeOnly.Location = new System.Drawing.Point(7, 17);
         this.rbtnSortByJETypeOnly.Name = "rbtnSortByJETypeOnly";
         this.rbtnSortByJETypeOnly.Size = new System.Drawing.Size(239, 17);
         this.rbtnSortByJETypeOnly.TabIndex = 16;
         this.rbtnSortByJETypeOnly.TabStop = true;
         this.rbtnSortByJETypeOnly.Text = "Sort journal entries by &Journal Entry Type only";
         this.rbtnSortByJETypeOnly.UseVisualStyleBackColor = true;
         this.rbtnSortByJETypeOnly.CheckedChanged += new System.EventHandler(this.rbtnJERpt_CheckedChanged);
         // 
         // gbxJESettings
         // 
         this.gbxJESettings.Controls.Add(this.ckbxCombineJETypes);
         this.gbxJESettings.Controls.Add(this.ckbxPrintBW);
         this.gbxJESettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
         this.gbxJESettings.ForeColor = System.Drawing.SystemColors.HotTrack;
         this.gbxJESettings.Location = new System.Drawing.Point(13, 439);
         this.gbxJESettings.Name = "gbxJESettings";
         this.gbxJESettings.Size = new System.Drawing.Size(263, 79);
         this.gbxJESettings.TabIndex = 12;
         this.gbxJESettings.TabStop = false;
         this.gbxJESettings.Text = "Settings";
         // 
         // ckbxCombineJETypes
         // 
         this.ckbxCombineJETypes.AutoSize = true;
         this.ckbxCombineJETypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.ckbxCombineJETypes.ForeColor = System.Drawing.SystemColors.ControlText;
         this.ckbxCombineJETypes.Location = new System.Drawing.Point(5, 46);
         this.ckbxCombineJETypes.Name = "ckbxCombineJETypes";
         this.ckbxCombineJETypes.Size = new System.Drawing.Size(224, 17);
         this.ckbxCombineJETypes.TabIndex = 14;
         this.ckbxCombineJETypes.Text = "Co&mbine selected JE types into one report";
         this.ckbxCombineJETypes.UseVisualStyleBackColor = true;
         this.ckbxCombineJETypes.CheckedChanged += new System.EventHandler(this.ckbxCombineJETypes_CheckedChanged);
         // 
         // ckbxPrintBW
         // 
         this.ckbxPrintBW.AutoSize = true;
         this.ckbxPrintBW.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.ckbxPrintBW.ForeColor = System.Drawing.SystemColors.ControlText;
         this.ckbxPrintBW.Location = new System.Drawing.Point(5, 21);
         this.ckbxPrintBW.Name = "ckbxPrintBW";
         this.ckbxPrintBW.Size = new System.Drawing.Size(172, 17);
         this.ckbxPrintBW.TabIndex = 13;
         this.ckbxPrintBW.Text = "Do not &print background colors";
         this.ckbxPrintBW.UseVisualStyleBackColor = true;
         // 
         // btnFundExpandAll
         // 
         this.btnFundExpandAll.BackColor = System.Drawing.SystemColors.Window;
         this.btnFundExpandAll.FlatAppearance.BorderSize = 0;
         this.btnFundExpandAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
         this.btnFundExpandAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.btnFundExpandAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.btnFundExpandAll.ForeColor = System.Drawing.SystemColors.ControlText;
         this.btnFundExpandAll.Image = Properties.Resources.expand_all;
         this.btnFundExpandAll.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
         this.btnFundExpandAll.Location = new System.Drawing.Point(413, 214);
         this.btnFundExpandAll.Name = "btnFundExpandAll";
         this.btnFundExpandAll.Size = new System.Drawing.Size(92, 27);
         this.btnFundExpandAll.TabIndex = 19;
         this.btnFundExpandAll.Text = "E&xpand All";
         this.btnFundExpandAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         this.btnFundExpandAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.btnFundExpandAll.UseVisualStyleBackColor = false;
         this.btnFundExpandAll.Click += new System.EventHandler(this.btnFundExpandAll_Click);
         // 
         // btnFundCollapseAll
         // 
         this.btnFundCollapseAll.BackColor = System.Drawing.SystemColors.Window;
         this.btnFundCollapseAll.FlatAppearance.BorderSize = 0;
         this.btnFundCollapseAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
         this.btnFundCollapseAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.btnFundCollapseAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.btnFundCollapseAll.ForeColor = System.Drawing.SystemColors.ControlText;
         this.btnFundCollapseAll.Image = Properties.Resources.collapse_all;
         this.btnFundCollapseAll.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
         this.btnFundCollapseAll.Location = new System.Drawing.Point(504, 214);
         this.btnFundCollapseAll.Name = "btnFundCollapseAll";
         this.btnFundCollapseAll.Size = new System.Drawing.Size(94, 27);
         this.btnFundCollapseAll.TabIndex = 20;
         this.btnFundCollapseAll.Text = "C&ollapse All";
         this.btnFundCollapseAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         this.btnFundCollapseAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.btnFundCollapseAll.UseVisualStyleBackColor = false;
         this.btnFundCollapseAll.Click += new System.EventHandler(this.btnFundCollapseAll_Click);
         // 
         // btnFundSelectAll
         // 
         this.btnFundSelectAll.BackColor = System.Drawing.SystemColors.Window;
         this.btnFundSelectAll.FlatAppearance.BorderSize = 0;
         this.btnFundSelectAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
         this.btnFundSelectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.btnFundSelectAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.btnFundSelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
         this.btnFundSelectAll.Image = Properties.Resources.select_all_16;
         this.btnFundSelectAll.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
         this.btnFundSelectAll.Location = new System.Drawing.Point(597, 214);
         this.btnFundSelectAll.Name = "btnFundSelectAll";
         this.btnFundSelectAll.Size = new System.Drawing.Size(85, 27);
         this.btnFundSelectAll.TabIndex = 21;
         this.btnFundSelectAll.Text = "Sele&ct All";
         this.btnFundSelectAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         this.btnFundSelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.btnFundSelectAll.UseVisualStyleBackColor = false;
         this.btnFundSelectAll.Click += new System.EventHandler(this.btnFundSelectAll_Click);
         // 
         // btnFundDeselectAll
         // 
         this.btnFundDeselectAll.BackColor = System.Drawing.SystemColors.Window;
         this.btnFundDeselectAll.FlatAppearance.BorderSize = 0;
         this.btnFundDeselectAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
         this.btnFundDeselectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.btnFundDeselectAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.btnFundDeselectAll.ForeColor = System.Drawing.SystemColors.ControlText;
         this.btnFundDeselectAll.Image = Properties.Resources.deselect_all_16;
         this.btnFundDeselectAll.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
         this.btnFundDeselectAll.Location = new System.Drawing.Point(679, 214);
         this.btnFundDeselectAll.Name = "btnFundDeselectAll";
         this.btnFundDeselectAll.Size = new System.Drawing.Size(101, 27);
         this.btnFundDeselectAll.TabIndex = 22;
         this.btnFundDeselectAll.Text = "Unse&lect All";
         this.btnFundDeselectAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         this.btnFundDeselectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.btnFundDeselectAll.UseVisualStyleBackColor = false;
         this.btnFundDeselectAll.Click += new System.EventHandler(this.btnFundDeselectAll_Click);
         // 
         // dtgvJETypes
         // 
         this.dtgvJETypes.AllowUserToAddRows = false;
         this.dtgvJETypes.AllowUserToDeleteRows = false;
         this.dtgvJETypes.AllowUserToResizeColumns = false;
         this.dtgvJETypes.AllowUserToResizeRows = false;
         this.dtgvJETypes.BackgroundColor = System.Drawing.SystemColors.Window;
         this.dtgvJETypes.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
         this.dtgvJETypes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
         this.dtgvJETypes.ColumnHeadersVisible = false;
         dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
         dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
         dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
         dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.HotTrack;
         dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.White;
         dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
         dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
         this.dtgvJETypes.DefaultCellStyle = dataGridViewCellStyle1;
         this.dtgvJETypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
         this.dtgvJETypes.GridColor = System.Drawing.SystemColors.ButtonFace;
         this.dtgvJETypes.Location = new System.Drawing.Point(8, 55);
         this.dtgvJETypes.Name = "dtgvJETypes";
         dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.dtgvJETypes.RowsDefaultCellStyle = dataGridViewCellStyle2;
         this.dtgvJETypes.Size = new System.Drawing.Size(250, 256);
         this.dtgvJETypes.TabIndex = 11;
         this.dtgvJETypes.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtgvJETypes_CellContentClick);
         this.dtgvJETypes.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtgvJETypes_CellContentClick);
         this.dtgvJETypes.SelectionChanged += new System.EventHandler(this.dtgvJETypes_SelectionChanged);
         this.dtgvJETypes.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dtgvJETypes_KeyDown);
         // 
         // gbxJETypes
         // 
         this.gbxJETypes.Controls.Add(this.btnJEDeselectAll);
         this.gbxJETypes.Controls.Add(this.btnJESelectAll);
         this.gbxJETypes.Controls.Add(this.dtgvJETypes);
         this.gbxJETypes.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
         this.gbxJETypes.ForeColor = System.Drawing.SystemColors.HotTrack;
         this.gbxJETypes.Location = new System.Drawing.Point(10, 116);
         this.gbxJETypes.Name = "gbxJETypes";
         this.gbxJETypes.Size = new System.Drawing.Size(266, 317);
         this.gbxJETypes.TabIndex = 8;
         this.gbxJETypes.TabStop = false;
         this.gbxJETypes.Text = "Journal entry types";
         // 
         // btnJEDeselectAll
         // 
         this.btnJEDeselectAll.BackColor = System.Drawing.SystemColors.Window;
         this.btnJEDeselectAll.FlatAppearance.BorderSize = 0;
         this.btnJEDeselectAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
         this.btnJEDeselectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.btnJEDeselectAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.btnJEDeselectAll.ForeColor = System.Drawing.SystemColors.ControlText;
         this.btnJEDeselectAll.Image = Properties.Resources.deselect_all_16;
         this.btnJEDeselectAll.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
         this.btnJEDeselectAll.Location = new System.Drawing.Point(157, 22);
         this.btnJEDeselectAll.Name = "btnJEDeselectAll";
         this.btnJEDeselectAll.Size = new System.Drawing.Size(101, 27);
         this.btnJEDeselectAll.TabIndex = 10;
         this.btnJEDeselectAll.Text = "&Unselect All";
         this.btnJEDeselectAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         this.btnJEDeselectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.btnJEDeselectAll.UseVisualStyleBackColor = false;
         this.btnJEDeselectAll.Click += new System.EventHandler(this.btnJEDeselectAll_Click);
         // 
         // btnJESelectAll
         // 
         this.btnJESelectAll.BackColor = System.Drawing.SystemColors.Window;
         this.btnJESelectAll.FlatAppearance.BorderSize = 0;
         this.btnJESelectAll.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.ControlLight;
         this.btnJESelectAll.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
         this.btnJESelectAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.btnJESelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
         this.btnJESelectAll.Image = Properties.Resources.select_all_16;
         this.btnJESelectAll.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
         this.btnJESelectAll.Location = new System.Drawing.Point(79, 22);
         this.btnJESelectAll.Name = "btnJESelectAll";
         this.btnJESelectAll.Size = new System.Drawing.Size(81, 27);
         this.btnJESelectAll.TabIndex = 9;
         this.btnJESelectAll.Text = "&Select All";
         this.btnJESelectAll.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
         this.btnJESelectAll.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
         this.btnJESelectAll.UseVisualStyleBackColor = false;
         this.btnJESelectAll.Click += new System.EventHandler(this.btnJESelectAll_Click);
         // 
         // panel1
         // 
         this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
         this.panel1.Controls.Add(this._treeCombo);
         this.panel1.Controls.Add(this.gbxFundReportOptions);
         this.panel1.Controls.Add(this.gbxJETypes);
         this.panel1.Controls.Add(this.btnFundExpandAll);
         this.panel1.Controls.Add(this.btnFundCollapseAll);
         this.panel1.Controls.Add(this.btnFundSelectAll);
         this.panel1.Controls.Add(this.btnFundDeselectAll);
         this.panel1.Controls.Add(this.tvJEFunds);
         this.panel1.Controls.Add(this.gbxJESettings);
         this.panel1.Controls.Add(this.lblTabLocation);
         this.panel1.Controls.Add(this.lblWorkpaperIndex);
         this.panel1.Controls.Add(this.tbxWorkpaperIndex);
         this.panel1.Controls.Add(this.tbxReportNameGuide);
         this.panel1.Controls.Add(this.lblReportNameGuide);
         this.panel1.Controls.Add(this.cbxFundTrialBalance);
         this.panel1.Controls.Add(this.lblFundTrialBalance);
         this.panel1.Controls.Add(this.lblError);
         this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         this.panel1.Location = new System.Drawing.Point(3, 3);
         this.panel1.Name = "panel1";
         this.panel1.Size = new System.Drawing.Size(791, 523);
         this.panel1.TabIndex = 24;
         // 
         // _treeCombo
         // 
         this._treeCombo.FormattingEnabled = true;
         this._treeCombo.Location = new System.Drawing.Point(413, 80);
         this._treeCombo.Name = "_treeCombo";
         this._treeCombo.Size = new System.Drawing.Size(194, 21);
         this._treeCombo.TabIndex = 7;
         // 
         // tvJEFunds
         // 
         this.tvJEFunds.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
         this.tvJEFunds.Location = new System.Drawing.Point(289, 247);
         this.tvJEFunds.Name = "tvJEFunds";
         this.tvJEFunds.Size = new System.Drawing.Size(491, 271);
         this.tvJEFunds.TabIndex = 23;
         // 
         // cbxFundTrialBalance
         // 
         this.cbxFundTrialBalance.BackColor = System.Drawing.SystemColors.Window;
         this.cbxFundTrialBalance.FormattingEnabled = true;
         this.cbxFundTrialBalance.Location = new System.Drawing.Point(10, 29);
         this.cbxFundTrialBalance.Name = "cbxFundTrialBalance";
         this.cbxFundTrialBalance.Size = new System.Drawing.Size(380, 21);
         this.cbxFundTrialBalance.TabIndex = 1;
         this.cbxFundTrialBalance.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
         this.cbxFundTrialBalance.SelectedValueChanged += new System.EventHandler(this.cbxFundTrialBalance_SelectedValueChanged);
         this.cbxFundTrialBalance.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cbx_KeyDown);
         // 
         // JEReportControl
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
         this.BackColor = System.Drawing.SystemColors.Window;
         this.Controls.Add(this.panel1);
         this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
         this.Name = "JEReportControl";
         this.Size = new System.Drawing.Size(794, 526);
         this.Load += new System.EventHandler(this.JEReportControl_Load);
         this.gbxFundReportOptions.ResumeLayout(false);
         this.gbxFundReportOptions.PerformLayout();
         this.gbxJESettings.ResumeLayout(false);
         this.gbxJESettings.PerformLayout();
         ((System.ComponentModel.ISupportInitialize)(this.dtgvJETypes)).EndInit();
         this.gbxJETypes.ResumeLayout(false);
         this.panel1.ResumeLayout(false);
         this.panel1.PerformLayout();
         this.ResumeLayout(false);

      }

      #endregion
   }
}
