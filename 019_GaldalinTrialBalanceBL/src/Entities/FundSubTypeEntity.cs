/*
 * Exposes a FundSubTypeDataModel row as an IFundSubTypeEntity through read-only pass-through
 * properties. It links to its parent fund type by searching, by id, the trial balance passed to
 * the constructor.
 */
using System.Linq;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Infrastructure.BL.Entities;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Entities
{
    [Log]
    public class FundSubTypeEntity : IFundSubTypeEntity
    {
        #region Fields
        private readonly FundSubTypeDataModel _dataModel;
        private readonly ITrialBalanceEntity _trialBalance;
        #endregion

        #region Constructor
        /// <summary>
        /// Arguments are not checked; a null trial balance only fails when FundType is read.
        /// </summary>
        public FundSubTypeEntity(ITrialBalanceEntity trialBalance, FundSubTypeDataModel dataModel)
        {
            _dataModel = dataModel;
            _trialBalance = trialBalance;
        }
        #endregion

        #region Data Fields
        public int FundSubTypeIntId { get { return _dataModel.FundSubTypeIntId; } }
        public string FundSubTypeIndex { get { return _dataModel.FundSubTypeIndex; } }
        public string Description { get { return _dataModel.Description; } }
        /// <summary>
        /// The range bounds are returned as stored strings, with no parsing or checking that start
        /// precedes end.
        /// </summary>
        public string FundRangeStart { get { return _dataModel.FundRangeStart; } }
        public string FundRangeEnd { get { return _dataModel.FundRangeEnd; } }
        public int Sequence { get { return _dataModel.Sequence; } }
        #endregion

        #region Navigation Properties
        /// <summary>
        /// Unlike FundEntity, this has no holder, so every read scans FundTypes again. It yields
        /// null when no type carries the row's FundTypeIntId.
        /// </summary>
        public IFundTypeEntity FundType { get { return _trialBalance.FundTypes.FirstOrDefault(f => f.FundTypeIntId == _dataModel.FundTypeIntId); } }
        #endregion
    }
}
