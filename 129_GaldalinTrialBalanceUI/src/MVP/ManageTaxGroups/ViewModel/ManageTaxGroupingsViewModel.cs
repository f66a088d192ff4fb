/*
 * Holds data for a tax-groupings view as settable properties with no logic: two names, a TaxType,
 * and, for each of rental, farm and business, three lists plus one basis entry, with a shared list
 * of other groups. No property has an initializer, so every list and basis is null until assigned.
 */
using Galdalin.TrialBalance.Infrastructure.Enums;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.UI.MVP.ManageTaxGroups.ViewModel
{
    public class ManageTaxGroupingsViewModel
    {
        public string TrialBalanceName { get; set; }
        public string GroupingListName { get; set; }
        public TaxType TaxType { get; set; }

        /// <summary>
        /// Rental, farm and business each repeat this three-list shape: the InTb lists hold
        /// text/value pairs, and the other two hold property and group view models.
        /// </summary>
        public List<ManageTaxGroupingsPropertyBasisViewModel> RentalPropertiesInTb { get; set; }
        public List<ManageTaxGroupingsPropertiesViewModel> RentalProperties { get; set; }
        public List<ManageTaxGroupingsPropertyGroupsViewModel> RentalPropertyGroups { get; set; }

        public List<ManageTaxGroupingsPropertyBasisViewModel> FarmPropertiesInTb { get; set; }
        public List<ManageTaxGroupingsPropertiesViewModel> FarmProperties { get; set; }
        public List<ManageTaxGroupingsPropertyGroupsViewModel> FarmPropertyGroups { get; set; }

        public List<ManageTaxGroupingsPropertyBasisViewModel> BusinessPropertiesInTb { get; set; }
        public List<ManageTaxGroupingsPropertiesViewModel> BusinessProperties { get; set; }
        public List<ManageTaxGroupingsPropertyGroupsViewModel> BusinessPropertyGroups { get; set; }

        public List<ManageTaxGroupingsOtherGroupsViewModel> OtherGroups { get; set; }

        /// <summary>
        /// Each basis is a single text/value pair of the same type as the InTb list items.
        /// </summary>
        public ManageTaxGroupingsPropertyBasisViewModel RentalPropertyBasis { get; set; }
        public ManageTaxGroupingsPropertyBasisViewModel FarmPropertyBasis { get; set; }
        public ManageTaxGroupingsPropertyBasisViewModel BusinessPropertyBasis { get; set; }
    }
}
