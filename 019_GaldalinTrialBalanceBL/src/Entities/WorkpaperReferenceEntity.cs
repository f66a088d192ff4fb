/*
 * Wraps a workpaper reference data model for one trial balance, resolving its account and column
 * by id from that trial balance and letting a request replace its note.
 */
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels.TbBin;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class WorkpaperReferenceEntity : IWorkpaperReferenceEntity
    {
        private readonly WorkPaperReferenceTextDataModel _dataModel;
        private readonly ITrialBalanceEntity _trialBalance;
        private readonly LazyProperty<IAccountEntity> _account = new LazyProperty<IAccountEntity>();

        public WorkpaperReferenceEntity(WorkPaperReferenceTextDataModel dataModel, ITrialBalanceEntity trialBalance)
        {
            _dataModel = dataModel;
            _trialBalance = trialBalance;
        }

        public IAccountEntity Account
        {
            get
            {
                // Matches AccountIntId against the trial balance's accounts and gives null when
                // none matches. The lookup is handed to the LazyProperty field rather than run
                // inline.
                return _account.Get(() => _trialBalance.Accounts.FirstOrDefault(a => a.AccountIntId == _dataModel.AccountIntId));
            }
        }

        public IColumnEntity Column
        {
            // The column is searched again on every read, comparing column Id with
            // BalanceTypePeriodMappingIntId, and is null if none matches.
            get { return _trialBalance.Columns.FirstOrDefault(c => c.Id == _dataModel.BalanceTypePeriodMappingIntId); }
        }

        public string Note
        {
            get { return _dataModel.Note; }
        }

        public void Handle(WpRefAddUpdateorDeleteRequest request)
        {
            // The note is written straight to the data model, so Note returns the new value at
            // once.
            _dataModel.Note = request.Note;
        }
    }
}
