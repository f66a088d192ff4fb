/*
 * Presenter for a dialog that imports balances from a chosen source trial balance into the
 * destination trial balance of the active Excel workbook. Attach supplies the view, and Refresh
 * then builds a fresh view model, resolves the destination, starts live editing and restores any
 * earlier import settings saved as workbook document properties. The view's change handlers
 * cascade down client, binder, trial balance and columns: each clears the lists below it, reloads
 * its own children and recomputes enablements. Import sends a request built from the view model,
 * reports progress to the view and writes the resulting properties back to the workbook on
 * success. Dispose releases the live-edit share on the destination.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.BL.ImportEngagementTb;
using Galdalin.TrialBalance.BL.Office;
using Galdalin.TrialBalance.BL.Office.ImportEngagementTb;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{

	public class ImportEngagementPresenter : IImportEngagementPresenter, IDisposable
	{

		private readonly IImportEngagementBLTranslator _blTranslator;

		private readonly ICheckSourceTrialBalancesForChanges _checker;

		private readonly ICustomDocumentProperties _customDocumentProperties;

		private readonly IErrorHandler _errorHandler;

		private readonly IImportEngagementTrialBalanceBalances _importer;

		private readonly ITBLiveEditMgr _liveEditManager;

		private readonly IImportEngagementQueries _queries;

		private readonly IImportEngagementUITranslator _uiTranslator;

		private readonly ILocalizer _localizer;

		/// <summary>
		/// Set on each Refresh; every later read of ActiveWorkbook goes through it, so Refresh must
		/// run before CheckSourceForChanges or Import.
		/// </summary>
		private Microsoft.Office.Interop.Excel._Application _application;

		private IImportEngagementView _view;

		/// <summary>
		/// Replaced with a new instance on every Refresh, and the view is pointed at the same
		/// instance, so both always share one model.
		/// </summary>
		public ImportEngagementViewModel ViewModel;

		/// <summary>
		/// Import settings read from the active workbook for the current destination;
		/// ApplyDocumentPropertiesToView uses them only when _hasPreviouslyImported is true.
		/// </summary>
		private ImportEngagementTrialBalanceBalancesDocumentProperties _destinationProperties;

		/// <summary>
		/// True only when the checker reports an earlier import and the saved destination ids match
		/// the current destination; it also gates EnableCompare.
		/// </summary>
		private bool _hasPreviouslyImported;

		/// <summary>
		/// Mirrors the result of the last Import call.
		/// </summary>
		public bool ImportOk { get; set; }

		public ImportEngagementPresenter(IImportEngagementQueries queries, ITBLiveEditMgr liveEditManager, IImportEngagementTrialBalanceBalances importer, ICustomDocumentProperties customDocumentProperties, IImportEngagementUITranslator uiTranslator, ICheckSourceTrialBalancesForChanges checker, IImportEngagementBLTranslator blTranslator,IErrorHandler errorHandler, ILocalizer localizer)
		{

			_queries = queries;

			_liveEditManager = liveEditManager;

			_importer = importer;

			_customDocumentProperties = customDocumentProperties;

			_uiTranslator = uiTranslator;

			_checker = checker;

			_blTranslator = blTranslator;

			_errorHandler = errorHandler;

			_localizer = localizer;
		}

		/// <summary>
		/// Must be called before Refresh or any change handler, since all of them dereference
		/// _view.
		/// </summary>
		public void Attach(IImportEngagementView view)
		{

			_view = view;
		}

		/// <summary>
		/// Relies on Refresh having created ViewModel; throws when the BL context has no trial
		/// balance for this binder and workpaper, and otherwise records the trial balance guid that
		/// GetDestinationProperties later compares against.
		/// </summary>
		public void RefreshDestination(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
		{
			using (var context = BL.Context.Instance)
			{
				var destinationTrialBalance = context.GetTrialBalance(binderGuid, workpaperGuid);
				if (null == destinationTrialBalance)
				{
					throw new Exception("destination trial balance not found");
				}
				ViewModel.DestinationWorkpaperGuid = workpaperGuid;
				ViewModel.DestinationBinderGuid = binderGuid;
				ViewModel.DestinationTrialBalanceGuid = destinationTrialBalance.TrialBalanceGuid;
			}
		}

		/// <summary>
		/// ProcessComboBoxShareTB returning false means the destination can no longer be shared for
		/// editing; the user is told and the dialog is closed.
		/// </summary>
		private void InitializeAndStartLiveEditManager()
		{


			_liveEditManager.Initialize(ViewModel.DestinationBinderGuid, ViewModel.DestinationWorkpaperGuid);

			if (! _liveEditManager.ProcessComboBoxShareTB(ViewModel.DestinationBinderGuid, ViewModel.DestinationWorkpaperGuid))
			{
				var message = _localizer.GetMessage(MessageId.CURRENT_TB_NO_LONGER_EXIST);
				_errorHandler.DisplayMessageBox(MessageId.THE_TBBEINGEDITED, MsgBoxStyle.Information, string.Empty, message);
				_view.CloseDialog();
			}
		}

		/// <summary>
		/// A saved import belongs to one destination: if the workbook's properties name a different
		/// binder or trial balance, they are wiped and re-read so stale selections are never
		/// restored.
		/// </summary>
		private void GetDestinationProperties()
		{

			_destinationProperties = _customDocumentProperties.GetProperties(_application.ActiveWorkbook, ViewModel.DestinationBinderGuid, ViewModel.DestinationWorkpaperGuid);
			// Needs DestinationTrialBalanceGuid, which RefreshDestination fills in, so this must
			// run after it.
			_hasPreviouslyImported = _checker.HasPreviouslyImported(ViewModel.DestinationBinderGuid, ViewModel.DestinationTrialBalanceGuid, _destinationProperties);

			if (! _hasPreviouslyImported)
			{
				return;
			}

			if (ViewModel.DestinationBinderGuid != _destinationProperties.DestinationBinderGuid || ViewModel.DestinationTrialBalanceGuid != _destinationProperties.DestinationTrialBalanceGuid)
			{
				// reset properties
				_customDocumentProperties.ResetImportTrialBalanceProperties(_application.ActiveWorkbook);
				_destinationProperties = _customDocumentProperties.GetProperties(_application.ActiveWorkbook, ViewModel.DestinationBinderGuid, ViewModel.DestinationWorkpaperGuid);
				_hasPreviouslyImported = false;
			}
		}
		/// <summary>
		/// Restores saved selections top-down: client, binder, trial balance, then columns. Each
		/// step tests the parent selection on ViewModel right after setting it on the view, so it
		/// relies on the view writing the selection back to the model and refilling the child list
		/// before the next lookup. A saved guid with no match yields a null selection.
		/// </summary>
		private void ApplyDocumentPropertiesToView()
		{
			if (!_hasPreviouslyImported)
			{
				return;
			}

			if (_destinationProperties.ImportDate.HasValue)
			{
				// 12-hour clock with AM/PM, so an import at 14:05 shows its time as 02:05 PM.
				ViewModel.DestinationLastImportDate = _destinationProperties.ImportDate.Value.ToString("MM/dd/yyyy hh:mm tt");
			}

			// append overwrite

			_view.SetAppendOverwrite(_destinationProperties.Append);

			// source client

			if (!EntityGuid.IsNullOrEmtpy(_destinationProperties.SourceClientGuid))
			{
				_view.SetSelectedSourceClient(ViewModel.SourceClients.FirstOrDefault(c => c.ClientGuid == _destinationProperties.SourceClientGuid));
			}
			else
			{
				_view.SetSelectedSourceClient(null);
			}

			// source binder

			if (ViewModel.SelectedSourceClient != null && !EntityGuid.IsNullOrEmtpy(_destinationProperties.SourceBinderGuid))
			{
				_view.SetSelectedSourceBinder(ViewModel.SourceBinders.FirstOrDefault(b => b.BinderGuid == _destinationProperties.SourceBinderGuid));
			}

			if (ViewModel.SelectedSourceBinder != null && !EntityGuid.IsNullOrEmtpy(_destinationProperties.SourceWorkpaperGuid))
			{
				_view.SetSelectedTrialBalance(ViewModel.SourceTrialBalances.FirstOrDefault(tb => tb.WorkpaperGuid == _destinationProperties.SourceWorkpaperGuid));
			}

			// Column restoring needs a restored trial balance, because the column lists are empty
			// without one.
			if (_destinationProperties.CurrentPeriodColumn.Import && ViewModel.SelectedSourceTrialBalance != null)
			{
				// import current column
				_view.SetImportCurrentPeriodColumn(true);
				if (_destinationProperties.CurrentPeriodColumn.Id.HasValue)
				{
					// set source column
					_view.SetSelectedSourceCurrentPeriodColumn(ViewModel.SourceCurrentPeriodColumns.FirstOrDefault(c  => c.Id == _destinationProperties.CurrentPeriodColumn.Id.Value));
				}
			}

			if (_destinationProperties.PriorPeriodColumn.Import && ViewModel.SelectedSourceTrialBalance != null)
			{
				_view.SetImportPriorPeriodColumn(true);
				if (_destinationProperties.PriorPeriodColumn.Id.HasValue)
				{
					_view.SetSelectedSourcePriorPeriodColumn(ViewModel.SourcePriorPeriodColumns.FirstOrDefault(c => c.Id == _destinationProperties.PriorPeriodColumn.Id.Value));
				}
			}
			// Any link in the saved chain that could not be found leaves a null selection, and the
			// user is warned that the referenced trial balance no longer exists.
			if (ViewModel.SelectedSourceClient == null || ViewModel.SelectedSourceBinder == null || ViewModel.SelectedSourceTrialBalance == null)
			{
				var message = _localizer.GetMessage(MessageId.CURRENT_TB_NO_LONGER_EXIST);
				_errorHandler.DisplayMessageBox(MessageId.REFERENCED_TBNO_LONGER_EXISTS, MsgBoxStyle.Exclamation, string.Empty, message);
			}
		}

		/// <summary>
		/// Order matters: the model is created and bound before anything writes to it, the
		/// destination is resolved before live editing starts, and the saved properties are applied
		/// last so they overwrite the defaults pushed to the view here.
		/// </summary>
		public void Refresh(BinderGuid binderGuid, WorkpaperGuid workpaperGuid, _Application application)
		{

			_application = application;

			ViewModel = new ImportEngagementViewModel();

			_view.ViewModel = ViewModel;

			RefreshDestination(binderGuid,workpaperGuid);

			InitializeAndStartLiveEditManager();

			// reset display props to avoid weird defaulting
			ViewModel.Append = true;
			ViewModel.SelectedSourceClient = null;
			ViewModel.SelectedSourceBinder = null;
			ViewModel.SelectedSourceTrialBalance = null;
			ViewModel.ImportCurrentPeriodColumn = false;
			ViewModel.SelectedSourceCurrentPeriodColumn = null;
			ViewModel.ImportPriorPeriodColumn = false;
			ViewModel.SelectedSourcePriorPeriodColumn = null;
			ViewModel.DestinationLastImportDate = string.Empty;
			ViewModel.SourceBinderLastSyncDate = string.Empty;
			ViewModel.SourceBinderStatus = string.Empty;
			ViewModel.SourceBinderStatusDate = string.Empty;

			// set up intial source clients and binders
			SetSourceClients();

			_view.SetAppendOverwrite(ViewModel.Append);
			_view.SetLastImportDate(ViewModel.DestinationLastImportDate);
			_view.SetSelectedSourceClient(null);
			_view.SetSelectedSourceBinder(null);
			_view.SetSelectedTrialBalance(null);
			_view.SetSelectedSourceCurrentPeriodColumn(null);
			_view.SetSelectedSourcePriorPeriodColumn(null);
			_view.ApplySourceBinderInfo();
			SetEnablements();
			GetDestinationProperties();
			ApplyDocumentPropertiesToView();
		}

		/// <summary>
		/// Clearing runs bottom-up (columns, trial balances, binders), and both import checkboxes
		/// are reset in the model and the view so no column import survives a client change.
		/// </summary>
		public void SourceClientChanged()
		{
			// clear subordinate lists
			ClearSourceColumns();
			ClearSourceTrialBalances();
			ClearSourceBinders();
			ViewModel.ImportPriorPeriodColumn = false;
			ViewModel.ImportCurrentPeriodColumn = false;
			_view.SetImportCurrentPeriodColumn(false);
			_view.SetImportPriorPeriodColumn(false);

			if (ViewModel.SelectedSourceClient != null)
			{
				// Passes an empty binder guid as the one to preselect.
				SetSourceBinders(ViewModel.SelectedSourceClient.ClientGuid, (BinderGuid)string.Empty);
			}

			SetEnablements();
		}

		/// <summary>
		/// Resets the source binder info and import flags; with no binder selected, only the
		/// cleared binder info is pushed to the view before returning.
		/// </summary>
		public void SourceBinderChanged()
		{

			// sub down lists
			ClearSourceColumns();
			ClearSourceTrialBalances();
			ViewModel.SourceBinderLastSyncDate = string.Empty;
			ViewModel.SourceBinderStatus = string.Empty;
			ViewModel.SourceBinderStatusDate = string.Empty;
			ViewModel.ImportPriorPeriodColumn = false;
			ViewModel.ImportCurrentPeriodColumn = false;
			_view.SetImportPriorPeriodColumn(false);
			_view.SetImportCurrentPeriodColumn(false);
			if (ViewModel.SelectedSourceBinder == null)
			{
				_view.ApplySourceBinderInfo();
				return;
			}
			if (ViewModel.SelectedSourceBinder != null)
			{
				SetSourceTrialBalances(ViewModel.SelectedSourceBinder.BinderGuid, null);
			}
			// update source binder info
			ViewModel.SourceBinderLastSyncDate = ViewModel.SelectedSourceBinder.LastSyncDate;
			ViewModel.SourceBinderStatus = ViewModel.SelectedSourceBinder.Status;
			ViewModel.SourceBinderStatusDate = string.Empty;
			// A status date is shown only when the binder status is exactly "Finalized"; for any
			// other status it stays empty.
			if (ViewModel.SourceBinderStatus == "Finalized")
			{
				ViewModel.SourceBinderStatusDate = ViewModel.SelectedSourceBinder.StatusDate;
			}
			// update view
			_view.ApplySourceBinderInfo();
			SetEnablements();
		}

		/// <summary>
		/// Clears any column selections, then rejects a source in conflict by warning and reloading
		/// the binder's trial balance list with nothing preselected. Otherwise it loads the
		/// source's columns for the current and prior period lists.
		/// </summary>
		public void SourceTrialBalanceChanged()
		{

			// sub down lists
			ClearSourceColumns();
			_view.SetImportCurrentPeriodColumn(false);
			_view.SetImportCurrentPeriodColumn(false);
			_view.SetImportPriorPeriodColumn(false);
			if (ViewModel.SelectedSourceTrialBalance == null)
			{
				return;
			}
			// make sure source trial balance is not in conflict
			if (_queries.IsWorkpaperContainConflict(ViewModel.SelectedSourceBinder.BinderGuid,ViewModel.SelectedSourceTrialBalance.TrialBalanceGuid))
			{
				var message = _localizer.GetMessage(MessageId.CURRENT_TB_NO_LONGER_EXIST);
				_errorHandler.DisplayMessageBox(MessageId.SELECTED_SOURCE_TB_ISIN_CONFLICT, MsgBoxStyle.Exclamation, string.Empty, message);
				ClearSourceTrialBalances();
				SetSourceTrialBalances(ViewModel.SelectedSourceBinder.BinderGuid, null);
			}
			// Columns come from the selected source binder and trial balance and are mapped to
			// view models before binding.
			var currentColumns = _queries.GetSourceCurrentPeriodColumns(ViewModel.SelectedSourceBinder.BinderGuid, ViewModel.SelectedSourceTrialBalance.TrialBalanceGuid).Select(c => _uiTranslator.ToViewModel(c)).ToList();
			// update view
			ViewModel.SourceCurrentPeriodColumns = new BindingList<ColumnViewModel>(currentColumns);
			_view.BindSourceCurrentPeriodColumns();
			// Preselects the column whose Id is 7 when one exists; otherwise the selection is
			// null.
			_view.SetSelectedSourceCurrentPeriodColumn(ViewModel.SourceCurrentPeriodColumns.FirstOrDefault(c => c.Id == 7));

			// The prior-period list is built from the same query result as the current-period
			// list, and the column with Id 9 is preselected.
			ViewModel.SourcePriorPeriodColumns = new BindingList<ColumnViewModel>(currentColumns);
			_view.BindSourcePriorPeriodColumns();
			_view.SetSelectedSourcePriorPeriodColumn(ViewModel.SourcePriorPeriodColumns.FirstOrDefault(c => c.Id == 9));
			SetEnablements();
		}

		/// <summary>
		/// Append and overwrite only change which controls the view enables; the model flags are
		/// not recomputed.
		/// </summary>
		public void AppendChanged()
		{
			_view.ApplyEnablements();
		}

		public void OverwriteChanged()
		{
			_view.ApplyEnablements();
		}

		/// <summary>
		/// Re-reads the workbook properties rather than using _destinationProperties, so it sees
		/// whatever was saved by the latest Import.
		/// </summary>
		public void CheckSourceForChanges()
		{
			var properties = _customDocumentProperties.GetProperties(_application.ActiveWorkbook, ViewModel.DestinationBinderGuid, ViewModel.DestinationWorkpaperGuid);

			var request = _blTranslator.ToCheckForSourceChangesRequest(properties);

			_checker.CheckForSourceTrialBalanceChanges(request);
		}

		/// <summary>
		/// Uses the destination's DynaLink status to build the request, then attaches the workbook
		/// properties and the dialog's window handle. Needs a selected source binder and trial
		/// balance, since both are dereferenced here.
		/// </summary>
		public bool Import()
		{
			using (var context = BL.Context.Instance)
			{
				var destinationTrialBalance = context.GetTrialBalance(ViewModel.DestinationBinderGuid, ViewModel.DestinationWorkpaperGuid);
				var sourceTrialBalance = context.GetTrialBalance(ViewModel.SelectedSourceBinder.BinderGuid, ViewModel.SelectedSourceTrialBalance.WorkpaperGuid);
				var destinationStatus = destinationTrialBalance.DynaLinkStatus;
				var request = _uiTranslator.ToImportEngagementRequestModel(ViewModel, destinationStatus);
				var properties = _customDocumentProperties.GetProperties(_application.ActiveWorkbook, ViewModel.DestinationBinderGuid, ViewModel.DestinationWorkpaperGuid);
				request.DestinationDocumentProperties = properties;
				request.WindowHandle = _view.WindowHandle;
				using (
					var updateRequestHandler =
						new BL.RequestHandlers.ProgressUpdateRequestHandler<ImportEngagementTrialBalanceProgressUpdateRequest>(context)
						{
							Do = updateRequest => _view.UpdateProgressBar(updateRequest.Percent)
						})
				{
					// Registered before the import runs so percent updates reach the progress bar
					// while it works; disposing the handler at the end of the using block ends
					// that.
					context.RequestSink.Register(updateRequestHandler);
					_importer.Import(request);
					if (request.Results.ImportOk)
					{
						// Properties are written back only on success, so a failed import leaves
						// the previous settings in the workbook.
						_customDocumentProperties.SaveImportTrialBalanceInfo(_application.ActiveWorkbook, request.Results.DestinationDocumentProperties);
					}
					// A destination found in conflict clears the source trial balances and columns
					// and unticks both import options, so the user has to choose again.
					if (request.Results.DestinationIsInConflict)
					{
						ClearSourceColumns();
						ClearSourceTrialBalances();
						_view.SetImportCurrentPeriodColumn(false);
						_view.SetImportPriorPeriodColumn(false);
						SetEnablements();
					}
					ImportOk = request.Results.ImportOk;
					return request.Results.ImportOk;
				}
			}
		}

		public void ImportPriorPeriodColumnChanged()
		{
			SetEnablements();
		}

		public void ImportCurrentPeriodColumnChanged()
		{
			SetEnablements();
		}

		public void PriorPeriodColumnChanged()
		{
			SetEnablements();
		}

		public void CurrentPeriodColumnChanged()
		{
			SetEnablements();
		}

		/// <summary>
		/// Standard dispose pattern: the disposing overload does the work and finalization is
		/// suppressed.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Each list is enabled only when its parent is selected. Ok is enabled when at least one
		/// ticked import option has a chosen column; for example, current ticked with no column but
		/// prior ticked with a column still enables Ok. The append/overwrite and compare flags end
		/// with the values assigned last: either import option ticked, and current ticked with a
		/// column and a previous import.
		/// </summary>
		private void SetEnablements()
		{
			ViewModel.EnableClients = true;
			ViewModel.EnableBinders = ViewModel.SelectedSourceClient != null;
			ViewModel.EnableTrialBalances = ViewModel.SelectedSourceBinder != null;
			ViewModel.EnableImportCurrentPeriodColumn = ViewModel.SelectedSourceTrialBalance != null;
			ViewModel.EnableCurrentPeriodColumns = ViewModel.ImportCurrentPeriodColumn;
			ViewModel.EnableImportPriorPeriodColumn = ViewModel.SelectedSourceTrialBalance != null;
			ViewModel.EnablePriorPeriodColumns = ViewModel.ImportPriorPeriodColumn;
			ViewModel.EnableAppendOverwrite = ViewModel.SelectedSourceTrialBalance != null;
			ViewModel.EnableCompare = ViewModel.SelectedSourceTrialBalance != null;

			ViewModel.EnableAppendOverwrite = ViewModel.ImportCurrentPeriodColumn || ViewModel.ImportPriorPeriodColumn;
			// ok button
			ViewModel.EnableOk = false;
			if (ViewModel.ImportCurrentPeriodColumn)
			{
				if (ViewModel.SelectedSourceCurrentPeriodColumn != null)
				{
					ViewModel.EnableOk = true;
				}
			}
			if (ViewModel.ImportPriorPeriodColumn)
			{
				if (ViewModel.SelectedSourcePriorPeriodColumn != null)
				{
					ViewModel.EnableOk = true;
				}
			}
			// enable compare
			ViewModel.EnableCompare = ViewModel.ImportCurrentPeriodColumn && ViewModel.SelectedSourceCurrentPeriodColumn != null && _hasPreviouslyImported;
			// update view
			_view.ApplyEnablements();
		}

		/// <summary>
		/// Each entry of the client list's Values is a string array that the UI translator turns
		/// into one ClientViewModel; the list is then bound to the view.
		/// </summary>
		private void SetSourceClients()
		{

			var clientsList = FirmEntityQueries.GetClientList();
			var clients = new List<ClientViewModel>();
			foreach (string[] values in clientsList.Values)
			{
				var client = _uiTranslator.ToClientViewModel(values);
				clients.Add(client);
			}
			ViewModel.SourceClients = new BindingList<ClientViewModel>(clients);
			_view.BindSourceClients();
		}

		/// <summary>
		/// Loads the client's binders, binds them and preselects the binder whose guid equals
		/// binderGuid, or none when no binder matches.
		/// </summary>
		private void SetSourceBinders(ClientGuid clientGuid, BinderGuid binderGuid)
		{
			var baseBinderGuid = binderGuid;
			var binderList = ClientEntityQueries.GetBinderList(clientGuid);
			var binders = new List<BinderViewModel>();
			foreach (string[] values in binderList.Values)
			{
				var binder = _uiTranslator.ToBinderViewModel(values);
				binders.Add(binder);
			}
			ViewModel.SourceBinders = new BindingList<BinderViewModel>(binders);
			_view.BindSourceBinders();
			_view.SetSelectedSourceBinder(ViewModel.SourceBinders.FirstOrDefault(b => b.BinderGuid == baseBinderGuid));
		}

		/// <summary>
		/// Lists the binder's trial balances except the destination itself and any in trash or
		/// conflict, ordered by Index and then Name. The view models are copied out before the
		/// context is disposed, so binding uses no live BL objects.
		/// </summary>
		private void SetSourceTrialBalances(BinderGuid binderGuid, WorkpaperGuid selectedWorkpaperGuid)
		{
			var baseWorkpaperGuid = selectedWorkpaperGuid;
			using (BL.IContext context = BL.Context.Instance)
			{
				var binder = context.GetBinder(binderGuid);
				var workpaperList = binder.GetTrialBalanceWorkpapers().Where(tb => !(tb.WorkpaperGuid == ViewModel.DestinationWorkpaperGuid && binder.BinderGuid == ViewModel.DestinationBinderGuid)).Where(tb => !tb.IsInTrashOrConflict).OrderBy(tb => tb.Index).ThenBy(tb => tb.Name);
				var trialBalances = workpaperList.Select(tb => new TrialBalanceViewModel { TrialBalanceGuid = tb.TrialBalanceGuid, WorkpaperGuid = tb.WorkpaperGuid, Name = tb.Name, Index = tb.Index }).ToList();
				ViewModel.SourceTrialBalances = new BindingList<TrialBalanceViewModel>(trialBalances);
			}
			_view.BindSourceTrialBalances();
			_view.SetSelectedTrialBalance(ViewModel.SourceTrialBalances.FirstOrDefault(tb => tb.WorkpaperGuid == baseWorkpaperGuid));
		}

		/// <summary>
		/// Each Clear helper empties the model list, rebinds it and sets the view selection to null
		/// so the view matches the now empty list.
		/// </summary>
		private void ClearSourceBinders()
		{
			ViewModel.SourceBinders.Clear();
			_view.BindSourceBinders();
			_view.SetSelectedSourceBinder(null);
		}

		private void ClearSourceTrialBalances()
		{
			ViewModel.SourceTrialBalances.Clear();
			_view.BindSourceTrialBalances();
			_view.SetSelectedTrialBalance(null);
		}
		private void ClearSourceColumns()
		{
			ViewModel.SourceCurrentPeriodColumns.Clear();
			_view.BindSourceCurrentPeriodColumns();
			_view.SetSelectedSourceCurrentPeriodColumn(null);
			ViewModel.SourcePriorPeriodColumns.Clear();
			_view.BindSourcePriorPeriodColumns();
			_view.SetSelectedSourcePriorPeriodColumn(null);
		}

		/// <summary>
		/// Releases the live-edit share taken in InitializeAndStartLiveEditManager. Any exception,
		/// including one raised when Refresh never ran and ViewModel is null, is traced and not
		/// rethrown, so Dispose itself does not throw.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{

			try
			{
				if (disposing)
				{
					if (_liveEditManager != null)
					{
						_liveEditManager.ProcessUnloadShareTB(ViewModel.DestinationBinderGuid, ViewModel.DestinationWorkpaperGuid);
					}
				}
			}
			catch(System.Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}
	}
}
