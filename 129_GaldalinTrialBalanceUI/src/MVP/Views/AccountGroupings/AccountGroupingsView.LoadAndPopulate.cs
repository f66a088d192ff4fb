#region Namespace Imports

using System;
using Autofac;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win.UltraWinTree;

#region Using Declarations

using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.CommonUI.Dialogs;
using Galdalin.TrialBalance.UI.DataSource;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Contracts;
using Galdalin.TrialBalance.UI.MVP.IViews;
using Galdalin.TrialBalance.UI.MVP.IViews.AccountGroupings;

#endregion Using Declarations

#endregion Namespace Imports

namespace Galdalin.TrialBalance.UI.MVP.Views.AccountGroupings
{
   #region Overall Class Summary
   /// <summary>
   /// <para>
   ///     Displays the account groupings screen in which the user can create account
   ///     groupings and assign accounts into the groupings.
   /// </para>
   /// </summary>
   #endregion Overall Class Summary
   public partial class AccountGroupingsView :

      AccountGroupingsView_Base,  // Generated base class

      // Manually specified interface(s) that all view classes
      // must implement:
      IAccountGroupingsView,
      IGenericBaseView<AccountGroupingsPresenter>
   {
      #region Public Methods

      /// <summary>
      /// Enables the addition of a new group
      /// </summary>
      /// <param name="enable">When <b>true</b>, new groups may be added</param>
      public void EnableAddGroup( bool enable )
      {
         // The add-group and add-subgroup items are enabled separately, so the presenter can allow
         // one without the other.
         _addGroupMenuItem.Enabled = enable;
      }

      /// <summary>
      /// Enables the addition of a new subgroup
      /// </summary>
      /// <param name="enable">When <b>true</b>, new subgroups may be added</param>
      public void EnableAddSubGroup( bool enable )
      {
         _addSubGroupMenuItem.Enabled = enable;
      }

      /// <summary>
      /// Enables the <b>Cut</b> menu item
      /// </summary>
      /// <param name="enable">When <b>true</b>, the menu item is enabled</param>
      public void EnableCut( bool enable )
      {
         _cutMenuItem.Enabled = enable;
      }

      /// <summary>
      /// Enables the <b>Copy</b> menu item
      /// </summary>
      /// <param name="enable">When <b>true</b>, the menu item is enabled</param>
      public void EnableCopy( bool enable )
      {
         _copyMenuItem.Enabled = enable;
      }

      /// <summary>
      /// Enables the <b>Paste</b> menu item
      /// </summary>
      /// <param name="enable">When <b>true</b>, the menu item is enabled</param>
      public void EnablePaste( bool enable )
      {
         _pasteMenuItem.Enabled = enable;
      }

      /// <summary>
      /// Enables the <b>Edit</b> menu item
      /// </summary>
      /// <param name="enable">When <b>true</b>, the menu item is enabled</param>
      public void EnableEdit( bool enable )
      {
         _editMenuItem.Enabled = enable;
      }

      /// <summary>
      /// Enables the <b>Delete</b> menu item
      /// </summary>
      /// <param name="enable">When <b>true</b>, the menu item is enabled</param>
      public void EnableDelete( bool enable )
      {
         _deleteMenuItem.Enabled = enable;
      }

      /// <summary>
      /// Show ManageTaxGroups buttom
      /// </summary>
      /// <param name="enable">When <b>true</b>, the button is visible</param>
      public void ShowManageTaxGroupsButtom( bool enable )
      {
         _manageTaxGroupsButton.Visible = enable;
      }

      /// <summary>
      /// Adds a new group to the tree
      /// </summary>
      /// <param name="id">The grouping Id</param>
      /// <param name="index">The grouping index, e.g., 77100</param>
      /// <param name="description">The grouping description</param>
      public IGroup AddGroup( int    id,
                              string index,
                              string description )
      {
         var group = new Group( id, index, description, _groupsUltraTree.Nodes,
                                _folderOpenBmp, _folderBmp, _accountIcon );

         // This is a new Group Node and a because it came from the GroupingList
         // it should be placed before the Account Nodes or before the first Group
         // if sorting is in effect.

         if ( _groupsUltraTree.Nodes.Count > 1 )
         {
            // Groups[0] is preferred over the group of the first account, so the new group lands
            // ahead of every group and not just ahead of the first account's group.
            IGroup firstGroup    = Groups.Count  > 0 ? Groups[0]   : null;
            IGroup firstAccount  = Accounts.Count > 0 ? Accounts[0].Group : null;
            IGroup firstAvaiable = firstGroup != null ? firstGroup : firstAccount;

            // When neither list has entries there is no anchor to move before, and the node stays
            // at the end of the root nodes where the Group constructor put it.
            if ( firstAvaiable != null )
            {
               // If this is a SubGroup the Node is added as the first Mode
               // of its Parent Group.

               firstAvaiable = firstAvaiable.IsSubGroup ?
                     firstAvaiable.ParentGroup : firstAvaiable;

               // Places the new group just before the first group at root level; a subgroup was
               // swapped for its parent above, because a root group cannot sit among another
               // group's children.
               group.Node.Reposition( ( (Group)firstAvaiable ).Node, NodePosition.Previous );
            }
         }

         return group;
      } // AddGroup

      #region IDisposable Support

      /// <summary>
      /// Dispose implementation for IDisposable
      /// </summary>
      /// <param name="disposing">(<b>Boolean</b>) If <b>true</b> and there are dispose-able items,
      /// they are disposed.</param>
      protected override void Dispose( bool disposing )
      {
         // Only managed resources are released here. Each field is set to null once disposed so
         // that a second call to Dispose skips it.
         if ( disposing )
         {
            // Dispose of our reference to the Groups Ultra Tree

            if ( _groupsUltraTree != null )
            {
               ( (Component)_groupsUltraTree ).Dispose();
               _groupsUltraTree = null;
            }

            // Dispose of Presenter
            if ( _presenter != null )
            {
               // The presenter is disposed before the form's bitmaps and menus. A presenter that
               // calls back into the view on Form_Closed has already done so by this point.
               _presenter.Dispose();
               _presenter = null;
            }

            // Dispose of the Icons
            if ( _folderBmp != null )
            {
               _folderBmp.Dispose();
               _folderBmp = null;
            }

            if ( _folderOpenBmp != null )
            {
               _folderOpenBmp.Dispose();
               _folderOpenBmp = null;
            }

            if ( _accountIcon != null )
            {
               _accountIcon.Dispose();
               _accountIcon = null;
            }

            if ( _leftBitmap != null )
            {
               _leftBitmap.Dispose();
               _leftBitmap = null;
            }

            if ( _mainIcon != null )
            {
               _mainIcon.Dispose();
               _mainIcon = null;
            }

            if ( _rightBitmap != null )
            {
               _rightBitmap.Dispose();
               _rightBitmap = null;
            }

            if ( _promoteSubgroupBitmap != null )
            {
               _promoteSubgroupBitmap.Dispose();
               _promoteSubgroupBitmap = null;
            }

            if ( _mainToolTip != null )
            {
               _mainToolTip.Dispose();
               _mainToolTip = null;
            }

            if ( _groupOptionsContextMenuStrip != null )
            {
               _groupOptionsContextMenuStrip.Dispose();
               _groupOptionsContextMenuStrip = null;
            }
         }

         // base.Dispose runs last, after the fields have been cleared, so that the generated base
         // class does not dispose them a second time.
         base.Dispose( disposing );
      } // Dispose


      #endregion IDisposable Support

      #endregion Public Methods

      #region Private Methods
      #region Populate Methods

      /// <summary>
      /// Populates the Groups TreeView
      /// </summary>
      /// <param name="ds">The <b>DataTable</b> containing the group information</param>
      private void PopulateGroups( DataTable ds )
      {
         // BeginUpdate holds back repainting while all nodes are rebuilt. The matching EndUpdate
         // sits in the finally so that a failure on a bad row cannot leave the tree frozen.
         _groupsUltraTree.BeginUpdate();

         try
         {
            // Clear the tree first
            _groupsUltraTree.Nodes.Clear();

            Group parentGroup = null;
            Group group       = null;

            foreach ( DataRow row in ds.Rows )
            {
               // Convert.ToInt32 throws on a DBNull grpLevel, and the exception goes out past the
               // finally that ends the update.
               int groupLevel = Convert.ToInt32( row[ "grpLevel" ] );

               // Only levels 1 and 2 are handled; rows at any other level are skipped without
               // notice.
               switch ( groupLevel )
               {
                  case 1: // New main group
                  {
                     int groupId = Convert.ToInt32( row[ "Grouping.UID" ] );

                     // Rows for a group repeat its Grouping.UID once per account, so a node is
                     // made only when the id changes; this relies on the rows arriving sorted so
                     // that a group's rows are contiguous.
                     if ( parentGroup == null || groupId != parentGroup.Id )
                     {
                        parentGroup = PopulateGroupNodeAndAccountNode( row );
                     }
                     else
                     {
                        PopulateAccountNode( row, parentGroup );
                     }

                     break;
                  }

                  case 2: // New subgroup
                  {
                     int groupId = Convert.ToInt32( row[ "Grouping.UID" ] );

                     // A level 2 row is added under the most recent level 1 group, so every
                     // subgroup's rows must come after its parent's row. A level 2 row before any
                     // level 1 row passes a null parent to PopulateSubGroupNodeAndAccountNode.
                     if ( group == null || groupId != group.Id )
                     {
                        group = PopulateSubGroupNodeAndAccountNode( row, parentGroup );
                     }
                     else
                     {
                        PopulateAccountNode( row, group );
                     }

                     break;
                  }
               }
            }

            // ExpandAll runs before EndUpdate so that expanding every node causes a single
            // repaint.
            _groupsUltraTree.ExpandAll();
         }
         finally
         {
            _groupsUltraTree.EndUpdate();
         }
      } // PopulateGroups

      /// <summary>
      /// Populates a group node and account node.
      /// </summary>
      /// <param name="row">The <b>DataRow</b> containing the group and account information</param>
      /// <returns>
      /// (<b>Group</b>) The created group. This object contains the created node and associated
      /// information. It is used to continue adding to the tree.
      /// </returns>
      private Group PopulateGroupNodeAndAccountNode( DataRow row )
      {
         int    groupId    = Convert.ToInt32( row[ "Grouping.UID" ] );
         // Main groups take their index from RootID1, while subgroups take theirs from RootID2.
         string index      = Convert.ToString( row[ "RootID1" ] );
         string descrption = Convert.ToString( row[ "Name" ]    );
         int    sequence   = Convert.ToInt32( row[ "Sequence" ] );

         var group = new Group( groupId, index, descrption, _groupsUltraTree.Nodes,
                                _folderOpenBmp, _folderBmp, _accountIcon );

         group.Sequence = sequence;

         PopulateAccountNode( row, group );

         return group;
      } // PopulateGroupNodeAndAccountNode

      /// <summary>
      /// Populates a Subgroup node and account node.
      /// </summary>
      /// <param name="row">The <b>DataRow</b> containing the subroup and account information</param>
      /// <param name="parentGroup">The <b>Group</b> that is the <b>parentGroup</b> to the subgroup</param>
      /// <returns>
      /// (<b>Group</b>) The created group. This object contains the created node and associated
      /// information. It is used to continue adding to the tree.
      /// </returns>
      private Group PopulateSubGroupNodeAndAccountNode( DataRow row, Group parentGroup )
      {
         int    groupId    = Convert.ToInt32( row[ "Grouping.UID" ] );
         string index      = Convert.ToString( row[ "RootID2" ] );
         string descrption = Convert.ToString( row[ "Name" ]    );
         int    sequence   = Convert.ToInt32( row[ "Sequence" ] );

         // The as-cast gives null if AddSubgroup returns a different IGroup type, and setting
         // Sequence on the next line would then throw.
         var group = parentGroup.AddSubgroup( groupId, index, descrption ) as Group;

         group.Sequence = sequence;

         PopulateAccountNode( row, group );

         return group;
      } // PopulateSubGroupNodeAndAccountNode

      /// <summary>
      /// Populates an account node.
      /// </summary>
      /// <param name="row">The <b>DataRow</b> containing the account information</param>
      /// <param name="group">The <b>Group</b> in which to add the account</param>
      private void PopulateAccountNode( DataRow row, Group group )
      {
         // A group with no accounts still comes as a row with a null Account. Its group node is
         // created, but no account node is added for it.
         if ( !Convert.IsDBNull( row[ "Account" ] ) )
         {
            int    detailsId           = Convert.ToInt32( row[ "AccountDetail.UID" ] );
            string acct                = Convert.ToString( row[ "Account" ] );
            string description         = Convert.ToString( row[ "Description" ] );

            // The local variable is never read; the Account constructor receives the group and its
            // icon, and that is where the node is linked.
            var account = new Account( detailsId, acct, description, group, _accountIcon );
         }
      } // PopulateAccountNode

      /// <summary>
      /// Populates the unassigned accounts count label.
      /// </summary>
      private void PopulateUnassignedAccountsCount()
      {
         // The label text is the localized caption (form text 1590) followed by the number of rows
         // in the unassigned accounts table, for example "<caption> 12".
         _ungroupedAccountCountLabel.Text =
            string.Format( "{0} {1}", Localizer.GetFormText( FormId, 1590 ),
                           _unassignedAccountsDataTable.Rows.Count );
      } // PopulateUnassignedAccountsCount

      #endregion
      #region Control Event Handlers

      private void Form_Load( object sender, EventArgs e )
      {
         // Display a wait cursor while loading the form and loading the tree.
         using ( new ScopeWaitCursor( this ) )
         {
            // Localized text is set inside the wait cursor scope, before the form is first shown.
            LoadLocale();

            Icon = _mainIcon;

            // All three move buttons begin with their disabled images, since no tree node is
            // selected when the form loads.
            _promoteSubgroupButton.BackgroundImage   = _promoteSubgroupBitmapDisabled;
            _ungroupAccountsButton.BackgroundImage   = _leftBitmapDisabled;
            _groupAccountsButton.BackgroundImage     = _rightBitmapDisabled;
         }
      } // Form_Load

      /// <summary>
      /// Loads the locale.
      /// </summary>
      private void LoadLocale()
      {
         Text                                       = Localizer.GetFormText( FormId, 1540 );
         _groupingGroupBox.Text                     = Localizer.GetFormText( FormId, 1545 );
         // The filter group box uses text id 1590, the same caption as the unassigned accounts
         // count label.
         _filterGroupBox.Text                       = Localizer.GetFormText( FormId, 1590 );
         _balancePeriodTypeFrame.Text               = Localizer.GetFormText( FormId, 1555 );
         _treeViewLabel.Text                        = Localizer.GetFormText( FormId, 1560 );
         _optionsButton.Text                        = Localizer.GetFormText( FormId, 1565 );
         _addAccountsButton.Text                    = Localizer.GetFormText( FormId, 1570 );
         _advanceClassificationsButton.Text         = Localizer.GetFormText( FormId, 1575 );
         _closeButton.Text                          = Localizer.GetFormText( FormId, 1600 );
         _calculateSumCheckBox.Text                 = Localizer.GetFormText( FormId, 1595 );

         // The grouping list combo and the period type combo share tooltip 75.
         _mainToolTip.SetToolTip( _groupingListCombo,           Localizer.GetTooltipText( 75 ));
         _mainToolTip.SetToolTip( _periodTypeCombo,             Localizer.GetTooltipText( 75 ));
         _mainToolTip.SetToolTip( _optionsButton,               Localizer.GetTooltipText( 76 ));
         _mainToolTip.SetToolTip( _promoteSubgroupButton,       Localizer.GetTooltipText( 77 ));
         _mainToolTip.SetToolTip( _groupAccountsButton,         Localizer.GetTooltipText( 78 ));
         _mainToolTip.SetToolTip( _ungroupAccountsButton,       Localizer.GetTooltipText( 79 ));
         _mainToolTip.SetToolTip( _expandButton,                Localizer.GetTooltipText( 80 ));
         _mainToolTip.SetToolTip( _collapseButton,              Localizer.GetTooltipText( 81 ));
         _mainToolTip.SetToolTip( _addAccountsButton,           Localizer.GetTooltipText( 95 ));
         _mainToolTip.SetToolTip( _advanceClassificationsButton,Localizer.GetTooltipText( 96 ));
         _mainToolTip.SetToolTip( _manageTaxGroupsButton,       Localizer.GetTooltipText( 97 ));
      } // LoadLocale

      /// <summary>
      /// Handles the FormClosed event of the Form control.
      /// </summary>
      /// <param name="eventSender">The event sender.</param>
      /// <param name="eventArgs">The <see cref="System.EventArgs" /> instance containing the event data.</param>
      private void Form_Closed( object eventSender, EventArgs eventArgs )
      {
         // Assumes the presenter is still set. Dispose clears _presenter, so this handler must not
         // run after disposal.
         _presenter.HandleFormClosed();
      } // Form_Closed

      /// <summary>
      /// Handles the SelectedIndexChanged event of the TrialBalanceCombo control.
      /// </summary>
      /// <param name="eventSender">The event sender.</param>
      /// <param name="eventArgs">The <see cref="System.EventArgs" /> instance containing the event data.</param>
      private void TrialBalanceCombo_SelectedIndexChanged( object eventSender, EventArgs eventArgs )
      {
         // The wait cursor covers the whole time the presenter handles the change and is restored
         // when the using block ends, even if the presenter throws.
         using ( new ScopeWaitCursor( this ) )
         {
            _presenter.HandleTrialBalanceChanged();
         }
      } // TrialBalanceCombo_SelectedIndexChanged

      /// <summary>
      /// Handles the SelectedIndexChanged event of the GroupingListCombo control.
      /// </summary>
      /// <param name="eventSender">The event sender.</param>
      /// <param name="eventArgs">The <see cref="System.EventArgs" /> instance containing the event data.</param>
      private void GroupingListCombo_SelectedIndexChanged( object eventSender, EventArgs eventArgs )
      {
         using ( new ScopeWaitCursor( this ) )
         {
            _presenter.HandleGroupingListChanged();   
         }
      } // GroupingListCombo_SelectedIndexChanged

      /// <summary>
      /// Handles the SelectedIndexChanged event of the PeriodTypeCombo control.
      /// </summary>
      /// <param name="eventSender">The event sender.</param>
      /// <param name="eventArgs">The <see cref="System.EventArgs" /> instance containing the event data.</param>
      private void PeriodTypeCombo_SelectedIndexChanged( object eventSender, EventArgs eventArgs )
      {
         // Unlike the other combo handlers, this one shows no wait cursor while the presenter
         // handles the change.
         _presenter.HandlePeriodTypeChanged();
      } // PeriodTypeCombo_SelectedIndexChanged

      /// <summary>
      /// Handles the SelectedIndexChanged event of the BalanceTypeCombo control.
      /// </summary>
      /// <param name="eventSender">The event sender.</param>
      /// <param name="eventArgs">The <see cref="System.EventArgs" /> instance containing the event data.</param>
      private void BalanceTypeCombo_SelectedIndexChanged( object eventSender, EventArgs eventArgs )
      {
          using ( new ScopeWaitCursor( this ) )
          {
              _presenter.HandleBalanceTypeChanged();
          }
      } 

      /// <summary>
      /// Handles the CheckStateChanged event of the CalculateSumCheckBox control.
      /// </summary>
      /// <param name="eventSender">The event sender.</param>
      /// <param name="eventArgs">The <see cref="System.EventArgs" /> instance containing the event data.</param>
      private void CalculateSumCheckBox_CheckStateChanged( object eventSender, EventArgs eventArgs )
      {
         _presenter.HandleCalculateSumChanged();
      } // CalculateSumCheckBox_CheckStateChanged

      /// <summary>
      /// Handles the HelpRequested event of the Form control.
      /// </summary>
      /// <param name="sender">The source of the event.</param>
      /// <param name="hlpevent">The <see cref="System.Windows.Forms.HelpEventArgs"/> instance containing the event data.</param>
      private void Form_HelpRequested( object sender, HelpEventArgs hlpevent )
      {
         LaunchHelp();
      } // Form_HelpRequested
      #endregion

      #endregion Private Methods
   } // AccountGroupingsView
} // Galdalin.TrialBalance.UI.MVP.Views.AccountGroupings
