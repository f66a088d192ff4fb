/*
 * Wraps a TaxLineDataModel as a read-only ITaxLineEntity whose properties read the model on each
 * access and replace nulls with fixed defaults. Text fields default to an empty string, most
 * numbers default to 0, SignFactor defaults to 1, and the M3 type defaults to NotApplicable.
 */
using System;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.Data.DataModels.Aoptx;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class TaxLineEntity : ITaxLineEntity
    {
        private readonly TaxLineDataModel _dataModel;

        public TaxLineEntity(TaxLineDataModel dataModel)
        {
            _dataModel = dataModel;
        }

        public TaxLineDataModel DataModel => _dataModel;
        public string Index => _dataModel.Index;
        public string Description => _dataModel.Description;
        public int TaxEntityId => _dataModel.TaxEntityId;
        public string TaxCode => _dataModel.TaxCode ?? string.Empty;
        public string QuikLinkCode => _dataModel.QuiklinkCode ?? string.Empty;
        public string AccountType => _dataModel.AccountType ?? string.Empty;
        public int AccountClassId => _dataModel.AccountClassId ?? 0;
        public bool Detail => _dataModel.Detail;
        /// <summary>
        /// Unlike the other numeric fields, a missing SignFactor becomes 1 rather than 0.
        /// </summary>
        public short SignFactor => _dataModel.SignFactor ?? 1;
        public int PropertyNumber => _dataModel.PropertyNumber ?? 0;
        /// <summary>
        /// PropertyType is read from the model's GroupType field.
        /// </summary>
        public string PropertyType => _dataModel.GroupType ?? string.Empty;

        /// <summary>
        /// Both a null DefaultM3 and a number with no declared M3Type member yield NotApplicable.
        /// The Enum.IsDefined check keeps an undeclared value from being cast into the enum.
        /// </summary>
        public M3Type DefaultM3Type
        {
            get
            {
                M3Type returnValue = M3Type.NotApplicable;
                if (null != _dataModel.DefaultM3 && Enum.IsDefined(typeof(M3Type), _dataModel.DefaultM3.Value))
                {
                    returnValue = (M3Type) _dataModel.DefaultM3.Value;
                }

                return returnValue;
            }
        }

        public string OptionCode => _dataModel.OptionCode ?? string.Empty;

        public short RecordFormat => _dataModel.RecordFormat ?? (short) 0;
        public int Sequence => _dataModel.Sequence ?? 0;
    }
}
