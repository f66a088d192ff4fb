/*
 * Wraps a trial-balance column data model and resolves related entities from the owning trial
 * balance: the balance type by BalanceId, the prior period (renumbered for some consolidated
 * columns) and, for formula columns, the columns whose Ids are the formula's first and second
 * parameters. Each derived lookup is cached in a LazyProperty on first read. Handle overwrites the
 * data model from an update request and resets every cache, so the next read resolves against the
 * new values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Aspects;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.BL.TBLink;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Entities
{
    [TbLogExceptions, InjectProperty, TrialBalanceComponent]
    public class ColumnEntity : IColumnEntity
    {
        public const string LeftWpRefFormula = "1";
        public const string RightWpRefFormula = "2";
        /// <summary>
        /// VarianceType matches these with StartsWith, so a formula such as "PDIFF(...)" gives
        /// Percent.
        /// </summary>
        public const string DollarFormula = "DDIFF";
        public const string DollarAbsoluteFormula = "ADDIFF";
        public const string PercentFormula = "PDIFF";
        public const string PercentAbsoluteFormula = "APDIFF";

        private readonly ColumnDataModel _dataModel;
        private readonly ITrialBalanceEntity _trialBalance;
        /// <summary>
        /// These caches are filled on first read and cleared only by Handle.
        /// </summary>
        private readonly LazyProperty<IBalanceTypeEntity> _balanceType = new LazyProperty<IBalanceTypeEntity>();
        private readonly LazyProperty<IPriorPeriodEntity> _priorPeriod = new LazyProperty<IPriorPeriodEntity>();
        private readonly LazyProperty<IColumnEntity> _sumOfBetween = new LazyProperty<IColumnEntity>();
        private readonly LazyProperty<IColumnEntity> _and = new LazyProperty<IColumnEntity>();

        public ColumnEntity(ITrialBalanceEntity trialBalance, ColumnDataModel dataModel)
        {
            // The data model is stored by reference and modified in place by Handle.
            _dataModel = dataModel;
            _trialBalance = trialBalance;
        }

        public ITrialBalanceEntity TrialBalance => _trialBalance;

        public short Id => _dataModel.Id;

        public short? ReferencedId => _dataModel.ReferencedId;

        public IBalanceTypeEntity BalanceType => _balanceType.Get(() => _trialBalance.BalanceTypes.FirstOrDefault(b => b.BalanceTypeIntId == _dataModel.BalanceId));

        public short? PriorPeriodNumber => _dataModel.PriorPeriodNumber;

        public IPriorPeriodEntity PriorPeriod => _priorPeriod.Get(() =>
        {
            // Lifted comparisons make a null PriorPeriodNumber fail both tests. For a consolidated
            // column above 36, the number is replaced by the column's rank among columns sharing
            // its ReferencedId. For example, 11002 with one sibling at 11001 gives 1 + 1 = 2.
            // Numbers from 37 to 10999, or a null ReferencedId, leave 0.
            if (_trialBalance.IsConsolidated && PriorPeriodNumber > 36)
            {
                var realPriorPeriodNumber = 0;
                if (ReferencedId != null && PriorPeriodNumber != null && PriorPeriodNumber >= 11000)
                    realPriorPeriodNumber = _trialBalance.Columns.Count(c => c.ReferencedId == ReferencedId && c.PriorPeriodNumber < PriorPeriodNumber) + 1;

                return _trialBalance.PriorPeriods.FirstOrDefault(p => p.PriorPeriodNo == realPriorPeriodNumber);
            }
            return _trialBalance.PriorPeriods.FirstOrDefault(p => p.PriorPeriodNo == _dataModel.PriorPeriodNumber);
        });

        public string Description => _dataModel.Description;

        public string Abbreviation => _dataModel.Abbreviation;

        public string Formula => _dataModel.Formula;

        /// <summary>
        /// True when either formula operand resolves to an existing column, so reading this forces
        /// both lazy lookups.
        /// </summary>
        public bool IsCalculated => SumOfBetween != null || And != null;

        public VarianceType VarianceType
        {
            get
            {
                // Only variance balance types carry a variance type, and a formula matching none
                // of the four prefixes falls through to None.
                if (BalanceType.Category == BalanceTypeCategory.Variance)
                {
                    if (Formula.StartsWith(DollarFormula))
                        return VarianceType.Dollar;
                    if (Formula.StartsWith(DollarAbsoluteFormula))
                        return VarianceType.DollarAbsolute;
                    if (Formula.StartsWith(PercentFormula))
                        return VarianceType.Percent;
                    if (Formula.StartsWith(PercentAbsoluteFormula))
                        return VarianceType.PercentAbsolute;
                }
                return VarianceType.None;
            }
        }

        public IColumnEntity SumOfBetween => _sumOfBetween.Get(() =>
        {
            if (!IsPotentiallyCalculated)
                return null;

            // The first formula parameter is read as a column Id and cast to short. If no column
            // has that Id, the result is null and stays cached until Handle resets it.
            var sumOfBetween = _trialBalance.Columns.FirstOrDefault(c => c.Id == (short) FormulaHelper.GetParameterAsInt(Formula, 1));
            return sumOfBetween;
        });

        public IColumnEntity And => _and.Get(() =>
        {
            if (!IsPotentiallyCalculated)
                return null;

            // Same lookup as SumOfBetween, but it uses the second formula parameter.
            var and = _trialBalance.Columns.FirstOrDefault(c => c.Id == (short) FormulaHelper.GetParameterAsInt(Formula, 2));
            return and;
        });

        /// <summary>
        /// A formula column needs an opening parenthesis in its formula, a balance type that allows
        /// calculation, and no positive prior period number. Column 3 is excluded unless the trial
        /// balance is a write-up or consolidated.
        /// </summary>
        private bool IsPotentiallyCalculated => Formula.Contains("(")
            && BalanceType.CanBeCalculated
            && (PriorPeriod == null || PriorPeriod.PriorPeriodNo <= 0)
            && !(Id == 3 && !TrialBalance.IsWriteUp && !TrialBalance.IsConsolidated);

        public IColumnEntity PriorYearColumn => PriorPeriodColumns.FirstOrDefault(c => c.PriorPeriodNumber ==
                (c.PriorPeriodNumber + TrialBalance.Binder.PeriodSequenceType == PeriodType.Annual ? 1
                : TrialBalance.Binder.PeriodSequenceType == PeriodType.Semiannual ? 2
                : TrialBalance.Binder.PeriodSequenceType == PeriodType.Quarterly ? 4
                : TrialBalance.Binder.PeriodSequenceType == PeriodType.Monthly ? 12 : 1)
                );

        /// <summary>
        /// Selects columns with the same BalanceType and a positive prior period number. A null
        /// number fails the comparison and is left out, and this column is included when it
        /// qualifies.
        /// </summary>
        public IEnumerable<IColumnEntity> PriorPeriodColumns => _trialBalance.Columns.Where(c => c.BalanceType == BalanceType && c.PriorPeriodNumber > 0);

        public void Handle(ColumnUpdateRequest request)
        {
            _dataModel.ReferencedId = request.ReferencedId;
            _dataModel.BalanceId = request.BalanceTypeId;
            _dataModel.PriorPeriodNumber = request.PriorPeriodNumber;
            _dataModel.Abbreviation = request.Abbreviation;
            _dataModel.Description = request.Description;
            _dataModel.Formula = request.Formula;

            // Every cached lookup depends on fields just overwritten, so all four are reset.
            // Cached lookups held by other columns are not reset here.
            _balanceType.Reset();
            _priorPeriod.Reset();
            _sumOfBetween.Reset();
            _and.Reset();
        }
    }
}
