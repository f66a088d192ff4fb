/*
 * Deletes one write-up journal type from a trial balance after the user confirms, keeping the
 * database, the in-memory trial balance and the quick-link update list in step. Handle validates
 * first, then loads quick-update info for the trial balance's workpaper and queues the journal
 * type, runs UpdateDatabase and then UpdateEntity, and calls CommitUpdate last. Each step looks
 * the trial balance up again from the context and throws if it is missing. A failed validation
 * still returns RequestResult.Handled, so the result alone does not show whether anything was
 * deleted.
 */
using System;
using System.Linq;
using Galdalin.CommonLibrary.Aspects;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.TrialBalance.BL.TBTaxLink;
using Galdalin.TrialBalance.Data.Requests.WriteupJournal;
using Galdalin.TrialBalance.Infrastructure;
using static Galdalin.TrialBalance.Infrastructure.GlobalEnums;
using Microsoft.VisualBasic;

namespace Galdalin.TrialBalance.BL.Models.WriteupJournal
{
    [GaldalinMethodLogger]
    public class WriteupJournalTypeDeleteRequestHandler : IRequestHandler
    {
        private readonly IErrorHandler _errorHandler;
        private readonly IContext _context;
        private readonly ITBQuickLinkUpdate _quickLinkUpdate;

        public WriteupJournalTypeDeleteRequestHandler(IContext context, IErrorHandler errorHandler, ITBQuickLinkUpdate quickLinkUpdate)
        {
            _context = context;
            _errorHandler = errorHandler;
            _quickLinkUpdate = quickLinkUpdate;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // A non-null request of another type becomes null through the as cast, so the typed
            // overload throws ArgumentNullException for it.
            return Handle(request as WriteupJournalTypeDeleteRequest);
        }

        public RequestResult Handle(WriteupJournalTypeDeleteRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // Validate shows its own messages; the last-journal case, a declined confirmation or a
            // stopping quick-link check all end here with no change made.
            if (!Validate(request))
            {
                return RequestResult.Handled;
            }

            var tb = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);
            if (tb == null)
            {
                throw new Exception("Trial Balance not found");
            }

            // The quick-link state is loaded and the type queued before the changes, so
            // CommitUpdate at the end covers this journal type.
            _quickLinkUpdate.LoadQuickUpdateInfo(request.BinderGuid, tb.WorkpaperGuid);
            _quickLinkUpdate.AddWriteupJournalEntryTypeToUpdateList(request.JournalTypeId);

            // The database row is removed first; the in-memory model is then updated from the same
            // request and the context time stamp moved.
            UpdateDatabase(request);

            UpdateEntity(request);

            _quickLinkUpdate.CommitUpdate();

            return RequestResult.Handled;
        }

        public virtual void UpdateEntity(WriteupJournalTypeDeleteRequest request)
        {
            var tb = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);
            if (tb == null)
            {
                throw new Exception("Trial Balance not found");
            }

            tb.Handle(request);
            _context.UpdateTimeStamp();
        }

        public virtual void UpdateDatabase(WriteupJournalTypeDeleteRequest request)
        {
            var tb = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);
            if (tb == null)
            {
                throw new Exception("Trial Balance not found");
            }

            var dataRequest = new WriteupJournalTypeDeleteDataRequest
            {
                TrialBalanceIntId = tb.DataModel.TrialBalanceIntId, 
                JournalTypeId = request.JournalTypeId
            };
            // The data layer is keyed by the integer trial balance id rather than the GUIDs
            // carried by the business request.
            _context.TBDataContext.RequestSink.Handle(dataRequest);
        }

        public virtual bool Validate(WriteupJournalTypeDeleteRequest request)
        {
            var tb = _context.GetTrialBalance(request.BinderGuid, request.TrialBalanceGuid);
            if (tb == null)
            {
                throw new Exception("Trial Balance not found");
            }

            var journals = tb.WriteUpJournalTypes.ToList();
            if (!journals.Any())
            {
                throw new Exception("No journal in this trial balance");
            }
            // A trial balance must keep at least one journal type; with exactly one, the user gets
            // an information box and nothing is deleted.
            if (journals.Count == 1)
            {
                _errorHandler.DisplayMessageBox(MessageId.WriteUpJournalCannotDeleteLastJournal, MsgBoxStyle.Information);
                return false;
            }

            // Only a Yes answer proceeds; any other return value from the message box stops the
            // delete.
            if (_errorHandler.DisplayMessageBox(MessageId.DeleteWriteUpJournalConfirm, MsgBoxStyle.YesNo) != (int)MsgBoxResult.Yes)
            {
                return false;
            }

            var result = _quickLinkUpdate.CheckCriteria();
            // Both Continue and Cancel let the delete go on; any other result from CheckCriteria
            // stops it.
            if (result != EnumMessageResult.Continue && result != EnumMessageResult.Cancel)
            {
                return false;
            }

            return true;
        }
    }
}
