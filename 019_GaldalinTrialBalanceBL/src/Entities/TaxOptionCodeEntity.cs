/*
 * Presents a tax option code data model as read-only values: the text and the per-entity-type
 * flags pass straight through, and the stored identifier and index become plain integers.
 */
using Galdalin.TrialBalance.Data.DataModels.Aoptx;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class TaxOptionCodeEntity : ITaxOptionCodeEntity
    {
        private readonly TaxOptionCodeDataModel _dataModel;

        public TaxOptionCodeEntity(TaxOptionCodeDataModel dataModel)
        {
            _dataModel = dataModel;
        }

        public string Code
        {
            get
            {
                return _dataModel.Code;
            }
        }

        public TaxOptionCodeDataModel DataModel
        {
            get { return _dataModel; }
        }

        public int Id
        {
            get
            {
                int id;
                // The stored Id is text. If it is null or not a valid integer, TryParse leaves id
                // at 0, so an unparseable Id reads as 0 and does not throw.
                int.TryParse(_dataModel.Id, out id);
                return id;
            }
        }

        public string Description
        {
            get
            {
                return _dataModel.Description;
            }
        }

        public bool CCorp
        {
            get
            {
                return _dataModel.CCorp;
            }
        }

        public bool SCorp
        {
            get
            {
                return _dataModel.SCorp;
            }

        }

        public bool Partnership
        {
            get
            {
                return _dataModel.Partnership;
            }
        }

        public bool Exempt
        {
            get
            {
                return _dataModel.Exempt;
            }

        }

        public bool Individual
        {
            get
            {
                return _dataModel.Individual;
            }
        }

        public int Index
        {
            get
            {
                // A missing Index comes back as 0 through GetValueOrDefault, so callers cannot
                // tell it apart from a stored 0.
                var index = _dataModel.Index;
                return index.GetValueOrDefault();
            }
        }
    }
}
