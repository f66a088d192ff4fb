/*
 * Combines trial-balance links into summed formulas and values. TBLinksSum holds a list of links.
 * When ranges are allowed and the links are contiguous, it collapses them into one range link;
 * otherwise it joins each link's formula with "+". Its value always comes from TbLinkEvaluator
 * over the whole list. TBLinkRowSum joins several such sums the same way and adds their values as
 * doubles.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Linq;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.Data;
using Galdalin.TrialBalance.Infrastructure;
using static Galdalin.TrialBalance.Infrastructure.GlobalEnums;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.DAL;
using DataTable = System.Data.DataTable;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.BL.TBLink
{
    /// <summary>
    /// Sums a row of column sums; with an empty list Formula is an empty string and Value is 0.
    /// </summary>
    public class TBLinkRowSum : ITBLinkBase
    {
        private readonly IList<ITBLinksSum> _rowOfSummedColumns;

        public TBLinkRowSum(IList<ITBLinksSum> rowOfSummedColumns)
        {
            _rowOfSummedColumns = rowOfSummedColumns;
        }

        /// <summary>
        /// Formulas are joined with "+" between them, matching the summed value.
        /// </summary>
        public string Formula => _rowOfSummedColumns.Aggregate(string.Empty,
            (current, tbLinksSum) => current + (string.IsNullOrEmpty(current)
                ? tbLinksSum.Formula
                : string.Format("+{0}", tbLinksSum.Formula)));

        public object Value => _rowOfSummedColumns.Sum(tbLinksSum => GaldalinConvert.ToDouble(tbLinksSum.Value));
    }

    public class TBLinksSum : ITBLinksSum
    {
        private readonly IList<ITBLink> _tbLinks;
        private readonly bool _useRange;
        /// <summary>
        /// Given by the caller, not computed here; Formula relies on the links being sorted, so the
        /// first and last links bound the range.
        /// </summary>
        private readonly bool _contiguous;
        public ITBLink SumTbLink { get; private set; }

        public TBLinksSum(IList<ITBLink> tbLinks, bool useRange, bool contiguous)
        {
            _tbLinks = tbLinks;
            _useRange = useRange;
            _contiguous = contiguous;
            if (_tbLinks.Count > 0)
            {
                // SumTbLink starts from the first link via TBLinkFactory.CopyTBLink, and Formula
                // later rewrites its range bounds.
                SumTbLink = TBLinkFactory.CopyTBLink(_tbLinks.First());
            }
            else
            {
                // An empty list throws here rather than producing an empty sum.
                throw new ArgumentNullException("tbLinks");
            }
        }

        public string Formula
        {
            get
            {
                var formula = string.Empty;
                // For a range we can just see if it's contiguous since we've specified
                // that the links are sorted.
                if (SumTbLink != null && _useRange && _contiguous && _tbLinks.Count > 1)
                {
                    // If this is a range, consolidate the list of links into a single
                    // link
                    switch (SumTbLink.LinkType)
                    {
                        // Example: contiguous groups 10, 11 and 12 give the sum link a start of 10
                        // and an end of 12.
                        case TBLinkType.Group:
                            (SumTbLink as GroupTBLink).GroupIndex.Start = _tbLinks.First().Target;
                            (SumTbLink as GroupTBLink).GroupIndex.End = _tbLinks.Last().Target;
                            break;
                        // Both the group and subgroup bounds come from the Start of the first and
                        // last links' indexes.
                        case TBLinkType.Subgroup:
                            (SumTbLink as SubgroupTBLink).GroupIndex.Start = (_tbLinks.First() as SubgroupTBLink).GroupIndex.Start;
                            (SumTbLink as SubgroupTBLink).GroupIndex.End = (_tbLinks.Last() as SubgroupTBLink).GroupIndex.Start;
                            (SumTbLink as SubgroupTBLink).SubgroupIndex.Start = (_tbLinks.First() as SubgroupTBLink).SubgroupIndex.Start;
                            (SumTbLink as SubgroupTBLink).SubgroupIndex.End = (_tbLinks.Last() as SubgroupTBLink).SubgroupIndex.Start;
                            break;
                        case TBLinkType.Account:
                            (SumTbLink as AccountTBLink).AccountIndex.Start = _tbLinks.First().Target;
                            (SumTbLink as AccountTBLink).AccountIndex.End = _tbLinks.Last().Target;
                            break;
                    }

                    // For link types outside the switch, no bounds are rewritten, so this is the
                    // formula of the link built from the first one.
                    formula = SumTbLink.Formula;
                }
                else if (_tbLinks.Count > 0)
                {
                    // Otherwise each link's formula is joined with "+", so A, B and C give
                    // "A+B+C".
                    formula = _tbLinks.Aggregate(formula,
                        (current, tbLink) =>
                            current + (string.IsNullOrEmpty(current)
                                ? tbLink.Formula
                                : string.Format("+{0}", tbLink.Formula)));
                }

                return formula;
            }
        }

        public object Value
        {
            get
            {
                // Value ignores the range setting and evaluates the full list of links.
                return TbLinkEvaluator.Evaluate(_tbLinks.ToList());
            }
        }
    }
}
