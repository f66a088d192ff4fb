/*
 * Drives a journal-entry editing form. It builds a JournalEntryDetailsViewModel from the model's
 * trial balance and journal entry, hands it to the view, and reacts to the view's change events by
 * updating that view model and the model. Line edits arrive through the Lines BindingList's
 * ListChanged event and are routed to HandleLinesAdd and HandleLinesColumnUpdate. Validation and
 * saving are sent as request objects to the entity context's RequestSink, which fills each
 * request's Result. The shared state is _viewModel: it is null while RefreshView builds, and the
 * commands that use it without a null check need RefreshView to have run first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Enums;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.BL.Office.JournalEntries;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.MVP.JournalEntryDetail.ViewModel;
using Galdalin.TrialBalance.UI.MVP.Orchestrators;
using Galdalin.TrialBalance.UI.MVP.Presenters;
using Galdalin.TrialBalance.UI.MVP.Views;

namespace Galdalin.TrialBalance.UI.MVP.JournalEntryDetail
{
	public class JournalEntryDetailsPresenter : GenericBasePresenter<IJournalEntryDetailsModel, IJournalEntryDetailsView>, IDisposable
	{
		/// <summary>
		/// The view model currently bound to the view. It is set to null at the start of each
		/// RefreshView and assigned only at the end, so the guarded handlers ignore events raised
		/// while the view rebinds.
		/// </summary>
		private JournalEntryDetailsViewModel _viewModel;
		private readonly IContext _entityContext;
		private readonly IErrorHandler _errorHandler;
		private readonly IJournalEntryLinks _journalEntryLinks;
		/// <summary>
		/// When true, the trial balance picker is disabled, and the flag is copied into the view
		/// model as IsLaunchedFromSummary.
		/// </summary>
		private readonly bool _launchedFromSummary;
		/// <summary>
		/// Cleared only while a link's evaluated amount is written into a line. This stops those
		/// Debit/Credit writes from wiping the Link the way a user edit does in
		/// HandleLinesColumnUpdate.
		/// </summary>
		private bool _deleteLinkOnDebitOrCreditUpdate = true;
		/// <summary>
		/// Form id passed to Localizer.GetFormText for the caption of the paste error message.
		/// </summary>
		private const int FormId = 2100;

		#region Constructors and Disposer

		public JournalEntryDetailsPresenter(
			ICommandContext commandContext,
			IJournalEntryDetailsModel model,
			IJournalEntryDetailsView view,
			IContext entityContext,
			IErrorHandler errorHandler,
			IJournalEntryLinks journalEntryLinks,
			bool launchedFromSummary)
			: base(commandContext, model, view)
		{
			_entityContext = entityContext;
			_errorHandler = errorHandler;
			_journalEntryLinks = journalEntryLinks;
			_launchedFromSummary = launchedFromSummary;
		}

		/// <summary>
		/// Disposes only the model; the view and the injected context, error handler and link
		/// service are not disposed here.
		/// </summary>
		public void Dispose()
		{
			if (Model != null)
			{
				Model.Dispose();
			}
		}

		#endregion Constructors

		#region View Refresh

		public void RefreshView()
		{
			// _viewModel must be null until the new view model is fully bound. Otherwise handlers
			// fired by View.RefreshView would act on the old view model.
			_viewModel = null;

			var viewModel = new JournalEntryDetailsViewModel();
			RefreshViewModel(viewModel);

			View.ViewModel = viewModel;
			View.RefreshView();

			_viewModel = viewModel;
		}

		/// <summary>
		/// IsChanged is cleared after the header fields are filled, so setting them here leaves the
		/// entry unmarked. The line list is built only after that reset.
		/// </summary>
		public void RefreshViewModel(JournalEntryDetailsViewModel viewModel)
		{
			RefreshViewModel_TrialBalance(viewModel);
			RefreshViewModel_Accounts(viewModel);
			RefreshViewModel_JournalEntryType(viewModel);
			RefreshViewModel_JournalEntryNumber(viewModel);
			RefreshViewModel_Description(viewModel);
			RefreshViewModel_WorkpaperReference(viewModel);
			RefreshViewModel_RollForwardSettings(viewModel);
			RefreshViewModel_M3Types(viewModel);
			viewModel.IsChanged = false;

			RefreshViewModel_Lines(viewModel);

			viewModel.IsNew = Model.JournalEntry == null;
			viewModel.IsLaunchedFromSummary = _launchedFromSummary;
		}

		public void RefreshViewModel_TrialBalance(JournalEntryDetailsViewModel viewModel)
		{
			// Lists only workpapers not in the trash, ordered by Index then Name. The selection is
			// matched by WorkpaperGuid and stays null if the model's trial balance is not in that
			// list.
			viewModel.TrialBalances = CommandContext.Binder
				.GetTrialBalanceWorkpapers()
				.Where(tb => !tb.IsTrash)
				.OrderBy(tb => tb.Index)
				.ThenBy(tb => tb.Name)
				.Select(tb => new TrialBalanceViewModel(tb))
				.ToList();
			viewModel.TrialBalance = viewModel.TrialBalances.FirstOrDefault(tbvm => tbvm.WorkpaperGuid == Model.TrialBalance.WorkpaperGuid);
			viewModel.IsReadOnly = Model.IsTrialBalanceReadOnly;
			viewModel.TrialBalanceEnabled = !_launchedFromSummary;
		}

		public void RefreshViewModel_Accounts(JournalEntryDetailsViewModel viewModel)
		{
			// Accounts are ordered by AccountCharNo. The view model's Accounts list is what
			// HandleLinesColumnUpdate and GetPastedLines look accounts up in.
			viewModel.Accounts = Model.TrialBalance.Accounts
				.OrderBy(a => a.AccountCharNo)
				.Select(a => new AccountViewModel(a))
				.ToList();

			viewModel.AccountsEnabled = !Model.IsTrialBalanceReadOnly;
		}

		public void RefreshViewModel_JournalEntryType(JournalEntryDetailsViewModel viewModel)
		{
			//Add existing journal entries
			viewModel.JournalEntryTypes = new List<JournalEntryTypeViewModel>();
			// Offers only adjusting-entry columns that appear in at least one of the trial
			// balance's views, ordered by column Id. Column 2 is dropped when write-up entries
			// already exist or the trial balance is neither consolidated nor write-up. For
			// example, a plain trial balance with no write-up entries never offers column 2.
			viewModel.JournalEntryTypes.AddRange(
				Model.TrialBalance.Columns
				.Where(c => c.BalanceType.Category == BalanceTypeCategory.AdjustingEntries 
					&& Model.TrialBalance.Tbviews.SelectMany(v => v.ViewColumns).Any(vc => vc.Column.Id == c.Id)
					&& !(c.Id == 2 
						&& (Model.TrialBalance.WriteUpJournalEntries.Any() || !(Model.TrialBalance.IsConsolidated || Model.TrialBalance.IsWriteUp))))
					.OrderBy(c => c.Id)
					.Select(c => new JournalEntryTypeViewModel(c))
				.ToList());
			//Add fake je type for Proposed Journal Entries
			viewModel.JournalEntryTypes.Add(new JournalEntryTypeViewModel(9998, "Proposed Journal Entries"));
			// An existing entry's own type must be among those offered. A new entry takes the
			// model's requested type if it is listed, else the first item; the list is never empty
			// because the 9998 item is always appended.
			viewModel.JournalEntryType = Model.JournalEntry != null
				? viewModel.JournalEntryTypes.First(t => t.Id == Model.JournalEntry.JournalEntryType.JournalEntryTypeIntId)
				: (Model.JournalEntryType == null 
					? viewModel.JournalEntryTypes.First()
					: viewModel.JournalEntryTypes.FirstOrDefault(t => t.Id == Model.JournalEntryType.JournalEntryTypeIntId) 
						?? viewModel.JournalEntryTypes.First());

			viewModel.JournalEntryTypeEnabled = !Model.IsTrialBalanceReadOnly;
			// IsM3Applicable follows the selected type. HandleJournalEntryTypeChanged recomputes
			// it when the user picks another type.
			viewModel.IsM3Applicable = IsM3Applicable(viewModel.JournalEntryType.Id);
		}

		public void RefreshViewModel_JournalEntryNumber(JournalEntryDetailsViewModel viewModel)
		{
			// A new entry gets the highest existing number plus one, with 9876 excluded from the
			// maximum. If that maximum is 9875, it is bumped so the result skips 9876. E.g.
			// numbers {1, 5} give 6, {9875} gives 9877, and no entries gives 0 + 1 = 1 through
			// DefaultIfEmpty.
			var max = Model.TrialBalance.JournalEntries.Where(je => je.JournalEntryNo != 9876).Select(je => je.JournalEntryNo).DefaultIfEmpty().Max();
			if (max == 9875)
			{
				max++;
			}
			viewModel.JournalEntryNumber = Model.JournalEntry == null
				? max + 1
				: Model.JournalEntry.JournalEntryNo;

			viewModel.JournalEntryNumberEnabled = !Model.IsTrialBalanceReadOnly;
		}

		public void RefreshViewModel_Description(JournalEntryDetailsViewModel viewModel)
		{
			viewModel.Description = Model.JournalEntry == null
				? string.Empty
				: Model.JournalEntry.Description;

			viewModel.DescriptionEnabled = !Model.IsTrialBalanceReadOnly;
		}

		public void RefreshViewModel_WorkpaperReference(JournalEntryDetailsViewModel viewModel)
		{
			viewModel.WorkpaperReference = Model.JournalEntry == null
				? string.Empty
				: Model.JournalEntry.WorkpaperReference;

			viewModel.WorkpaperReferenceEnabled = !Model.IsTrialBalanceReadOnly;
		}

		public void RefreshViewModel_RollForwardSettings(JournalEntryDetailsViewModel viewModel)
		{
			viewModel.RollForwardSettingEnabled = !Model.IsTrialBalanceReadOnly;

			// Maps the stored "T"/"F" flags to one setting; any value other than "T" counts as not
			// set. The recurring flag wins over reversing, and recurring plus empty-recurring
			// means RollForwardAndClear. CreateAddRequest and CreateUpdateRequest apply the
			// reverse mapping.
			if (Model.JournalEntry == null)
			{
				viewModel.RollForwardSetting = RollForwardSetting.DoNotInclude;
			}
			else if (Model.JournalEntry.RecurringOnRollforwardFlg == "T")
			{
				viewModel.RollForwardSetting = Model.JournalEntry.EmptyRecurringOnRollForwardFlg == "T"
					? RollForwardSetting.RollForwardAndClear
					: RollForwardSetting.RollForward;
			}
			else
			{
				viewModel.RollForwardSetting = Model.JournalEntry.ReversingOnRollforwardFlg == "T"
					? RollForwardSetting.RollForwardAndReverse
					: RollForwardSetting.DoNotInclude;
			}
		}

		public void RefreshViewModel_M3Types(JournalEntryDetailsViewModel viewModel)
		{
			// One item per M3Type enum value, in Enum.GetValues order, each paired with its string
			// code.
			viewModel.M3Types = new FilterableBindingList<M3TypesViewModel>(((M3Type[]) Enum.GetValues(typeof(M3Type)))
			.Select(m3Type => new M3TypesViewModel(m3Type, Enum<M3Type>.StringCode(m3Type)))
			.ToList());
		}

		public void RefreshViewModel_Lines(JournalEntryDetailsViewModel viewModel)
		{
			viewModel.LinesEnabled = !Model.IsTrialBalanceReadOnly;

			// Existing lines are shown in JournalEntryLineId order; a new entry starts with an
			// empty list.
			viewModel.Lines = Model.JournalEntry == null
				? new BindingList<JournalEntryLineViewModel>()
				: new BindingList<JournalEntryLineViewModel>(Model.JournalEntry.Lines
					.OrderBy(l => l.JournalEntryLineId)
					.Select(l => new JournalEntryLineViewModel(l))
					.ToList());

			// Quick-link lines are added before the ListChanged handler is attached.
			// HandleLinesAdd therefore does not reset them or overwrite their amounts with the
			// running difference.
			RefreshViewModel_Lines_AddNewLink(viewModel);

			viewModel.Lines.ListChanged += HandleLinesListChanged;

			// Links are evaluated after the handler is attached. Any Debit/Credit change events
			// this raises run with _deleteLinkOnDebitOrCreditUpdate off, so the links survive.
			RefreshViewModel_LineLinks(viewModel);
		}

		private void RefreshViewModel_Lines_AddNewLink(JournalEntryDetailsViewModel viewModel)
		{
			if (!Model.IsTrialBalanceReadOnly)
			{
				// When the model carries a BaseLink and the trial balance is editable, two
				// unassigned lines (Id and AccountId -1) are appended. They hold the positive and
				// negative links built from it, each pre-filled with its evaluated amount.
				if (!string.IsNullOrEmpty(Model.BaseLink))
				{
					var positiveLine = new JournalEntryLineViewModel {Id = -1, AccountId = -1, Link = _journalEntryLinks.BuildPositiveLink(Model.BaseLink)};
					RefreshViewModel_LineLink(positiveLine);
					viewModel.Lines.Add(positiveLine);

					var negativeLine = new JournalEntryLineViewModel {Id = -1, AccountId = -1, Link = _journalEntryLinks.BuildNegativeLink(Model.BaseLink)};
					RefreshViewModel_LineLink(negativeLine);
					viewModel.Lines.Add(negativeLine);
				}
			}
		}

		private void RefreshViewModel_LineLinks(JournalEntryDetailsViewModel viewModel)
		{
			if (!Model.IsTrialBalanceReadOnly)
			{
				var foundInvalidLink = false;
				foreach (var line in viewModel.Lines)
				{
					// The call sits before || so every line is evaluated even after one fails. A
					// single message is shown however many links are invalid.
					foundInvalidLink = !RefreshViewModel_LineLink(line) || foundInvalidLink;
				}

				if (foundInvalidLink)
				{
					_errorHandler.DisplayMessageBox(MessageId.ERR_8027);
				}
			}
		}

		/// <summary>
		/// Returns false only when the link cannot be evaluated, and then zeroes both amounts. An
		/// empty link counts as valid and leaves the line untouched.
		/// </summary>
		private bool RefreshViewModel_LineLink(JournalEntryLineViewModel lineViewModel)
		{
			if (string.IsNullOrEmpty(lineViewModel.Link))
			{
				return true;
			}

			// ScopeVariable gets the flag's getter, setter and the value false for this using
			// block. The Debit/Credit writes below, which raise column updates, therefore do not
			// clear the Link they came from.
			using (new ScopeVariable<bool>(() => _deleteLinkOnDebitOrCreditUpdate, value => _deleteLinkOnDebitOrCreditUpdate = value, false))
			{
				var result = _journalEntryLinks.EvaluateLink(CommandContext.Binder, lineViewModel.Link);
				if (result == null)
				{
					lineViewModel.Debit = 0m;
					lineViewModel.Credit = 0m;
					return false;
				}
				// A positive result goes to Debit; zero or negative goes to Credit as its
				// magnitude. E.g. -250 gives Debit 0 and Credit 250, and 0 gives both amounts 0.
				if (result > 0)
				{
					// Debit
					lineViewModel.Debit = result.Value;
					lineViewModel.Credit = 0m;
				}
				else
				{
					// Credit; `-result` will result in a positive value
					lineViewModel.Debit = 0m;
					lineViewModel.Credit = 0 - result.Value;
				}
			}
			return true;
		}

		/// <summary>
		/// True only for type id 8, and only when some grouping list has M3Status 1 and a
		/// TaxEntityNumber of 1, 2 or 3 whose CreationYear meets the threshold set for that number.
		/// </summary>
		private bool IsM3Applicable(int journalEntryTypeId)
		{
			//We only care about JE Type 8 right now
			if (journalEntryTypeId != 8)
			{
				return false;
			}

			//1. Is Consol Opt M3
			//2. Is Tax Opt M3
			if (!Model.TrialBalance.GroupingLists.Any(gl => (gl.M3Status == 1)
				&& (gl.TaxEntityNumber == 1 && gl.CreationYear >= 2005 
					|| gl.TaxEntityNumber == 2 && gl.CreationYear >= 2006
					|| gl.TaxEntityNumber == 3 && gl.CreationYear >= 2006)))
			{
				return false;
			}

			return true;
		}

		#endregion View Refresh

		#region Event Handler

		public void HandleTrialBalanceChanged(TrialBalanceViewModel trialBalanceViewModel)
		{
			if (_viewModel == null)
			{
				return;
			}

			// Switching trial balance drops the current entry, so the form starts a new entry in
			// the chosen trial balance. The requested type carries over only if the new trial
			// balance has a type with the same int id; otherwise it becomes null and the first
			// listed type is used.
			Model.TrialBalance = CommandContext.Binder.GetTrialBalance(trialBalanceViewModel.WorkpaperGuid);
			Model.JournalEntry = null;
			Model.JournalEntryType = Model.JournalEntryType == null
				? null
				: Model.TrialBalance.JournalEntryTypes.FirstOrDefault(jeType => jeType.JournalEntryTypeIntId == Model.JournalEntryType.JournalEntryTypeIntId);
			RefreshView();
		}

		public void HandleJournalEntryTypeChanged(JournalEntryTypeViewModel journalEntryTypeViewModel)
		{
			if (_viewModel == null)
			{
				return;
			}

			_viewModel.JournalEntryType = journalEntryTypeViewModel;
			//Check if we just changed to a JET that's M3 applicable
			_viewModel.IsM3Applicable = IsM3Applicable(_viewModel.JournalEntryType.Id);
			// On a switch into an M3-applicable type, lines with an account and NoM3 take their
			// account's DefaultM3Type. Lines that already carry a type keep it, and unassigned
			// lines (AccountId -1) are skipped.
			if (_viewModel.IsM3Applicable)
			{
				_errorHandler.DisplayMessageBox(MessageId.MsgM3JEChange, MsgBoxStyle.Information);
				foreach (var line in _viewModel.Lines.Where(l => l.AccountId != -1))
				{
					line.M3Type = line.M3Type == M3Type.NoM3? Model.TrialBalance.Accounts.First(a => a.AccountIntId == line.AccountId).DefaultM3Type : line.M3Type;
				}
			}

			// FirstOrDefault leaves Model.JournalEntryType null when no trial balance type has the
			// chosen id.
			Model.JournalEntryType = Model.TrialBalance.JournalEntryTypes.FirstOrDefault(jeType => jeType.JournalEntryTypeIntId == _viewModel.JournalEntryType.Id);
			View.Refresh_M3Types();
		}

		public void HandleJournalEntryNumberChanged(string number)
		{
			if (_viewModel == null)
			{
				return;
			}

			int intNumber;
			// Empty or non-integer input shows ERR_410, and Refresh_JournalEntryNumber puts the
			// stored number back. An unchanged number skips validation altogether.
			if (string.IsNullOrEmpty(number) || !int.TryParse(number, out intNumber))
			{
				_errorHandler.DisplayMessageBox(MessageId.ERR_410);
				View.Refresh_JournalEntryNumber();
			}
			else if (_viewModel.JournalEntryNumber != intNumber)
			{
				var validation = ValidateJournalEntryNumber(intNumber);
				if (!validation.IsValid)
				{
					AppMessageBox.ShowError(validation.AccumulateMessages());
					View.Refresh_JournalEntryNumber();
					View.FocusJeNumberTextBox();
				}
				else
				{
					_viewModel.JournalEntryNumber = intNumber;
					View.Refresh_JournalEntryNumber();
				}
			}
		}

		private ValidationResult ValidateJournalEntryNumber(int number)
		{
			// Sends the candidate number together with the current entry's guid, which is
			// Guid.Empty for an entry not yet saved.
			var request = new JournalEntryNumberValidateRequest
			{
				BinderGuid = Model.BinderGuid,
				WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
				JournalEntryGuid = Model.JournalEntry == null ? Guid.Empty : Model.JournalEntry.JournalEntryGuid,
				JournalEntryNo = number
			};

			_entityContext.RequestSink.Handle(request);
			return request.Result;
		}

		public void HandleDescriptionChanged(string description)
		{
			if (_viewModel == null)
			{
				return;
			}

			_viewModel.Description = description;
		}

		public void HandleWorkpaperReferenceChanged(string workpaperReference)
		{
			if (_viewModel == null)
			{
				return;
			}

			_viewModel.WorkpaperReference = workpaperReference;
		}

		public void HandleRollForwardSettingChanged(RollForwardSetting rollForwardSetting)
		{
			if (_viewModel == null)
			{
				return;
			}

			_viewModel.RollForwardSetting = rollForwardSetting;
		}

		public ValidationResult HandleLineValidate(JournalEntryLineViewModel line)
		{
			// A null line yields a fresh, empty ValidationResult, and nothing is sent to the
			// RequestSink.
			if (line == null)
			{
				return new ValidationResult();
			}

			var request = new JournalEntryLineValidateRequest
			{
				BinderGuid = Model.BinderGuid,
				WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
				JournalEntryGuid = Model.JournalEntry != null ? Model.JournalEntry.JournalEntryGuid : Guid.Empty,
				Id = line.Id,
				AccountId = line.AccountId,
				Debit = line.Debit,
				Credit = line.Credit,
				M3Type = (short) line.M3Type
			};

			_entityContext.RequestSink.Handle(request);

			return request.Result;
		}

		public ValidationResult HandleLineValidate(JournalEntryLineViewModel line, string field, object value)
		{
			JournalEntryLineViewModel.JournalEntryLineViewModelField parsedField;
			// The field name is parsed into JournalEntryLineViewModelField. A null line, an
			// unknown name, or any field other than Debit, Credit or Link gets an empty
			// ValidationResult.
			if (line == null || ! Enum.TryParse(field, out parsedField))
			{
				return new ValidationResult();
			}

			switch (parsedField)
			{
				case JournalEntryLineViewModel.JournalEntryLineViewModelField.Credit:
				case JournalEntryLineViewModel.JournalEntryLineViewModelField.Debit:
					// A null value is validated as 0. The cast expects the value to be a decimal
					// or null.
					return HandleLineDebitCreditValidate(line, parsedField, (decimal?) value ?? 0);

				case JournalEntryLineViewModel.JournalEntryLineViewModelField.Link:
					return HandleLineLinkValidate(((value ?? string.Empty)).ToString());
			}

			return new ValidationResult();
		}

		private ValidationResult HandleLineDebitCreditValidate(JournalEntryLineViewModel line, JournalEntryLineViewModel.JournalEntryLineViewModelField field, decimal value)
		{
			// Only the edited amount takes the new value; the other amount is sent as the line
			// currently holds it.
			var request = new JournalEntryLineDebitCreditValidateRequest
			{
				BinderGuid = Model.BinderGuid,
				WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
				JournalEntryGuid = Model.JournalEntry != null ? Model.JournalEntry.JournalEntryGuid : Guid.Empty,
				Id = line.Id,
				Debit = field == JournalEntryLineViewModel.JournalEntryLineViewModelField.Debit ? value : line.Debit,
				Credit = field == JournalEntryLineViewModel.JournalEntryLineViewModelField.Credit ? value : line.Credit
			};

			_entityContext.RequestSink.Handle(request);

			// A user edit to a linked line that passes validation is confirmed first, because
			// HandleLinesColumnUpdate will then clear the link. Choosing Cancel adds a StopBubble
			// entry for the field with empty text.
			if (request.Result.IsValid && !string.IsNullOrEmpty(line.Link))
			{
				var messageBoxResult = _errorHandler.DisplayMessageBox(MessageId.ERR_8028, MsgBoxStyle.Question | MsgBoxStyle.Critical | MsgBoxStyle.OkCancel);
				if ((MsgBoxResult)messageBoxResult == MsgBoxResult.Cancel)
				{
					// DO NOT update the value with the input
					request.Result.Add(field.ToString(), string.Empty, ValidationAction.StopBubble);
				}
			}
			return request.Result;
		}

		private ValidationResult HandleLineLinkValidate(string value)
		{
			var result = new ValidationResult();

			// A link is valid exactly when EvaluateLink returns a value. An empty string is also
			// passed through to EvaluateLink.
			var intermediateResult = _journalEntryLinks.EvaluateLink(CommandContext.Binder, value);
			if (intermediateResult == null)
			{
				result.Add(JournalEntryLineViewModel.JournalEntryLineViewModelField.Link.ToString(),
					_errorHandler.GetMessage(MessageId.ERR_8026));
			}
			return result;
		}

		private void HandleLinesListChanged(object sender, ListChangedEventArgs e)
		{
			if (_viewModel == null)
			{
				return;
			}

			// Only ItemAdded and ItemChanged are handled; e.NewIndex locates the affected row.
			// Other change types, such as deletions, are ignored.
			if (e.ListChangedType == ListChangedType.ItemAdded)
			{
				// A new JE line was added
				HandleLinesAdd(_viewModel.Lines[e.NewIndex]);
			}
			else if (e.ListChangedType == ListChangedType.ItemChanged)
			{
				// An existing JE line was changed
				HandleLinesColumnUpdate(_viewModel.Lines[e.NewIndex], e.PropertyDescriptor.Name);
			}
		}

		private void HandleLinesAdd(JournalEntryLineViewModel viewModel)
		{
			// New rows get Id -1 and are pre-filled to balance the entry. E.g. a Difference of 40
			// gives Debit 40, -40 gives Credit 40, and 0 leaves both amounts as they are.
			viewModel.Id = -1;

			// Calculate difference between Debits and Credits
			var difference = _viewModel.Difference;
			if (difference > 0)
			{
				viewModel.Debit = difference;
			}
			else if (difference < 0)
			{
				viewModel.Credit = -difference;
			}
		}

		private void HandleLinesColumnUpdate(JournalEntryLineViewModel viewModel, string field)
		{
			JournalEntryLineViewModel.JournalEntryLineViewModelField parsedField;
			if (!Enum.TryParse(field, out parsedField))
			{
				return;
			}

			var f = viewModel;

			switch (parsedField)
			{
			case JournalEntryLineViewModel.JournalEntryLineViewModelField.AccountId:
				// An account change copies the description from the view model's account list. For
				// M3-applicable types it resets M3Type to the account's default, first warning if
				// the line had a previous account and a different M3Type.
				f.AccountDescription = _viewModel.Accounts.First(a => a.Id == f.AccountId).Description;
				if (_viewModel.IsM3Applicable)
				{
					if (f.PreviousAccountIntId != -1 && f.M3Type != Model.TrialBalance.Accounts.First(a => a.AccountIntId == f.AccountId).DefaultM3Type)
					{
						_errorHandler.DisplayMessageBox(MessageId.MsgDiffM3DefaultAccY, MsgBoxStyle.Information);
					}
					f.M3Type = Model.TrialBalance.Accounts.First(a => a.AccountIntId == f.AccountId).DefaultM3Type;
				}
				break;
			// Debit and Credit are exclusive: a nonzero amount in one zeroes the other, while
			// setting one to zero leaves the other alone. Unless a link is being evaluated, any
			// amount edit drops the line's link.
			case JournalEntryLineViewModel.JournalEntryLineViewModelField.Credit:
				if (f.Credit != 0)
				{
					f.Debit = 0;
				}
				if (_deleteLinkOnDebitOrCreditUpdate)
				{
					f.Link = string.Empty;
				}
				break;
			case JournalEntryLineViewModel.JournalEntryLineViewModelField.Debit:
				if (f.Debit != 0)
				{
					f.Credit = 0;
				}
				if (_deleteLinkOnDebitOrCreditUpdate)
				{
					f.Link = string.Empty;
				}
				break;
			case JournalEntryLineViewModel.JournalEntryLineViewModelField.Link:
				// Editing the link re-evaluates it and fills the amounts without clearing the link
				// itself.
				RefreshViewModel_LineLink(f);
				break;
			}
		}

		#endregion Event Handlers

		#region Commands

		public void HandleAddAccount()
		{
			var orchestrator = new ChartOfAccountsOrchestrator(CommandContext);
			// The trial balance is reset only when the orchestrator reports success. The account
			// list and the lines below are reconciled either way.
			var result = orchestrator.Run(Model.TrialBalance.WorkpaperGuid);
			if (result.IsValid)
			{
				InternalGlobals.NeedsRefresh = true; // set this flag so the worksheet will be refreshed next time it's viewed
				Model.TrialBalance.Reset();
			}

			RefreshViewModel_Accounts(_viewModel);
			View.Refresh_Accounts();

			// fix up the lines data if an account was deleted
			foreach (
				var lineViewModel in
					_viewModel.Lines.Where(l => l.AccountId != -1 && Model.TrialBalance.Accounts.All(a => a.AccountIntId != l.AccountId)).ToList())
			{
				_viewModel.Lines.Remove(lineViewModel);
			}

			// refresh the data from the account if the description/id changed
			foreach (var lineViewModel in _viewModel.Lines.Where(l => l.AccountId != -1))
			{
				var account = Model.TrialBalance.Accounts.First(a => a.AccountIntId == lineViewModel.AccountId);
				lineViewModel.AccountDescription = account.Description;
				lineViewModel.M3Type = Model.TrialBalance.Accounts.First(a => a.AccountIntId == lineViewModel.AccountId).DefaultM3Type;
			}
		}

		public void HandleSaveAndNew()
		{
			// After a successful save, clearing the entry makes the number, description, reference
			// and lines refresh as for a new entry. The trial balance, type and roll-forward
			// setting stay as they were.
			if (HandleSaveJournalEntry())
			{
				Model.JournalEntry = null;

				RefreshViewModel_JournalEntryNumber(_viewModel);
				View.Refresh_JournalEntryNumber();

				RefreshViewModel_Description(_viewModel);
				View.Refresh_Description();

				RefreshViewModel_WorkpaperReference(_viewModel);
				View.Refresh_WorkpaperReference();

				RefreshViewModel_Lines(_viewModel);
				View.Refresh_Lines();
			}
		}

		public bool HandleSaveJournalEntry()
		{
			// The steps run in order: request validation first, then the two out-of-balance
			// prompts, then QuickLinkUpdateCheckCriteria. If any of them stops, nothing is saved
			// and false is returned.
			if ((Model.JournalEntry == null && !ValidateAddJournalEntry())
				|| (Model.JournalEntry != null && !ValidateUpdateJournalEntry()))
			{
				return false;
			}
			if (IsCancelledDueToOutOfBalance() || IsCancelledDueToFundOutOfBalance() || Model.QuickLinkUpdateCheckCriteria())
			{
				return false;
			}

			if (Model.JournalEntry == null)
			{
				AddJournalEntry();
			}
			else
			{
				UpdateJournalEntry();
			}
			// BaseLink is cleared only after a save, so the next lines refresh does not add the
			// quick-link lines again.
			Model.BaseLink = null; // Done saving/quicklinking

			return true;
		}

		private bool IsCancelledDueToOutOfBalance()
		{
			// Prompts only when the TBSettings option is on and Difference is nonzero; otherwise
			// the save is never cancelled here.
			if (TBSettings.GetShowPostOutOfBalanceJE() && _viewModel.Difference != 0)
			{
				using (var dialog = new JournalEntryUnbalancedView())
				{
					dialog.ShowDialog();
					return dialog.Canceled;
				}
			}
			return false;
		}

		private bool IsCancelledDueToFundOutOfBalance()
		{
			if (!Model.TrialBalance.IsFund)
			{
				return false;
			}
			// Collects each non-null fund of the lines' accounts. The prompt appears only when
			// some fund's lines sum to a nonzero Credit minus Debit; e.g. fund A with Debit 100
			// and Credit 60 gives -40 and prompts. Answering No cancels the save.
			var funds = _viewModel.Lines
				.Select(l => Model.TrialBalance.Accounts.First(a => a.AccountIntId == l.AccountId).Fund)
				.Distinct()
				.Where(f => f != null)
				.ToList();
			if (!funds.Any(fund => _viewModel.Lines.Where(l => fund == Model.TrialBalance.Accounts.First(a => a.AccountIntId == l.AccountId).Fund).Sum(l => l.Credit - l.Debit) != 0))
			{
				return false;
			}
			return (MsgBoxResult)_errorHandler.DisplayMessageBox(MessageId.ERR_8000, MsgBoxStyle.Question | MsgBoxStyle.Critical | MsgBoxStyle.YesNo) == MsgBoxResult.No;
		}

		private JournalEntryWithLinesAddRequest CreateAddRequest(JournalEntryDetailsViewModel viewModel)
		{
			// For a new entry, PeriodTypeIntId, PeriodIntNo and Note are fixed as 0, 0 and empty.
			// The update request instead carries them over from the stored entry. Lines are sent
			// without Id.
			var result = new JournalEntryWithLinesAddRequest
			{
				BinderGuid = Model.BinderGuid,
				WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
				JournalEntryNo = _viewModel.JournalEntryNumber,
				JournalEntryTypeIntId = _viewModel.JournalEntryType.Id,
				Description = _viewModel.Description,
				WorkpaperReference = _viewModel.WorkpaperReference,
				RecurringOnRollforwardFlg = _viewModel.RollForwardSetting == RollForwardSetting.RollForward || _viewModel.RollForwardSetting == RollForwardSetting.RollForwardAndClear ? "T" : "F",
				EmptyRecurringOnRollForwardFlg = _viewModel.RollForwardSetting == RollForwardSetting.RollForwardAndClear ? "T" : "F",
				ReversingOnRollforwardFlg = _viewModel.RollForwardSetting == RollForwardSetting.RollForwardAndReverse ? "T" : "F",
				PeriodTypeIntId = 0,
				PeriodIntNo = 0,
				Note = string.Empty,
				Lines = viewModel.Lines.Select(l => new JournalEntryWithLinesAddRequest.JournalEntryLine
				{
					AccountId = l.AccountId,
					Credit = l.Credit,
					Debit = l.Debit,
					M3Type = (short) l.M3Type,
					Link = l.Link
				}).ToList()
			};

			return result;
		}

		private void AddJournalEntry()
		{
			var request = CreateAddRequest(_viewModel);

			_entityContext.RequestSink.Handle(request);

			_viewModel.IsChanged = false;
		}

		private bool ValidateAddJournalEntry()
		{
			// The add request is built here for validation and built again by AddJournalEntry for
			// the actual save.
			var request = new JournalEntryWithLinesAddValidateRequest
			{
				AddRequest = CreateAddRequest(_viewModel)
			};
			_entityContext.RequestSink.Handle(request);

			if (!request.Result.IsValid)
			{
				// Only the first message is used: focus moves to the control its Field names
				// (Number, Description or Lines), and its text is shown. Other field names leave
				// focus where it is.
				switch (request.Result.Messages.First().Field)
				{
					case "Number":
						View.FocusJeNumberTextBox();
						break;
					case "Description":
						View.FocusJeDescriptionTextBox();
						break;
					case "Lines":
						View.FocusJeLines();
						break;
				}
				AppMessageBox.ShowError(request.Result.Messages.First().Message);
				return false;
			}

			return true;
		}

		private JournalEntryWithLinesUpdateRequest CreateUpdateRequest(JournalEntryDetailsViewModel viewModel)
		{
			var result = new JournalEntryWithLinesUpdateRequest
			{
				BinderGuid = Model.BinderGuid,
				WorkpaperGuid = Model.TrialBalance.WorkpaperGuid,
				JournalEntryGuid = Model.JournalEntry.JournalEntryGuid,
				JournalEntryNo = _viewModel.JournalEntryNumber,
				JournalEntryTypeIntId = _viewModel.JournalEntryType.Id,
				Description = _viewModel.Description,
				WorkpaperReference = _viewModel.WorkpaperReference,
				RecurringOnRollforwardFlg = _viewModel.RollForwardSetting == RollForwardSetting.RollForward || _viewModel.RollForwardSetting == RollForwardSetting.RollForwardAndClear ? "T" : "F",
				EmptyRecurringOnRollForwardFlg = _viewModel.RollForwardSetting == RollForwardSetting.RollForwardAndClear ? "T" : "F",
				ReversingOnRollforwardFlg = _viewModel.RollForwardSetting == RollForwardSetting.RollForwardAndReverse ? "T" : "F",
				PeriodTypeIntId = Model.JournalEntry.PeriodTypeIntId,
				PeriodIntNo = Model.JournalEntry.PeriodIntNo,
				Note = Model.JournalEntry.Note,
				Lines = viewModel.Lines.Select(l => new JournalEntryWithLinesUpdateRequest.JournalEntryLine
				{
					Id = l.Id,
					AccountId = l.AccountId,
					Credit = l.Credit,
					Debit = l.Debit,
					M3Type = (short) l.M3Type,
					Link = l.Link
				}).ToList()
			};

			return result;
		}

		private void UpdateJournalEntry()
		{
			var request = CreateUpdateRequest(_viewModel);

			_entityContext.RequestSink.Handle(request);

			_viewModel.IsChanged = false;
		}

		private bool ValidateUpdateJournalEntry()
		{
			var request = new JournalEntryWithLinesUpdateValidateRequest
			{
				UpdateRequest = CreateUpdateRequest(_viewModel)
			};
			_entityContext.RequestSink.Handle(request);

			if (!request.Result.IsValid)
			{
				// Mirrors ValidateAddJournalEntry: focus follows the first message's Field, and
				// that message is shown.
				switch (request.Result.Messages.First().Field)
				{
					case "Number":
						View.FocusJeNumberTextBox();
						break;
					case "Description":
						View.FocusJeDescriptionTextBox();
						break;
					case "Lines":
						View.FocusJeLines();
						break;
				}
				AppMessageBox.ShowError(request.Result.Messages.First().Message);
				return false;
			}

			return true;
		}

		public void CopyPasteLines()
		{
			var pastedLines = GetPastedLines();
			// The paste is rejected as a whole when no rows were read or any row's account number
			// was not found.
			if (!IsValidClipboardData(pastedLines))
			{
				MessageBox.Show(Localizer.GetMessage(MessageId.ValidPasteData), Localizer.GetFormText(FormId, 1660), MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}

			// Lines are added with ListChanged unsubscribed, so pasted amounts are not overwritten
			// by HandleLinesAdd's balancing values. ScopeAction is given the unsubscribe action
			// and the resubscribe action.
			using (new ScopeAction(
				() => _viewModel.Lines.ListChanged -= HandleLinesListChanged,
				() => _viewModel.Lines.ListChanged += HandleLinesListChanged))
			{
				foreach (var line in pastedLines)
				{
					_viewModel.Lines.Add(line);
				}
			}
		}

		private List<JournalEntryLineViewModel> GetPastedLines()
		{
			var rawText = Clipboard.GetText();

			// LF is removed and rows are split on CR, with tabs separating cells. Rows with fewer
			// than four cells, or with only empty cells, are skipped.
			rawText = rawText.Replace("\n", string.Empty);
			var rows = new List<string>(rawText.Split('\r')).Where(row => !string.IsNullOrEmpty(row))
				.Select(row => row.Split('\t'))
				.Where(row => !row.All(string.IsNullOrEmpty) && row.Length >= 4)
				.ToList();

			var lines = rows.Select(row =>
			{
				// Cell 0 is the trimmed account number matched against Number, and cells 2 and 3
				// are Debit and Credit; cell 1 is not read. E.g. "1000\tCash\t50\t0" gives account
				// 1000 with Debit 50.
				var account = _viewModel.Accounts.FirstOrDefault(a => a.Number == row[0].Trim());
				var accountId = account != null ? account.Id : -1;

				return new JournalEntryLineViewModel
				{
					Id = -1,
					AccountId = accountId,
					AccountDescription = account != null ? account.Description : null,
					Debit = GaldalinConvert.ToDecimalWithUSFallback(row[2]),
					Credit = GaldalinConvert.ToDecimalWithUSFallback(row[3]),
					M3Type = accountId != -1 ? Model.TrialBalance.Accounts.First(a => a.AccountIntId == accountId).DefaultM3Type : M3Type.NoM3
				};
			}).ToList();

			return lines;
		}

		private bool IsValidClipboardData(List<JournalEntryLineViewModel> pastedLines)
		{
			return pastedLines.Any() && pastedLines.All(line => line.AccountId != -1);
		}

		public bool HandleFormClosing()
		{
			// Returns true to keep the form open. An unchanged form closes; Cancel keeps it open;
			// Yes saves and keeps it open only if the save fails; No closes without saving.
			if (!_viewModel.IsChanged)
			{
				return false;
			}

			var result = AppMessageBox.Show(
				Localizer.GetMessage(MessageId.MsgConfirmSaveChanges),
				Localizer.GetMessage(MessageId.MsgCaptionSaveChanges),
				MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Question);

			return result == DialogResult.Cancel || (result == DialogResult.Yes && !HandleSaveJournalEntry());
		}

		#endregion Commands
	}
}
