/*
 * A Windows Forms window implementing IGroupClassificationsView that shows groups and their
 * subgroups in two DevExpress grids, with buttons and menus beside them. CreateInstance builds
 * each instance. The item commands are defined once on _mainMenu and reach the right-click popup
 * by moving the items themselves. When the popup opens they are moved into _popupMenu, and when it
 * closes they are moved back, so the two handlers must run as an open/close pair. While the popup
 * is showing, the items are absent from _mainMenu.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using LanteLio;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Galdalin.CommonLibrary.Bolt;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.GroupClassifications;
using Galdalin.TrialBalance.UI.ColumnSelector;
using Galdalin.TrialBalance.UI.MVP.ColumnSelector;
using Galdalin.TrialBalance.UI.MVP.DisplayMessage;
using Galdalin.TrialBalance.UI.Services.GroupClassifications;
using Clipboard = System.Windows.Forms.Clipboard;
using Button = System.Windows.Forms.Button;
using Control = System.Windows.Forms.Control;
using Label = System.Windows.Forms.Label;
using Panel = System.Windows.Forms.Panel;

namespace Galdalin.TrialBalance.UI.MVP.GroupClassifications
{
   [Overall]
   public partial class GroupClassificationsView : Form, IGroupClassificationsView
   {
      private IContainer components;
      private ToolTip _toolTipMain;
      private ToolStripMenuItem _addGroupMenuItem;
      private ToolStripMenuItem _addSubGroupMenuItem;
      private ToolStripMenuItem _deleteMenuItem;
      private ToolStripMenuItem _renameMenuItem;
      private ToolStripSeparator _stripSeparator;
      private ContextMenuStrip _mainMenu;
      private Button _classificationsButton;
      private Button _helpButton;
      private Button _closeButton;
      private Button _renameButton;
      private Button _newButton;
      private Button _deleteButton;
      private PictureBox _picture;
      private Button _promoteSubGroupButton;
      private Button _downButton;
      private Button _upButton;
      private ContextMenuStrip _popupMenu;
      private TableLayoutPanel _gridsTableLayoutPanel;
      private Panel _groupPanel;
      private Panel _groupGridGroupBox;
      private Panel _subGroupPanel;
      private GridControl _groupGrid;
      private GridView _groupGridView;
      private GridColumn _groupIndexColumn;
      private GridColumn _groupNameColumn;
      private GridColumn _groupRatioColumn;
      private GridColumn _groupAccountClassColumn;
      private GridColumn _groupM3OptionColumn;
      private GridColumn _groupSendToTaxColumn;
      private GridControl _subGroupGrid;
      private GridView _subGroupGridView;
      private GridColumn _subGroupSecondLevelIndexColumn;
      private GridColumn _subGroupNameColumn;
      private GridColumn _subGroupRatioColumn;
      private GridColumn _subGroupAccountClassColumn;
      private GridColumn _subGridM3OptionColumn;
      private GridColumn _subGroupSendToTaxColumn;
      private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _groupFirstLevelIndexTextEdit;
      private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _groupNameTextEdit;
      private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _groupAccountClassLookUpEdit;
      private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _groupSendToTaxLookUpEdit;
      private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _groupM3OptionLookUpEdit;
      private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _subGroupSecondLevelIndexTextEdit;
      private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit _subGroupNameTextEdit;
      private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _subGroupAccountClassLookUpEdit;
      private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _subGroupSendToTaxLookUpEdit;
      private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _subGroupM3OptionLookUpEdit;
      private ToolStripMenuItem _copyMenuItem;
      private ToolStripMenuItem _cutMenuItem;
      private ToolStripMenuItem _pasteMenuItem;
      private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _groupRatioClassLookUpEdit;
      private DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit _subGroupRatioClassLookUpEdit;
      private GridColumn _groupSequenceColumn;
      private GridColumn _subGoupSequenceColumn;
      private Label _groupLabel;
      private Label _subGroupLabel;
      private TableLayoutPanel _buttonsTableLayoutPanel;
      private Panel _buttonsLeftPanel;
      private Panel _buttonsMiddlePanel;
      private Panel _buttonsRightPanel;
      private const int FormId = 3000;
      private IGroupClassificationsPresenter _presenter;
      private bool _checkingForUnsavedWork;
      private FilterableBindingList<M3OptionViewModel> _m3OptionClone;
      private FilterableBindingList<RatioClassViewModel> _ratioClassLookUpEditClone;
      private GridControl _lastActiveGrid;

      /// <summary>
      /// Returns a new form on every call; no instance is cached or shared.
      /// </summary>
      public static GroupClassificationsView CreateInstance()
      {
         return new GroupClassificationsView();
      }

      /// <summary>
      /// Fills the popup with the main menu's items just before it shows, so both menus offer the
      /// same command objects with their handlers and enabled states.
      /// </summary>
      private void popupMenu_Opening(object sender, CancelEventArgs e)
      {
         // Takes a snapshot because adding a ToolStripItem to another strip removes it from its
         // current owner. Enumerating _mainMenu.Items while moving items would change that
         // collection mid-loop.
         var menuItemList = new List<ToolStripItem>();
         // Clears whatever is left from an earlier opening, so items are not listed twice if a
         // previous close did not move everything back.
         _popupMenu.Items.Clear();

         // Copies only references here; _mainMenu is left unchanged until the second loop runs.
         foreach (ToolStripItem item in _mainMenu.Items)
         {
            menuItemList.Add(item);
         }


         // Each Add takes the item out of _mainMenu, so after this loop the main menu is empty
         // until popupMenu_Closing returns the items.
         foreach (ToolStripItem item in menuItemList)
         {
            _popupMenu.Items.Add(item);
         }

         // Leaves the opening uncancelled, even though the popup's design-time items were removed
         // above.
         e.Cancel = false;
      }

      /// <summary>
      /// Returns the borrowed items to _mainMenu when the popup closes, so they are available again
      /// for the next opening. No clearing is needed because moving the items empties _popupMenu.
      /// </summary>
      private void popupMenu_Closing(object sender, ToolStripDropDownClosingEventArgs e)
      {
         var menuItemList = new List<ToolStripItem>();

         // Takes a snapshot for the same reason as in popupMenu_Opening: moving items out of
         // _popupMenu.Items while enumerating it would alter the collection during the loop.
         foreach (ToolStripItem item in _popupMenu.Items)
         {
            menuItemList.Add(item);
         }

         // Items are re-added in their popup order, which matches the original main menu order
         // because both loops preserve sequence.
         foreach (ToolStripItem item in menuItemList)
         {
            _mainMenu.Items.Add(item);
         }
      }
   }
}
