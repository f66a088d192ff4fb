/*
 * Describes one prior period of a trial balance's binder. Number, name and abbreviation come from
 * the data model. Begin and end dates are worked out on first read and held in LazyProperty
 * fields, with DateTime.MinValue passed as the second argument.
 */
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.BL.Entities
{
    using System;
    using Data.DataModels.TbBin;
    using Infrastructure;
    using Galdalin.CommonLibrary.Infrastructure;

    public class PriorPeriodEntity : IPriorPeriodEntity
    {
        public PriorPeriodEntity(ITrialBalanceEntity trialBalance, PriorPeriodDataModel dataModel)
        {
            _trialBalance = trialBalance;
            _dataModel = dataModel;
        }

        public short PriorPeriodNo
        {
            get => _dataModel.PriorPeriodNo;
        }

        public string Name
        {
            get => _dataModel.Name;
        }

        public string Abbreviation
        {
            get => _dataModel.Abbreviation;
        }

        public DateTime BeginDate
        {
            get => _beginDate.Get(() =>
            {
                // Period number 0 takes the binder's current-period dates: CpbDate for the begin
                // date and CpeDate for the end date. Any other number asks AutoAppProxy for that
                // period's date string, using the binder guid and the period number.
                if (PriorPeriodNo == 0)
                {
                    return (DateTime)_trialBalance.Binder.CpbDate;
                }
                else
                {
                    // DateTime.Parse uses the current culture and throws FormatException if the
                    // returned string is not a date.
                    return DateTime.Parse(AutoAppProxy.PPBDATE(_trialBalance.BinderGuid, PriorPeriodNo)
                    );
                }
            }, DateTime.MinValue);
        }

        public DateTime EndDate
        {
            get => _endDate.Get(() =>
            {
                if (PriorPeriodNo == 0)
                {
                    return (DateTime)_trialBalance.Binder.CpeDate;
                }
                else
                {
                    return DateTime.Parse(AutoAppProxy.PPEDATE(_trialBalance.BinderGuid, PriorPeriodNo));
                }
            }, DateTime.MinValue);
        }

        private readonly ITrialBalanceEntity _trialBalance;
        private readonly PriorPeriodDataModel _dataModel;
        private readonly LazyProperty<DateTime> _endDate = new LazyProperty<DateTime>();
        private readonly LazyProperty<DateTime> _beginDate = new LazyProperty<DateTime>();
    }
}
