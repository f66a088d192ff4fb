using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Data.Queries.TbBin;

namespace Galdalin.TrialBalance.BL.Queries;

/// <inheritdoc />
public class GroupingListEntityQueries: IGroupingListEntityQueries
{
    private readonly IGroupingListDataQueries _dataQueries;
    private readonly IEntityFactory _entityFactory;
    private readonly IGroupingDataQueries _groupingDataQueries;
    private readonly IMapAccountGroupDataQueries _mapAccountDataQueries;

    /// <summary>
    ///     Dependency Injection constructor
    /// </summary>
    /// <param name="entityFactory"></param>
    /// <param name="dataQueries"></param>
    /// <param name="groupingDataQueries"></param>
    /// <param name="mapAccountDataQueries"></param>
    public GroupingListEntityQueries(IEntityFactory entityFactory, IGroupingListDataQueries dataQueries,
        IGroupingDataQueries groupingDataQueries, IMapAccountGroupDataQueries mapAccountDataQueries)
    {
        _dataQueries = dataQueries;
        _groupingDataQueries = groupingDataQueries;
        _mapAccountDataQueries = mapAccountDataQueries;
        _entityFactory = entityFactory;
    }

    /// <summary>
    ///     Gets the first-level groups based on the specified grouping list, grouping list data model and
    ///     mapped accounts
    /// </summary>
    /// <param name="groupingList">the grouping list</param>
    /// <param name="dataModel"></param>
    /// <param name="mapAccounts"> list of mapped accounts</param>
    /// <returns> List of mapped accounts assigned to each group</returns>
    public List<IGroupEntity> GetFirstLevelGroupings(IGroupingListEntity groupingList, GroupingListDataModel dataModel,
        List<MapAccountGroupingDataModel> mapAccounts)
    {
        // The grouping rows are materialized once because the query below walks them again for
        // every first-level group to pick out its subgroups.
        var dataModels = _groupingDataQueries.GetAll(groupingList.TrialBalance.DataModel, dataModel).ToList();

        // Each level-1 grouping gets the level-2 rows that share its FirstLevelIndex. Rows at any
        // other level are skipped, and a level-2 row whose index matches no level-1 row ends up in
        // no group. The same mapped-account list is handed to every group.
        return dataModels
            .Where(dm => dm.GroupingLevel == 1)
            .Select(gdm => _entityFactory.CreateFirstLevelGrouping(groupingList, gdm, dataModels
                    .Where(sgdm => sgdm.GroupingLevel == 2 && sgdm.FirstLevelIndex == gdm.FirstLevelIndex).ToList(),
                mapAccounts)).ToList();
    }

    /// <summary>
    ///     Gets the seconds-level groups based on the specified first-level grouping, list of second-level
    ///     grouping data models and mapped accounts
    /// </summary>
    /// <param name="group">the first-level grouping</param>
    /// <param name="subgroupDataModels"> the list of second-level grouping data models</param>
    /// <param name="mapAccounts"> list of mapped accounts</param>
    /// <returns> List of second-level groupings assigned to the first-level grouping given</returns>
    public List<ISubgroupEntity> GetSecondLevelGroupings(IGroupEntity group,
        List<GroupingDataModel> subgroupDataModels,
        List<MapAccountGroupingDataModel> mapAccounts)
    {
        // Every subgroup gets the full mapped-account list; this method does no filtering by
        // group.
        return subgroupDataModels.Select(dm => _entityFactory.CreateSecondLevelGrouping(group, dm, mapAccounts))
            .ToList();
    }

    /// <summary>
    ///     Gets the mapped account data models based on the specified grouping list data model
    /// </summary>
    /// <param name="groupingListDataModel">the grouping list data model</param>
    /// <returns> List of mapped accounts with the specified grouping list data model</returns>
    public List<MapAccountGroupingDataModel> GetMappedAccountDataModels(GroupingListDataModel groupingListDataModel)
    {
        return _mapAccountDataQueries.GetAll(groupingListDataModel);
    }

    /// <summary>
    ///     Gets the list of accounts based on the specified trial balance and grouping data model
    /// </summary>
    /// <param name="trialBalance"> the trial balance</param>
    /// <param name="groupingDataModel">the group data model</param>
    /// <returns> List of accounts for the specified trial balance and grouping data model</returns>
    public List<IAccountEntity> GetMappedAccounts(ITrialBalanceEntity trialBalance,
        GroupingDataModel groupingDataModel)
    {
        // This overload loads the mappings for one grouping, while the overload below still
        // filters by grouping Id, so it also works with a list covering a whole grouping list.
        var dataModels = _mapAccountDataQueries.GetAll(groupingDataModel);
        return GetMappedAccounts(trialBalance, groupingDataModel, dataModels);
    }

    /// <summary>
    ///     Gets the list of accounts based on the specified trial balance, list of mapped accounts and grouping
    ///     data model
    /// </summary>
    /// <param name="trialBalance"> the trial balance</param>
    /// <param name="groupingDataModel">the group data model</param>
    /// <param name="dataModels"></param>
    /// <returns> List of accounts for the specified trial balance and grouping data model</returns>
    public List<IAccountEntity> GetMappedAccounts(ITrialBalanceEntity trialBalance,
        GroupingDataModel groupingDataModel, List<MapAccountGroupingDataModel> dataModels)
    {
        // A mapping whose AccountIntId matches no account in the trial balance gives null and is
        // dropped, so the result can be shorter than the mappings. If an account is mapped twice
        // it shows up twice.
        return dataModels.Where(dm => dm.GroupingIntId == groupingDataModel.Id)
            .Select(mag => trialBalance.Accounts.FirstOrDefault(a => a.AccountIntId == mag.AccountIntId))
            .Where(a => a != null).ToList();
    }

    /// <summary>
    ///     Gets the AOPTX vendor of the specified grouping list
    /// </summary>
    /// <param name="groupingList">grouping list</param>
    /// <returns> AOPTX vendor, or null if the AOPTX vendor is undetermined</returns>
    public ITaxVendorEntity GetAoptxVendor(IGroupingListEntity groupingList)
    {
        // The context is disposed when the switch returns, so the vendor entity is used after its
        // context is gone.
        using (IContext context = Context.Instance)
        {
            // A null VendorTypeId, or a value with no case below, falls to the default and returns
            // null.
            switch ((AoptxVendorType?)groupingList.VendorTypeId)
            {
                case AoptxVendorType.TaxAction:
                    return context.GetTaxVendor((int)TaxVendorType.ThirdParty);
                case AoptxVendorType.CorporateSelf:
                    return context.GetTaxVendor((int)TaxVendorType.Corporate);
                case AoptxVendorType.CsThirdParty:
                    return context.GetTaxVendor((int)TaxVendorType.CorporateThirdParty);
                case AoptxVendorType.BloombergTaxDiscovery:
                    return context.GetTaxVendor((int)TaxVendorType.Bloomberg);
                case AoptxVendorType.Creativesystems:
                    return context.GetTaxVendor((int)TaxVendorType.CreativeSystems);
                case AoptxVendorType.Vertex:
                    return context.GetTaxVendor((int)TaxVendorType.Vertex);
                default:
                    return null;
            }
        }
    }

    /// <summary>
    ///     Gets the AOPTX vendor year of the specified grouping list
    /// </summary>
    /// <param name="groupingList">grouping list</param>
    /// <returns> AOPTX vendor year given the created year of the grouping list</returns>
    public ITaxVendorYearEntity GetAoptxVendorYear(IGroupingListEntity groupingList)
    {
        // This returns null when the list has no vendor, or when the vendor has no year equal to
        // the list's creation year.
        return groupingList.TaxVendor?.Years.FirstOrDefault(y => y.Year == groupingList.CreationYear);
    }

    /// <summary>
    ///     Gets the AOPTX tax line of the specified group
    /// </summary>
    /// <param name="group">grouping</param>
    /// <returns> AOPTX tax line for the specified group</returns>
    public ITaxLineEntity GetTaxLine(IGroupEntity group)
    {
        // Without a vendor year there is no line table to search, so the group has no tax line.
        if (group.GroupingList.TaxVendorYear == null)
        {
            return null;
        }

        // The key is the entity number cast to int plus the group's FirstLevelIndex. For example,
        // entity 3 with index "10" looks up (3, "10"). When no entry matches, the out value stays
        // null.
        group.GroupingList.TaxVendorYear.LinesDictionary.TryGetValue(
            new Tuple<int, string>((int)group.GroupingList.TaxEntityNumber, group.FirstLevelIndex),
            out ITaxLineEntity line);
        return line;
    }

    /// <summary>Gets all of the grouping lists from the database that pertain to the specified trial balance</summary>
    /// <param name="trialBalance">the trial balance</param>
    /// <param name="dataModel">the data model</param>
    /// <returns> Collection of Grouping List Entities pertaining to the trial balance</returns>
    public List<IGroupingListEntity> AllGroupingLists(TrialBalanceEntity trialBalance,
        Data.DataModels.TbAdmin.TrialBalanceDataModel dataModel)
    {
        // Each grouping list is built with the given trial balance entity as its parent, one for
        // each data row.
        return _dataQueries.GetAll(dataModel).Select(dm => _entityFactory.CreateGroupingList(trialBalance, dm)).ToList();
    }
}
