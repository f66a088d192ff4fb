/*
 * Presents the writeup journal types of one binder and trial balance for editing in an attached
 * view. RefreshView loads the types through the queries, translates each one to a row view model
 * and hands a fresh WriteupJournalTypesViewModel to the view. Edits to the current row are
 * validated and saved at once through the context's request sink, and deletions go through the
 * same sink. AttachView has to run before RefreshView, and most members read
 * ViewModel.CurrentJournalType, so they expect a row to be selected.
 */
using System.Collections.Generic;
using System.Linq;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Models.WriteupJournal;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.WriteupJournalEntryDetails
{
    public class WriteupJournalTypesPresenter : IWriteupJournalTypesPresenter
    {
        private readonly BinderGuid _binderGuid;
        private readonly IContext _context;
        private readonly IWriteupJournalQueries _queries;
        private IWriteupJournalTypesView _view;
        private readonly ITranslateWriteUpJournalModels _translator;
        private readonly TrialBalanceGuid _trialBalanceGuid;
        private readonly IValidateWriteupJournalTypes _validator;

        /// <summary>
        /// Starts empty from the constructor, so JournalTypes stays null until RefreshView runs.
        /// </summary>
        public WriteupJournalTypesViewModel ViewModel { get; private set; }

        public WriteupJournalTypesPresenter(
            BinderGuid binderGuid,
            TrialBalanceGuid trialBalanceGuid,
            IWriteupJournalQueries queries,
            ITranslateWriteUpJournalModels translator,
            IContext context,
            IValidateWriteupJournalTypes validator
        )
        {
            _binderGuid = binderGuid;
            _trialBalanceGuid = trialBalanceGuid;
            _queries = queries;
            _translator = translator;
            _context = context;
            _validator = validator;
            ViewModel = new WriteupJournalTypesViewModel();
        }

        public void RefreshView()
        {
            // The new view model is given to the view before it is filled; the view holds the same
            // reference, so it shows the list set below when refreshed.
            ViewModel = new WriteupJournalTypesViewModel();
            _view.ViewModel = ViewModel;
            ViewModel.CurrentJournalType = null;
            var journalTypes = _queries.GetAllJournalTypes(_binderGuid, _trialBalanceGuid);
            ViewModel.JournalTypes = journalTypes
                .Select(j => _translator.ToViewModel(j))
                .ToList();
            _view.RefreshView();
        }

        public ValidationResult ValidateJournalType()
        {
            // With no row selected there is nothing to check, so a default result is returned.
            if (ViewModel.CurrentJournalType == null)
            {
                return (new ValidationResult());
            }
            var model = WriteupJournalTypeRequestModel();
            var result = _validator.Validate(model);
            return (result);
        }

        /// <summary>
        /// Checks a proposed value against the current row's other fields; like the description
        /// check, it needs CurrentJournalType to be set or building the model throws.
        /// </summary>
        public ValidationResult ValidateAbbreviation(string value)
        {
            var model = WriteupJournalTypeRequestModel();
            return _validator.ValidateAbbreviation(model, value);
        }

        public ValidationResult ValidateDescription(string value)
        {
            var model = WriteupJournalTypeRequestModel();
            return _validator.ValidateDescription(model, value);
        }

        /// <summary>
        /// Each edit to the abbreviation or name saves the row straight away.
        /// </summary>
        public void CurrentAbbreviationChanged()
        {
            SaveWriteupJournalType();
        }

        public void CurrentNameChanged()
        {
            SaveWriteupJournalType();
        }

        public void DeleteWriteupJournalType()
        {
            // Only a row that already has an Id is deleted through the request sink; a row that
            // was never saved is just dropped from the list.
            if (ViewModel.CurrentJournalType.Id is int)
            {
                var request = new WriteupJournalTypeDeleteRequest {
                    BinderGuid = _binderGuid,
                    TrialBalanceGuid = _trialBalanceGuid,
                    JournalTypeId = ViewModel.CurrentJournalType.Id.Value
                };
                _context.RequestSink.Handle(request);
            }
            ViewModel.JournalTypes.Remove(ViewModel.CurrentJournalType);
            ViewModel.CurrentJournalType = null;
            // Reloading replaces the local list with what the queries return.
            RefreshView();
        }

        public void AttachView(IWriteupJournalTypesView view)
        {
            _view = view;
        }

        private WriteupJournalTypeRequestModel WriteupJournalTypeRequestModel()
        {
            return new WriteupJournalTypeRequestModel {
                BinderGuid = _binderGuid,
                TrialBalanceGuid = _trialBalanceGuid,
                JournalTypeId = ViewModel.CurrentJournalType.Id,
                Abbreviation = ViewModel.CurrentJournalType.Abbreviation,
                Description = ViewModel.CurrentJournalType.Name
            };
        }

        public void SaveWriteupJournalType()
        {
            if (ViewModel.CurrentJournalType == null)
            {
                throw new System.Exception("current journal type set");
            }
            var model = new WriteupJournalTypeRequestModel {
                BinderGuid = _binderGuid,
                TrialBalanceGuid = _trialBalanceGuid,
                JournalTypeId = ViewModel.CurrentJournalType.Id,
                Abbreviation = ViewModel.CurrentJournalType.Abbreviation,
                Description = ViewModel.CurrentJournalType.Name
            };
            var validationResult = _validator.Validate(model);
            // An invalid row is left unsaved, and no error is raised.
            if (! validationResult.IsValid)
            {
                return;
            }
            var journalTypeSaveRequest = new WriteupJournalTypeSaveRequest {
                JournalType = model
            };
            _context.RequestSink.Handle(journalTypeSaveRequest);
            // A new row takes the Id returned by the save request, so later saves of the same row
            // send that Id instead of null.
            if ((ViewModel.CurrentJournalType.Id == null)
                    && (journalTypeSaveRequest.Results.NewJournalTypeId is int))
            {
                ViewModel.CurrentJournalType.Id = journalTypeSaveRequest.Results.NewJournalTypeId;
            }
        }

        /// <summary>
        /// True only when a row is selected and both its abbreviation and name are null or empty.
        /// </summary>
        public bool IsRowEmpty()
        {
            return 
                        ViewModel.CurrentJournalType != null
                        && string.IsNullOrEmpty(ViewModel.CurrentJournalType.Abbreviation)
                        && string.IsNullOrEmpty(ViewModel.CurrentJournalType.Name)
                            ;
        }



        public void Closing()
        {
            // Throws if no row is selected; the Id may still be null for a row that was never
            // saved.
            SelectedJournalTypeId = ViewModel.CurrentJournalType.Id;
        }

        public int? SelectedJournalTypeId {get;set;}
    }
}
