/*
 * Disposable common base of the CSA and SyvoFen proxies. It opens engagement databases, lists
 * grouping lists, chart accounts, tax groupings and account mappings, builds grouping list
 * mappings, holds the rounding settings and runs the import of accounts and groupings.
 */
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.Import.Groupings;
using Galdalin.TrialBalance.Infrastructure;
using System;
using System.Collections.Generic;

namespace Galdalin.TrialBalance.Import.ThirdParty
{
  public interface IThirdPartyImportProxy : IDisposable
  {
    List<GroupingListNamePair> GroupingListNamePairs { get; }
    int ImportOption { set; }
    bool IsNewRounding { set; }
    bool IsRounding { set; get; }
    int NumberOfAccountsImported { get; }
    int RoundingDegree { set; }
    string RoundingAccountDescription { set; get; }
    string RoundingAccountId { set; get; }
    /// <summary>
    /// Returned as text, like IRoundingImportResult.RoundingAmount.
    /// </summary>
    string RoundingAmount { get; }
    List<string> GetGroupingLists();
    bool OpenEngagementDatabases(string sqlComputerName, string binDatabaseName, long trialBalanceIntId);
    void Close();
    /// <summary>
    /// Takes an int index for each side.
    /// </summary>
    void BuildMappingForGroupingList(int engagementGroupingListIndex, int externalGroupingListIndex);
    List<ThirdPartyAccount> ChartAccount();
    List<IAccountMapping> GetTaxAccountMappings();
    List<IAccountMapping> GetMappedAccounts(int externalGroupingListId);
    List<IGroupingIdentity> GetTaxGroupings(string fieldName);
    List<ExternalGroupingModel> GetGroupingsForActiveGroupingLists();
    string RenameDuplicateGroupingLists();
    bool ImportAccountsAndGroupings();
  }
}
