/*
 * Declares the view contract for the tax groupings screen. It has a settable view model and one
 * refresh method per section: trial balance, grouping list, rental, farm and business properties
 * and groups, and other. It also has paired add and remove button enablers for rentals, farms,
 * businesses and other.
 */
using Galdalin.TrialBalance.UI.MVP.ManageTaxGroups.ViewModel;

namespace Galdalin.TrialBalance.UI.MVP.ManageTaxGroups
{
    public interface IManageTaxGroupingsView 
    {
        ManageTaxGroupingsViewModel ViewModel { get; set; }
        void RefreshView_TrialBalance();
        void RefreshView_GroupingList();
        void RefreshView_RentalsProperties();
        void RefreshView_RentalsGroups();
        void RefreshView_FarmsProperties();
        void RefreshView_FarmsGroups();
        void RefreshView_BusinessesGroups();
        void RefreshView_Other();
        void RefreshView_BusinessProperties();
        void EnableAddRentalButtons(bool enable);
        void EnableRemoveRentalButtons(bool enable);
        void EnableAddFarmButtons(bool enable);
        void EnableRemoveFarmButtons(bool enable);
        void EnableAddBusinessButtons(bool enable);
        void EnableRemoveBusinessButtons(bool enable);
        void EnableAddOtherButtons(bool enable);
        void EnableRemoveOtherButtons(bool enable);
    }

    
}
