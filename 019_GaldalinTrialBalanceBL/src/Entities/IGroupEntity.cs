/*
 * Declares a first-level grouping within a grouping list: index, name, account and ratio classes,
 * tax settings, sequence, subgroups and directly mapped accounts. The balance getters come in a
 * plain set and a Detail set. Each set covers a chosen column, book, temporary, permanent, tax and
 * prior-year tax amounts.
 */
using System.Collections.Generic;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;


namespace Galdalin.TrialBalance.BL.Entities
{
    public interface IGroupEntity
    {
        IGroupingListEntity GroupingList { get; }
        GroupingDataModel DataModel { get; }
        string FirstLevelIndex { get; }
        string Name { get; }
        IAccountClassEntity AccountClass { get; }
        IRatioClassEntity RatioClass { get; }
        bool SendToTax { get; }
        string OptionCode { get; }
        int Sequence { get; }
        List<ISubgroupEntity> Subgroups { get; }
        List<IAccountEntity> MappedAccounts { get; }
        int Id { get; }
        ITaxLineEntity TaxLine { get; }
        int LineNumInTaxReturn { get; }

        decimal GetBalance(IColumnEntity column);
        decimal GetBookBalance();
        /// <summary>
        /// The temp and perm getters also hand back a linesExist flag through an out parameter, so
        /// callers must supply a variable for it even when they only need the amount.
        /// </summary>
        decimal GetTempBalance(out bool linesExist);
        decimal GetPermBalance(out bool linesExist);
        decimal GetTaxBalance();
        decimal GetPriorYearTaxBalance();
        decimal GetDetailBalance(IColumnEntity column);
        decimal GetDetailBookBalance();
        decimal GetDetailTempBalance(out bool linesExist);
        decimal GetDetailPermBalance(out bool linesExist);
        decimal GetDetailTaxBalance();
        decimal GetDetailPriorYearTaxBalance();
        /// <summary>
        /// Ungrouping uses the same GroupingUngroupAccountsRequest that the grouping list and
        /// subgroups accept.
        /// </summary>
        void Handle(GroupingUngroupAccountsRequest request);
    }
}
