/*
 * Shows a trial balance's tax groupings on four tab pages (Rentals, Farms, Businesses, Other) and
 * sends user actions to the presenter. The presenter sets ViewModel first and then calls the
 * RefreshView_ methods, which read it directly and bind its lists to the grids and basis combos.
 * Selecting rows in any of the four selection grids sends the selected row objects and the grid's
 * Name to the presenter's Handle_GridSelectionChanged. The presenter answers through the
 * Enable*Buttons methods. Add and Remove clicks collect the selected rows, plus the basis combo
 * choice for Add, and pass them to the presenter; every Remove asks for a Yes/No confirmation
 * first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.TrialBalance.UI.MVP.Views;
using Galdalin.TrialBalance.UI.MVP.ManageTaxGroups.ViewModel;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.UI.MVP.ManageTaxGroups
{
    /// <summary>
    /// Dialog view for tax groups across Rentals, Farms, Businesses and Other tabs. It only shows
    /// data and passes user actions on to the presenter. Every member logs an exception through
    /// GaldalinTrace and then rethrows it unchanged, so the caller still sees the failure.
    /// </summary>
    public class ManageTaxGroupingsView : GenericBaseFormView<IManageTaxGroupingsPresenter>, IManageTaxGroupingsView
    {
		/// <summary>
		/// Set by the presenter through ViewModel; the refresh methods and the rentals alignment
		/// handler read it, so it must be assigned before any of them run.
		/// </summary>
		private ManageTaxGroupingsViewModel _viewModel;
		/// <summary>
		/// Container created in InitializeComponent that owns ToolTipMain; Dispose releases it.
		/// </summary>
		private IContainer components = null;

		/// <summary>
		/// Creates every control and wires every event handler through InitializeComponent. All
		/// eight Add/Remove buttons start disabled there and stay off until the presenter enables
		/// them.
		/// </summary>
		public ManageTaxGroupingsView()
        {
			try
			{
				InitializeComponent();
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		
		/// <summary>
		/// Plain get/set with no change notification: assigning a new view-model redraws nothing
		/// until the presenter calls the matching RefreshView_ methods.
		/// </summary>
		public ManageTaxGroupingsViewModel ViewModel
        {
             get
            {
				try
				{
					return _viewModel;
				}
				catch (Exception exc)
				{
					GaldalinTrace.HandleException(exc);
					throw;
				}
			}
            set
			{
				try
				{
					_viewModel = value;
				}
				catch (Exception exc)
				{
					GaldalinTrace.HandleException(exc);
					throw;
				}
			}
        }

		/// <summary>
		/// Wired to the form's Load event in InitializeComponent, so it runs once before the dialog
		/// is first shown.
		/// </summary>
		private void Form_Load(System.Object sender, System.EventArgs e)
		{
			try
			{	
				Icon = GlobalResources.MainIcon;
				LoadLocale();
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		private void LoadLocale()
        {
			try
			{
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
        }


		/// <summary>
		/// Each of the eight Enable...Buttons methods sets Enabled on exactly one button. The
		/// presenter calls them, typically after Handle_GridSelectionChanged, to match the current
		/// selection.
		/// </summary>
		public void EnableAddRentalButtons(bool enable)
		{
			try
			{
				_addRentalPropertyButton.Enabled = enable;
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		public void EnableRemoveRentalButtons(bool enable)
		{
			try
			{
				_removeRentalPropertyButton.Enabled = enable;
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		public void EnableAddFarmButtons(bool enable)
		{
			try
			{
				_addFarmPropertyButton.Enabled = enable;
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		public void EnableRemoveFarmButtons(bool enable)
		{
			try
			{
				_removeFarmPropertyButton.Enabled = enable;
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		public void EnableAddBusinessButtons(bool enable)
		{
			try
			{
				_addBusinessPropertyButton.Enabled = enable;
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		public void EnableRemoveBusinessButtons(bool enable)
		{
			try
			{
				_removeBusinessPropertyButton.Enabled = enable;
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		public void EnableAddOtherButtons(bool enable)
		{
			try
			{
				_addOtherGroupButton.Enabled = enable;
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		public void EnableRemoveOtherButtons(bool enable)
		{
			try
			{
				_removeOtherGroupButton.Enabled = enable;
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		/// <summary>
		/// Copies the name into a read-only, non-tab-stop text box; the user cannot edit it.
		/// </summary>
		public void RefreshView_TrialBalance()
		{
			try
			{
				_trialBalanceText.Text = ViewModel.TrialBalanceName;
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		
		/// <summary>
		/// Same pattern as the trial balance name, into the second read-only box.
		/// </summary>
		public void RefreshView_GroupingList()
		{
			try
			{
				_groupingListText.Text = ViewModel.GroupingListName;
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		
		#region Rentals
		/// <summary>
		/// Binds the rentals selection grid, then the basis combo. RefreshDataSource makes the grid
		/// re-read the list, which matters when the same list object is assigned again after its
		/// contents changed. The saved basis is matched by Text, not by reference, so a basis
		/// object from elsewhere with equal Text still selects the combo's own item; if none
		/// matches, Find yields null. Unlike the Farms and Businesses versions, the Rentals tab is
		/// never hidden, and the selection is only restored when the combo has items.
		/// </summary>
		public void RefreshView_RentalsProperties()
		{
			try
			{
				_propertiesRentalsGridControl.DataSource = ViewModel.RentalProperties;
				_propertiesRentalsGridControl.RefreshDataSource();
				_rentalsPropertyGroupsCombo.DataSource = ViewModel.RentalPropertiesInTb;

				if (_rentalsPropertyGroupsCombo.Items.Count > 0)
				{
					if (ViewModel.RentalPropertyBasis != null)
					{
						_rentalsPropertyGroupsCombo.SelectedItem = ViewModel.RentalPropertiesInTb.Find(i => i.Text == ViewModel.RentalPropertyBasis.Text);
					}
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		/// <summary>
		/// The groups grid only displays data: it is not editable and has no selection handler.
		/// </summary>
		public void RefreshView_RentalsGroups()
		{
			try
			{
				_groupsRentalsGridControl.DataSource = ViewModel.RentalPropertyGroups;
				_groupsRentalsGridControl.RefreshDataSource();
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		#endregion

		#region Farms
		/// <summary>
		/// An empty FarmProperties list hides the Farms tab and leaves its grid and combo unbound.
		/// Nothing in this class sets PageVisible back to true. With items, it binds just like the
		/// rentals version, but without the Items.Count check before restoring the basis.
		/// </summary>
		public void RefreshView_FarmsProperties()
		{
			try
			{
				if (ViewModel.FarmProperties.Count == 0)
				{
					_taxTabFarms.PageVisible = false;
				}
				else
				{
					_propertiesFarmsGridControl.DataSource = ViewModel.FarmProperties;
					_propertiesFarmsGridControl.RefreshDataSource();
					_farmsPropertyGroupsCombo.DataSource = ViewModel.FarmPropertiesInTb;

					if (ViewModel.FarmPropertyBasis != null)
					{
						_farmsPropertyGroupsCombo.SelectedItem = ViewModel.FarmPropertiesInTb.Find(i => i.Text == ViewModel.FarmPropertyBasis.Text);
					}
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		/// <summary>
		/// Display-only grid of farm groups, rebound on each call.
		/// </summary>
		public void RefreshView_FarmsGroups()
		{
			try
			{
				_groupsFarmsGridControl.DataSource = ViewModel.FarmPropertyGroups;
				_groupsFarmsGridControl.RefreshDataSource();
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		#endregion

		#region Businesses
		/// <summary>
		/// Same rule as farms: zero business entries hide the Businesses tab page; otherwise the
		/// grid and basis combo are bound and the saved basis is reselected by Text.
		/// </summary>
		public void RefreshView_BusinessProperties()
		{
			try
			{
				if (ViewModel.BusinessProperties.Count == 0)
				{
					_taxTabBusinesses.PageVisible = false;
				}
				else
				{
					_propertiesBusinessesGridControl.DataSource = ViewModel.BusinessProperties;
					_propertiesBusinessesGridControl.RefreshDataSource();
					_businessesPropertyGroupsCombo.DataSource = ViewModel.BusinessPropertiesInTb;

					if (ViewModel.BusinessPropertyBasis != null)
					{
						_businessesPropertyGroupsCombo.SelectedItem = ViewModel.BusinessPropertiesInTb.Find(i => i.Text == ViewModel.BusinessPropertyBasis.Text);
					}
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		/// <summary>
		/// Display-only grid of business groups, rebound on each call.
		/// </summary>
		public void RefreshView_BusinessesGroups()
		{
			try
			{
				_groupsBusinessesGridControl.DataSource = ViewModel.BusinessPropertyGroups;
				_groupsBusinessesGridControl.RefreshDataSource();
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		#endregion

		#region Other
		/// <summary>
		/// The Other page is hidden only for the TaxType value
		/// CapitalDispositionLandUsethisfortypewithnoEntities; for every other tax type its grid is
		/// bound. This page has no basis combo.
		/// </summary>
		public void RefreshView_Other()
		{
			try
			{
				if (ViewModel.TaxType == TaxType.CapitalDispositionLandUsethisfortypewithnoEntities)
				{
					_taxTabOther.PageVisible = false;
				}
				else
				{
					_groupsOtherGridControl.DataSource = ViewModel.OtherGroups;
					_groupsOtherGridControl.RefreshDataSource();
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		#endregion


		#region Handle Grid Row Selection
		/// <summary>
		/// GetSelectedRows returns grid row handles, not list indexes. Because of filtering through
		/// the auto-filter row, each handle is turned into its row object with GetRow. The "as"
		/// cast turns a row of another type into a null entry instead of throwing; no selection
		/// gives an empty list.
		/// </summary>
		private List<ManageTaxGroupingsPropertiesViewModel> SelectedRentalProperties
		{
			get
			{
				try
				{
					return _propertiesRentalsGridView.GetSelectedRows().Select(l => _propertiesRentalsGridView.GetRow(l) as ManageTaxGroupingsPropertiesViewModel).ToList();
				}
				catch (Exception exc)
				{
					GaldalinTrace.HandleException(exc);
					throw;
				}
			}
		}
		/// <summary>
		/// Same handle-to-row mapping for the farms selection grid.
		/// </summary>
		private List<ManageTaxGroupingsPropertiesViewModel> SelectedFarmProperties
		{
			get
			{
				try
				{
					return _propertiesFarmsGridView.GetSelectedRows().Select(l => _propertiesFarmsGridView.GetRow(l) as ManageTaxGroupingsPropertiesViewModel).ToList();
				}
				catch (Exception exc)
				{
					GaldalinTrace.HandleException(exc);
					throw;
				}
			}
		}
		/// <summary>
		/// Same handle-to-row mapping for the businesses selection grid.
		/// </summary>
		private List<ManageTaxGroupingsPropertiesViewModel> SelectedBusinessProperties
		{
			get
			{
				try
				{
					return _propertiesBusinessesGridView.GetSelectedRows().Select(l => _propertiesBusinessesGridView.GetRow(l) as ManageTaxGroupingsPropertiesViewModel).ToList();
				}
				catch (Exception exc)
				{
					GaldalinTrace.HandleException(exc);
					throw;
				}
			}
		}
		/// <summary>
		/// Same mapping for the Other grid, but yields ManageTaxGroupingsOtherGroupsViewModel rows.
		/// </summary>
		private List<ManageTaxGroupingsOtherGroupsViewModel> SelectedOtherGroups
		{
			get
			{
				try
				{
					return _groupsOtherGridView.GetSelectedRows().Select(l => _groupsOtherGridView.GetRow(l) as ManageTaxGroupingsOtherGroupsViewModel).ToList();
				}
				catch (Exception exc)
				{
					GaldalinTrace.HandleException(exc);
					throw;
				}
			}
		}
		#endregion

		#region Add/Remove Controls
		/// <summary>
		/// The basis is read from the combo at click time; if nothing is selected, the "as" cast
		/// yields null and null is passed on. ScopeWaitCursor is scoped to the presenter call and
		/// disposed even if the call throws.
		/// </summary>
		private void AddRentalProperty_Click(object sender, System.EventArgs e)
		{
			try
			{
				using (new ScopeWaitCursor(this))
				{
					var propertyBasis = _rentalsPropertyGroupsCombo.SelectedItem as ManageTaxGroupingsPropertyBasisViewModel;
					_presenter.HandleAddRentalProperties(SelectedRentalProperties, propertyBasis);
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		/// <summary>
		/// Shows the confirmation before anything else; on No nothing happens. The wait cursor and
		/// the selection read both come after the dialog closes, so the selection is taken as it
		/// stands after confirmation.
		/// </summary>
		private void RemoveRentalProperty_Click(object sender, System.EventArgs e)
		{
			try
			{
				var dialogResult = MessageBox.Show("The tax group(s) and any associated subgroup(s) will be deleted. Accounts assigned to the group(s) and subgroup(s) will be unassigned. Are you sure you want to continue? ", "Remove Properties", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
				
				if (dialogResult == DialogResult.Yes)
				{
					using (new ScopeWaitCursor(this))
					{
						_presenter.HandleDeleteRentalProperties(SelectedRentalProperties);
					}
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		/// <summary>
		/// Same flow as the rentals Add, using the farms combo and farms selection.
		/// </summary>
		private void AddFarmPropertyButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				using (new ScopeWaitCursor(this))
				{
					var propertyBasis = _farmsPropertyGroupsCombo.SelectedItem as ManageTaxGroupingsPropertyBasisViewModel;
					_presenter.HandleAddFarmProperties(SelectedFarmProperties, propertyBasis);
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		/// <summary>
		/// Same confirm-then-delete flow as rentals, for the farms selection.
		/// </summary>
		private void RemoveFarmPropertyButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				var dialogResult = MessageBox.Show("The tax group(s) and any associated subgroup(s) will be deleted. Accounts assigned to the group(s) and subgroup(s) will be unassigned. Are you sure you want to continue? ", "Remove Properties", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

				if (dialogResult == DialogResult.Yes)
				{
					using (new ScopeWaitCursor(this))
					{
						_presenter.HandleDeleteFarmProperties(SelectedFarmProperties);
					}
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		/// <summary>
		/// Same flow as the rentals Add, using the businesses combo and selection.
		/// </summary>
		private void AddBusinessPropertyButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				using (new ScopeWaitCursor(this))
				{
					var propertyBasis = _businessesPropertyGroupsCombo.SelectedItem as ManageTaxGroupingsPropertyBasisViewModel;
					_presenter.HandleAddBusinessProperties(SelectedBusinessProperties, propertyBasis);
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		/// <summary>
		/// Same confirm-then-delete flow; only this prompt uses the caption "Remove Entities".
		/// </summary>
		private void RemoveBusinessPropertyButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				var dialogResult = MessageBox.Show("The tax group(s) and any associated subgroup(s) will be deleted. Accounts assigned to the group(s) and subgroup(s) will be unassigned. Are you sure you want to continue? ", "Remove Entities", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

				if (dialogResult == DialogResult.Yes)
				{
					using (new ScopeWaitCursor(this))
					{
						_presenter.HandleDeleteBusinessProperties(SelectedBusinessProperties);
					}
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		/// <summary>
		/// Other groups take no basis argument, so only the selection is passed.
		/// </summary>
		private void AddOtherGroupButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				using (new ScopeWaitCursor(this))
				{
					_presenter.HandleAddOtherGroups(SelectedOtherGroups);
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		/// <summary>
		/// Confirms with the same text and "Remove Properties" caption before deleting the selected
		/// Other groups.
		/// </summary>
		private void RemoveOtherGroupButton_Click(object sender, System.EventArgs e)
		{
			try
			{
				var dialogResult = MessageBox.Show("The tax group(s) and any associated subgroup(s) will be deleted. Accounts assigned to the group(s) and subgroup(s) will be unassigned. Are you sure you want to continue? ", "Remove Properties", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

				if (dialogResult == DialogResult.Yes)
				{
					using (new ScopeWaitCursor(this))
					{
						_presenter.HandleDeleteOtherGroups(SelectedOtherGroups);
					}
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		#endregion

		#region GridView Handlers
		#region Rentals
		/// <summary>
		/// Attached only to the rentals selection grid. For the PropertyNumber column, it
		/// left-aligns cells when TaxType is Rentals, Farms or BusLive and right-aligns them
		/// otherwise. The farms and businesses PropertyNumber columns get a fixed right alignment
		/// in InitializeComponent instead.
		/// </summary>
		private void _propertiesRentalsGridView_RowCellDefaultAlignment(object sender, RowCellAlignmentEventArgs e)
		{
			try
			{
				if (e.Column.FieldName == nameof(ManageTaxGroupingsPropertiesViewModel.PropertyNumber))
				{
					if (ViewModel.TaxType == TaxType.Rentals || ViewModel.TaxType == TaxType.Farms || ViewModel.TaxType == TaxType.BusLive)
					{
						e.HorzAlignment = HorzAlignment.Near;
					}
					else
					{
						e.HorzAlignment = HorzAlignment.Far;
					}
				}
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		/// <summary>
		/// Rebuilds the full selection on every change. It uses a hard cast, so a row of another
		/// type throws here, unlike the "as" cast in SelectedRentalProperties. The grid's Name lets
		/// the presenter tell the grids apart; a sender that isn't a GridView skips the call.
		/// </summary>
		private void _propertiesRentalsGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			try
			{
				var indexes = _propertiesRentalsGridView.GetSelectedRows();
				List<ManageTaxGroupingsPropertiesViewModel> rentalProperties = indexes.Select(item => (ManageTaxGroupingsPropertiesViewModel)_propertiesRentalsGridControl.MainView.GetRow(item)).ToList();
				var gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
				if (gridView != null) _presenter.Handle_GridSelectionChanged(rentalProperties, gridView.Name);
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		#endregion

		#region Farms
		/// <summary>
		/// Same pattern for the farms grid; the presenter receives the Name
		/// "_propertiesFarmsGridView".
		/// </summary>
		private void _propertiesFarmsGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			try
			{
				var indexes = _propertiesFarmsGridView.GetSelectedRows();
				List<ManageTaxGroupingsPropertiesViewModel> farmProperties = indexes.Select(item => (ManageTaxGroupingsPropertiesViewModel)_propertiesFarmsGridControl.MainView.GetRow(item)).ToList();
				var gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
				if (gridView != null) _presenter.Handle_GridSelectionChanged(farmProperties, gridView.Name);
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		#endregion

		#region Businesses
		/// <summary>
		/// Same pattern for the businesses grid.
		/// </summary>
		private void _propertiesBusinessesGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			try
			{
				var indexes = _propertiesBusinessesGridView.GetSelectedRows();
				List<ManageTaxGroupingsPropertiesViewModel> businessProperties = indexes.Select(item => (ManageTaxGroupingsPropertiesViewModel)_propertiesBusinessesGridControl.MainView.GetRow(item)).ToList();
				var gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
				if (gridView != null) _presenter.Handle_GridSelectionChanged(businessProperties, gridView.Name);
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		#endregion

		#region Other Groups
		/// <summary>
		/// Same pattern for the Other grid, with ManageTaxGroupingsOtherGroupsViewModel rows.
		/// </summary>
		private void _groupsOtherGridView_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
		{
			try
			{
				var indexes = _groupsOtherGridView.GetSelectedRows();
				List<ManageTaxGroupingsOtherGroupsViewModel> otherGroups = indexes.Select(item => (ManageTaxGroupingsOtherGroupsViewModel)_groupsOtherGridControl.MainView.GetRow(item)).ToList();
				var gridView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
				if (gridView != null) _presenter.Handle_GridSelectionChanged(otherGroups, gridView.Name);
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		#endregion
		#endregion

		#region Misc
		/// <summary>
		/// The help button and the form's HelpRequested event, raised for example by F1, both end
		/// in LaunchHelp.
		/// </summary>
		private void HelpButton_Click(object sender, EventArgs e)
		{
			try
			{
				LaunchHelp();
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		/// <summary>
		/// Opens the numbered topic under the main help path through Html5Help.
		/// </summary>
		private void LaunchHelp()
		{
			try
			{
				Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 673);
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		
		private void ManageTaxGroupingsView_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			try
			{
				LaunchHelp();
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		#endregion

		#region Designer 
		/// <summary>
		/// The components container, which holds ToolTipMain, is released only on an explicit
		/// dispose; base.Dispose then disposes the form's child controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			try
			{
				if (disposing && (components != null))
				{
					components.Dispose();
				}

				base.Dispose(disposing);
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}

		/// <summary>
		/// Designer layout code. Begin/EndInit and Suspend/ResumeLayout pairs bracket the property
		/// setting, so grids and panels apply their settings once at the end. This is also where
		/// every event handler is attached, and where _cancelButton becomes the form's
		/// CancelButton, so Esc closes the dialog with DialogResult.Cancel.
		/// </summary>
		private void InitializeComponent()
		{
			try
			{
				this.components = new System.ComponentModel.Container();
				System.Windows.Forms.Panel _rentalsPropertiesPannel;
				System.Windows.Forms.Panel _rentalsGroupsPannel;
				System.Windows.Forms.Label _trialBalanceLabel;
				System.Windows.Forms.Label _groupingListLabel;
				System.Windows.Forms.Label _basisForAssigningRentalsLabel;
				System.Windows.Forms.Label _listOfRentalGroupsLabel;
				System.Windows.Forms.SplitContainer _rentalsSplitContainer;
				System.Windows.Forms.Label _selectToAddOrRemoveLabel;
				System.Windows.Forms.Label _selectOneOrMorePropertiesRentalsLabel;
				System.Windows.Forms.SplitContainer _farmsSplitContainer;
				System.Windows.Forms.Panel _farmsPropertiesPannel;
				System.Windows.Forms.Panel _farmsGroupsPannel;
				System.Windows.Forms.Label _basisForAssigningFarmsLabel;
				System.Windows.Forms.Label _listOfFarmGroupsLabel;
				System.Windows.Forms.Panel _businessesPropertiesPannel;
				System.Windows.Forms.Label _basisForAssigningBusinessesLabel;
				System.Windows.Forms.Label _listOfBusinessGroupsLabel;
				System.Windows.Forms.Panel _footerPannel;
				System.Windows.Forms.SplitContainer _businessesSplitContainer;
				System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageTaxGroupingsView));
				DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
				DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
				DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
				DevExpress.XtraGrid.Columns.GridColumn gridColumn4;
				DevExpress.XtraGrid.Columns.GridColumn gridColumn5;
				DevExpress.XtraGrid.Columns.GridColumn gridColumn6;
				this._removeRentalPropertyButton = new System.Windows.Forms.Button();
				this._addRentalPropertyButton = new System.Windows.Forms.Button();
				this._propertiesRentalsGridControl = new DevExpress.XtraGrid.GridControl();
				this._propertiesRentalsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
				this._rentalsPropertyGroupsCombo = new System.Windows.Forms.ComboBox();
				this._groupsRentalsGridControl = new DevExpress.XtraGrid.GridControl();
				this._groupsRentalsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
				this._rentalsIndex = new DevExpress.XtraGrid.Columns.GridColumn();
				this._rentalsDescription = new DevExpress.XtraGrid.Columns.GridColumn();
				this._rentalsAccountClass = new DevExpress.XtraGrid.Columns.GridColumn();
				this._removeFarmPropertyButton = new System.Windows.Forms.Button();
				this._addFarmPropertyButton = new System.Windows.Forms.Button();
				this._selectOneOrMorePropertiesFarmssLabel = new System.Windows.Forms.Label();
				this._propertiesFarmsGridControl = new DevExpress.XtraGrid.GridControl();
				this._propertiesFarmsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
				this._farmsPropertyGroupsCombo = new System.Windows.Forms.ComboBox();
				this._groupsFarmsGridControl = new DevExpress.XtraGrid.GridControl();
				this._groupsFarmsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
				this._farmIndex = new DevExpress.XtraGrid.Columns.GridColumn();
				this._farmDescription = new DevExpress.XtraGrid.Columns.GridColumn();
				this._farmAccountClass = new DevExpress.XtraGrid.Columns.GridColumn();
				this._removeBusinessPropertyButton = new System.Windows.Forms.Button();
				this._addBusinessPropertyButton = new System.Windows.Forms.Button();
				this._selectOneOrMorePropertiesBusinessesLabel = new System.Windows.Forms.Label();
				this._propertiesBusinessesGridControl = new DevExpress.XtraGrid.GridControl();
				this._propertiesBusinessesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
				this._cancelButton = new System.Windows.Forms.Button();
				this._businessesGroupsPannel = new System.Windows.Forms.Panel();
				this._businessesPropertyGroupsCombo = new System.Windows.Forms.ComboBox();
				this._groupsBusinessesGridControl = new DevExpress.XtraGrid.GridControl();
				this._groupsBusinessesGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
				this._businessesIndex = new DevExpress.XtraGrid.Columns.GridColumn();
				this._businessesDescription = new DevExpress.XtraGrid.Columns.GridColumn();
				this._businessesAccountClass = new DevExpress.XtraGrid.Columns.GridColumn();
				this._manageTaxTabControl = new DevExpress.XtraTab.XtraTabControl();
				this._taxTabRentals = new DevExpress.XtraTab.XtraTabPage();
				this._taxTabFarms = new DevExpress.XtraTab.XtraTabPage();
				this._taxTabBusinesses = new DevExpress.XtraTab.XtraTabPage();
				this._taxTabOther = new DevExpress.XtraTab.XtraTabPage();
				this._selectOneOrMoreGroupsLabel = new System.Windows.Forms.Label();
				this._removeOtherGroupButton = new System.Windows.Forms.Button();
				this._addOtherGroupButton = new System.Windows.Forms.Button();
				this._groupsOtherGridControl = new DevExpress.XtraGrid.GridControl();
				this._groupsOtherGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
				this.groupIndex = new DevExpress.XtraGrid.Columns.GridColumn();
				this.otherDescription = new DevExpress.XtraGrid.Columns.GridColumn();
				this.accountClass = new DevExpress.XtraGrid.Columns.GridColumn();
				this.otherIncluded = new DevExpress.XtraGrid.Columns.GridColumn();
				this._trialBalanceText = new System.Windows.Forms.TextBox();
				this._groupingListText = new System.Windows.Forms.TextBox();
				this._helpButton = new System.Windows.Forms.Button();
				this.ToolTipMain = new System.Windows.Forms.ToolTip(this.components);
				gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
				gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
				gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
				gridColumn4 = new DevExpress.XtraGrid.Columns.GridColumn();
				gridColumn5 = new DevExpress.XtraGrid.Columns.GridColumn();
				gridColumn6 = new DevExpress.XtraGrid.Columns.GridColumn();
				_rentalsPropertiesPannel = new System.Windows.Forms.Panel();
				_rentalsGroupsPannel = new System.Windows.Forms.Panel();
				_trialBalanceLabel = new System.Windows.Forms.Label();
				_groupingListLabel = new System.Windows.Forms.Label();
				_basisForAssigningRentalsLabel = new System.Windows.Forms.Label();
				_listOfRentalGroupsLabel = new System.Windows.Forms.Label();
				_rentalsSplitContainer = new System.Windows.Forms.SplitContainer();
				_selectToAddOrRemoveLabel = new System.Windows.Forms.Label();
				_selectOneOrMorePropertiesRentalsLabel = new System.Windows.Forms.Label();
				_farmsSplitContainer = new System.Windows.Forms.SplitContainer();
				_farmsPropertiesPannel = new System.Windows.Forms.Panel();
				_farmsGroupsPannel = new System.Windows.Forms.Panel();
				_basisForAssigningFarmsLabel = new System.Windows.Forms.Label();
				_listOfFarmGroupsLabel = new System.Windows.Forms.Label();
				_businessesPropertiesPannel = new System.Windows.Forms.Panel();
				_basisForAssigningBusinessesLabel = new System.Windows.Forms.Label();
				_listOfBusinessGroupsLabel = new System.Windows.Forms.Label();
				_footerPannel = new System.Windows.Forms.Panel();
				_businessesSplitContainer = new System.Windows.Forms.SplitContainer();
				_rentalsPropertiesPannel.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this._propertiesRentalsGridControl)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this._propertiesRentalsGridView)).BeginInit();
				_rentalsGroupsPannel.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this._groupsRentalsGridControl)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this._groupsRentalsGridView)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(_rentalsSplitContainer)).BeginInit();
				_rentalsSplitContainer.Panel1.SuspendLayout();
				_rentalsSplitContainer.Panel2.SuspendLayout();
				_rentalsSplitContainer.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(_farmsSplitContainer)).BeginInit();
				_farmsSplitContainer.Panel1.SuspendLayout();
				_farmsSplitContainer.Panel2.SuspendLayout();
				_farmsSplitContainer.SuspendLayout();
				_farmsPropertiesPannel.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this._propertiesFarmsGridControl)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this._propertiesFarmsGridView)).BeginInit();
				_farmsGroupsPannel.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this._groupsFarmsGridControl)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this._groupsFarmsGridView)).BeginInit();
				_businessesPropertiesPannel.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this._propertiesBusinessesGridControl)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this._propertiesBusinessesGridView)).BeginInit();
				_footerPannel.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(_businessesSplitContainer)).BeginInit();
				_businessesSplitContainer.Panel1.SuspendLayout();
				_businessesSplitContainer.Panel2.SuspendLayout();
				_businessesSplitContainer.SuspendLayout();
				this._businessesGroupsPannel.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this._groupsBusinessesGridControl)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this._groupsBusinessesGridView)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this._manageTaxTabControl)).BeginInit();
				this._manageTaxTabControl.SuspendLayout();
				this._taxTabRentals.SuspendLayout();
				this._taxTabFarms.SuspendLayout();
				this._taxTabBusinesses.SuspendLayout();
				this._taxTabOther.SuspendLayout();
				((System.ComponentModel.ISupportInitialize)(this._groupsOtherGridControl)).BeginInit();
				((System.ComponentModel.ISupportInitialize)(this._groupsOtherGridView)).BeginInit();
				this.SuspendLayout();
				// 
				// gridColumn1
				// 
				gridColumn1.Caption = "Property";
				gridColumn1.FieldName = "PropertyNumber";
				gridColumn1.MaxWidth = 82;
				gridColumn1.Name = "PropertyNumberRentals";
				gridColumn1.OptionsColumn.ReadOnly = true;
				gridColumn1.Visible = true;
				gridColumn1.VisibleIndex = 0;
				gridColumn1.Width = 82;
				// 
				// gridColumn2
				// 
				gridColumn2.Caption = "Included";
				gridColumn2.FieldName = "Included";
				gridColumn2.Name = "IncludedRentals";
				gridColumn2.OptionsColumn.ReadOnly = true;
				gridColumn2.Visible = true;
				gridColumn2.VisibleIndex = 1;
				gridColumn2.Width = 90;
				// 
				// gridColumn3
				// 
				gridColumn3.AppearanceCell.Options.UseTextOptions = true;
				gridColumn3.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
				gridColumn3.Caption = "Property";
				gridColumn3.FieldName = "PropertyNumber";
				gridColumn3.MaxWidth = 82;
				gridColumn3.Name = "PropertyNumberFarms";
				gridColumn3.Visible = true;
				gridColumn3.VisibleIndex = 0;
				gridColumn3.Width = 82;
				// 
				// gridColumn4
				// 
				gridColumn4.Caption = "Included";
				gridColumn4.FieldName = "Included";
				gridColumn4.Name = "IncludedFarms";
				gridColumn4.Visible = true;
				gridColumn4.VisibleIndex = 1;
				gridColumn4.Width = 90;
				// 
				// gridColumn5
				// 
				gridColumn5.AppearanceCell.Options.UseTextOptions = true;
				gridColumn5.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
				gridColumn5.Caption = "Entity";
				gridColumn5.FieldName = "PropertyNumber";
				gridColumn5.MaxWidth = 82;
				gridColumn5.Name = "PropertyNumberBusinesses";
				gridColumn5.Visible = true;
				gridColumn5.VisibleIndex = 0;
				gridColumn5.Width = 82;
				// 
				// gridColumn6
				// 
				gridColumn6.Caption = "Included";
				gridColumn6.FieldName = "Included";
				gridColumn6.Name = "IncludedBusinesses";
				gridColumn6.Visible = true;
				gridColumn6.VisibleIndex = 1;
				gridColumn6.Width = 90;
				// 
				// _rentalsPropertiesPannel
				// 
				_rentalsPropertiesPannel.Controls.Add(this._removeRentalPropertyButton);
				_rentalsPropertiesPannel.Controls.Add(this._addRentalPropertyButton);
				_rentalsPropertiesPannel.Controls.Add(_selectOneOrMorePropertiesRentalsLabel);
				_rentalsPropertiesPannel.Controls.Add(this._propertiesRentalsGridControl);
				_rentalsPropertiesPannel.Dock = System.Windows.Forms.DockStyle.Fill;
				_rentalsPropertiesPannel.Location = new System.Drawing.Point(0, 0);
				_rentalsPropertiesPannel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				_rentalsPropertiesPannel.Name = "_rentalsPropertiesPannel";
				_rentalsPropertiesPannel.Size = new System.Drawing.Size(341, 594);
				_rentalsPropertiesPannel.TabIndex = 0;
				// 
				// _removeRentalPropertyButton
				// 
				this._removeRentalPropertyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this._removeRentalPropertyButton.Enabled = false;
				this._removeRentalPropertyButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
				this._removeRentalPropertyButton.FlatAppearance.BorderSize = 0;
				this._removeRentalPropertyButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this._removeRentalPropertyButton.Image = ((System.Drawing.Image)(resources.GetObject("_removeRentalPropertyButton.Image")));
				this._removeRentalPropertyButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this._removeRentalPropertyButton.Location = new System.Drawing.Point(231, 64);
				this._removeRentalPropertyButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._removeRentalPropertyButton.Name = "_removeRentalPropertyButton";
				this._removeRentalPropertyButton.Size = new System.Drawing.Size(110, 30);
				this._removeRentalPropertyButton.TabIndex = 2;
				this._removeRentalPropertyButton.Text = "&Remove";
				this._removeRentalPropertyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
				this._removeRentalPropertyButton.UseVisualStyleBackColor = true;
				this._removeRentalPropertyButton.Click += new System.EventHandler(RemoveRentalProperty_Click);
				// 
				// _addRentalPropertyButton
				// 
				this._addRentalPropertyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this._addRentalPropertyButton.Enabled = false;
				this._addRentalPropertyButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
				this._addRentalPropertyButton.FlatAppearance.BorderSize = 0;
				this._addRentalPropertyButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this._addRentalPropertyButton.Image = ((System.Drawing.Image)(resources.GetObject("_addRentalPropertyButton.Image")));
				this._addRentalPropertyButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this._addRentalPropertyButton.Location = new System.Drawing.Point(153, 64);
				this._addRentalPropertyButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._addRentalPropertyButton.Name = "_addRentalPropertyButton";
				this._addRentalPropertyButton.Size = new System.Drawing.Size(76, 33);
				this._addRentalPropertyButton.TabIndex = 1;
				this._addRentalPropertyButton.Text = "&Add";
				this._addRentalPropertyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
				this._addRentalPropertyButton.UseVisualStyleBackColor = true;
				this._addRentalPropertyButton.Click += new System.EventHandler(AddRentalProperty_Click);
				// 
				// _selectOneOrMorePropertiesRentalsLabel
				// 
				_selectOneOrMorePropertiesRentalsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
				_selectOneOrMorePropertiesRentalsLabel.Location = new System.Drawing.Point(20, 16);
				_selectOneOrMorePropertiesRentalsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				_selectOneOrMorePropertiesRentalsLabel.Name = "_selectOneOrMorePropertiesRentalsLabel";
				_selectOneOrMorePropertiesRentalsLabel.Size = new System.Drawing.Size(299, 42);
				_selectOneOrMorePropertiesRentalsLabel.TabIndex = 0;
				_selectOneOrMorePropertiesRentalsLabel.Text = "Select one or more properties and click the Add or Remove button.";
				// 
				// _propertiesRentalsGridControl
				// 
				this._propertiesRentalsGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
				this._propertiesRentalsGridControl.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._propertiesRentalsGridControl.Location = new System.Drawing.Point(12, 104);
				this._propertiesRentalsGridControl.MainView = this._propertiesRentalsGridView;
				this._propertiesRentalsGridControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._propertiesRentalsGridControl.Name = "_propertiesRentalsGridControl";
				this._propertiesRentalsGridControl.Size = new System.Drawing.Size(319, 490);
				this._propertiesRentalsGridControl.TabIndex = 3;
				this._propertiesRentalsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._propertiesRentalsGridView});
				// 
				// _propertiesRentalsGridView
				// 
				this._propertiesRentalsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            gridColumn1,
            gridColumn2});
				this._propertiesRentalsGridView.GridControl = this._propertiesRentalsGridControl;
				this._propertiesRentalsGridView.Name = "_propertiesRentalsGridView";
				this._propertiesRentalsGridView.OptionsBehavior.Editable = false;
				this._propertiesRentalsGridView.OptionsBehavior.ReadOnly = true;
				this._propertiesRentalsGridView.OptionsCustomization.AllowColumnMoving = false;
				this._propertiesRentalsGridView.OptionsCustomization.AllowGroup = false;
				this._propertiesRentalsGridView.OptionsCustomization.AllowQuickHideColumns = false;
				this._propertiesRentalsGridView.OptionsCustomization.AllowSort = false;
				this._propertiesRentalsGridView.OptionsDetail.AllowZoomDetail = false;
				this._propertiesRentalsGridView.OptionsDetail.EnableMasterViewMode = false;
				this._propertiesRentalsGridView.OptionsDetail.ShowDetailTabs = false;
				this._propertiesRentalsGridView.OptionsDetail.SmartDetailExpand = false;
				this._propertiesRentalsGridView.OptionsFind.AllowFindPanel = false;
				this._propertiesRentalsGridView.OptionsLayout.StoreAllOptions = true;
				this._propertiesRentalsGridView.OptionsMenu.EnableColumnMenu = false;
				this._propertiesRentalsGridView.OptionsMenu.EnableFooterMenu = false;
				this._propertiesRentalsGridView.OptionsMenu.EnableGroupPanelMenu = false;
				this._propertiesRentalsGridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
				this._propertiesRentalsGridView.OptionsMenu.ShowAutoFilterRowItem = false;
				this._propertiesRentalsGridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
				this._propertiesRentalsGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
				this._propertiesRentalsGridView.OptionsNavigation.EnterMoveNextColumn = true;
				this._propertiesRentalsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
				this._propertiesRentalsGridView.OptionsSelection.MultiSelect = true;
				this._propertiesRentalsGridView.OptionsView.ShowAutoFilterRow = true;
				this._propertiesRentalsGridView.OptionsView.ShowDetailButtons = false;
				this._propertiesRentalsGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
				this._propertiesRentalsGridView.OptionsView.ShowGroupPanel = false;
				this._propertiesRentalsGridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
				this._propertiesRentalsGridView.RowCellDefaultAlignment += new DevExpress.XtraGrid.Views.Base.RowCellAlignmentEventHandler(this._propertiesRentalsGridView_RowCellDefaultAlignment);
				this._propertiesRentalsGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this._propertiesRentalsGridView_SelectionChanged);
				// 
				// _rentalsGroupsPannel
				// 
				_rentalsGroupsPannel.Controls.Add(_basisForAssigningRentalsLabel);
				_rentalsGroupsPannel.Controls.Add(this._rentalsPropertyGroupsCombo);
				_rentalsGroupsPannel.Controls.Add(_listOfRentalGroupsLabel);
				_rentalsGroupsPannel.Controls.Add(this._groupsRentalsGridControl);
				_rentalsGroupsPannel.Dock = System.Windows.Forms.DockStyle.Fill;
				_rentalsGroupsPannel.Location = new System.Drawing.Point(0, 0);
				_rentalsGroupsPannel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				_rentalsGroupsPannel.Name = "_rentalsGroupsPannel";
				_rentalsGroupsPannel.Size = new System.Drawing.Size(790, 594);
				_rentalsGroupsPannel.TabIndex = 0;
				// 
				// _basisForAssigningRentalsLabel
				// 
				_basisForAssigningRentalsLabel.AutoSize = true;
				_basisForAssigningRentalsLabel.Location = new System.Drawing.Point(9, 24);
				_basisForAssigningRentalsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				_basisForAssigningRentalsLabel.Name = "_basisForAssigningRentalsLabel";
				_basisForAssigningRentalsLabel.Size = new System.Drawing.Size(367, 20);
				_basisForAssigningRentalsLabel.TabIndex = 0;
				_basisForAssigningRentalsLabel.Text = "&Basis for assigning account class to added groups:";
				// 
				// _rentalsPropertyGroupsCombo
				// 
				this._rentalsPropertyGroupsCombo.FormattingEnabled = true;
				this._rentalsPropertyGroupsCombo.Location = new System.Drawing.Point(400, 20);
				this._rentalsPropertyGroupsCombo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._rentalsPropertyGroupsCombo.Name = "_rentalsPropertyGroupsCombo";
				this._rentalsPropertyGroupsCombo.Size = new System.Drawing.Size(200, 28);
				this._rentalsPropertyGroupsCombo.TabIndex = 1;
				// 
				// _listOfRentalGroupsLabel
				// 
				_listOfRentalGroupsLabel.AutoSize = true;
				_listOfRentalGroupsLabel.Location = new System.Drawing.Point(8, 70);
				_listOfRentalGroupsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				_listOfRentalGroupsLabel.Name = "_listOfRentalGroupsLabel";
				_listOfRentalGroupsLabel.Size = new System.Drawing.Size(536, 20);
				_listOfRentalGroupsLabel.TabIndex = 0;
				_listOfRentalGroupsLabel.Text = "List of rental groups for each property currently included in the trial balance:";
				// 
				// _groupsRentalsGridControl
				// 
				this._groupsRentalsGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
				this._groupsRentalsGridControl.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._groupsRentalsGridControl.Location = new System.Drawing.Point(10, 104);
				this._groupsRentalsGridControl.MainView = this._groupsRentalsGridView;
				this._groupsRentalsGridControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._groupsRentalsGridControl.Name = "_groupsRentalsGridControl";
				this._groupsRentalsGridControl.Size = new System.Drawing.Size(770, 490);
				this._groupsRentalsGridControl.TabIndex = 1;
				this._groupsRentalsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._groupsRentalsGridView});
				// 
				// _groupsRentalsGridView
				// 
				this._groupsRentalsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._rentalsIndex,
            this._rentalsDescription,
            this._rentalsAccountClass});
				this._groupsRentalsGridView.GridControl = this._groupsRentalsGridControl;
				this._groupsRentalsGridView.Name = "_groupsRentalsGridView";
				this._groupsRentalsGridView.OptionsBehavior.Editable = false;
				this._groupsRentalsGridView.OptionsCustomization.AllowColumnMoving = false;
				this._groupsRentalsGridView.OptionsCustomization.AllowGroup = false;
				this._groupsRentalsGridView.OptionsCustomization.AllowQuickHideColumns = false;
				this._groupsRentalsGridView.OptionsMenu.EnableColumnMenu = false;
				this._groupsRentalsGridView.OptionsMenu.EnableFooterMenu = false;
				this._groupsRentalsGridView.OptionsMenu.EnableGroupPanelMenu = false;
				this._groupsRentalsGridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
				this._groupsRentalsGridView.OptionsMenu.ShowAutoFilterRowItem = false;
				this._groupsRentalsGridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
				this._groupsRentalsGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
				this._groupsRentalsGridView.OptionsMenu.ShowGroupSummaryEditorItem = true;
				this._groupsRentalsGridView.OptionsMenu.ShowSplitItem = false;
				this._groupsRentalsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
				this._groupsRentalsGridView.OptionsView.ShowAutoFilterRow = true;
				this._groupsRentalsGridView.OptionsView.ShowDetailButtons = false;
				this._groupsRentalsGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
				this._groupsRentalsGridView.OptionsView.ShowGroupPanel = false;
				// 
				// _rentalsIndex
				// 
				this._rentalsIndex.Caption = "Index";
				this._rentalsIndex.FieldName = "Index";
				this._rentalsIndex.Name = "_rentalsIndex";
				this._rentalsIndex.Visible = true;
				this._rentalsIndex.VisibleIndex = 0;
				this._rentalsIndex.Width = 86;
				// 
				// _rentalsDescription
				// 
				this._rentalsDescription.Caption = "Description";
				this._rentalsDescription.FieldName = "Description";
				this._rentalsDescription.Name = "_rentalsDescription";
				this._rentalsDescription.Visible = true;
				this._rentalsDescription.VisibleIndex = 1;
				this._rentalsDescription.Width = 177;
				// 
				// _rentalsAccountClass
				// 
				this._rentalsAccountClass.Caption = "Account Class";
				this._rentalsAccountClass.FieldName = "AccountClass";
				this._rentalsAccountClass.Name = "_rentalsAccountClass";
				this._rentalsAccountClass.Visible = true;
				this._rentalsAccountClass.VisibleIndex = 2;
				this._rentalsAccountClass.Width = 151;
				// 
				// _trialBalanceLabel
				// 
				_trialBalanceLabel.AutoSize = true;
				_trialBalanceLabel.Location = new System.Drawing.Point(20, 20);
				_trialBalanceLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				_trialBalanceLabel.Name = "_trialBalanceLabel";
				_trialBalanceLabel.Size = new System.Drawing.Size(102, 20);
				_trialBalanceLabel.TabIndex = 0;
				_trialBalanceLabel.Text = "Trial balance:";
				// 
				// _groupingListLabel
				// 
				_groupingListLabel.AutoSize = true;
				_groupingListLabel.Location = new System.Drawing.Point(540, 20);
				_groupingListLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				_groupingListLabel.Name = "_groupingListLabel";
				_groupingListLabel.Size = new System.Drawing.Size(102, 20);
				_groupingListLabel.TabIndex = 2;
				_groupingListLabel.Text = "Grouping list:";
				// 
				// _selectToAddOrRemoveLabel
				// 
				_selectToAddOrRemoveLabel.AutoSize = true;
				_selectToAddOrRemoveLabel.Location = new System.Drawing.Point(20, 100);
				_selectToAddOrRemoveLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				_selectToAddOrRemoveLabel.Name = "_selectToAddOrRemoveLabel";
				_selectToAddOrRemoveLabel.Size = new System.Drawing.Size(959, 20);
				_selectToAddOrRemoveLabel.TabIndex = 4;
				_selectToAddOrRemoveLabel.Text = "Select to add or remove tax groups. Prior to adding new rental, farm or business g" +
    "roups, select the basis for assigning an account class.";
				// 
				// _rentalsSplitContainer
				// 
				_rentalsSplitContainer.BackColor = System.Drawing.SystemColors.ControlDarkDark;
				_rentalsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
				_rentalsSplitContainer.IsSplitterFixed = true;
				_rentalsSplitContainer.Location = new System.Drawing.Point(0, 0);
				_rentalsSplitContainer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				_rentalsSplitContainer.Name = "_rentalsSplitContainer";
				// 
				// _rentalsSplitContainer.Panel1
				// 
				_rentalsSplitContainer.Panel1.BackColor = System.Drawing.Color.White;
				_rentalsSplitContainer.Panel1.Controls.Add(_rentalsPropertiesPannel);
				_rentalsSplitContainer.Panel1MinSize = 227;
				// 
				// _rentalsSplitContainer.Panel2
				// 
				_rentalsSplitContainer.Panel2.BackColor = System.Drawing.Color.White;
				_rentalsSplitContainer.Panel2.Controls.Add(_rentalsGroupsPannel);
				_rentalsSplitContainer.Size = new System.Drawing.Size(1134, 594);
				_rentalsSplitContainer.SplitterDistance = 341;
				_rentalsSplitContainer.SplitterWidth = 3;
				_rentalsSplitContainer.TabIndex = 0;
				// 
				// _farmsSplitContainer
				// 
				_farmsSplitContainer.BackColor = System.Drawing.SystemColors.ControlDarkDark;
				_farmsSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
				_farmsSplitContainer.IsSplitterFixed = true;
				_farmsSplitContainer.Location = new System.Drawing.Point(0, 0);
				_farmsSplitContainer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				_farmsSplitContainer.Name = "_farmsSplitContainer";
				// 
				// _farmsSplitContainer.Panel1
				// 
				_farmsSplitContainer.Panel1.BackColor = System.Drawing.Color.White;
				_farmsSplitContainer.Panel1.Controls.Add(_farmsPropertiesPannel);
				_farmsSplitContainer.Panel1MinSize = 227;
				// 
				// _farmsSplitContainer.Panel2
				// 
				_farmsSplitContainer.Panel2.BackColor = System.Drawing.Color.White;
				_farmsSplitContainer.Panel2.Controls.Add(_farmsGroupsPannel);
				_farmsSplitContainer.Size = new System.Drawing.Size(1134, 594);
				_farmsSplitContainer.SplitterDistance = 341;
				_farmsSplitContainer.SplitterWidth = 3;
				_farmsSplitContainer.TabIndex = 0;
				// 
				// _farmsPropertiesPannel
				// 
				_farmsPropertiesPannel.Controls.Add(this._removeFarmPropertyButton);
				_farmsPropertiesPannel.Controls.Add(this._addFarmPropertyButton);
				_farmsPropertiesPannel.Controls.Add(this._selectOneOrMorePropertiesFarmssLabel);
				_farmsPropertiesPannel.Controls.Add(this._propertiesFarmsGridControl);
				_farmsPropertiesPannel.Dock = System.Windows.Forms.DockStyle.Fill;
				_farmsPropertiesPannel.Location = new System.Drawing.Point(0, 0);
				_farmsPropertiesPannel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				_farmsPropertiesPannel.Name = "_farmsPropertiesPannel";
				_farmsPropertiesPannel.Size = new System.Drawing.Size(341, 594);
				_farmsPropertiesPannel.TabIndex = 0;
				// 
				// _removeFarmPropertyButton
				// 
				this._removeFarmPropertyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this._removeFarmPropertyButton.Enabled = false;
				this._removeFarmPropertyButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
				this._removeFarmPropertyButton.FlatAppearance.BorderSize = 0;
				this._removeFarmPropertyButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this._removeFarmPropertyButton.Image = ((System.Drawing.Image)(resources.GetObject("_removeFarmPropertyButton.Image")));
				this._removeFarmPropertyButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this._removeFarmPropertyButton.Location = new System.Drawing.Point(231, 64);
				this._removeFarmPropertyButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._removeFarmPropertyButton.Name = "_removeFarmPropertyButton";
				this._removeFarmPropertyButton.Size = new System.Drawing.Size(110, 33);
				this._removeFarmPropertyButton.TabIndex = 2;
				this._removeFarmPropertyButton.Text = "&Remove";
				this._removeFarmPropertyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
				this._removeFarmPropertyButton.UseVisualStyleBackColor = true;
				this._removeFarmPropertyButton.Click += new System.EventHandler(RemoveFarmPropertyButton_Click);
				// 
				// _addFarmPropertyButton
				// 
				this._addFarmPropertyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this._addFarmPropertyButton.Enabled = false;
				this._addFarmPropertyButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
				this._addFarmPropertyButton.FlatAppearance.BorderSize = 0;
				this._addFarmPropertyButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this._addFarmPropertyButton.Image = ((System.Drawing.Image)(resources.GetObject("_addFarmPropertyButton.Image")));
				this._addFarmPropertyButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this._addFarmPropertyButton.Location = new System.Drawing.Point(135, 64);
				this._addFarmPropertyButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._addFarmPropertyButton.Name = "_addFarmPropertyButton";
				this._addFarmPropertyButton.Size = new System.Drawing.Size(76, 33);
				this._addFarmPropertyButton.TabIndex = 1;
				this._addFarmPropertyButton.Text = "&Add";
				this._addFarmPropertyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
				this._addFarmPropertyButton.UseVisualStyleBackColor = true;
				this._addFarmPropertyButton.Click += new System.EventHandler(AddFarmPropertyButton_Click);
				// 
				// _selectOneOrMorePropertiesFarmssLabel
				// 
				this._selectOneOrMorePropertiesFarmssLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
				this._selectOneOrMorePropertiesFarmssLabel.Location = new System.Drawing.Point(20, 16);
				this._selectOneOrMorePropertiesFarmssLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				this._selectOneOrMorePropertiesFarmssLabel.Name = "_selectOneOrMorePropertiesFarmssLabel";
				this._selectOneOrMorePropertiesFarmssLabel.Size = new System.Drawing.Size(299, 42);
				this._selectOneOrMorePropertiesFarmssLabel.TabIndex = 0;
				this._selectOneOrMorePropertiesFarmssLabel.Text = "Select one or more properties and click the Add or Remove button.";
				// 
				// _propertiesFarmsGridControl
				// 
				this._propertiesFarmsGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
				this._propertiesFarmsGridControl.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._propertiesFarmsGridControl.Location = new System.Drawing.Point(12, 104);
				this._propertiesFarmsGridControl.MainView = this._propertiesFarmsGridView;
				this._propertiesFarmsGridControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._propertiesFarmsGridControl.Name = "_propertiesFarmsGridControl";
				this._propertiesFarmsGridControl.Size = new System.Drawing.Size(319, 490);
				this._propertiesFarmsGridControl.TabIndex = 3;
				this._propertiesFarmsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._propertiesFarmsGridView});
				// 
				// _propertiesFarmsGridView
				// 
				this._propertiesFarmsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            gridColumn3,
            gridColumn4});
				this._propertiesFarmsGridView.GridControl = this._propertiesFarmsGridControl;
				this._propertiesFarmsGridView.Name = "_propertiesFarmsGridView";
				this._propertiesFarmsGridView.OptionsBehavior.Editable = false;
				this._propertiesFarmsGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
				this._propertiesFarmsGridView.OptionsBehavior.ReadOnly = true;
				this._propertiesFarmsGridView.OptionsCustomization.AllowColumnMoving = false;
				this._propertiesFarmsGridView.OptionsCustomization.AllowGroup = false;
				this._propertiesFarmsGridView.OptionsCustomization.AllowQuickHideColumns = false;
				this._propertiesFarmsGridView.OptionsCustomization.AllowSort = false;
				this._propertiesFarmsGridView.OptionsDetail.AllowZoomDetail = false;
				this._propertiesFarmsGridView.OptionsDetail.EnableMasterViewMode = false;
				this._propertiesFarmsGridView.OptionsDetail.ShowDetailTabs = false;
				this._propertiesFarmsGridView.OptionsDetail.SmartDetailExpand = false;
				this._propertiesFarmsGridView.OptionsFind.AllowFindPanel = false;
				this._propertiesFarmsGridView.OptionsLayout.StoreAllOptions = true;
				this._propertiesFarmsGridView.OptionsMenu.EnableColumnMenu = false;
				this._propertiesFarmsGridView.OptionsMenu.EnableFooterMenu = false;
				this._propertiesFarmsGridView.OptionsMenu.EnableGroupPanelMenu = false;
				this._propertiesFarmsGridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
				this._propertiesFarmsGridView.OptionsMenu.ShowAutoFilterRowItem = false;
				this._propertiesFarmsGridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
				this._propertiesFarmsGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
				this._propertiesFarmsGridView.OptionsNavigation.EnterMoveNextColumn = true;
				this._propertiesFarmsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
				this._propertiesFarmsGridView.OptionsSelection.MultiSelect = true;
				this._propertiesFarmsGridView.OptionsView.ShowAutoFilterRow = true;
				this._propertiesFarmsGridView.OptionsView.ShowDetailButtons = false;
				this._propertiesFarmsGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
				this._propertiesFarmsGridView.OptionsView.ShowGroupPanel = false;
				this._propertiesFarmsGridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
				this._propertiesFarmsGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this._propertiesFarmsGridView_SelectionChanged);
				// 
				// _farmsGroupsPannel
				// 
				_farmsGroupsPannel.Controls.Add(_basisForAssigningFarmsLabel);
				_farmsGroupsPannel.Controls.Add(this._farmsPropertyGroupsCombo);
				_farmsGroupsPannel.Controls.Add(_listOfFarmGroupsLabel);
				_farmsGroupsPannel.Controls.Add(this._groupsFarmsGridControl);
				_farmsGroupsPannel.Dock = System.Windows.Forms.DockStyle.Fill;
				_farmsGroupsPannel.Location = new System.Drawing.Point(0, 0);
				_farmsGroupsPannel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				_farmsGroupsPannel.Name = "_farmsGroupsPannel";
				_farmsGroupsPannel.Size = new System.Drawing.Size(790, 594);
				_farmsGroupsPannel.TabIndex = 0;
				// 
				// _basisForAssigningFarmsLabel
				// 
				_basisForAssigningFarmsLabel.AutoSize = true;
				_basisForAssigningFarmsLabel.Location = new System.Drawing.Point(9, 24);
				_basisForAssigningFarmsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				_basisForAssigningFarmsLabel.Name = "_basisForAssigningFarmsLabel";
				_basisForAssigningFarmsLabel.Size = new System.Drawing.Size(367, 20);
				_basisForAssigningFarmsLabel.TabIndex = 0;
				_basisForAssigningFarmsLabel.Text = "&Basis for assigning account class to added groups:";
				// 
				// _farmsPropertyGroupsCombo
				// 
				this._farmsPropertyGroupsCombo.FormattingEnabled = true;
				this._farmsPropertyGroupsCombo.Location = new System.Drawing.Point(400, 20);
				this._farmsPropertyGroupsCombo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._farmsPropertyGroupsCombo.Name = "_farmsPropertyGroupsCombo";
				this._farmsPropertyGroupsCombo.Size = new System.Drawing.Size(200, 28);
				this._farmsPropertyGroupsCombo.TabIndex = 1;
				// 
				// _listOfFarmGroupsLabel
				// 
				_listOfFarmGroupsLabel.AutoSize = true;
				_listOfFarmGroupsLabel.Location = new System.Drawing.Point(8, 70);
				_listOfFarmGroupsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				_listOfFarmGroupsLabel.Name = "_listOfFarmGroupsLabel";
				_listOfFarmGroupsLabel.Size = new System.Drawing.Size(528, 20);
				_listOfFarmGroupsLabel.TabIndex = 2;
				_listOfFarmGroupsLabel.Text = "List of farm groups for each property currently included in the trial balance:";
				// 
				// _groupsFarmsGridControl
				// 
				this._groupsFarmsGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
				this._groupsFarmsGridControl.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._groupsFarmsGridControl.Location = new System.Drawing.Point(10, 104);
				this._groupsFarmsGridControl.MainView = this._groupsFarmsGridView;
				this._groupsFarmsGridControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._groupsFarmsGridControl.Name = "_groupsFarmsGridControl";
				this._groupsFarmsGridControl.Size = new System.Drawing.Size(770, 490);
				this._groupsFarmsGridControl.TabIndex = 3;
				this._groupsFarmsGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._groupsFarmsGridView});
				// 
				// _groupsFarmsGridView
				// 
				this._groupsFarmsGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._farmIndex,
            this._farmDescription,
            this._farmAccountClass});
				this._groupsFarmsGridView.GridControl = this._groupsFarmsGridControl;
				this._groupsFarmsGridView.Name = "_groupsFarmsGridView";
				this._groupsFarmsGridView.OptionsBehavior.Editable = false;
				this._groupsFarmsGridView.OptionsCustomization.AllowColumnMoving = false;
				this._groupsFarmsGridView.OptionsCustomization.AllowGroup = false;
				this._groupsFarmsGridView.OptionsCustomization.AllowQuickHideColumns = false;
				this._groupsFarmsGridView.OptionsMenu.EnableColumnMenu = false;
				this._groupsFarmsGridView.OptionsMenu.EnableFooterMenu = false;
				this._groupsFarmsGridView.OptionsMenu.EnableGroupPanelMenu = false;
				this._groupsFarmsGridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
				this._groupsFarmsGridView.OptionsMenu.ShowAutoFilterRowItem = false;
				this._groupsFarmsGridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
				this._groupsFarmsGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
				this._groupsFarmsGridView.OptionsMenu.ShowGroupSummaryEditorItem = true;
				this._groupsFarmsGridView.OptionsMenu.ShowSplitItem = false;
				this._groupsFarmsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
				this._groupsFarmsGridView.OptionsView.ShowAutoFilterRow = true;
				this._groupsFarmsGridView.OptionsView.ShowDetailButtons = false;
				this._groupsFarmsGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
				this._groupsFarmsGridView.OptionsView.ShowGroupPanel = false;
				// 
				// _farmIndex
				// 
				this._farmIndex.Caption = "Index";
				this._farmIndex.FieldName = "Index";
				this._farmIndex.Name = "_farmIndex";
				this._farmIndex.Visible = true;
				this._farmIndex.VisibleIndex = 0;
				this._farmIndex.Width = 86;
				// 
				// _farmDescription
				// 
				this._farmDescription.Caption = "Description";
				this._farmDescription.FieldName = "Description";
				this._farmDescription.Name = "_farmDescription";
				this._farmDescription.Visible = true;
				this._farmDescription.VisibleIndex = 1;
				this._farmDescription.Width = 177;
				// 
				// _farmAccountClass
				// 
				this._farmAccountClass.Caption = "Account Class";
				this._farmAccountClass.FieldName = "AccountClass";
				this._farmAccountClass.Name = "_farmAccountClass";
				this._farmAccountClass.Visible = true;
				this._farmAccountClass.VisibleIndex = 2;
				this._farmAccountClass.Width = 151;
				// 
				// _businessesPropertiesPannel
				// 
				_businessesPropertiesPannel.Controls.Add(this._removeBusinessPropertyButton);
				_businessesPropertiesPannel.Controls.Add(this._addBusinessPropertyButton);
				_businessesPropertiesPannel.Controls.Add(this._selectOneOrMorePropertiesBusinessesLabel);
				_businessesPropertiesPannel.Controls.Add(this._propertiesBusinessesGridControl);
				_businessesPropertiesPannel.Dock = System.Windows.Forms.DockStyle.Fill;
				_businessesPropertiesPannel.Location = new System.Drawing.Point(0, 0);
				_businessesPropertiesPannel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				_businessesPropertiesPannel.Name = "_businessesPropertiesPannel";
				_businessesPropertiesPannel.Size = new System.Drawing.Size(341, 594);
				_businessesPropertiesPannel.TabIndex = 0;
				// 
				// _removeBusinessPropertyButton
				// 
				this._removeBusinessPropertyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this._removeBusinessPropertyButton.Enabled = false;
				this._removeBusinessPropertyButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
				this._removeBusinessPropertyButton.FlatAppearance.BorderSize = 0;
				this._removeBusinessPropertyButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this._removeBusinessPropertyButton.Image = ((System.Drawing.Image)(resources.GetObject("_removeBusinessPropertyButton.Image")));
				this._removeBusinessPropertyButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this._removeBusinessPropertyButton.Location = new System.Drawing.Point(231, 64);
				this._removeBusinessPropertyButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._removeBusinessPropertyButton.Name = "_removeBusinessPropertyButton";
				this._removeBusinessPropertyButton.Size = new System.Drawing.Size(110, 33);
				this._removeBusinessPropertyButton.TabIndex = 2;
				this._removeBusinessPropertyButton.Text = "&Remove";
				this._removeBusinessPropertyButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				this._removeBusinessPropertyButton.UseVisualStyleBackColor = true;
				this._removeBusinessPropertyButton.Click += new System.EventHandler(RemoveBusinessPropertyButton_Click);
				// 
				// _addBusinessPropertyButton
				// 
				this._addBusinessPropertyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this._addBusinessPropertyButton.Enabled = false;
				this._addBusinessPropertyButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
				this._addBusinessPropertyButton.FlatAppearance.BorderSize = 0;
				this._addBusinessPropertyButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this._addBusinessPropertyButton.Image = ((System.Drawing.Image)(resources.GetObject("_addBusinessPropertyButton.Image")));
				this._addBusinessPropertyButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this._addBusinessPropertyButton.Location = new System.Drawing.Point(135, 64);
				this._addBusinessPropertyButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._addBusinessPropertyButton.Name = "_addBusinessPropertyButton";
				this._addBusinessPropertyButton.Size = new System.Drawing.Size(76, 33);
				this._addBusinessPropertyButton.TabIndex = 1;
				this._addBusinessPropertyButton.Text = "&Add";
				this._addBusinessPropertyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
				this._addBusinessPropertyButton.UseVisualStyleBackColor = true;
				this._addBusinessPropertyButton.Click += new System.EventHandler(AddBusinessPropertyButton_Click);
				// 
				// _selectOneOrMorePropertiesBusinessesLabel
				// 
				this._selectOneOrMorePropertiesBusinessesLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
				this._selectOneOrMorePropertiesBusinessesLabel.Location = new System.Drawing.Point(20, 16);
				this._selectOneOrMorePropertiesBusinessesLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				this._selectOneOrMorePropertiesBusinessesLabel.Name = "_selectOneOrMorePropertiesBusinessesLabel";
				this._selectOneOrMorePropertiesBusinessesLabel.Size = new System.Drawing.Size(299, 42);
				this._selectOneOrMorePropertiesBusinessesLabel.TabIndex = 0;
				this._selectOneOrMorePropertiesBusinessesLabel.Text = "Select one or more entities and click the Add or Remove button.";
				// 
				// _propertiesBusinessesGridControl
				// 
				this._propertiesBusinessesGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
				this._propertiesBusinessesGridControl.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._propertiesBusinessesGridControl.Location = new System.Drawing.Point(12, 104);
				this._propertiesBusinessesGridControl.MainView = this._propertiesBusinessesGridView;
				this._propertiesBusinessesGridControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._propertiesBusinessesGridControl.Name = "_propertiesBusinessesGridControl";
				this._propertiesBusinessesGridControl.Size = new System.Drawing.Size(319, 490);
				this._propertiesBusinessesGridControl.TabIndex = 3;
				this._propertiesBusinessesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._propertiesBusinessesGridView});
				// 
				// _propertiesBusinessesGridView
				// 
				this._propertiesBusinessesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            gridColumn5,
            gridColumn6});
				this._propertiesBusinessesGridView.GridControl = this._propertiesBusinessesGridControl;
				this._propertiesBusinessesGridView.Name = "_propertiesBusinessesGridView";
				this._propertiesBusinessesGridView.OptionsBehavior.Editable = false;
				this._propertiesBusinessesGridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.Click;
				this._propertiesBusinessesGridView.OptionsBehavior.ReadOnly = true;
				this._propertiesBusinessesGridView.OptionsCustomization.AllowColumnMoving = false;
				this._propertiesBusinessesGridView.OptionsCustomization.AllowGroup = false;
				this._propertiesBusinessesGridView.OptionsCustomization.AllowQuickHideColumns = false;
				this._propertiesBusinessesGridView.OptionsCustomization.AllowSort = false;
				this._propertiesBusinessesGridView.OptionsDetail.AllowZoomDetail = false;
				this._propertiesBusinessesGridView.OptionsDetail.EnableMasterViewMode = false;
				this._propertiesBusinessesGridView.OptionsDetail.ShowDetailTabs = false;
				this._propertiesBusinessesGridView.OptionsDetail.SmartDetailExpand = false;
				this._propertiesBusinessesGridView.OptionsFind.AllowFindPanel = false;
				this._propertiesBusinessesGridView.OptionsLayout.StoreAllOptions = true;
				this._propertiesBusinessesGridView.OptionsMenu.EnableColumnMenu = false;
				this._propertiesBusinessesGridView.OptionsMenu.EnableFooterMenu = false;
				this._propertiesBusinessesGridView.OptionsMenu.EnableGroupPanelMenu = false;
				this._propertiesBusinessesGridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
				this._propertiesBusinessesGridView.OptionsMenu.ShowAutoFilterRowItem = false;
				this._propertiesBusinessesGridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
				this._propertiesBusinessesGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
				this._propertiesBusinessesGridView.OptionsNavigation.EnterMoveNextColumn = true;
				this._propertiesBusinessesGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
				this._propertiesBusinessesGridView.OptionsSelection.MultiSelect = true;
				this._propertiesBusinessesGridView.OptionsView.ShowAutoFilterRow = true;
				this._propertiesBusinessesGridView.OptionsView.ShowDetailButtons = false;
				this._propertiesBusinessesGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
				this._propertiesBusinessesGridView.OptionsView.ShowGroupPanel = false;
				this._propertiesBusinessesGridView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
				this._propertiesBusinessesGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this._propertiesBusinessesGridView_SelectionChanged);
				// 
				// _basisForAssigningBusinessesLabel
				// 
				_basisForAssigningBusinessesLabel.AutoSize = true;
				_basisForAssigningBusinessesLabel.Location = new System.Drawing.Point(9, 24);
				_basisForAssigningBusinessesLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				_basisForAssigningBusinessesLabel.Name = "_basisForAssigningBusinessesLabel";
				_basisForAssigningBusinessesLabel.Size = new System.Drawing.Size(367, 20);
				_basisForAssigningBusinessesLabel.TabIndex = 0;
				_basisForAssigningBusinessesLabel.Text = "&Basis for assigning account class to added groups:";
				// 
				// _listOfBusinessGroupsLabel
				// 
				_listOfBusinessGroupsLabel.AutoSize = true;
				_listOfBusinessGroupsLabel.Location = new System.Drawing.Point(8, 70);
				_listOfBusinessGroupsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				_listOfBusinessGroupsLabel.Name = "_listOfBusinessGroupsLabel";
				_listOfBusinessGroupsLabel.Size = new System.Drawing.Size(539, 20);
				_listOfBusinessGroupsLabel.TabIndex = 2;
				_listOfBusinessGroupsLabel.Text = "List of business groups for each entity currently included in the trial balance:";
				// 
				// _cancelButton
				// 
				this._cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
				this._cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				this._cancelButton.Location = new System.Drawing.Point(1028, 9);
				this._cancelButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._cancelButton.Name = "_cancelButton";
				this._cancelButton.Size = new System.Drawing.Size(130, 40);
				this._cancelButton.TabIndex = 0;
				this._cancelButton.Text = "Close";
				this._cancelButton.UseVisualStyleBackColor = true;
				// 
				// _footerPannel
				// 
				_footerPannel.Controls.Add(this._cancelButton);
				_footerPannel.Dock = System.Windows.Forms.DockStyle.Bottom;
				_footerPannel.Location = new System.Drawing.Point(0, 774);
				_footerPannel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				_footerPannel.Name = "_footerPannel";
				_footerPannel.Size = new System.Drawing.Size(1176, 68);
				_footerPannel.TabIndex = 6;
				// 
				// _businessesSplitContainer
				// 
				_businessesSplitContainer.BackColor = System.Drawing.SystemColors.ControlDarkDark;
				_businessesSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
				_businessesSplitContainer.IsSplitterFixed = true;
				_businessesSplitContainer.Location = new System.Drawing.Point(0, 0);
				_businessesSplitContainer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				_businessesSplitContainer.Name = "_businessesSplitContainer";
				// 
				// _businessesSplitContainer.Panel1
				// 
				_businessesSplitContainer.Panel1.BackColor = System.Drawing.Color.White;
				_businessesSplitContainer.Panel1.Controls.Add(_businessesPropertiesPannel);
				_businessesSplitContainer.Panel1MinSize = 227;
				// 
				// _businessesSplitContainer.Panel2
				// 
				_businessesSplitContainer.Panel2.BackColor = System.Drawing.Color.White;
				_businessesSplitContainer.Panel2.Controls.Add(this._businessesGroupsPannel);
				_businessesSplitContainer.Size = new System.Drawing.Size(1134, 594);
				_businessesSplitContainer.SplitterDistance = 341;
				_businessesSplitContainer.SplitterWidth = 3;
				_businessesSplitContainer.TabIndex = 0;
				// 
				// _businessesGroupsPannel
				// 
				this._businessesGroupsPannel.BackColor = System.Drawing.Color.White;
				this._businessesGroupsPannel.Controls.Add(_basisForAssigningBusinessesLabel);
				this._businessesGroupsPannel.Controls.Add(this._businessesPropertyGroupsCombo);
				this._businessesGroupsPannel.Controls.Add(_listOfBusinessGroupsLabel);
				this._businessesGroupsPannel.Controls.Add(this._groupsBusinessesGridControl);
				this._businessesGroupsPannel.Dock = System.Windows.Forms.DockStyle.Fill;
				this._businessesGroupsPannel.Location = new System.Drawing.Point(0, 0);
				this._businessesGroupsPannel.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._businessesGroupsPannel.Name = "_businessesGroupsPannel";
				this._businessesGroupsPannel.Size = new System.Drawing.Size(790, 594);
				this._businessesGroupsPannel.TabIndex = 0;
				// 
				// _businessesPropertyGroupsCombo
				// 
				this._businessesPropertyGroupsCombo.FormattingEnabled = true;
				this._businessesPropertyGroupsCombo.Location = new System.Drawing.Point(400, 20);
				this._businessesPropertyGroupsCombo.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._businessesPropertyGroupsCombo.Name = "_businessesPropertyGroupsCombo";
				this._businessesPropertyGroupsCombo.Size = new System.Drawing.Size(200, 28);
				this._businessesPropertyGroupsCombo.TabIndex = 1;
				// 
				// _groupsBusinessesGridControl
				// 
				this._groupsBusinessesGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
				this._groupsBusinessesGridControl.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._groupsBusinessesGridControl.Location = new System.Drawing.Point(10, 104);
				this._groupsBusinessesGridControl.MainView = this._groupsBusinessesGridView;
				this._groupsBusinessesGridControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._groupsBusinessesGridControl.Name = "_groupsBusinessesGridControl";
				this._groupsBusinessesGridControl.Size = new System.Drawing.Size(770, 490);
				this._groupsBusinessesGridControl.TabIndex = 3;
				this._groupsBusinessesGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._groupsBusinessesGridView});
				// 
				// _groupsBusinessesGridView
				// 
				this._groupsBusinessesGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this._businessesIndex,
            this._businessesDescription,
            this._businessesAccountClass});
				this._groupsBusinessesGridView.GridControl = this._groupsBusinessesGridControl;
				this._groupsBusinessesGridView.Name = "_groupsBusinessesGridView";
				this._groupsBusinessesGridView.OptionsBehavior.Editable = false;
				this._groupsBusinessesGridView.OptionsCustomization.AllowColumnMoving = false;
				this._groupsBusinessesGridView.OptionsCustomization.AllowGroup = false;
				this._groupsBusinessesGridView.OptionsCustomization.AllowQuickHideColumns = false;
				this._groupsBusinessesGridView.OptionsMenu.EnableColumnMenu = false;
				this._groupsBusinessesGridView.OptionsMenu.EnableFooterMenu = false;
				this._groupsBusinessesGridView.OptionsMenu.EnableGroupPanelMenu = false;
				this._groupsBusinessesGridView.OptionsMenu.ShowAddNewSummaryItem = DevExpress.Utils.DefaultBoolean.False;
				this._groupsBusinessesGridView.OptionsMenu.ShowAutoFilterRowItem = false;
				this._groupsBusinessesGridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
				this._groupsBusinessesGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
				this._groupsBusinessesGridView.OptionsMenu.ShowGroupSummaryEditorItem = true;
				this._groupsBusinessesGridView.OptionsMenu.ShowSplitItem = false;
				this._groupsBusinessesGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
				this._groupsBusinessesGridView.OptionsView.ShowAutoFilterRow = true;
				this._groupsBusinessesGridView.OptionsView.ShowDetailButtons = false;
				this._groupsBusinessesGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
				this._groupsBusinessesGridView.OptionsView.ShowGroupPanel = false;
				// 
				// _businessesIndex
				// 
				this._businessesIndex.Caption = "Index";
				this._businessesIndex.FieldName = "Index";
				this._businessesIndex.Name = "_businessesIndex";
				this._businessesIndex.Visible = true;
				this._businessesIndex.VisibleIndex = 0;
				this._businessesIndex.Width = 86;
				// 
				// _businessesDescription
				// 
				this._businessesDescription.Caption = "Description";
				this._businessesDescription.FieldName = "Description";
				this._businessesDescription.Name = "_businessesDescription";
				this._businessesDescription.Visible = true;
				this._businessesDescription.VisibleIndex = 1;
				this._businessesDescription.Width = 177;
				// 
				// _businessesAccountClass
				// 
				this._businessesAccountClass.Caption = "Account Class";
				this._businessesAccountClass.FieldName = "AccountClass";
				this._businessesAccountClass.Name = "_businessesAccountClass";
				this._businessesAccountClass.Visible = true;
				this._businessesAccountClass.VisibleIndex = 2;
				this._businessesAccountClass.Width = 151;
				// 
				// _manageTaxTabControl
				// 
				this._manageTaxTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
				this._manageTaxTabControl.Location = new System.Drawing.Point(18, 146);
				this._manageTaxTabControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._manageTaxTabControl.Name = "_manageTaxTabControl";
				this._manageTaxTabControl.SelectedTabPage = this._taxTabRentals;
				this._manageTaxTabControl.Size = new System.Drawing.Size(1140, 628);
				this._manageTaxTabControl.TabIndex = 5;
				this._manageTaxTabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this._taxTabRentals,
            this._taxTabFarms,
            this._taxTabBusinesses,
            this._taxTabOther});
				// 
				// _taxTabRentals
				// 
				this._taxTabRentals.Controls.Add(_rentalsSplitContainer);
				this._taxTabRentals.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._taxTabRentals.Name = "_taxTabRentals";
				this._taxTabRentals.Size = new System.Drawing.Size(1134, 594);
				this._taxTabRentals.Text = "Rentals";
				// 
				// _taxTabFarms
				// 
				this._taxTabFarms.Controls.Add(_farmsSplitContainer);
				this._taxTabFarms.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._taxTabFarms.Name = "_taxTabFarms";
				this._taxTabFarms.Size = new System.Drawing.Size(1134, 594);
				this._taxTabFarms.Text = "Farms";
				// 
				// _taxTabBusinesses
				// 
				this._taxTabBusinesses.Controls.Add(_businessesSplitContainer);
				this._taxTabBusinesses.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._taxTabBusinesses.Name = "_taxTabBusinesses";
				this._taxTabBusinesses.Size = new System.Drawing.Size(1134, 594);
				this._taxTabBusinesses.Text = "Businesses";
				// 
				// _taxTabOther
				// 
				this._taxTabOther.Controls.Add(this._selectOneOrMoreGroupsLabel);
				this._taxTabOther.Controls.Add(this._removeOtherGroupButton);
				this._taxTabOther.Controls.Add(this._addOtherGroupButton);
				this._taxTabOther.Controls.Add(this._groupsOtherGridControl);
				this._taxTabOther.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._taxTabOther.Name = "_taxTabOther";
				this._taxTabOther.Size = new System.Drawing.Size(1134, 594);
				this._taxTabOther.Text = "Other";
				// 
				// _selectOneOrMoreGroupsLabel
				// 
				this._selectOneOrMoreGroupsLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
				this._selectOneOrMoreGroupsLabel.Location = new System.Drawing.Point(26, 16);
				this._selectOneOrMoreGroupsLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
				this._selectOneOrMoreGroupsLabel.Name = "_selectOneOrMoreGroupsLabel";
				this._selectOneOrMoreGroupsLabel.Size = new System.Drawing.Size(522, 48);
				this._selectOneOrMoreGroupsLabel.TabIndex = 5;
				this._selectOneOrMoreGroupsLabel.Text = "Select one or more groups and click the Add or Remove button.";
				// 
				// _removeOtherGroupButton
				// 
				this._removeOtherGroupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this._removeOtherGroupButton.Enabled = false;
				this._removeOtherGroupButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
				this._removeOtherGroupButton.FlatAppearance.BorderSize = 0;
				this._removeOtherGroupButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this._removeOtherGroupButton.Image = ((System.Drawing.Image)(resources.GetObject("_removeOtherGroupButton.Image")));
				this._removeOtherGroupButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this._removeOtherGroupButton.Location = new System.Drawing.Point(1020, 24);
				this._removeOtherGroupButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._removeOtherGroupButton.Name = "_removeOtherGroupButton";
				this._removeOtherGroupButton.Size = new System.Drawing.Size(110, 33);
				this._removeOtherGroupButton.TabIndex = 4;
				this._removeOtherGroupButton.Text = "&Remove";
				this._removeOtherGroupButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
				this._removeOtherGroupButton.UseVisualStyleBackColor = true;
				this._removeOtherGroupButton.Click += new System.EventHandler(RemoveOtherGroupButton_Click);
				// 
				// _addOtherGroupButton
				// 
				this._addOtherGroupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this._addOtherGroupButton.Enabled = false;
				this._addOtherGroupButton.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
				this._addOtherGroupButton.FlatAppearance.BorderSize = 0;
				this._addOtherGroupButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this._addOtherGroupButton.Image = ((System.Drawing.Image)(resources.GetObject("_addOtherGroupButton.Image")));
				this._addOtherGroupButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
				this._addOtherGroupButton.Location = new System.Drawing.Point(924, 24);
				this._addOtherGroupButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._addOtherGroupButton.Name = "_addOtherGroupButton";
				this._addOtherGroupButton.Size = new System.Drawing.Size(76, 33);
				this._addOtherGroupButton.TabIndex = 3;
				this._addOtherGroupButton.Text = "&Add";
				this._addOtherGroupButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
				this._addOtherGroupButton.UseVisualStyleBackColor = true;
				this._addOtherGroupButton.Click += new System.EventHandler(AddOtherGroupButton_Click);
				// 
				// _groupsOtherGridControl
				// 
				this._groupsOtherGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
				this._groupsOtherGridControl.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._groupsOtherGridControl.Location = new System.Drawing.Point(10, 64);
				this._groupsOtherGridControl.MainView = this._groupsOtherGridView;
				this._groupsOtherGridControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._groupsOtherGridControl.Name = "_groupsOtherGridControl";
				this._groupsOtherGridControl.Size = new System.Drawing.Size(1107, 522);
				this._groupsOtherGridControl.TabIndex = 0;
				this._groupsOtherGridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._groupsOtherGridView});
				// 
				// _groupsOtherGridView
				// 
				this._groupsOtherGridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.groupIndex,
            this.otherDescription,
            this.accountClass,
            this.otherIncluded});
				this._groupsOtherGridView.GridControl = this._groupsOtherGridControl;
				this._groupsOtherGridView.Name = "_groupsOtherGridView";
				this._groupsOtherGridView.OptionsBehavior.Editable = false;
				this._groupsOtherGridView.OptionsCustomization.AllowColumnMoving = false;
				this._groupsOtherGridView.OptionsCustomization.AllowGroup = false;
				this._groupsOtherGridView.OptionsCustomization.AllowQuickHideColumns = false;
				this._groupsOtherGridView.OptionsMenu.EnableColumnMenu = false;
				this._groupsOtherGridView.OptionsMenu.ShowDateTimeGroupIntervalItems = false;
				this._groupsOtherGridView.OptionsMenu.ShowGroupSortSummaryItems = false;
				this._groupsOtherGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
				this._groupsOtherGridView.OptionsSelection.MultiSelect = true;
				this._groupsOtherGridView.OptionsView.ShowAutoFilterRow = true;
				this._groupsOtherGridView.OptionsView.ShowDetailButtons = false;
				this._groupsOtherGridView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
				this._groupsOtherGridView.OptionsView.ShowGroupPanel = false;
				this._groupsOtherGridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this._groupsOtherGridView_SelectionChanged);
				// 
				// groupIndex
				// 
				this.groupIndex.Caption = "Group Index";
				this.groupIndex.FieldName = "GroupIndex";
				this.groupIndex.Name = "groupIndex";
				this.groupIndex.Visible = true;
				this.groupIndex.VisibleIndex = 0;
				this.groupIndex.Width = 111;
				// 
				// otherDescription
				// 
				this.otherDescription.Caption = "Description";
				this.otherDescription.FieldName = "Description";
				this.otherDescription.Name = "otherDescription";
				this.otherDescription.Visible = true;
				this.otherDescription.VisibleIndex = 1;
				this.otherDescription.Width = 367;
				// 
				// accountClass
				// 
				this.accountClass.Caption = "Account Class";
				this.accountClass.FieldName = "AccountClass";
				this.accountClass.Name = "accountClass";
				this.accountClass.Visible = true;
				this.accountClass.VisibleIndex = 2;
				this.accountClass.Width = 151;
				// 
				// otherIncluded
				// 
				this.otherIncluded.Caption = "Included";
				this.otherIncluded.FieldName = "Included";
				this.otherIncluded.Name = "otherIncluded";
				this.otherIncluded.Visible = true;
				this.otherIncluded.VisibleIndex = 3;
				this.otherIncluded.Width = 107;
				// 
				// _trialBalanceText
				// 
				this._trialBalanceText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
				this._trialBalanceText.Location = new System.Drawing.Point(20, 45);
				this._trialBalanceText.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._trialBalanceText.Name = "_trialBalanceText";
				this._trialBalanceText.ReadOnly = true;
				this._trialBalanceText.Size = new System.Drawing.Size(475, 26);
				this._trialBalanceText.TabIndex = 1;
				this._trialBalanceText.TabStop = false;
				// 
				// _groupingListText
				// 
				this._groupingListText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
				this._groupingListText.Location = new System.Drawing.Point(540, 45);
				this._groupingListText.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._groupingListText.Name = "_groupingListText";
				this._groupingListText.ReadOnly = true;
				this._groupingListText.Size = new System.Drawing.Size(584, 26);
				this._groupingListText.TabIndex = 3;
				this._groupingListText.TabStop = false;
				// 
				// _helpButton
				// 
				this._helpButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
				this._helpButton.BackColor = System.Drawing.SystemColors.Control;
				this._helpButton.BackgroundImage = global::App.Resources.Resources.help_button_16;
				this._helpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
				this._helpButton.Cursor = System.Windows.Forms.Cursors.Default;
				this._helpButton.FlatAppearance.BorderSize = 0;
				this._helpButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
				this._helpButton.ForeColor = System.Drawing.SystemColors.ControlText;
				this._helpButton.Location = new System.Drawing.Point(1140, 13);
				this._helpButton.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this._helpButton.Name = "_helpButton";
				this._helpButton.RightToLeft = System.Windows.Forms.RightToLeft.No;
				this._helpButton.Size = new System.Drawing.Size(23, 23);
				this._helpButton.TabIndex = 7;
				this._helpButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
				this._helpButton.UseVisualStyleBackColor = false;
				this._helpButton.Click += new System.EventHandler(this.HelpButton_Click);
				// 
				// ManageTaxGroupingsView
				// 
				this.AutoScaleDimensions = new System.Drawing.SizeF(144F, 144F);
				this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
				this.CancelButton = this._cancelButton;
				this.ClientSize = new System.Drawing.Size(1176, 842);
				this.Controls.Add(_selectToAddOrRemoveLabel);
				this.Controls.Add(this._helpButton);
				this.Controls.Add(this._groupingListText);
				this.Controls.Add(_groupingListLabel);
				this.Controls.Add(this._trialBalanceText);
				this.Controls.Add(_trialBalanceLabel);
				this.Controls.Add(_footerPannel);
				this.Controls.Add(this._manageTaxTabControl);
				this.KeyPreview = true;
				this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
				this.MinimizeBox = false;
				this.MinimumSize = new System.Drawing.Size(1038, 496);
				this.Name = "ManageTaxGroupingsView";
				this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
				this.Text = "Manage Tax Groups";
				this.Load += new System.EventHandler(this.Form_Load);
				this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ManageTaxGroupingsView_HelpRequested);
				_rentalsPropertiesPannel.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this._propertiesRentalsGridControl)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this._propertiesRentalsGridView)).EndInit();
				_rentalsGroupsPannel.ResumeLayout(false);
				_rentalsGroupsPannel.PerformLayout();
				((System.ComponentModel.ISupportInitialize)(this._groupsRentalsGridControl)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this._groupsRentalsGridView)).EndInit();
				_rentalsSplitContainer.Panel1.ResumeLayout(false);
				_rentalsSplitContainer.Panel2.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(_rentalsSplitContainer)).EndInit();
				_rentalsSplitContainer.ResumeLayout(false);
				_farmsSplitContainer.Panel1.ResumeLayout(false);
				_farmsSplitContainer.Panel2.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(_farmsSplitContainer)).EndInit();
				_farmsSplitContainer.ResumeLayout(false);
				_farmsPropertiesPannel.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this._propertiesFarmsGridControl)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this._propertiesFarmsGridView)).EndInit();
				_farmsGroupsPannel.ResumeLayout(false);
				_farmsGroupsPannel.PerformLayout();
				((System.ComponentModel.ISupportInitialize)(this._groupsFarmsGridControl)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this._groupsFarmsGridView)).EndInit();
				_businessesPropertiesPannel.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this._propertiesBusinessesGridControl)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this._propertiesBusinessesGridView)).EndInit();
				_footerPannel.ResumeLayout(false);
				_businessesSplitContainer.Panel1.ResumeLayout(false);
				_businessesSplitContainer.Panel2.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(_businessesSplitContainer)).EndInit();
				_businessesSplitContainer.ResumeLayout(false);
				this._businessesGroupsPannel.ResumeLayout(false);
				this._businessesGroupsPannel.PerformLayout();
				((System.ComponentModel.ISupportInitialize)(this._groupsBusinessesGridControl)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this._groupsBusinessesGridView)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this._manageTaxTabControl)).EndInit();
				this._manageTaxTabControl.ResumeLayout(false);
				this._taxTabRentals.ResumeLayout(false);
				this._taxTabFarms.ResumeLayout(false);
				this._taxTabBusinesses.ResumeLayout(false);
				this._taxTabOther.ResumeLayout(false);
				((System.ComponentModel.ISupportInitialize)(this._groupsOtherGridControl)).EndInit();
				((System.ComponentModel.ISupportInitialize)(this._groupsOtherGridView)).EndInit();
				this.ResumeLayout(false);
				this.PerformLayout();
			}
			catch (Exception exc)
			{
				GaldalinTrace.HandleException(exc);
				throw;
			}
		}
		#endregion

        /// <summary>
        /// Holds the four tab pages in the order Rentals, Farms, Businesses, Other; Rentals is
        /// selected first.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl _manageTaxTabControl;
		private DevExpress.XtraTab.XtraTabPage _taxTabRentals;
        private DevExpress.XtraTab.XtraTabPage _taxTabFarms;
        private DevExpress.XtraTab.XtraTabPage _taxTabOther;
        /// <summary>
        /// The multi-select, read-only grid whose selection feeds SelectedRentalProperties and the
        /// presenter.
        /// </summary>
        private DevExpress.XtraGrid.GridControl _propertiesRentalsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView _propertiesRentalsGridView;
        private DevExpress.XtraGrid.GridControl _groupsRentalsGridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView _groupsRentalsGridView;
        private DevExpress.XtraGrid.Columns.GridColumn _rentalsIndex;
        private DevExpress.XtraGrid.Columns.GridColumn _rentalsDescription;
        private DevExpress.XtraGrid.Columns.GridColumn _rentalsAccountClass;
		private System.Windows.Forms.TextBox _trialBalanceText;
        private System.Windows.Forms.TextBox _groupingListText;
		public System.Windows.Forms.Button _helpButton;
		private System.Windows.Forms.Label _selectOneOrMorePropertiesFarmssLabel;
        private DevExpress.XtraGrid.GridControl _propertiesFarmsGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView _propertiesFarmsGridView;
		private DevExpress.XtraGrid.GridControl _groupsFarmsGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView _groupsFarmsGridView;
		private DevExpress.XtraGrid.Columns.GridColumn _farmIndex;
        private DevExpress.XtraGrid.Columns.GridColumn _farmDescription;
        private DevExpress.XtraGrid.Columns.GridColumn _farmAccountClass;
		private System.Windows.Forms.Label _selectOneOrMorePropertiesBusinessesLabel;
		private DevExpress.XtraGrid.GridControl _propertiesBusinessesGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView _propertiesBusinessesGridView;
		private System.Windows.Forms.Panel _businessesGroupsPannel;
		private DevExpress.XtraGrid.GridControl _groupsBusinessesGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView _groupsBusinessesGridView;
		private DevExpress.XtraGrid.Columns.GridColumn _businessesIndex;
		private DevExpress.XtraGrid.Columns.GridColumn _businessesDescription;
		private DevExpress.XtraGrid.Columns.GridColumn _businessesAccountClass;
		private DevExpress.XtraGrid.GridControl _groupsOtherGridControl;
		private DevExpress.XtraGrid.Views.Grid.GridView _groupsOtherGridView;
		private DevExpress.XtraGrid.Columns.GridColumn groupIndex;
		private DevExpress.XtraGrid.Columns.GridColumn otherDescription;
		private DevExpress.XtraGrid.Columns.GridColumn accountClass;
		private DevExpress.XtraGrid.Columns.GridColumn otherIncluded;
		private System.Windows.Forms.Button _cancelButton;
        /// <summary>
        /// Declared public, unlike the other tab pages, so code outside this class can reach it.
        /// </summary>
        public DevExpress.XtraTab.XtraTabPage _taxTabBusinesses;
		private System.Windows.Forms.Button _removeRentalPropertyButton;
		private System.Windows.Forms.Button _addRentalPropertyButton;
		/// <summary>
		/// The rentals basis combo; the refresh methods bind and preselect it, and
		/// AddRentalProperty_Click reads its SelectedItem.
		/// </summary>
		private System.Windows.Forms.ComboBox _rentalsPropertyGroupsCombo;
		private System.Windows.Forms.Button _removeFarmPropertyButton;
		private System.Windows.Forms.Button _addFarmPropertyButton;
		private System.Windows.Forms.Button _removeBusinessPropertyButton;
		private System.Windows.Forms.Button _addBusinessPropertyButton;
		private System.Windows.Forms.ComboBox _farmsPropertyGroupsCombo;
		private System.Windows.Forms.ComboBox _businessesPropertyGroupsCombo;
		private System.Windows.Forms.Button _removeOtherGroupButton;
		private System.Windows.Forms.Button _addOtherGroupButton;
		/// <summary>
		/// Created with the components container, so it is disposed along with it.
		/// </summary>
		private System.Windows.Forms.ToolTip ToolTipMain;
		private System.Windows.Forms.Label _selectOneOrMoreGroupsLabel;
	}
}
