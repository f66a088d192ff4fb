/*
 * Wraps an account-class data model so business code reads and writes its fields through this
 * entity. Every getter and setter forwards straight to the model passed to the constructor, so
 * writes land on that model and nothing is kept here.
 */
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class AccountClassEntity : IAccountClassEntity
    {
        readonly AccountClassDataModel _dataModel;

        public int AccountClassIntId
        {
            get { return _dataModel.AccountClassIntId; }
            set { _dataModel.AccountClassIntId = value; }
        }

        public short? AccountTypeIntId
        {
            get { return _dataModel.AccountTypeIntId; }
            set { _dataModel.AccountTypeIntId = value; }
        }

        public string Abbreviation
        {
            get { return _dataModel.Abbreviation; }
            set { _dataModel.Abbreviation = value; }
        }

        public string Description
        {
            get { return _dataModel.Description; }
            set { _dataModel.Description = value; }
        }

        public short Sequence
        {
            get { return _dataModel.Sequence; }
            set { _dataModel.Sequence = value; }
        }

        public AccountClassEntity(AccountClassDataModel dataModel)
        {
            // A null model is accepted here, and any later property access then throws a
            // NullReferenceException.
            this._dataModel = dataModel;
        }
    }
}
