/*
 * Holds a fixed, in-memory table of tax lines, each with an entity id, an index code, a display
 * name and a year, and exposes it as one shared static list. Entries can be built only by object
 * initializers inside this class, since the setters are private.
 */
using System.Collections.Generic;

namespace Galdalin.TrialBalance.UI.MVP.ManageTaxGroups
{
    public class TaxesToFilter
    {
        /// <summary>
        /// Not unique on its own: id 3 appears in each of the three years, so pair it with Year to
        /// pick one entry.
        /// </summary>
        public int TaxEntityId { get; private set; }
        /// <summary>
        /// An index can repeat: in 2007, 01A.01 belongs to ids 1, 2 and 3, and 093B appears in
        /// every year under id 4.
        /// </summary>
        public string Index { get; private set; }
        public string Name { get; private set; }
        public int Year { get; private set; }

        /// <summary>
        /// Fourteen entries grouped by year but not sorted by id within a year (2006 runs 1, 2, 4,
        /// 5, 3), so callers that need an order must sort.
        /// </summary>
        public static List<TaxesToFilter> ToFilter = new List<TaxesToFilter>
            {
                new TaxesToFilter{TaxEntityId = 1, Index = "24.01", Name = "Other post-retirement benefits", Year = 2005},
                new TaxesToFilter{TaxEntityId = 2, Index = "18.01", Name = "Other post-retirement benefits",Year = 2005},
                new TaxesToFilter{TaxEntityId = 3, Index = "K13D.05", Name = "Other Portfolio Deductions(Override)",Year = 2005},
                new TaxesToFilter{TaxEntityId = 4, Index = "093B", Name = "Program service revenue - UBI",Year = 2005},


                new TaxesToFilter{TaxEntityId = 1, Index = "8916A01.01", Name = "Beginning Inventory(8916A)",Year = 2006},
                new TaxesToFilter{TaxEntityId = 2, Index = "8916A01.02", Name = "Purchases(8916A)",Year = 2006},
                new TaxesToFilter{TaxEntityId = 4, Index = "093B", Name = "Program service revenue - UBI",Year = 2006},
                new TaxesToFilter{TaxEntityId = 5, Index = "C01", Name = "Gross Receipts/Sales",Year = 2006},
                new TaxesToFilter{TaxEntityId = 3, Index = "8916A01.03", Name = "Cost of Labor(8916A)",Year = 2006},

                new TaxesToFilter{TaxEntityId = 3, Index = "01A.01", Name = "Gross Receipts/Sales, M-3 Detail",Year = 2007},
                new TaxesToFilter{TaxEntityId = 4, Index = "093B", Name = "Program service revenue - UBI",Year = 2007},
                new TaxesToFilter{TaxEntityId = 5, Index = "C06.01", Name = "Other Income",Year = 2007},
                new TaxesToFilter{TaxEntityId = 1, Index = "01A.01", Name = "Gross Receipts/Sales, M-3 Detail",Year = 2007},
                new TaxesToFilter{TaxEntityId = 2, Index = "01A.01", Name = "Gross Receipts/Sales, M-3 Detail",Year = 2007}
            };
    }
}
