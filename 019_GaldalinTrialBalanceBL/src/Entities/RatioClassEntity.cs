/*
 * Wraps one ratio class row, exposing its id, abbreviation and description and resolving its
 * account class through the owning trial balance.
 */
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Entities
{
    using System.Linq;
    using Data.DataModels.TbBin;

    public class RatioClassEntity : IRatioClassEntity
    {
        public RatioClassEntity(ITrialBalanceEntity trialBalance, RatioClassDataModel dataModel)
        {
            _dataModel = dataModel;
            _trialBalance = trialBalance;
        }

        public int RatioClassIntId
        {
            get => _dataModel.RatioClassIntId;
        }

        public string Abbreviation
        {
            get => _dataModel.Abbreviation;
        }

        public string Description
        {
            get => _dataModel.Description;
        }

        public IAccountClassEntity AccountClass
        {
            // The account class is searched by AccountClassIntId in the trial balance's
            // AccountClasses on each read. The result is null when no class has that id.
            get =>
                _trialBalance.AccountClasses.FirstOrDefault(a => a.AccountClassIntId == _dataModel.AccountClassIntId);
        }

        private readonly RatioClassDataModel _dataModel;
        private readonly ITrialBalanceEntity _trialBalance;
    }
}
