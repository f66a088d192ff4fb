using System;
using System.Collections.Generic;
using System.Linq;
using PostSharp.Aspects;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Import.GaldalinTbXml;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
  internal class GaldalinTbTaxGroupingImporter
  {
    /// <summary>
    /// Returns the supplied taxLineDescription if it is not empty, otherwise returns 'description {targetTaxGrouping.GroupingIndex}'
    /// </summary>
    internal static string CreateTaxSubgroupDescription(string taxLineDescription, IGroupingIdentity targetTaxGrouping)
    {
      // A null or empty description falls back to "description " plus the grouping index, so a
      // subgroup never gets an empty description.
      string desc = string.IsNullOrEmpty(taxLineDescription) ? $"description {targetTaxGrouping.GroupingIndex}" : taxLineDescription;

      return desc;
    }

    internal static AccountAssignment MakeTaxGroupingAssignment(string accountNumber, string taxLineDescription, IGroupingIdentity targetTaxGrouping)
    {
      AccountAssignment assignment = new AccountAssignment
      {
        AccountNumber = accountNumber,
        Grouping = targetTaxGrouping,
        GroupingDescription = targetTaxGrouping.IsSubgroup ? CreateTaxSubgroupDescription(taxLineDescription, targetTaxGrouping) : string.Empty
      };

      return assignment;
    }

    internal static string MakeTaxSubgroupIndex(TaxLineId taxLineId, IGroupingIdentity taxGroup)
    {
      // The subgroup index is the group index and the tax-line sub-number joined by a dot, e.g.
      // group index "12" with sub-number 3 gives "12.3".
      return string.Format("{0}.{1}", taxGroup.GroupIndex, taxLineId.SubNumber);
    }
    #region GetAoptxDetailTaxLines
    internal static IEnumerable<ITaxLineEntity> GetAoptxDetailTaxLines(IGroupingListEntity taxGroupingList, TaxType taxEntityType)
    {
      // Only lines of the requested tax entity type that are flagged Detail are kept; the query is
      // deferred and runs each time it is enumerated.
      IEnumerable<ITaxLineEntity>    aoptxDetailTaxLines = taxGroupingList.TaxVendorYear.Lines
        .Where(l => l.TaxEntityId == (int)taxEntityType)
        .Where(l => l.Detail);

      return aoptxDetailTaxLines;
    }
    #endregion

    #region CreateTaxSubgroupConversion
    /// <summary>
    /// This method creates a TaxSubgroupConversion object based on data contained in the specified 'taxLine' element.
    /// </summary>
    /// <remarks>
    /// NOTE: This object is used to build a grouping file to import Engagement tax subgroup mappings.
    /// </remarks>
    internal static ITaxSubgroupConversion CreateTaxSubgroupConversion(string engagementTaxGroupIndex, TaxLineElement taxLine)
    {
      IGroupingIdentity   engagementTaxSubgroupIdentity = BuildEngagementTaxSubgroupIdentity(engagementTaxGroupIndex, taxLine.TaxLineId);
      var                 subConversion                 = TaxSubgroupConversion.Create(taxLine.Id, taxLine.Description, engagementTaxSubgroupIdentity);

      return subConversion;
    }

    private static IGroupingIdentity BuildEngagementTaxSubgroupIdentity(string engagementTaxGroupIndex, TaxLineId taxLineId)
    {
      var   engagementTaxSubgroupIdentity = GroupingIdentity.Create(engagementTaxGroupIndex, BuildEngagementTaxSubgroupIndex(engagementTaxGroupIndex, taxLineId));

      return engagementTaxSubgroupIdentity;
    }

    private static string BuildEngagementTaxSubgroupIndex(string engagementTaxGroupIndex, TaxLineId taxLineId)
    {
      // Only the text before the first dot of the engagement group index is kept, so a group index
      // such as "12.3" and a plain "12" give the same subgroup index for the same tax-line
      // sub-number.
      string   potentialSubgroupIndex       = engagementTaxGroupIndex.Split('.')[0]; // use the first part of the engagement grouping index...
      string   engagementTaxSubgroupIndex   = GroupingIdentity.FormatGroupingIndex(potentialSubgroupIndex, taxLineId.SubNumber);  // and the tax-line sub-number...

      return engagementTaxSubgroupIndex;
    }
    #endregion

    #region ImportTaxGroups
    internal static void ImportTaxGroups(IGroupingListEntity taxGroupingList, List<ITaxGroupingConversionEntity> taxConversions, Common.IImportContext context)
    {
      // A null or empty conversion list skips both writing and importing, so no tax groups file is
      // created.
      if (taxConversions != null && taxConversions.Any())
        using (var taxGroupingImporter = new Groupings.TaxGroupingsTextFileImporter())
        {
          // Tax groups are always written with the Unique vendor type, whereas subgroups use the
          // vendor type from the request.
          taxGroupingImporter.WriteTaxGroupsFile(taxGroupingList.Id, TaxVendorType.Unique, taxConversions);
          taxGroupingImporter.ImportFromFile(context.TrialBalanceConnection);
        }
    }
    #endregion

    #region ImportTaxSubgroups
    internal static void ImportTaxSubgroups(Groupings.ITaxGroupingImportRequest request, IGroupingListEntity taxGroupingList, IEnumerable<TaxLineElement> subTaxLines, List<ITaxGroupingConversionEntity> mappableTaxConversions, Common.IImportContext context)
    {
      // This inner join drops every sub tax line whose master has no mappable conversion, and it
      // yields one conversion per matching pair, so duplicate grouping indexes in the conversions
      // produce duplicate subgroup conversions.
      List<Groupings.ITaxSubgroupConversion>  preliminarySubConversions   = subTaxLines.Join(
        mappableTaxConversions,
        taxLine     => taxLine.TaxLineId.MasterTaxLine.FullId,    /* outer-key: the id of the tax line's master tax line. */
        taxConv     => taxConv.ExternalGrouping.GroupingIndex,    /* inner-key: grouping-file tax-vendor grouping-index is always the 1-part key */
        (taxLine, taxConv) => CreateTaxSubgroupConversion(taxConv.EngagementGrouping.GroupIndex, taxLine)
        ).ToList();
      IEnumerable<ITaxLineEntity>             aoptxDetailTaxLines         = GetAoptxDetailTaxLines(taxGroupingList, request.TaxEntityType);
      // Joined conversions are kept only when GroupingHelper accepts them against the mappable
      // conversions, the detail tax lines and the request; the rest are not written to the
      // subgroups file.
      List<Groupings.ITaxSubgroupConversion>  subConversions              = preliminarySubConversions.Where(subConv => Groupings.GroupingHelper.IsValidTaxSubgroup(subConv.ExternalTaxGroupingIndex, subConv.EngagementTaxSubgroupIdentity, mappableTaxConversions, aoptxDetailTaxLines, request)).ToList();

      // The subgroups file is written ordered by group index and then by subgroup index. Both are
      // compared as strings, so "10" sorts before "9".
      var                                     sortedSubConversions        = subConversions.OrderBy(subConv => subConv.EngagementTaxSubgroupIdentity.GroupIndex)
                                                                                          .ThenBy(subConv => subConv.EngagementTaxSubgroupIdentity.SubgroupIndex)
                                                                                          .ToList();

      // The subgroups file is written and imported even when no conversion survives the filter,
      // unlike ImportTaxGroups, which skips an empty list.
      using (var taxGroupingsImporter = new Groupings.TaxGroupingsTextFileImporter())
      {
        taxGroupingsImporter.WriteTaxSubgroupsFile(taxGroupingList.Id, request.TaxVendorType, sortedSubConversions);
        taxGroupingsImporter.ImportFromFile(context.TrialBalanceConnection);
      }
    }
    #endregion

    #region GetTaxGroupingAssignment
    internal static List<AccountAssignment> GetTaxGroupingAssignments(IEnumerable<GaldalinTbXml.AccountElement> accounts, AoConvert.AoConvert aoConvert, List<ITaxGroupingConversionEntity> taxConversions, GaldalinTbXml.IGaldalinTbXmlDocument galdalinTbXmlDocument)
    {
      // Null accounts and accounts without a tax line id are skipped, and so are accounts whose
      // tax line maps to no group or subgroup, so the result can be shorter than the input.
      List<AccountAssignment> assignments = accounts.Where(a => a != null && !string.IsNullOrEmpty(a.TaxLineId))
                                                    .Select(a => GetTaxGroupingAssignment(a, aoConvert, taxConversions, galdalinTbXmlDocument))
                                                    .Where(assignment => assignment != null)
                                                    .ToList();

      return assignments;
    }

    internal static List<AccountAssignment> GetTaxGroupingAssignments(IEnumerable<PseudoAccount> pseudoAccounts, AoConvert.AoConvert aoConvert, List<ITaxGroupingConversionEntity> taxConversions)
    {
      // Pseudo accounts with no tax line, or a tax line without an id, are skipped, and unmapped
      // ones are dropped after lookup.
      List<AccountAssignment> assignments = pseudoAccounts.Where(pa => pa.TaxLine != null && !string.IsNullOrEmpty(pa.TaxLine.Id))
                                                           .Select(pa => GetTaxGroupingAssignment(pa, aoConvert, taxConversions))
                                                           .Where(assignment => assignment != null)
                                                           .ToList();

      return    assignments;
    }

    internal static AccountAssignment GetTaxGroupingAssignment(GaldalinTbXml.AccountElement a, AoConvert.AoConvert aoConvert, List<ITaxGroupingConversionEntity> taxConversions, GaldalinTbXml.IGaldalinTbXmlDocument galdalinTbXmlDocument)
    {
      // The description comes from the first document tax line with a matching id; when none
      // matches it is null, and a subgroup assignment then uses the fallback description.
      string taxLineDescription = galdalinTbXmlDocument.TaxLines.Where(tl => tl.Id == a.TaxLineId).Select(tl => tl.Description).FirstOrDefault();

      IGroupingIdentity targetTaxGrouping = LookupTargetTaxGrouping(TaxLineId.Create(a.TaxLineId), aoConvert, taxConversions);
      AccountAssignment assignment = targetTaxGrouping != null ? MakeTaxGroupingAssignment(a.Id, taxLineDescription, targetTaxGrouping) : null;

      return assignment;
    }

    internal static AccountAssignment GetTaxGroupingAssignment(PseudoAccount pa, AoConvert.AoConvert aoConvert, List<ITaxGroupingConversionEntity> taxConversions)
    {
      IGroupingIdentity targetTaxGrouping = LookupTargetTaxGrouping(pa.TaxLine.TaxLineId, aoConvert, taxConversions);
      AccountAssignment assignment = targetTaxGrouping != null ? MakeTaxGroupingAssignment(pa.AccountNumber, pa.TaxLine.Description, targetTaxGrouping) : null;

      return assignment;
    }

    /// <summary>
    /// Looks for a tax grouping or tax subgroup which is mapped to the specified 'taxLineId'.
    /// </summary>
    /// <remarks>
    /// Returns null if no tax grouping or tax subgroup was identified.
    /// </remarks>
    internal static IGroupingIdentity LookupTargetTaxGrouping(TaxLineId taxLineId, AoConvert.AoConvert aoConvert, List<ITaxGroupingConversionEntity> taxConversions)
    {
      IGroupingIdentity targetTaxGrouping   = LookupTargetTaxGroup(taxLineId, aoConvert, taxConversions);

      // A master tax line never falls back to a subgroup lookup, because it has no parent line
      // whose mapping could be borrowed; a master that is not in the mapping returns null.
      if (targetTaxGrouping == null  &&  !taxLineId.IsMaster)    // if grouping file doesn't specify this tax line...
      {
        targetTaxGrouping = LookupTargetTaxSubgroup(taxLineId, aoConvert, taxConversions);      // ... check for a mapped subgroup
      }

      return targetTaxGrouping;
    }

    /// <summary>
    /// Looks for a tax grouping which is mapped to the specified 'taxLineId'.
    /// </summary>
    /// <remarks>
    /// Returns null if no tax grouping was identified.
    /// </remarks>
    internal static IGroupingIdentity LookupTargetTaxGroup(TaxLineId taxLineId, AoConvert.AoConvert aoConvert, List<ITaxGroupingConversionEntity> taxConversions)
    {
      // The full tax-line id is looked up first, so an exact mapping for a sub line takes
      // precedence over one inherited from its master.
      IGroupingIdentity targetGroup = aoConvert.LookupMappedEngagementGrouping(taxConversions, taxLineId.FullId);
      
      return targetGroup;
    }

    /// <summary>
    /// Looks for a tax subgroup which is mapped to the specified 'taxLineId'.
    /// </summary>
    /// <remarks>
    /// Returns null if no tax subgroup was identified.
    /// </remarks>
    internal static IGroupingIdentity LookupTargetTaxSubgroup(TaxLineId taxLineId, AoConvert.AoConvert aoConvert, List<ITaxGroupingConversionEntity> taxConversions)
    {
      // If the mapping file didn't specify the group for this subgroup (aka 'taxLineId'), we need to check to see if the mapping file specified
      //   the group for this subgroup's parent... (NOTE, the mapping file ignores any tax-line sub-numbers: i.e. the tax-line-id is always 1-part)...
      var grouping = aoConvert.LookupMappedEngagementGrouping(taxConversions, taxLineId.MasterTaxLine.FullId);

      // If we found a mapping for the parent of this subgroup, we need to create a grouping identity object (in an engagement's context) for 
      //   this subgroup based on the grouping found for the parent...
      IGroupingIdentity subgroupIdentity = grouping != null ? BuildEngagementTaxSubgroupIdentity(grouping.GroupIndex, taxLineId) : null;

      // 'subgroupIdentity' represents the engagement-grouping the parent mapped to, with this tax line's sub-number:
      return subgroupIdentity;
    }
    #endregion
  }
}
