/*
 * Looks up conversion tables from Context.Instance for trial balance imports: all tables for a
 * source, the tax grouping table for a source, vendor and year, the Galdalin trial balance
 * classification conversions, and the tax years covered. GetTaxGroupingConversions builds on
 * GetTaxGroupingConversionTable, LookupMappedEngagementGrouping searches the list it returns, and
 * GetLatestTaxYear reuses GetSupportedTaxYears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.AoConvert
{
    public class AoConvert
    {
        public IEnumerable<IConversionTableEntity> GetConversionTables(ImportSourceType importSource)
        {
            try
            {
                using (var context = Context.Instance)
                {
                    // Filters by import source only, so tables of every table type and tax year
                    // for that source come back.
                    return context.GetConversionTables().Where(c => c.ImportSource == importSource);
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public IConversionTableEntity GetTaxGroupingConversionTable(ImportSourceType importSource
            , int taxYear, TaxVendorType taxVendorType)
        {
            try
            {
                using (var context = Context.Instance)
                {
                    // The year test applies only to Thomson tables. With taxYear 2019, a
                    // non-Thomson table tagged 2017 still matches, but a Thomson one must be
                    // tagged 2019. The first qualifying table wins, and null is returned when none
                    // qualifies.
                    return context.GetConversionTables().FirstOrDefault(t => t.AoConvertTableType == AoConvertTableType.TaxGrouping && t.ConverterIndex == GaldalinTbTaxConverterIndex.GaldalinTbTaxConverterIndex_VD
                        && t.ImportSource == importSource && t.TaxVendor == taxVendorType && (t.TaxYear == taxYear || t.TaxVendor != TaxVendorType.Thomson));
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /**
         * Returns the list of ITaxGroupingConversionEntity's that match the given parameters.
          */
        internal List<ITaxGroupingConversionEntity> GetTaxGroupingConversions(ImportSourceType importSource, TaxType taxEntityType, TaxVendorType taxVendorType, int taxYear)
        {
            try
            {
                var conversion = GetTaxGroupingConversionTable(importSource, taxYear, taxVendorType);
                // Returns null, not an empty list, when no table is found; otherwise it returns
                // only the conversions of the requested tax type, in a new list.
                return conversion?.TaxGroupingConversions.Where(c=>c.TaxType == taxEntityType).ToList();
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal IEnumerable<IClassificationConversionEntity> GetGaldalinTbClassificationConversions()
        {
            try
            {
                using (var context = Context.Instance)
                {
                    var conversion = context.GetConversionTables().FirstOrDefault(t => t.AoConvertTableType == AoConvertTableType.Classification 
                        && t.ImportSource == ImportSourceType.GaldalinTrialBalance);
                    // Falls back to an empty list when there is no classification table or its
                    // collection is null, so callers can enumerate without a null check.
                    return conversion?.ClassificationConversions ?? new List<IClassificationConversionEntity>();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal IGroupingIdentity LookupMappedEngagementGrouping(List<ITaxGroupingConversionEntity> conversions
            , string externalGroupingIndex)
        {
            try
            {
                // A null list gives null. Entries without an ExternalGrouping are skipped, and the
                // first entry whose index matches with case-sensitive string equality supplies the
                // EngagementGrouping.
                return conversions?.Where(c => c.ExternalGrouping != null)
                    .FirstOrDefault(c => c.ExternalGrouping.GroupingIndex == externalGroupingIndex)?.EngagementGrouping;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal int GetLatestTaxYear()
        {
            try
            {
                using(var context = Context.Instance)
                {
                    // Max throws InvalidOperationException when no table has a year above 2000,
                    // because the filtered sequence is then empty.
                    return GetSupportedTaxYears(context.GetConversionTables()).Max();
                }
            }
            catch { throw; }
        }

        internal IEnumerable<int> GetSupportedTaxYears(IEnumerable<IConversionTableEntity> conversions)
        {
            try 
            {
                // Years of 2000 or less are dropped, duplicates are removed and the rest are
                // sorted ascending, so years 0, 2019, 2018, 2019 give 2018, 2019.
                return conversions.Select(c => c.TaxYear).Where(yr => yr > 2000).Distinct().OrderBy(yr => yr);
            }
            catch { throw; }
        }
    }
}
