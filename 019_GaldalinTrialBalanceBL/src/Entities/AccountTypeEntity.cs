/*
 * Presents an account type's data model as a read-only entity. Id, Name and Description are each
 * read from the wrapped model on every access, and nothing here changes the model.
 */
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class AccountTypeEntity : IAccountTypeEntity
    {
        readonly AccountTypeDataModel _dataModel;

        public AccountTypeEntity(AccountTypeDataModel dataModel)
        {
            this._dataModel = dataModel;
        }

        public short Id
        {
            // Id is the model's AccountTypeIntId under a shorter name.
            get { return _dataModel.AccountTypeIntId; }
        }

        public string Name
        {
            get { return _dataModel.Name; }
        }

        public string Description
        {
            get { return _dataModel.Description; }
        }
    }
}
