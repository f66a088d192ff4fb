/*
 * A Windows Forms dialog serves as the passive view for importing trial balance data from a source
 * client, binder and trial balance. On user input, each handler copies the control's value into
 * the shared ViewModel and then notifies the presenter. The presenter answers through the public
 * Bind, Set and Apply methods, which read that same ViewModel back into the controls. Attach and
 * the ViewModel setter must run before any control event fires, because the handlers dereference
 * both. The OK button runs the import and closes the form only when the presenter reports success.
 */
using System;
using System.Windows.Forms;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.UI.UserControls;

namespace Galdalin.TrialBalance.UI.MVP.ImportEngagement
{
	internal partial class ImportEngagementTbView : Form, IImportEngagementView
	{
		/// <summary>
		/// The first argument of every Localizer.GetFormText call in LoadLocale; the second
		/// argument picks the text.
		/// </summary>
		private const int FormId = 6200;
		private int _hwndHelp;
		/// <summary>
		/// Set only by Attach. Every event handler calls through it, so a user event before Attach
		/// throws NullReferenceException.
		/// </summary>
		private IImportEngagementPresenter _presenter;

		public ImportEngagementTbView()
		{
			// The control names are stored before InitializeComponent creates the controls
			// themselves.
			visualControls = new []
			{
				"components", "ToolTipMain", "PVProgressBar1", "opt_Overwrite", "opt_Append", "btn_CheckSourceLog",
				"lbl_LastSync", "lbl_LastImport", "lbl_SourceStatus", "lbl_SourceStatus_date", "lbl_LastSync_data",
				"lbl_LastImport_data", "lbl_SourceStatus_status", "fra_ImportInfo", "CHK_ImportCPB", "CHK_ImportPPB",
				"_priorPeriodComboBox", "_currentPeriodComboBox", "_trialBalanceComboBox", "_binderComboBox", "cmd_Help",
				"cmd_Cancel", "cmd_OK", "_clientComboBox", "lbl_Required", "lbl_CP", "lbl_PPBalance", "lbl_TB", "lbl_Binder",
				"lbl_ClientName", "fra_FileRoom"
			};
			InitializeComponent();
		}

		/// <summary>
		/// Called from Form_Load inside a wait cursor, so the captions are set before the dialog
		/// first appears.
		/// </summary>
		public void LoadLocale()
		{
			Text = Localizer.GetFormText(FormId, 3605);
			_fileRoomGroupBox.Text = Localizer.GetFormText(FormId, 3610);
			_sourceClientNameLabel.Text = Localizer.GetFormText(FormId, 3615);
			_sourceBinderLabel.Text = Localizer.GetFormText(FormId, 3620);
			_sourceTrialBalanceLabel.Text = Localizer.GetFormText(FormId, 3625);
			_importCurrentPeriodBalanceCheckBox.Text = Localizer.GetFormText(FormId, 3635);
			_importCurrentPeriodBalanceLabel.Text = Localizer.GetFormText(FormId, 3640);
			_importPriorPeriodBalanceCheckBox.Text = Localizer.GetFormText(FormId, 3650);
			_importPriorPeriodBalanceLabel.Text = Localizer.GetFormText(FormId, 3655);
			_appendRadioButton.Text = Localizer.GetFormText(FormId, 3660);
			_overwriteRadioButton.Text = Localizer.GetFormText(FormId, 3665);
			_requiredLabel.Text = Localizer.GetFormText(FormId, 3670);
			_okButton.Text = Localizer.GetFormText(FormId, 3675);
			_cancelButton.Text = Localizer.GetFormText(FormId, 3680);
			_helpButton.Text = Localizer.GetFormText(FormId, 3685);
			_checkSourceLogButton.Text = Localizer.GetFormText(FormId, 3690);
			_lastImportLabel.Text = Localizer.GetFormText(FormId, 3695);
			_lastSyncLabel.Text = Localizer.GetFormText(FormId, 3705);
			_sourceStatusLabel.Text = Localizer.GetFormText(FormId, 3710);
			_importInfoGroupBox.Text = Localizer.GetFormText(FormId, 3720);
		}

		/// <summary>
		/// Shared state between view and presenter. Handlers write selections into it, and the
		/// Bind, Apply and Set methods read from it.
		/// </summary>
		public ImportEngagementViewModel ViewModel { get; set; }

		public void Attach(IImportEngagementPresenter presenter)
		{
			_presenter = presenter;
		}

		/// <summary>
		/// Reading Handle creates the window handle if it does not exist yet. The pointer is
		/// narrowed to a 32-bit int for the caller.
		/// </summary>
		public int WindowHandle => Handle.ToInt32();

		public void CloseDialog()
		{
			Close();
		}

		/// <summary>
		/// Explicit implementation, so the interface's void ShowDialog runs the Form's modal
		/// ShowDialog and discards its DialogResult.
		/// </summary>
		void IImportEngagementView.ShowDialog()
		{
			ShowDialog();
		}

		public void SetLastImportDate(string importDateText)
		{
			_lastImportDataLabel.Text = importDateText;
		}

		/// <summary>
		/// Copies four texts from the ViewModel. The last-import label can also be set on its own
		/// through SetLastImportDate.
		/// </summary>
		public void ApplySourceBinderInfo()
		{
			_lastImportDataLabel.Text = ViewModel.DestinationLastImportDate;
			_sourceLastSyncDateLabel.Text = ViewModel.SourceBinderLastSyncDate;
			_sourceStatusStatusLabel.Text = ViewModel.SourceBinderStatus;
			_sourceStatusDateLabel.Text = ViewModel.SourceBinderStatusDate;
		}

		public void SetAppendOverwrite(bool isAppend)
		{
			// Each CheckedChanged handler below sets ViewModel.Append on any change of its button,
			// whether checked or unchecked. The button being checked is therefore changed last so
			// that its write wins. For isAppend true, unchecking overwrite writes false, then
			// checking append writes true.
			if(isAppend)
			{
				_overwriteRadioButton.Checked = false;
				_appendRadioButton.Checked = true;
			}
			else
			{
				_appendRadioButton.Checked = false;
				_overwriteRadioButton.Checked = true;
			}
		}

		/// <summary>
		/// Each Bind method hands a ViewModel collection to a combo box, so the presenter must fill
		/// the collection before calling it.
		/// </summary>
		public void BindSourceClients()
		{
			_clientComboBox.DataSource = ViewModel.SourceClients;
		}

		public void BindSourceBinders()
		{
			_binderComboBox.DataSource = ViewModel.SourceBinders;
		}

		public void BindSourceTrialBalances()
		{
			_trialBalanceComboBox.DataSource = ViewModel.SourceTrialBalances;
		}

		public void BindSourceCurrentPeriodColumns()
		{
			_importCurrentPeriodBalanceComboBox.DataSource = ViewModel.SourceCurrentPeriodColumns;
		}

		public void BindSourcePriorPeriodColumns()
		{
			_importPriorPeriodBalanceComboBox.DataSource = ViewModel.SourcePriorPeriodColumns;
		}

		public void SetSelectedSourceClient(ClientViewModel selectedClient)
		{
			// A null selection also clears the ViewModel and notifies the presenter directly,
			// taking the same path a user change would take.
			_clientComboBox.SelectedItem = selectedClient;
			if(selectedClient == null)
			{
				ViewModel.SelectedSourceClient = null;
				_presenter.SourceClientChanged();
			}
		}

		public void SetSelectedSourceBinder(BinderViewModel selectedBinder)
		{
			_binderComboBox.SelectedItem = selectedBinder;
			if(selectedBinder == null)
			{
				ViewModel.SelectedSourceBinder = null;
				_presenter.SourceBinderChanged();
			}
		}

		public void SetSelectedTrialBalance(TrialBalanceViewModel selectedTrialBalance)
		{
			_trialBalanceComboBox.SelectedItem = selectedTrialBalance;
			if(selectedTrialBalance == null)
			{
				ViewModel.SelectedSourceTrialBalance = null;
				_presenter.SourceTrialBalanceChanged();
			}
		}

		public void SetImportCurrentPeriodColumn(bool isChecked)
		{
			// Maps the bool to Checked or Unchecked. When the state actually changes, the
			// CheckStateChanged handler writes it back to the ViewModel and notifies the
			// presenter.
			_importCurrentPeriodBalanceCheckBox.CheckState = isChecked
				? CheckState.Checked
				: CheckState.Unchecked;
		}

		public void SetSelectedSourceCurrentPeriodColumn(ColumnViewModel column)
		{
			_importCurrentPeriodBalanceComboBox.SelectedItem = column;
			if(column == null)
			{
				ViewModel.SelectedSourceCurrentPeriodColumn = null;
				_presenter.CurrentPeriodColumnChanged();
			}
		}

		public void SetImportPriorPeriodColumn(bool isChecked)
		{
			_importPriorPeriodBalanceCheckBox.CheckState = isChecked ? CheckState.Checked : CheckState.Unchecked;
		}

		public void SetSelectedSourcePriorPeriodColumn(ColumnViewModel column)
		{
			_importPriorPeriodBalanceComboBox.SelectedItem = column;
			if(column == null)
			{
				ViewModel.SelectedSourcePriorPeriodColumn = null;
				_presenter.PriorPeriodColumnChanged();
			}
		}

		/// <summary>
		/// The label and check box of each period share one flag, while that period's combo box has
		/// its own flag. Both radio buttons share EnableAppendOverwrite, and the check-source-log
		/// button follows EnableCompare.
		/// </summary>
		public void ApplyEnablements()
		{
			_clientComboBox.Enabled = ViewModel.EnableClients;
			_binderComboBox.Enabled = ViewModel.EnableBinders;
			_trialBalanceComboBox.Enabled = ViewModel.EnableTrialBalances;
			_importCurrentPeriodBalanceLabel.Enabled = ViewModel.EnableImportCurrentPeriodColumn;
			_importCurrentPeriodBalanceCheckBox.Enabled = ViewModel.EnableImportCurrentPeriodColumn;
			_importCurrentPeriodBalanceComboBox.Enabled = ViewModel.EnableCurrentPeriodColumns;
			_importPriorPeriodBalanceLabel.Enabled = ViewModel.EnableImportPriorPeriodColumn;
			_importPriorPeriodBalanceCheckBox.Enabled = ViewModel.EnableImportPriorPeriodColumn;
			_importPriorPeriodBalanceComboBox.Enabled = ViewModel.EnablePriorPeriodColumns;
			_appendRadioButton.Enabled = ViewModel.EnableAppendOverwrite;
			_overwriteRadioButton.Enabled = ViewModel.EnableAppendOverwrite;
			_okButton.Enabled = ViewModel.EnableOk;
			_checkSourceLogButton.Enabled = ViewModel.EnableCompare;
		}

		/// <summary>
		/// The first call makes the bar visible. Refresh forces a repaint while the import keeps
		/// the UI thread busy. A percent outside the bar's Minimum to Maximum range makes the Value
		/// setter throw.
		/// </summary>
		public void UpdateProgressBar(int percent)
		{
			_progressBar.Visible = true;
			_progressBar.Value = percent;
			_progressBar.Refresh();
		}

		private void OKButton_Click(object eventSender, EventArgs eventArgs)
		{
			bool imported;
			// The wait cursor is restored when the using block ends, before the result is checked
			// or the form closes.
			using(new ScopeWaitCursor(this))
			{
				imported = _presenter.Import();
			}

			if(imported)
			{
				// The bar is set to 100 only if the import already showed it, so a run without
				// progress reports never reveals it.
				if(_progressBar.Visible)
					UpdateProgressBar(100);

				// On a failed import the dialog stays open, so the user can change choices and
				// retry.
				Close();
			}
		}

		private void CheckSourceLogButton_Click(object eventSender, EventArgs eventArgs)
		{
			using(new ScopeWaitCursor(this))
			{
				_presenter.CheckSourceForChanges();
			}
		}

		private void CancelButton_Click(object eventSender, EventArgs eventArgs)
		{
			Close();
		} 

		private void TrialBalanceComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			// The as cast yields null when nothing is selected, so the presenter must accept a
			// null trial balance.
			ViewModel.SelectedSourceTrialBalance = _trialBalanceComboBox.SelectedItem as TrialBalanceViewModel;
			using(new ScopeWaitCursor(this))
			{
				_presenter.SourceTrialBalanceChanged();
			}
		}

		private void ImportCurrentPeriodBalanceCheckBox_CheckStateChanged(object eventSender, EventArgs eventArgs)
		{
			// Only Checked counts as true, so an Indeterminate state is stored as false.
			ViewModel.ImportCurrentPeriodColumn = _importCurrentPeriodBalanceCheckBox.CheckState == CheckState.Checked;
			_presenter.ImportCurrentPeriodColumnChanged();
		}

		private void ImportPriorPeriodBalanceCheckBox_CheckStateChanged(object eventSender, EventArgs eventArgs)
		{
			ViewModel.ImportPriorPeriodColumn = _importPriorPeriodBalanceCheckBox.CheckState == CheckState.Checked;
			_presenter.ImportPriorPeriodColumnChanged();
		}

		private void BinderComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			ViewModel.SelectedSourceBinder = _binderComboBox.SelectedItem as BinderViewModel;
			using(new ScopeWaitCursor(this))
			{
				_presenter.SourceBinderChanged();
			}
		}

		private void CurrentPeriodComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			// Unlike the client, binder and trial balance handlers, the column handlers do not
			// show a wait cursor.
			ViewModel.SelectedSourceCurrentPeriodColumn = _importCurrentPeriodBalanceComboBox.SelectedItem as ColumnViewModel;
			_presenter.CurrentPeriodColumnChanged();
		}

		private void PriorPeriodComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			ViewModel.SelectedSourcePriorPeriodColumn = _importPriorPeriodBalanceComboBox.SelectedItem as ColumnViewModel;
			_presenter.PriorPeriodColumnChanged();
		}

		private void ClientComboBox_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			ViewModel.SelectedSourceClient = _clientComboBox.SelectedItem as ClientViewModel;
			using(new ScopeWaitCursor(this))
			{
				_presenter.SourceClientChanged();
			}
		}

		/// <summary>
		/// F1 and the help button both reach DisplayHelp, so they open the same topic.
		/// </summary>
		private void Form_HelpRequested(object sender, HelpEventArgs hlpevent)
		{
			DisplayHelp();
		}

		private void DisplayHelp()
		{
			Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 550);
		}

		private void Form_Load(object sender, EventArgs e)
		{
			using(new ScopeWaitCursor(this))
			{
				LoadLocale();
				// Set inside the wait cursor, together with the localized captions, while the form
				// loads.
				Icon = GlobalResources.MainIcon;
			}
		}

		private void AppendButton_CheckedChanged(object sender, EventArgs e)
		{
			// Runs on both checking and unchecking; SetAppendOverwrite relies on its call order to
			// leave the right value.
			ViewModel.Append = true;
		}

		private void OverwriteButton_CheckedChanged(object sender, EventArgs e)
		{
			ViewModel.Append = false;
		}

		private void HelpButton_Click(object sender, EventArgs e)
		{
			DisplayHelp();
		}
	}
}
