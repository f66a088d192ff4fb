/*
 * Holds one grouping list item as plain settable properties with no logic, pairing a name and
 * integer ids with a subsidiary document Guid and a surrogate key string.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
    /// <summary>
    ///     Defines Grouping List item
    /// </summary>
    public class GroupingListViewModel
    {
        #region Properties (5)

        public string SurrogateKey { get; set; }

        public Guid SubsidiaryDocId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Typed int here, whereas ColumnViewModel.Id is a short.
        /// </summary>
        public int Id { get; set; }

        public int TaxEntityId { get; set; }

		#endregion Properties
	}
}
