/*
 * Declares the presenter contract for the tax groupings screen, which has three parallel property
 * families (rental, farm and business) plus other groups. Each property family has two refresh
 * methods, one for properties and one for group data, and both are driven by a grouping list
 * entity. Each family also has add and delete handlers that take lists of property view models,
 * and its add handler also takes a property basis view model. Other groups have only add and
 * delete handlers.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.UI.MVP.ManageTaxGroups.ViewModel;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.UI.MVP.ManageTaxGroups
{
    public interface IManageTaxGroupingsPresenter
    {
        void RefreshView();
        void RefreshViewModel_RentalProperties(IGroupingListEntity groupingList);
        void RefreshViewModel_RentalPropertyGroupsData(IGroupingListEntity groupingList);
        void RefreshViewModel_FarmProperties(IGroupingListEntity groupingList);
        void RefreshViewModel_FarmPropertyGroupsData(IGroupingListEntity groupingList);
        void RefreshViewModel_BusinessProperties(IGroupingListEntity groupingList);
        void RefreshViewModel_BusinessPropertyGroupsData(IGroupingListEntity groupingList);
        void HandleAddRentalProperties(List<ManageTaxGroupingsPropertiesViewModel> propertiesToAdd, ManageTaxGroupingsPropertyBasisViewModel propertyBasisViewModel);
        void HandleAddFarmProperties(List<ManageTaxGroupingsPropertiesViewModel> propertiesToAdd, ManageTaxGroupingsPropertyBasisViewModel propertyBasisViewModel);
        void HandleAddBusinessProperties(List<ManageTaxGroupingsPropertiesViewModel> propertiesToAdd, ManageTaxGroupingsPropertyBasisViewModel propertyBasisViewModel);
        void HandleAddOtherGroups(List<ManageTaxGroupingsOtherGroupsViewModel> groupsToAdd);

        /// <summary>
        /// Takes the selection as an untyped object plus a grid name string, so one handler can
        /// serve several grids and the name tells them apart.
        /// </summary>
        void Handle_GridSelectionChanged(object selectedProperties, string gridName);

        void HandleDeleteRentalProperties(List<ManageTaxGroupingsPropertiesViewModel> propertiesToDelete);
        void HandleDeleteFarmProperties(List<ManageTaxGroupingsPropertiesViewModel> propertiesToDelete);
        void HandleDeleteBusinessProperties(List<ManageTaxGroupingsPropertiesViewModel> propertiesToDelete);
        void HandleDeleteOtherGroups(List<ManageTaxGroupingsOtherGroupsViewModel> groupsToDelete);
    }
}
