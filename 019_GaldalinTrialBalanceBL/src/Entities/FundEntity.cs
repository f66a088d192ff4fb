/*
 * Wraps a FundDataModel row as an IFundEntity, passing its stored columns straight through
 * read-only properties. The row holds only integer ids for its fund type and subtype. Those ids
 * are resolved into entities by searching the FundTypes and FundSubTypes collections of the trial
 * balance given to the constructor.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Infrastructure.BL.Entities;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Entities
{
    [Log]
    public class FundEntity : IFundEntity
    {
        #region Fields
        private readonly FundDataModel _dataModel;
        private readonly ITrialBalanceEntity _trialBalance;

        /// <summary>
        /// Holders for the resolved type and subtype; each getter below hands its lookup to Get as
        /// a delegate instead of running the search itself.
        /// </summary>
        private readonly LazyProperty<IFundTypeEntity> _fundType = new LazyProperty<IFundTypeEntity>();
        private readonly LazyProperty<IFundSubTypeEntity> _fundSubType = new LazyProperty<IFundSubTypeEntity>();
        #endregion

        #region Constructor
        /// <summary>
        /// Neither argument is checked. A null data model fails on the first property read; a null
        /// trial balance fails only when FundType or FundSubType is read.
        /// </summary>
        public FundEntity(ITrialBalanceEntity trialBalance, FundDataModel dataModel)
        {
            _dataModel = dataModel;
            _trialBalance = trialBalance;
        }
        #endregion

        #region IFundEntity Members
        public int FundIntId { get { return _dataModel.FundIntId; } }
        public string FundCharId { get { return _dataModel.FundCharId; } }
        public string Description { get { return _dataModel.Description; } }
        public int Sequence { get { return _dataModel.Sequence; } }
        public DateTime CreatedDtTm { get { return _dataModel.CreatedDtTm; } }
        /// <summary>
        /// Matches the row's FundTypeIntId against the trial balance's fund types. FirstOrDefault
        /// gives null when no type has that id, e.g. id 7 with only types 1 to 5 loaded. If ids
        /// repeat, it takes the first match.
        /// </summary>
        public IFundTypeEntity FundType { get { return _fundType.Get(() => _trialBalance.FundTypes.FirstOrDefault(ft => ft.FundTypeIntId == _dataModel.FundTypeIntId)); } }
        /// <summary>
        /// Same lookup by FundSubTypeIntId over FundSubTypes, with the same null-on-no-match
        /// result.
        /// </summary>
        public IFundSubTypeEntity FundSubType { get { return _fundSubType.Get(() => _trialBalance.FundSubTypes.FirstOrDefault(fst => fst.FundSubTypeIntId == _dataModel.FundSubTypeIntId)); } }
        #endregion
    }
}
