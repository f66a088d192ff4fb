/*
 * Builds a tab-separated temporary file of tax grouping rows, one line per group or subgroup.
 * WriteTaxGroupsFile creates or overwrites the file at Path and writes group rows sorted by
 * GroupingIndex. WriteTaxSubgroupsFile appends subgroup rows sorted by group index, then subgroup
 * index, so calling it second keeps groups ahead of subgroups. Both methods use WriteRow and
 * FormatRow, which fill one fixed layout.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.Groupings
{
    internal class TaxGroupingsTextFile : SelfDeletingTempFile
    {
        internal TaxGroupingsTextFile(string dir) : base(dir)
        {
        }
        /// <summary>
        /// Each row has 19 tab-separated fields. Only placeholders 0 to 6 vary, and the other
        /// fields are fixed empty, 0 or F values. Placeholder 7 supplies the line ending.
        /// </summary>
        private const string RowFormat = "{0}\t{1}\t{2}\t{3}\t\t{4}\t0\t0\t0\t\t0\t{5}" +
                                         "\tF\tF\tF\tF\t0\t0\t{6}\t{7}";
        internal void WriteTaxGroupsFile(int groupingListId, TaxVendorType taxVendorType,
                                         IEnumerable<ITaxGroupingConversionEntity> taxConversions)
        {
            using (TextWriter tw = new StreamWriter(Path))
            {
                // Records the file path in the trace before any rows are written.
                GaldalinTrace.WriteLineWithContext(Path, 0);

                foreach (var tc in taxConversions.OrderBy(conv => conv.EngagementGrouping.GroupingIndex))
                    WriteTaxGroupRow(groupingListId, taxVendorType, tw, tc);
            }
        }
        internal void WriteTaxSubgroupsFile(int groupingListId, TaxVendorType taxVendorType, IEnumerable<ITaxSubgroupConversion> conversions)
        {
            using (TextWriter tw = new StreamWriter(Path, append: true))
                foreach (var conv in conversions
                    .OrderBy(conv => conv.EngagementTaxSubgroupIdentity.GroupIndex)
                    .ThenBy(conv => conv.EngagementTaxSubgroupIdentity.SubgroupIndex))
                    WriteTaxSubgroupRow(groupingListId, taxVendorType, tw, conv);
        }
        private void WriteTaxGroupRow(int groupingListId, TaxVendorType taxVendorType, TextWriter tw,
                                      ITaxGroupingConversionEntity taxConversion)
            => WriteRow(groupingListId, taxVendorType, tw, taxConversion.EngagementGrouping, taxConversion.EngagementGroupDescription);
        private void WriteTaxSubgroupRow(int groupingListId, TaxVendorType taxVendorType, TextWriter tw,
                                         ITaxSubgroupConversion subgroupConversion)
            => WriteRow(groupingListId, taxVendorType, tw, subgroupConversion.EngagementTaxSubgroupIdentity, subgroupConversion.Description);
        private void WriteRow(int groupingListId, TaxVendorType taxVendorType, TextWriter tw, 
                              IGroupingIdentity grouping, string description)
            => tw.Write(FormatRow(groupingListId, grouping, description, taxVendorType));
        /// <summary>
        /// The third field holds GroupingIndex only for subgroups and is empty for groups. The
        /// level field is 1 when SubgroupIndex is null or empty and 2 otherwise, so a subgroup
        /// index of "B" gives 2. The vendor flag is F for Thomson and T for any other vendor, and
        /// the enum's integer value follows it. Text fields pass through EscapeForSql.
        /// </summary>
        private string FormatRow(int groupingListIntId, IGroupingIdentity grouping, string description,
                                 TaxVendorType taxVendorType) => 
            string.Format(RowFormat,
                          groupingListIntId,
                          grouping.GroupIndex.EscapeForSql(),
                          (grouping.IsSubgroup ? grouping.GroupingIndex : string.Empty).EscapeForSql(),
                          description.EscapeForSql(),
                          string.IsNullOrEmpty(grouping.SubgroupIndex) ? 1 : 2,
                          taxVendorType == TaxVendorType.Thomson ? "F" : "T",
                          Convert.ToInt32(taxVendorType),
                          Environment.NewLine);
    }
}
