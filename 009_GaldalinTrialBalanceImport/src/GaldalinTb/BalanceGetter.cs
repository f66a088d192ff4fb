/*
 * Builds a fixed list of reporting periods when the object is created. The periods are ordered
 * newest year first, and within a year the latest period comes first. For an account, it then
 * yields four cumulative balances per period: the unadjusted balance, then that balance with AJE,
 * RJE and TJE journal detail amounts added in turn. Each balance is tagged with a column id made
 * from the period's engagement index and balance type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.Import.Common;
using Galdalin.TrialBalance.Import.GaldalinTbXml;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.GaldalinTb
{
    public class BalanceGetter
    {
        private readonly bool _isWriteUp;
        private readonly List<Period> _periods = new List<Period>();
        private readonly IGaldalinTbXmlDocument _galdalinTbXml;

        /// <summary>
        /// Creates one Period per index from currentPeriodStart - 1 to maxPeriod - 1, with
        /// currentPeriodStart - 1 as the base index. For example, start 2 and max 4 give indices 1,
        /// 2 and 3.
        /// </summary>
        public BalanceGetter(PeriodType periodType, int currentPeriodStart, int maxPeriod, IGaldalinTbXmlDocument galdalinTbXml, bool isWriteUp)
        {
            _galdalinTbXml = galdalinTbXml;
            var periodTypeInfo = PeriodTypeInfo.Get(periodType);
            _isWriteUp = isWriteUp;
            var unorderedPeriods = new List<Period>();
            for (var p = currentPeriodStart - 1; p < maxPeriod; ++p)
            {
                unorderedPeriods.Add(new Period(periodTypeInfo, p, currentPeriodStart - 1, _galdalinTbXml));
            }
            // Sorting by the start year of each period's year, then by position within the year,
            // both descending, puts the newest period first.
            Period[] orderedPeriods = unorderedPeriods.OrderByDescending(p => p.Year.PeriodElement.StartDate.Year).ThenByDescending(p => p.PeriodWithinYear).ToArray();
            // Copy all elements to the List collection, in order
            _periods.AddRange(orderedPeriods.ToList());
        }

        public BalanceGetter(bool isWriteUp, IGaldalinTbImportRequest importRequest, IGaldalinTbXmlDocument galdalinTbXml)
        {
            // The request must be a GaldalinTbImportRequest. Any other type makes as return null,
            // and the read of PeriodTypeInfo below then throws.
            GaldalinTbImportRequest galdalinTbImportRequest = importRequest as GaldalinTbImportRequest;
            _galdalinTbXml = galdalinTbXml;
            var periodTypeInfo = PeriodTypeInfo.Get(galdalinTbImportRequest.PeriodTypeInfo.PeriodType);
            _isWriteUp = isWriteUp;
            var unorderedPeriods = new List<Period>();
            // Unlike the other constructor, the range starts at index itself, and index is also
            // the base passed to each Period.
            for (var p = galdalinTbImportRequest.index; p < galdalinTbImportRequest.MaxPeriod; ++p)
            {
                unorderedPeriods.Add(new Period(periodTypeInfo, p, galdalinTbImportRequest.index, _galdalinTbXml));
            }
            Period[] orderedPeriods = unorderedPeriods.OrderByDescending(p => p.Year.PeriodElement.StartDate.Year).ThenByDescending(p => p.PeriodWithinYear).ToArray();
            // Copy all elements to the List collection, in order
            _periods.AddRange(orderedPeriods.ToList());
        }
        public IEnumerable<TbcolumnIdWithBalance> GetBalances(AccountElement account)
        {
            // Runs lazily in stored period order. The journal details are copied to a list each
            // time a period is reached.
            return _periods.SelectMany(
                p => GetBalancesForPeriod(account, p, _galdalinTbXml.JournalEntryDetails.ToList())
            );
        }

        private IEnumerable<TbcolumnIdWithBalance> GetBalancesForPeriod(AccountElement account, Period period, List<JournalEntryDetailElement> journalEntryDetails)
        {
            // Each later value builds on the one before, so the columns are cumulative. For
            // example, unadjusted 100 with AJE net 10, RJE net -5 and TJE net 2 gives 100, 110,
            // 105 and 107.
            double balance = GetUnadjustedBalance(account, period).Balance;
            // apply je, re, te effect for account
            double balanceAje = balance + GetNetJeEffect(period, account.Id, journalEntryDetails, GaldalinTbElementType.AjeDetail);
            double balanceAjeRje = balanceAje + GetNetJeEffect(period, account.Id, journalEntryDetails, GaldalinTbElementType.RjeDetail);
            double balanceAjeRjeTje = balanceAjeRje + GetNetJeEffect(period, account.Id, journalEntryDetails, GaldalinTbElementType.TjeDetail);
            int engagementPeriodIndex = period.EngagementPeriodIndex;
            // The unadjusted amount goes to CurrentAfterReclass only for a write-up in a period
            // past engagement index 0. Otherwise it goes to CurrentEditable.
            BalanceTypeIndex balanceTypeIndex = (engagementPeriodIndex > 0 && _isWriteUp) ? BalanceTypeIndex.CurrentAfterReclass : BalanceTypeIndex.CurrentEditable;
            var balances = new List<TbcolumnIdWithBalance>
            {
                TbcolumnIdWithBalance.Create(TbcolumnId.GetColumnId(engagementPeriodIndex, balanceTypeIndex), balance),
                TbcolumnIdWithBalance.Create(TbcolumnId.GetColumnId(engagementPeriodIndex, BalanceTypeIndex.Aje), balanceAje),
                TbcolumnIdWithBalance.Create(TbcolumnId.GetColumnId(engagementPeriodIndex, BalanceTypeIndex.AjeRje), balanceAjeRje),
                TbcolumnIdWithBalance.Create(TbcolumnId.GetColumnId(engagementPeriodIndex, BalanceTypeIndex.AjeRjeTje), balanceAjeRjeTje)
            };

            return balances;
        }

        private static UnadjustedBalanceElement GetUnadjustedBalance(AccountElement account, Period period)
        {
            // Single throws when the account has no entry, or more than one, matching both the
            // period tag and the year label.
            return account.UnadjustedBalances.Single(
                b => b.PeriodTag == period.PeriodTag && b.YearLabel == period.Year.YearLabel
                );
        }

        private double GetNetJeEffect(Period period, String accountNumber, IEnumerable<JournalEntryDetailElement> journalEntryDetailElements, GaldalinTbElementType journalElementElementType)
        {
            // A journal line counts when its type, its period id, and either its AccountId or
            // AccountOrTaxId match. With no matching lines the sum is 0.
            return
                journalEntryDetailElements.Where(je => je.ElementType == journalElementElementType)
                    .Where(je => je.PeriodId == period.PeriodElement.PeriodId)
                    .Where(je => je.AccountId == accountNumber || je.AccountOrTaxId == accountNumber)
                    .Sum(jeDetailElement => jeDetailElement.Balance);
        }
    }
}
