/*
 * Declares a second-level grouping under a parent group: both level indexes, name, sequence,
 * suffix number, account and ratio classes, tax settings and mapped accounts. It has the same
 * getters as a group's plain balance set but no Detail set. Ungrouping goes through the same
 * request that groups accept.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;


namespace Galdalin.TrialBalance.BL.Entities
{
    public interface ISubgroupEntity
    {
        int Id { get; }
        string FirstLevelIndex { get; }
        string SecondLevelIndex { get; }
        string Name { get; }
        int Sequence { get; }
        int SuffixNumber { get; }
        IAccountClassEntity AccountClass { get; }
        IRatioClassEntity RatioClass { get; }
        bool SendToTax { get; }
        string OptionCode { get; }
        IGroupEntity ParentGroup { get; }
        List<IAccountEntity> MappedAccounts { get; }
        int LineNumInTaxReturn { get; }

        decimal GetBalance(IColumnEntity column);
        decimal GetBookBalance();
        decimal GetTempBalance(out bool linesExist);
        decimal GetPermBalance(out bool linesExist);
        decimal GetTaxBalance();
        decimal GetPriorYearTaxBalance();
        GroupingDataModel DataModel { get; }
        void Handle(GroupingUngroupAccountsRequest request);
    }
}
