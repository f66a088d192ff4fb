using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Common;
using MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.BatchProjectLinking;

namespace MELRILIX.Galdalin.PSI.Infrastructure.Consumer.Workstream
{
    /// <summary>
    /// Adds Foundation-specific filters to the base tax year and error. Entries in OfficeGroupIDs
    /// have the form office-group, for example "WA-GROUP".
    /// </summary>
    public class FoundationBatchLinkFilterDC : BatchLinkFilterBaseDC, IFoundationBatchLinkFilterDC
    {
        /// <summary>
        /// The list of office codes + group codes. The office and group code is delimited by a hyphen, 
        /// as is how the C2T UX presents them.
        /// </summary>
        /// <value>The office group I ds.</value>
        public List<String> OfficeGroupIDs { get; set; }

        /// <summary>
        /// The list of Preparers by the PreparerId and Preparer Name the UX provides
        /// </summary>
        /// <value>The preparers.</value>
        public List<Preparer> Preparers { get; set; }

        /// <summary>
        /// Dictionary containing the ProductType as key and Image as value. This property will contain 
        /// the Product Types for the return and the appropriate Image of the ProductType
        /// </summary>
        /// <value>The product type.</value>
        public Dictionary<string, string> ProductType { get; set; }

        #region Methods

        /// <summary>
        /// Throws when any list is null. Otherwise it prints the collection type names, not their
        /// contents.
        /// </summary>
        public override string ToString()
        {
            return " OfficeGroupIDs: " + this.OfficeGroupIDs.ToString() +
                "\n Preparers: " + this.Preparers.ToString() +
                "\n ProductType: " + this.ProductType.ToString();
        }
        #endregion
    }
}
