/*
 * Turns trial-balance links into cell values: description or name text, journal entry fields, or
 * decimal balances read through a query object. The instance Evaluate validates a link by its
 * period mapping ID and then dispatches on link type to a per-type method. For the Name mapping,
 * each per-type method looks the target up in the trial balance's in-memory lists. For
 * workpaper-reference columns it returns zero. Otherwise it asks the queries for a balance, using
 * the calculated or the imported variant depending on the column. Range targets are expanded into
 * one cloned link per matching group, subgroup or account, and their balances are summed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Data.Queries.TbBin;
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.TBLink
{
    /// <summary>
    /// Holds one query object created at construction; every balance lookup goes through it, while
    /// names and descriptions are read from the trial balance entities directly.
    /// </summary>
    public class TbLinkEvaluator
    {
        /// <summary>
        /// Supplies every balance; each per-type method picks the calculated or imported query of a
        /// pair through IsColumnCalculated.
        /// </summary>
        private readonly ITbLinkDataQueries _dataQueries;

        #region constructors and destructors
        public TbLinkEvaluator()
        {
            // The data context is handed over as a delegate, so TBDataContext.Instance is read
            // whenever the queries invoke it rather than once here.
            _dataQueries = new TbLinkDataQueries(() => TBDataContext.Instance);
        }
        #endregion

        /// <summary>
        /// Combines already-evaluated link values in list order, reading each link's Value property
        /// rather than calling the instance Evaluate. Two decimals are added and any other mix is
        /// concatenated as text. For example 10m then 5m gives 15m, while 10m, "A", 2m gives "10A"
        /// and then "10A2". A null value before any result leaves result unset, so the next value
        /// starts it.
        /// </summary>
        public static object Evaluate(List<ITBLink> links)
        {
            try
            {
                object result = null;
                // Context.Instance is disposed when the loop ends, whether it completes or a Value
                // throws.
                using (Context.Instance)
                {
                    foreach (var link in links)
                    {
                        object value = link.Value;
                        if (result == null)
                            result = value;
                        else if (value is decimal && result is decimal)
                            result = (decimal) result + (decimal) value;
                        else
                            result = result.ToString() + value.ToString();
                    }
                }
                // An empty list, or one whose values are all null, yields the decimal 0 rather
                // than null.
                return result ?? 0M;
            }
            catch (Exception ex)
            {
                // Every failure, including a null value met after a result exists, is written to
                // the trace and turned into a text result instead of propagating, so callers must
                // expect a string where a decimal was possible.
                Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
                return "#VALUE!";
            }
        }

        /// <summary>
        /// Evaluates the received value expression
        /// </summary>
        /// <param name="link">Link to evaluate</param>
        /// <returns>Link value</returns>
        public object Evaluate(ITBLink link)
        {
            try
            {
                // Category and Name mappings skip the trial balance and column checks. A workpaper
                // reference returns the raw Target without looking at the link type. Every other
                // mapping needs both a trial balance and a column, and a missing one throws
                // ArgumentException to the caller.
                switch (link.BalanceTypePeriodMappingIntID)
                {
                    case (int) BalanceTypePeriodMappings.Category:
                    case (int) BalanceTypePeriodMappings.Name:
                        break;
                    case (int) BalanceTypePeriodMappings.WorkpaperReference:
                        return link.Target;
                    default:
                        if (link.TrialBalance == null)
                            throw new ArgumentException("Trial balance '" + link.TrialBalanceName + "' doesn't exist");
                        if (link.Column == null)
                            throw new ArgumentException("Column doesn't exist");
                        break;
                }
                // Each case casts with as, so a link whose LinkType disagrees with its runtime
                // class arrives as null and fails on its first member access inside the per-type
                // method.
                switch (link.LinkType)
                {
                    case TBLinkType.AccountType:
                        return Evaluate_AccountType(link as AccountTypeTBLink);
                    case TBLinkType.AccountClass:
                        return Evaluate_AccountClass(link as AccountClassTBLink);
                    case TBLinkType.RatioClass:
                        return Evaluate_RatioClass(link as RatioClassTBLink);
                    case TBLinkType.Group:
                        return Evaluate_Group(link as GroupTBLink);
                    case TBLinkType.Subgroup:
                        return Evaluate_Subgroup(link as SubgroupTBLink);
                    case TBLinkType.Account:
                        return Evaluate_Account(link as AccountTBLink);
                    case TBLinkType.JournalEntryDetail:
                        return Evaluate_JournalEntryDetail(link as JournalEntryDetailTBLink);
                    case TBLinkType.GroupSubgroupNone:
                        return Evaluate_GroupSubgroupNone(link as GroupSubgroupNoneTBLink);
                    default:
                        // A LinkType with no case here throws rather than returning a default
                        // value.
                        throw new NotSupportedException("Unsupported LinkType: " + link.LinkType);
                }
            }
            catch (Exception exception)
            {
                // The bare throw rethrows with the original stack trace, so validation and lookup
                // errors reach the caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Name mapping returns the Description of the account type whose Name equals Target,
        /// ignoring case. First throws InvalidOperationException when there is no match. Other
        /// mappings return 0 for workpaper-reference columns, and otherwise return the balance from
        /// the calculated or imported query.
        /// </summary>
        private object Evaluate_AccountType(AccountTypeTBLink link)
        {
            try
            {
                switch (link.BalanceTypePeriodMappingIntID)
                {
                    case (int) BalanceTypePeriodMappings.Name:
                        return
                            link.TrialBalance.AccountTypes.First(at => string.Compare(at.Name, link.Target, StringComparison.OrdinalIgnoreCase) == 0)
                                .Description;
                    default:
                        if (link.ColumnType == BalanceTypeCategory.WorkpaperReference) return 0m;
                        // The fund filter is passed as two strings: the enum name of FundLinkType
                        // formatted with "F" and the fund target. When there is no fund link, both
                        // are empty strings.
                        return IsColumnCalculated(link.Column)
                            ?
                            _dataQueries.GetAccountTypeBalance(link.TrialBalance.DataModel, link.GroupingListIntID,
                                link.Target, link.BalanceTypePeriodMappingIntID,
                                link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                                link.FundLink != null ? link.FundLink.Target : string.Empty)
                            :
                            _dataQueries.GetAccountTypeImportedBalance(link.TrialBalance.DataModel, link.GroupingListIntID,
                                link.Target, link.BalanceTypePeriodMappingIntID,
                                link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                                link.FundLink != null ? link.FundLink.Target : string.Empty);
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same flow as account types, except the match is on Abbreviation rather than Name, still
        /// case-insensitive, and the lookup runs over AccountClasses.
        /// </summary>
        private object Evaluate_AccountClass(AccountClassTBLink link)
        {
            try
            {
                switch (link.BalanceTypePeriodMappingIntID)
                {
                    case (int) BalanceTypePeriodMappings.Name:
                        return
                            link.TrialBalance.AccountClasses.First(ac => string.Compare(ac.Abbreviation, link.Target, StringComparison.OrdinalIgnoreCase) == 0)
                                .Description;
                    default:
                        if (link.ColumnType == BalanceTypeCategory.WorkpaperReference) return 0m;
                        return IsColumnCalculated(link.Column)
                            ? _dataQueries.GetAccountClassBalance(link.TrialBalance.DataModel, link.GroupingListIntID,
                                link.Target, link.BalanceTypePeriodMappingIntID,
                                link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                                link.FundLink != null ? link.FundLink.Target : string.Empty)
                            : _dataQueries.GetAccountClassImportedBalance(link.TrialBalance.DataModel, link.GroupingListIntID,
                                link.Target, link.BalanceTypePeriodMappingIntID,
                                link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                                link.FundLink != null ? link.FundLink.Target : string.Empty);
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same flow as account classes, matching Abbreviation case-insensitively in RatioClasses
        /// and using the ratio class queries.
        /// </summary>
        private object Evaluate_RatioClass(RatioClassTBLink link)
        {
            try
            {
                switch (link.BalanceTypePeriodMappingIntID)
                {
                    case (int) BalanceTypePeriodMappings.Name:
                        return
                            link.TrialBalance.RatioClasses.First(rc => string.Compare(rc.Abbreviation, link.Target, StringComparison.OrdinalIgnoreCase) == 0)
                                .Description;
                    default:
                        if (link.ColumnType == BalanceTypeCategory.WorkpaperReference) return 0m;
                        return IsColumnCalculated(link.Column)
                            ? _dataQueries.GetRatioClassBalance(link.TrialBalance.DataModel, link.GroupingListIntID, link.Target,
                                link.BalanceTypePeriodMappingIntID,
                                link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                                link.FundLink != null ? link.FundLink.Target : string.Empty)
                            : _dataQueries.GetRatioClassImportedBalance(link.TrialBalance.DataModel, link.GroupingListIntID, link.Target,
                                link.BalanceTypePeriodMappingIntID,
                                link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                                link.FundLink != null ? link.FundLink.Target : string.Empty);
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Name mapping finds the grouping list by GroupingListIntID, then the group whose
        /// FirstLevelIndex equals Target, and returns the group's Name rather than a Description.
        /// Either First call throws when nothing matches.
        /// </summary>
        private object Evaluate_Group(GroupTBLink link)
        {
            try
            {
                switch (link.BalanceTypePeriodMappingIntID)
                {
                    case (int) BalanceTypePeriodMappings.Name:
                        return
                            link.TrialBalance.GroupingLists.First(gl => gl.Id == link.GroupingListIntID)
                                .Groups.First(g => string.Compare(g.FirstLevelIndex, link.Target, StringComparison.OrdinalIgnoreCase) == 0)
                                .Name;

                    default:
                        if (link.ColumnType == BalanceTypeCategory.WorkpaperReference) return 0m;

                        // For a range, each group in the window gets a copy of the link with only
                        // Target replaced, and the copies' balances are summed. An empty window
                        // sums to 0.
                        if (link.GroupIndex.IsMultipleTargets)
                            return GetGroupsByRange(
                                    link.TrialBalance.GroupingLists.First(gl => gl.Id == link.GroupingListIntID),
                                    link.GroupIndex.Start, link.GroupIndex.End)
                                .Select(group => new GroupTBLink(link) { Target = group.FirstLevelIndex })
                                .Sum(l => Evaluate_GroupBalance(l));
                        return Evaluate_GroupBalance(link);
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Endpoints are found by FirstLevelIndex, but the window is taken by Sequence, so reversed
        /// endpoints select the same groups. Start at sequence 5 and end at sequence 2 gives a
        /// window of 2..5, which includes groups 2, 3, 4 and 5. A missing endpoint makes First
        /// throw.
        /// </summary>
        private IEnumerable<IGroupEntity> GetGroupsByRange(IGroupingListEntity groupingList, string startGroupIndex, string endGroupIndex)
        {
            try
            {
                var start = groupingList.Groups.First(g => string.Compare(g.FirstLevelIndex, startGroupIndex, StringComparison.OrdinalIgnoreCase) == 0);
                var end = groupingList.Groups.First(g => string.Compare(g.FirstLevelIndex, endGroupIndex, StringComparison.OrdinalIgnoreCase) == 0);
                int startIndex = Math.Min(start.Sequence, end.Sequence);
                int endIndex = Math.Max(start.Sequence, end.Sequence);
                // The result is a deferred query, so the filter runs only when the caller
                // enumerates it during Sum.
                return groupingList.Groups.Where(g => g.Sequence >= startIndex && g.Sequence <= endIndex);
            }
            catch (Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Balance for a single group target. Like the other balance methods, it uses the imported
        /// query whenever the column is null or not calculated.
        /// </summary>
        private decimal Evaluate_GroupBalance(GroupTBLink link)
        {
            try
            {
                return IsColumnCalculated(link.Column) ?
                    _dataQueries.GetGroupBalance(link.TrialBalance.DataModel, link.GroupingListIntID, link.Target,
                        link.BalanceTypePeriodMappingIntID,
                        link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                        link.FundLink != null ? link.FundLink.Target : string.Empty)
                    :
                    _dataQueries.GetGroupImportedBalance(link.TrialBalance.DataModel, link.GroupingListIntID, link.Target,
                        link.BalanceTypePeriodMappingIntID,
                        link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                        link.FundLink != null ? link.FundLink.Target : string.Empty);
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Name mapping walks grouping list, then group by GroupIndex.Target, then subgroup by
        /// SubgroupIndex.Target, and returns the subgroup's Name. Any missing level throws from
        /// First.
        /// </summary>
        private object Evaluate_Subgroup(SubgroupTBLink link)
        {
            try
            {
                switch (link.BalanceTypePeriodMappingIntID)
                {
                    case (int) BalanceTypePeriodMappings.Name:
                        return
                            link.TrialBalance.GroupingLists.First(gl => gl.Id == link.GroupingListIntID)
                                .Groups.First(g => string.Compare(g.FirstLevelIndex, link.GroupIndex.Target, StringComparison.OrdinalIgnoreCase) == 0)
                                .Subgroups.First(sg => string.Compare(sg.SecondLevelIndex, link.SubgroupIndex.Target, StringComparison.OrdinalIgnoreCase) == 0)
                                .Name;

                    default:
                        if (link.ColumnType == BalanceTypeCategory.WorkpaperReference) return 0m;

                        // Only GroupIndex.IsMultipleTargets switches to range mode. The subgroup
                        // start and end are then used as bounds within that group window.
                        if (link.GroupIndex.IsMultipleTargets)
                            return
                                GetSubgroupsByRange(
                                        link.TrialBalance.GroupingLists.First(gl => gl.Id == link.GroupingListIntID),
                                        link.GroupIndex.Start, link.GroupIndex.End, link.SubgroupIndex.Start,
                                        link.SubgroupIndex.End)
                                    .Select(
                                        sg =>
                                            new SubgroupTBLink(link)
                                            {
                                                GroupIndex = {Target = sg.FirstLevelIndex},
                                                SubgroupIndex = {Target = sg.SecondLevelIndex}
                                            })
                                    .Sum(l => Evaluate_SubgroupBalance(l));
                        return Evaluate_SubgroupBalance(link);
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private IEnumerable<ISubgroupEntity> GetSubgroupsByRange(IGroupingListEntity groupingList, string startGroupIndex, string endGroupIndex, string startSubgroupIndex, string endSubgroupIndex)
        {
            try
            {
                // The group endpoints are required, and First throws if either is missing. The
                // subgroup start is searched only in the start group, and the subgroup end only in
                // the end group.
                var groupStart = groupingList.Groups.First(g => string.Compare(g.FirstLevelIndex, startGroupIndex, StringComparison.OrdinalIgnoreCase) == 0);
                var groupEnd = groupingList.Groups.First(g => string.Compare(g.FirstLevelIndex, endGroupIndex, StringComparison.OrdinalIgnoreCase) == 0);
                // An end subgroup may be missing. In that case that side of the subgroup window is
                // left open.
                var subgroupStart = groupStart.Subgroups.FirstOrDefault(sg => string.Compare(sg.SecondLevelIndex, startSubgroupIndex, StringComparison.OrdinalIgnoreCase) == 0);
                var subgroupEnd = groupEnd.Subgroups.FirstOrDefault(sg => string.Compare(sg.SecondLevelIndex, endSubgroupIndex, StringComparison.OrdinalIgnoreCase) == 0);
                int startIndex = Math.Min(groupStart.Sequence, groupEnd.Sequence);
                int endIndex = Math.Max(groupStart.Sequence, groupEnd.Sequence);
                // A missing subgroup bound widens to int.MinValue or int.MaxValue. For example, a
                // start subgroup at sequence 3 with no end subgroup gives Min(3, MaxValue) = 3 and
                // Max = MaxValue, which keeps subgroups numbered 3 and up. Reversed sequences are
                // reordered here too.
                int subStartIndex = Math.Min(subgroupStart?.Sequence ?? int.MinValue, subgroupEnd?.Sequence ?? int.MaxValue);
                int subEndIndex = Math.Max(subgroupStart?.Sequence ?? int.MinValue, subgroupEnd?.Sequence ?? int.MaxValue);
                // The subgroup window applies to every group in the group window, not only the
                // first and last. Groups 1..3 with a subgroup window of 2..4 select subgroups 2 to
                // 4 in each of groups 1, 2 and 3.
                return groupingList.Groups.Where(g => g.Sequence >= startIndex && g.Sequence <= endIndex).SelectMany(g => g.Subgroups).Where(sg => sg.Sequence >= subStartIndex && sg.Sequence <= subEndIndex);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Sends both the group index and the subgroup index of the single target to the query,
        /// with the same fund filter rules as the other balances.
        /// </summary>
        private decimal Evaluate_SubgroupBalance(SubgroupTBLink link)
        {
            try
            {
                return IsColumnCalculated(link.Column) ?
                    _dataQueries.GetSubgroupBalance(link.TrialBalance.DataModel, link.GroupingListIntID, link.GroupIndex.Target,
                        link.SubgroupIndex.Target, link.BalanceTypePeriodMappingIntID,
                        link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                        link.FundLink != null ? link.FundLink.Target : string.Empty)
                    :
                    _dataQueries.GetSubgroupImportedBalance(link.TrialBalance.DataModel, link.GroupingListIntID,
                        link.GroupIndex.Target, link.SubgroupIndex.Target, link.BalanceTypePeriodMappingIntID,
                        link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                        link.FundLink != null ? link.FundLink.Target : string.Empty);
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Name mapping returns the Description of the account whose AccountCharNo equals Target,
        /// ignoring case. Range targets are summed one cloned link per account, in the same way as
        /// groups.
        /// </summary>
        private object Evaluate_Account(AccountTBLink link)
        {
            try
            {
                switch (link.BalanceTypePeriodMappingIntID)
                {
                    case (int) BalanceTypePeriodMappings.Name:
                        return
                            link.TrialBalance.Accounts.First(
                                account => string.Compare(account.AccountCharNo, link.Target, StringComparison.OrdinalIgnoreCase) == 0).Description;
                    default:
                        if (link.ColumnType == BalanceTypeCategory.WorkpaperReference) return 0m;
                        if (link.AccountIndex.IsMultipleTargets)
                            return GetAccountsByRange(link.TrialBalance, link.AccountIndex.Start, link.AccountIndex.End)
                                .Select(account => new AccountTBLink(link) { Target = account.AccountCharNo })
                                .Sum(l => Evaluate_AccountBalance(l));
                        return Evaluate_AccountBalance(link);
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private IEnumerable<IAccountEntity> GetAccountsByRange(ITrialBalanceEntity trialBalance, string startAccountIndex, string endAccountIndex)
        {
            try
            {
                // Unlike groups, accounts are chosen by ordinal, case-insensitive text comparison
                // between inclusive bounds, and the bounds need not exist as accounts.
                // "1000".."1999" includes "1500" and also "10000", but excludes "200". Reversed
                // bounds such as "2000".."1000" select nothing, so the sum is 0.
                return trialBalance.Accounts.Where(a => String.Compare(a.AccountCharNo, startAccountIndex, StringComparison.OrdinalIgnoreCase) >= 0 && String.Compare(a.AccountCharNo, endAccountIndex, StringComparison.OrdinalIgnoreCase) <= 0);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        private decimal Evaluate_AccountBalance(AccountTBLink link)
        {
            try
            {
                // Only the calculated query receives the fund filter. For imported columns the
                // fund link is not passed on.
                return IsColumnCalculated(link.Column) ?
                    _dataQueries.GetAccountBalance(link.TrialBalance.DataModel, link.Target,
                        link.BalanceTypePeriodMappingIntID,
                        link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                        link.FundLink != null ? link.FundLink.Target : string.Empty)
                    :
                    _dataQueries.GetAccountImportedBalance(link.TrialBalance.DataModel, link.Target,
                        link.BalanceTypePeriodMappingIntID);
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private object Evaluate_JournalEntryDetail(JournalEntryDetailTBLink link)
        {
            try
            {
                // Finds the journal entry that owns the line with JournalEntryDetailIntID. First
                // throws if no entry in the trial balance contains that line. This method has no
                // workpaper-reference check.
                IJournalEntryEntity journalEntry = link.TrialBalance.JournalEntries.First(
                    je => je.Lines.Any(l => l.JournalEntryLineId == link.JournalEntryDetailIntID));
                switch (link.BalanceTypePeriodMappingIntID)
                {
                    case (int) BalanceTypePeriodMappings.Category:
                        // journal entry no
                        return journalEntry.JournalEntryNo;
                    case (int) BalanceTypePeriodMappings.Name:
                        // journal entry description
                        return journalEntry.Description;
                    default:
                        // selected account's debits & credits
                        IJournalEntryLineEntity journalEntryLine = journalEntry.Lines.First(l => l.JournalEntryLineId == link.JournalEntryDetailIntID);
                        // Credit minus debit, so a line with a debit of 250 and no credit yields
                        // -250.
                        return journalEntryLine.Credit - journalEntryLine.Debit;
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same shape as Evaluate_Group: the Name mapping returns the group Name, and ranges are
        /// expanded by group sequence and summed through the GroupSubgroupNone balance.
        /// </summary>
        private object Evaluate_GroupSubgroupNone(GroupSubgroupNoneTBLink link)
        {
            try
            {
                switch (link.BalanceTypePeriodMappingIntID)
                {
                    case (int) BalanceTypePeriodMappings.Name:
                        return link.TrialBalance.GroupingLists.First(gl => gl.Id == link.GroupingListIntID)
                            .Groups.First(g => string.Compare(g.FirstLevelIndex, link.Target, StringComparison.OrdinalIgnoreCase) == 0).Name;

                    default:
                        if (link.ColumnType == BalanceTypeCategory.WorkpaperReference) return 0m;

                        if (link.GroupIndex.IsMultipleTargets)
                            return GetGroupsByRange(
                                    link.TrialBalance.GroupingLists.First(gl => gl.Id == link.GroupingListIntID),
                                    link.GroupIndex.Start, link.GroupIndex.End)
                                .Select(group => new GroupSubgroupNoneTBLink(link) { Target = group.FirstLevelIndex })
                                .Sum(l => Evaluate_GroupSubgroupNoneBalance(l));
                        return Evaluate_GroupSubgroupNoneBalance(link);
                }
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        private decimal Evaluate_GroupSubgroupNoneBalance(GroupSubgroupNoneTBLink link)
        {
            try
            {
                //if column is calculated
                if (IsColumnCalculated(link.Column))
                    return _dataQueries.GetGroupSubgroupNoneBalance(link.TrialBalance.DataModel, link.GroupingListIntID,
                        link.Target, link.BalanceTypePeriodMappingIntID,
                        link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                        link.FundLink != null ? link.FundLink.Target : string.Empty);

                //if it is subsidiary and consolidated, return the account balance
                if (link.TrialBalance.IsConsolidated && link.TrialBalance.Subsidiaries.FirstOrDefault(s => s.UseNameInThisTrialBalanceFlg == "T" && s.ConsolidationLevel != SubsidiaryConsolidationLevels.None) != null)
                    return _dataQueries.GetAccountBalance(link.TrialBalance.DataModel, link.Target,
                        link.BalanceTypePeriodMappingIntID,
                        link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                        link.FundLink != null ? link.FundLink.Target : string.Empty);

                //if subsidiary not consolidated, return the imported balance
                return _dataQueries.GetGroupSubgroupNoneImportedBalance(link.TrialBalance.DataModel, link.GroupingListIntID,
                    link.Target, link.BalanceTypePeriodMappingIntID,
                    link.FundLink != null ? link.FundLink.FundLinkType.ToString("F") : string.Empty,
                    link.FundLink != null ? link.FundLink.Target : string.Empty);
            }
            catch (Exception exception)
            {
                throw;
            }
        }

        /// <summary>
        /// A null column counts as not calculated. Links whose Category mapping skipped the column
        /// check therefore reach the imported query instead of failing here.
        /// </summary>
        private static bool IsColumnCalculated(IColumnEntity column)
        {
            try
            {
                return column != null && column.IsCalculated;
            }
            catch (Exception ex)
            {
                throw;
            }
        }
    }
}
