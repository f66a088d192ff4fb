/*
 * Wraps a balance-type data model read-only, converting its stored category id to the
 * BalanceTypeCategory enum and deriving from that category whether the type can be calculated.
 */
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class BalanceTypeEntity : IBalanceTypeEntity
    {
        /// <summary>
        /// Every property reads through this model on each access; nothing is cached.
        /// </summary>
        private readonly BalanceTypeDataModel _dataModel;

        public BalanceTypeEntity(BalanceTypeDataModel dataModel)
        {
            _dataModel = dataModel;
        }

        public short BalanceTypeIntId => _dataModel.BalanceTypeIntId;

        public string Name => _dataModel.Name;

        public string Abbreviation => _dataModel.Abbreviation;

        /// <summary>
        /// The cast succeeds even for ids with no named enum member, producing an unnamed value.
        /// </summary>
        public BalanceTypeCategory Category => (BalanceTypeCategory)_dataModel.CategoryIntId;

        public string TableName => _dataModel.TableName;

        public string TableColumnName => _dataModel.TableColumnName;

        public string ViewName => _dataModel.ViewName;

        public string ViewColumnName => _dataModel.ViewColumnName;

        public string Formula => _dataModel.Formula;

        public string TableColumnFormula => _dataModel.TableColumnFormula;

        /// <summary>
        /// True only for these three categories; any other category, including an unnamed cast
        /// value, gives false.
        /// </summary>
        public bool CanBeCalculated => Category == BalanceTypeCategory.Balance
                                            || Category == BalanceTypeCategory.Variance
                                            || Category == BalanceTypeCategory.Consolidated;
    }
}
