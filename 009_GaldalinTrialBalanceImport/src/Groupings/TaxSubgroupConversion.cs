namespace Galdalin.TrialBalance.Import.Groupings
{
    using Galdalin.CommonLibrary.Data;
    using Galdalin.TrialBalance.Infrastructure;
    using System.Linq.Expressions;

    /// <summary>
    /// Model; represents a tax grouping.
    /// </summary>
    public class TaxSubgroupConversion : ITaxSubgroupConversion
    {
        /// <summary>
        /// Gets or sets the index of the tax grouping given in external tax source.
        /// </summary>
        public string ExternalTaxGroupingIndex { get; set; }

        /// <summary>
        /// Gets or sets the identity of the engagement tax subgrouping.
        /// </summary>
        public IGroupingIdentity EngagementTaxSubgroupIdentity { get; set; }

        /// <summary>
        /// Gets or sets the description of the tax grouping.
        /// </summary>
        public string Description { get; set; }


        /// <summary>
        /// Builds a conversion from an external tax grouping index to an engagement tax subgroup.
        /// None of the values are checked, so null ones are kept as given.
        /// </summary>
        internal static ITaxSubgroupConversion Create(string externalTaxGroupingIndex, 
            string description, IGroupingIdentity engagementTaxSubgroupIdentity)
        {
            // The object is built with property setters, so all three values are set before it is
            // returned through the interface.
            ITaxSubgroupConversion taxSubgroupConversion = new TaxSubgroupConversion()
            {
                ExternalTaxGroupingIndex = externalTaxGroupingIndex,
                EngagementTaxSubgroupIdentity = engagementTaxSubgroupIdentity,
                Description = description
            };
            return taxSubgroupConversion;
        }
    }
}
