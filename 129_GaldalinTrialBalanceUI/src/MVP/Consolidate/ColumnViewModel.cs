using System;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.Consolidate
{
    /// <summary>
    ///     This is a lighter-weight subset of the data used to persist a column in the
    ///     adjusted trial balance.
    /// </summary>
    public class ColumnViewModel
    {
        #region Properties (8)

        /// <summary>
        /// Looked up by exact string match, so two columns sharing a key would shadow each other.
        /// </summary>
        public string SurrogateKey { get; set; }

        /// <summary>
        /// Matched against the subsidiary's document guid, along with Id, when a column list is
        /// searched.
        /// </summary>
        public Guid SubsidiaryDocId { get; set; }

        public string Name { get; set; }

        public string Abbreviation { get; set; }

        /// <summary>
        /// Compared with the subsidiary source column's Id.
        /// </summary>
        public short Id { get; set; }

        public short PriorPeriodNumber { get; set; }

        public BalanceTypeCategory CategoryId { get; set; }

        public short BalanceTypeId { get; set; }

		#endregion Properties
	}
}
