/*
 * Exposes a FundTypeDataModel row as an IFundTypeEntity through read-only pass-through properties.
 * Unlike the fund and subtype entities, it keeps no trial balance and has no navigation
 * properties; those entities find it by FundTypeIntId.
 */
using Galdalin.TrialBalance.Data.DataModels.TbBin;
using Galdalin.TrialBalance.Infrastructure.BL.Entities;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Entities
{
    [Log]
    public class FundTypeEntity : IFundTypeEntity
    {
        #region Fields
        private readonly FundTypeDataModel _dataModel;
        #endregion

        #region Constructor
        /// <summary>
        /// dataModel is not checked; a null one fails on the first property read.
        /// </summary>
        public FundTypeEntity(FundTypeDataModel dataModel)
        {
            _dataModel = dataModel;
        }
        #endregion

        #region Data Fields
        public int FundTypeIntId { get { return _dataModel.FundTypeIntId; } }
        public string FundTypeIndex { get { return _dataModel.FundTypeIndex; } }
        public string Description { get { return _dataModel.Description; } }
        /// <summary>
        /// Bounds come back as stored strings without parsing or ordering checks.
        /// </summary>
        public string FundCharIdRangeStart { get { return _dataModel.FundCharIdRangeStart; } }
        public string FundCharIdRangeEnd { get { return _dataModel.FundCharIdRangeEnd; } }
        public int Sequence { get { return _dataModel.Sequence; } }
        #endregion
    }
}
