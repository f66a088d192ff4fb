/*
 * Builds one view model for a screen that manages which tax properties and tax lines belong to a
 * grouping list, hands it to the view, and reacts to add, remove and selection events.
 * RefreshViewModel reads the model's trial balance and grouping list and works out the tax type.
 * It then fills the rental, farm and business sections (available properties, basis choices and
 * existing groups) and an "Other" section of lines that have no property type. Each handler turns
 * the selected rows into requests sent through the context's request sink, then calls RefreshView,
 * so the screen is rebuilt from the model after every change. The "Yes"/"No" Included value on
 * each row decides which rows a handler acts on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Galdalin.TrialBalance.UI.MVP.ManageTaxGroups.ViewModel;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Entities.ProductBridges;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Requests;

namespace Galdalin.TrialBalance.UI.MVP.ManageTaxGroups
{
    public class ManageTaxGroupingsPresenter : IManageTaxGroupingsPresenter
    {
        #region (-) private

        /// <summary>
        /// The single view model instance reused across refreshes. RefreshView hands this same
        /// object to the view each time, and RefreshViewModel overwrites its section lists instead
        /// of replacing the object, so any value it does not assign (such as a chosen property
        /// basis) carries over between refreshes.
        /// </summary>
        private readonly ManageTaxGroupingsViewModel _viewModel = new ManageTaxGroupingsViewModel();

        #endregion

        //--------------------------------------------------
        #region -------------- interface --------------

        public IManageTaxGroupingsView View { get; private set; }
        public IManageTaxGroupingsModel Model { get; private set; }
        /// <summary>
        /// Used only to reach RequestSink, which is how every add and delete request leaves this
        /// presenter.
        /// </summary>
        private readonly IContext _entityContext;

        /// <summary>
        ///     The parameterised constructor be used for attaching this presenter to the Model and the View which comes into
        ///     play, when this presenter is required globally
        /// </summary>
        /// <param name="model">The instance of the Managetaxgroupings MODEL to be passed</param>
        /// <param name="view">The customised instance of the View to be attached with this presenter.</param>
        /// <param name="entityContext">The context object instance responsible for pushing the requests to be handled at BL.</param>
        public ManageTaxGroupingsPresenter(IManageTaxGroupingsModel model,
            IManageTaxGroupingsView view, IContext entityContext)
        {
            Model = model;
            View = view;
            _entityContext = entityContext;
        }

        /// <summary>
        /// Method responsible for presenting the view with the required viewmodel data.
        /// </summary>
        public void RefreshView()
        {
            // The view model must be filled before the view receives it, because each section
            // refresh below reads from it.
            RefreshViewModel();
            View.ViewModel = _viewModel;
            View.RefreshView_TrialBalance();
            View.RefreshView_GroupingList();
            View.RefreshView_RentalsProperties();
            View.RefreshView_RentalsGroups();
            View.RefreshView_FarmsProperties();
            View.RefreshView_FarmsGroups();
            View.RefreshView_BusinessProperties();
            View.RefreshView_BusinessesGroups();
            View.RefreshView_Other();
        }

        /// <summary>
        /// Method responsible for populating the view model by retrieving the required information from BL through the required model.
        /// </summary>
        public void RefreshViewModel()
        {
            // Header information
            RefreshViewModel_TrialBalanceName(Model.TrialBalance);
            RefreshViewModel_GroupingListName(Model.GroupingList);
            // Must be set before the property sections run, because they read _viewModel.TaxType
            // to choose letter or number labels. The entity number is cast straight to the enum.
            _viewModel.TaxType = (TaxType)Model.GroupingList.TaxEntityNumber;
            
            // Rentals information
            RefreshViewModel_RentalProperties(Model.GroupingList);
            RefreshViewModel_RentalPropertyGroupsData(Model.GroupingList);

            // Farms information
            RefreshViewModel_FarmProperties(Model.GroupingList);
            RefreshViewModel_FarmPropertyGroupsData(Model.GroupingList);

            // Businesses information
            RefreshViewModel_BusinessProperties(Model.GroupingList);
            RefreshViewModel_BusinessPropertyGroupsData(Model.GroupingList);

            // Other
            RefreshViewModel_Other(Model.GroupingList);
        }

        private void RefreshViewModel_TrialBalanceName(ITrialBalanceEntity trialbalance)
        {
            // For example, Index 3 and Name "Cash" give "3 Cash".
            _viewModel.TrialBalanceName = $"{trialbalance.Index} {trialbalance.Name}";
        }

        private void RefreshViewModel_GroupingListName(IGroupingListEntity gle)
        {
            _viewModel.GroupingListName = gle.Name;
        }

        #endregion

        #region (-) RentalProperties

        public void RefreshViewModel_RentalProperties(IGroupingListEntity groupingList)
        {
            //rentals

            _viewModel.RentalPropertiesInTb = RefreshViewModel_PropertyBasis(groupingList, "R", _viewModel.TaxType);
            // Both lists for a section read only the grouping list and the tax type, so their
            // order within the section does not matter.
            _viewModel.RentalProperties = RefreshViewModel_Properties(groupingList, "R", _viewModel.TaxType);
        }

        #endregion

        #region (-) FarmProperties
        public void RefreshViewModel_FarmProperties(IGroupingListEntity groupingList)
        {            
            _viewModel.FarmProperties = RefreshViewModel_Properties(groupingList, "F", _viewModel.TaxType);
            _viewModel.FarmPropertiesInTb = RefreshViewModel_PropertyBasis(groupingList, "F", _viewModel.TaxType);
        }

        #endregion

        #region (-) BusinessProperties

        public void RefreshViewModel_BusinessProperties(IGroupingListEntity groupingList)
        {
            _viewModel.BusinessProperties = RefreshViewModel_Properties(groupingList, "B", _viewModel.TaxType);
            _viewModel.BusinessPropertiesInTb = RefreshViewModel_PropertyBasis(groupingList, "B", _viewModel.TaxType);
        }

        #endregion

        #region (-) Shared Properties

        private List<ManageTaxGroupingsPropertiesViewModel> RefreshViewModel_Properties(IGroupingListEntity groupingList,
            string propertyType, TaxType taxType)
        {
            
            // Takes the vendor year's lines for this entity and property type and keeps the first
            // line per property number, so each property appears once, sorted ascending.
            var properties = groupingList.TaxVendorYear.Lines
                .Where(l => l.PropertyType == propertyType && l.TaxEntityId == groupingList.TaxEntityNumber)
                .GroupBy(l => l.PropertyNumber)
                .Select(l => l.First())
                .OrderBy(o => o.PropertyNumber).ToList();

            // Labels are letters only for rentals under Farm, FarmAux or NonFarmRental, and digits
            // otherwise. Included is "Yes" when some group already has a tax line of the same type
            // and number. For example, rental property 2 shows "Yes" if a group's tax line is R/2.
            return properties.Select((l =>
                new ManageTaxGroupingsPropertiesViewModel(!(taxType == TaxType.Farm ||
                                                            taxType == TaxType.FarmAux ||
                                                            taxType == TaxType.NonFarmRental) || propertyType != "R"
                        ? l.PropertyNumber.ToString()
                        : FormatPropertyValue(l.PropertyNumber),
                    (short)l.PropertyNumber,
                    groupingList.Groups.Any(g => g.TaxLine != null && g.TaxLine.PropertyType == propertyType &&
                                                 g.TaxLine.PropertyNumber == l.PropertyNumber) ? "Yes" : "No"))).ToList();
        }

        private List<ManageTaxGroupingsPropertyBasisViewModel> RefreshViewModel_PropertyBasis(
            IGroupingListEntity groupingList, string propertyType, TaxType taxType)
        {
            
            // The "System-defined" entry with Value -1 always comes first, so the list is never
            // empty even when no groups exist. Picking it sends -1 as BasisPropertyNum.
            var property = new List<ManageTaxGroupingsPropertyBasisViewModel>
            {
                new ManageTaxGroupingsPropertyBasisViewModel
                {
                    Text = "System-defined",
                    Value = -1,
                }
            };

            // Adds one entry per property number that already has groups of this type. For
            // example, business groups on properties 1, 1 and 4 give "Entity 1 groups" and "Entity
            // 4 groups" after the system entry. The value is narrowed to short.
            property.AddRange(groupingList.Groups.Where(g => g.TaxLine != null && g.TaxLine.PropertyType == propertyType)
                .GroupBy(g => g.TaxLine.PropertyNumber)
                .Select(g => g.First())
                .OrderBy(o => o.TaxLine.PropertyNumber).ToList()
                .Select((g =>
                    new ManageTaxGroupingsPropertyBasisViewModel
                    {
                        Text =
                            $"{(propertyType == "B" ? "Entity" : "Property")} {(!(taxType == TaxType.Farm || taxType == TaxType.FarmAux || taxType == TaxType.NonFarmRental) || propertyType != "R" ? g.TaxLine.PropertyNumber.ToString() : FormatPropertyValue(g.TaxLine.PropertyNumber))} groups",
                        Value = (short)g.TaxLine.PropertyNumber
                    })));

            return property;
        }

        /// <summary>
        /// Turns a 1-based number into column-style letters: 1 gives A, 26 gives Z, 27 gives AA,
        /// 702 gives ZZ and 703 gives AAA.
        /// </summary>
        private string FormatPropertyValue(int i)
        {
            // Shifts to zero-based so that 1 maps to 'A' and 26 to 'Z'.
            i--;
            var sb = new StringBuilder();
            if (i < 26)
                sb.Insert(0, (char)('A' + (i % 26)));
            else if (i < 702)
            {
                sb.Insert(0, (char)('A' + (i % 26)));
                // After dividing, one more is subtracted because a letter position has no zero
                // digit. For example, 27 becomes i=26, giving a last letter of 'A'; then 26/26=1,
                // minus one is 0, giving a first 'A', so the result is "AA".
                i /= 26;
                i--;
                sb.Insert(0, (char)('A' + (i % 26)));
            }
            else
            {
                // Numbers above 702 ("ZZ") need three letters. For example, 703 becomes i=702,
                // giving 'A'; then 702/26=27, minus one is 26, giving 'A'; then 26/26=1, minus one
                // is 0, giving 'A'.
                sb.Insert(0, (char)('A' + (i % 26)));
                i /= 26;
                i--;
                sb.Insert(0, (char)('A' + (i % 26)));
                i /= 26;
                i--;
                sb.Insert(0, (char)('A' + (i % 26)));
            }

            return sb.ToString();
        }
        #endregion

        #region (-) RentalPropertiesData

        public void RefreshViewModel_RentalPropertyGroupsData(IGroupingListEntity groupingList)
        {
            //rentals
            
            _viewModel.RentalPropertyGroups = RefreshViewModel_PropertyGroups(groupingList, "R");
        }

        #endregion

        #region (-) FarmProperties

        public void RefreshViewModel_FarmPropertyGroupsData(IGroupingListEntity groupingList)
        {
            _viewModel.FarmPropertyGroups = RefreshViewModel_PropertyGroups(groupingList, "F");
        }

        #endregion

        #region (-) BusinessProperties

        public void RefreshViewModel_BusinessPropertyGroupsData(IGroupingListEntity groupingList)
        {
            _viewModel.BusinessPropertyGroups = RefreshViewModel_PropertyGroups(groupingList,  "B");
        }

        #endregion

        #region (-) Shared Groups

        private List<ManageTaxGroupingsPropertyGroupsViewModel> RefreshViewModel_PropertyGroups(
            IGroupingListEntity groupingList, 
            string propertyType)
        {
            // Returns groups of this property type in their Sequence order. The account class text
            // is "abbreviation - description", or empty when the group has no account class.
            return groupingList.Groups
                .Where(g => g.TaxLine != null && g.TaxLine.PropertyType == propertyType)
                .OrderBy(o => o.Sequence)
                .Select(group => new ManageTaxGroupingsPropertyGroupsViewModel(
                    group.FirstLevelIndex,
                    group.Name,
                    group.AccountClass == null
                        ? ""
                        : group.AccountClass.Abbreviation + " - " + group.AccountClass.Description)).ToList();
        }

        #endregion

        #region (-) Other Groups

        private void RefreshViewModel_Other(IGroupingListEntity groupingList)
        {
            _viewModel.OtherGroups = RefreshViewModel_OtherGroups(groupingList);
        }

        private List<ManageTaxGroupingsOtherGroupsViewModel> RefreshViewModel_OtherGroups(
            IGroupingListEntity groupingList)
        {
            // Keeps the entity's lines that have no property type, dropping any line for which an
            // entry in TaxesToFilter.ToFilter matches its year, entity and index. The rest are
            // ordered by Sequence.
            var taxLines = groupingList.TaxVendorYear.Lines
                .Where(l => l.TaxEntityId == groupingList.TaxEntityNumber &&
                            string.IsNullOrWhiteSpace(l.PropertyType) && TaxesToFilter.ToFilter.All(filter =>
                                !(groupingList.TaxVendorYear.Year == filter.Year &&
                                  l.TaxEntityId == filter.TaxEntityId)
                                || l.Index != filter.Index))
                .OrderBy(l => l.Sequence).ToList();

            return taxLines.Select(l =>
            {
                // When a group points at this line, the row shows that group. Otherwise it shows
                // the line's own index and description and the trial balance account class whose
                // id matches the line's.
                var g = groupingList.Groups.FirstOrDefault(grp => grp.TaxLine == l);
                var ac = g != null
                    ? g.AccountClass
                    : Model.TrialBalance.AccountClasses.FirstOrDefault(a => a.AccountClassIntId == l.AccountClassId);
                // For rows not yet included, GroupIndex is the tax line's Index, which
                // HandleAddOtherGroups sends as TaxIndex. For included rows it is the group's
                // FirstLevelIndex, which the delete handler uses.
                return new ManageTaxGroupingsOtherGroupsViewModel(g != null ? g.FirstLevelIndex : l.Index,
                    g != null ? g.Name : l.Description,
                    ac != null ? $"{ac.Abbreviation} - {ac.Description}" : string.Empty,
                    g != null ? "Yes" : "No");
            }).ToList();
        }

        #endregion

        #region (-) Handlers

        public void HandleAddRentalProperties(List<ManageTaxGroupingsPropertiesViewModel> propertiesToAdd, ManageTaxGroupingsPropertyBasisViewModel propertyBasisViewModel)
        {
            HandleAddProperties(propertiesToAdd, propertyBasisViewModel, "R");
        }

        public void HandleAddFarmProperties(List<ManageTaxGroupingsPropertiesViewModel> propertiesToAdd, ManageTaxGroupingsPropertyBasisViewModel propertyBasisViewModel)
        {
            HandleAddProperties(propertiesToAdd, propertyBasisViewModel, "F");
        }

        public void HandleAddBusinessProperties(List<ManageTaxGroupingsPropertiesViewModel> propertiesToAdd, ManageTaxGroupingsPropertyBasisViewModel propertyBasisViewModel)
        {
            HandleAddProperties(propertiesToAdd, propertyBasisViewModel, "B");
        }

        private void HandleAddProperties(List<ManageTaxGroupingsPropertiesViewModel> propertiesToAdd, ManageTaxGroupingsPropertyBasisViewModel propertyBasisViewModel, string propertyType)
        {
            // Only rows not yet included become add requests, so already-included rows in a mixed
            // selection are skipped. Each request carries the chosen basis number, which is -1 for
            // system-defined.
            foreach (var prop in propertiesToAdd.Where(p => p.Included.ToString() == "No"))
            {
                var request = new TaxPropertyAddRequest
                {
                    GroupingListId = Model.GroupingList.Id,
                    BasisPropertyNum = propertyBasisViewModel.Value,
                    PropertyNum = prop.PropertyNumberValue,
                    PropertyType = propertyType,
                    TrialBalanceGuid = Model.TrialBalance.TrialBalanceGuid,
                };

                _entityContext.RequestSink.Handle(request);
                
                // Stores the chosen basis on the view's model for the matching section. This
                // happens only when at least one row was actually sent.
                if (propertyType == "R")
                {
                    this.View.ViewModel.RentalPropertyBasis = propertyBasisViewModel;
                }
                else if (propertyType == "F")
                {
                    this.View.ViewModel.FarmPropertyBasis = propertyBasisViewModel;
                }
                else if (propertyType == "B")
                {
                    this.View.ViewModel.BusinessPropertyBasis = propertyBasisViewModel;
                }
            }

            // Rebuilds the screen after all requests have gone out, even when none were sent.
            RefreshView();
        }

        public void HandleAddOtherGroups(List<ManageTaxGroupingsOtherGroupsViewModel> groupsToAdd)
        {
            // Only rows not yet included are sent, and each request's tax index comes from the
            // row's GroupIndex.
            foreach (var g in groupsToAdd.Where(p => p.Included.ToString() == "No"))
            {
                var request = new TaxGroupAddRequest
                {
                    TaxIndex = g.GroupIndex,
                    GroupingListId = Model.GroupingList.Id,
                    TrialBalanceGuid = Model.TrialBalance.TrialBalanceGuid,                    
                };

                _entityContext.RequestSink.Handle(request);
            }


            RefreshView();
        }

        public void HandleDeleteRentalProperties(List<ManageTaxGroupingsPropertiesViewModel> propertiesToDeleted)
        {
            HandleDeleteProperties(propertiesToDeleted, "R");
        }

        public void HandleDeleteFarmProperties(List<ManageTaxGroupingsPropertiesViewModel> propertiesToDeleted)
        {
            HandleDeleteProperties(propertiesToDeleted, "F");
        }

        public void HandleDeleteBusinessProperties(List<ManageTaxGroupingsPropertiesViewModel> propertiesToDeleted)
        {
            HandleDeleteProperties(propertiesToDeleted, "B");
        }

        private void HandleDeleteProperties(List<ManageTaxGroupingsPropertiesViewModel> propertiesToDeleted, string propertyType)
        {
            // When the model reports a cancel, nothing is deleted and the view is not refreshed.
            // The add handlers make no such check.
            if (Model.CancelIfLinkedTaxIsNotOpened())
                return;

            // Only rows already included can be deleted; rows marked "No" in the selection are
            // ignored.
            foreach(var prop in propertiesToDeleted.Where(p => p.Included.ToString() == "Yes"))
            {
                var request = new TaxPropertyDeleteRequest
                {
                    GroupingListId = Model.GroupingList.Id,
                    PropertyNum = prop.PropertyNumberValue,
                    PropertyType = propertyType,
                    TrialBalanceGuid = Model.TrialBalance.TrialBalanceGuid,
                };

                _entityContext.RequestSink.Handle(request);
            }

            RefreshView();
        }

        public void HandleDeleteOtherGroups(List<ManageTaxGroupingsOtherGroupsViewModel> groupsToDelete)
        {
            if (Model.CancelIfLinkedTaxIsNotOpened())
                return;

            foreach (var g in groupsToDelete.Where(p => p.Included.ToString() == "Yes"))
            {
                // The group is identified by its FirstLevelIndex within this grouping list and
                // trial balance.
                var request = new GroupingDeleteRequest
                {
                    FirstLevelIndex = g.GroupIndex,
                    TrialBalanceGuid = Model.TrialBalance.TrialBalanceGuid,
                    GroupingListId = Model.GroupingList.Id
                };

                _entityContext.RequestSink.Handle(request);
            }
            

            RefreshView();
        }
        #endregion

        #region (-) Helpers

        /// <summary>
        /// Enables or disables a grid's add and remove buttons based on the rows currently selected
        /// in it.
        /// </summary>
        public void Handle_GridSelectionChanged(object selected, string gridName)
        {
            // Both flags start false, so a selection of any other type disables both buttons.
            bool enabledAdd = false;
            bool enabledRemove = false;

            if (selected is List<ManageTaxGroupingsPropertiesViewModel>)
            {
                var selectedList = selected as List<ManageTaxGroupingsPropertiesViewModel>;
                // A read-only model disables both buttons. Otherwise add is enabled when any
                // selected row is not included and remove when any is included, so a mixed
                // selection enables both.
                enabledAdd = Model.IsReadOnly == false && selectedList.Any(row => row.Included.ToString() == "No");
                enabledRemove = Model.IsReadOnly == false && selectedList.Any(row => row.Included.ToString() == "Yes");
            }
            else if (selected is List<ManageTaxGroupingsOtherGroupsViewModel>)
            {
                var selectedList = selected as List<ManageTaxGroupingsOtherGroupsViewModel>;
                enabledAdd = Model.IsReadOnly == false && selectedList.Any(row => row.Included.ToString() == "No");
                enabledRemove = Model.IsReadOnly == false && selectedList.Any(row => row.Included.ToString() == "Yes");
            }
            
            // The grid name is matched against the control names; an unknown name leaves every
            // button unchanged.
            switch (gridName)
            {
                case "_propertiesRentalsGridView":
                    View.EnableAddRentalButtons(enabledAdd);
                    View.EnableRemoveRentalButtons(enabledRemove);
                    break;
                case "_propertiesFarmsGridView":
                    View.EnableAddFarmButtons(enabledAdd);
                    View.EnableRemoveFarmButtons(enabledRemove);
                    break;
                case "_propertiesBusinessesGridView":
                    View.EnableAddBusinessButtons(enabledAdd);
                    View.EnableRemoveBusinessButtons(enabledRemove);
                    break;
                case "_groupsOtherGridView":
                    View.EnableAddOtherButtons(enabledAdd);
                    View.EnableRemoveOtherButtons(enabledRemove);
                    break;
            }
        }

        #endregion
    }
}
