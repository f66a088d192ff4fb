/*
 * Runs a modal dialog where the user ticks journal entry types for a general ledger report.
 * CreateInstance builds the form and runs Form_Load, which sets the icon and localized text. The
 * presenter then calls AttachPresenter and sets ViewModel, which binds the grid to
 * JournalEntryColumns. Each committed row edit goes to the presenter through Grid_RowUpdated. OK
 * and Cancel record WasCanceled on the view model and close the form, so both the presenter and
 * the view model must be supplied before the user interacts.
 */
#region

using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Extensions;
using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.CommonLibrary.Logging;
using Galdalin.TrialBalance.Infrastructure;

#endregion

namespace Galdalin.TrialBalance.UI.MVP.LegacyReportGeneralLedgerCreateView
{
    public partial class LegacyReportGeneralLedgerCreateView : Form, ILegacyReportGeneralLedgerCreateView
    {
		#region Private Fields

		/// <summary>
		/// Key for the Localizer lookups in LoadLocale; the help topic uses its own number.
		/// </summary>
		private const int FormId = 6400;

        // presenter
        private ILegacyReportGeneralLedgerCreatePresenter _presenter;

        // view model
        private LegacyReportGeneralLedgerCreateViewModel _viewModel;

        #endregion

        #region Constructors

        public LegacyReportGeneralLedgerCreateView()
        {
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                throw;
            }
        }
		#endregion

		#region Public Methods

		#region ILegacyReportGeneralLedgerCreateView Members
        
        public LegacyReportGeneralLedgerCreateViewModel ViewModel
        {
            get
            {
                try
                {
                    return _viewModel;
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                    throw;
                }
            }
            // Setting a null view model throws at the binding line, and the error is logged and
            // rethrown.
            set
            {
                try
                {
                    _viewModel = value;
                    _grid.DataSource = _viewModel.JournalEntryColumns;
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex);
                    throw;
                }
            }
        }

        public void AttachPresenter(ILegacyReportGeneralLedgerCreatePresenter presenter)
        {
            try
            {
                _presenter = presenter;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                throw;
            }
        }

		/// <summary>
		/// Explicit interface member; the unqualified call inside resolves to Form.ShowDialog,
		/// which blocks until OK or Cancel calls Close.
		/// </summary>
		void ILegacyReportGeneralLedgerCreateView.ShowDialog()
		{
			try
			{
				// show form
				ShowDialog();            
			}
			catch (Exception ex)
			{
				Logger.LogError(ex);
				throw;
			}
		}

		#endregion

		#endregion

		#region Private Methods

		#region Control Event Handlers

		/// <summary>
		/// Reads the view model through the property, so it fails if ViewModel was never set.
		/// </summary>
		private void CancelButton_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                ViewModel.WasCanceled = true;
                Close();            
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                throw;
            }
        }

        private void HelpButton_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
				Html5Help.GetHelpTopic(Html5Help.GetMainHelpPath, 640);
			}
            catch (Exception ex)
            {
                Logger.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Clears WasCanceled before closing, so a view model reused after an earlier cancel
        /// reports acceptance.
        /// </summary>
        private void OKButton_Click(object eventSender, EventArgs eventArgs)
        {
            try
            {
                _viewModel.WasCanceled = false;
                Close();               
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                throw;
            }
        }

        /// <summary>
        /// Replaces the designer's default captions; the trailing comments give those defaults for
        /// each text id.
        /// </summary>
        private void LoadLocale()
        {
            try
            {
                // localize the form caption
                Text = Localizer.GetFormText(FormId, 3805);        // Select Journal Entry

                // localize the label 
                _selectLabel.Text = Localizer.GetFormText(FormId, 3810); // Select the type of journal entry to include in the report:
                               
                // localize the buttons
                _okButton.Text = Localizer.GetFormText(FormId, 3815);		// &OK
                _cancelButton.Text = Localizer.GetFormText(FormId, 3820);	// &Cancel
                _helpButton.Text = Localizer.GetFormText(FormId, 3825);		// &Help
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                throw;
            }
        }

		/// <summary>
		/// Not hooked to the Load event; only CreateInstance calls it, right after construction and
		/// before the dialog is shown.
		/// </summary>
		private void Form_Load()
		{
			try
			{
				// The ScopeWaitCursor is disposed when this block ends, including when LoadLocale
				// throws.
				using (new ScopeWaitCursor(this))
				{
					// use the main icon
					Icon = GlobalResources.MainIcon;

					// localize
					LoadLocale();
				}
			}
			catch (Exception ex)
			{
				Logger.LogError(ex);
				throw;
			}
		}

        /// <summary>
        /// The row is cast with "as", so a row that is not a ColumnViewModel reaches the presenter
        /// as null; AttachPresenter must run first or this line throws.
        /// </summary>
        private void Grid_RowUpdated(object sender, RowObjectEventArgs e)
        {
            try
            {
                _presenter.SelectedChanged(e.Row as ColumnViewModel);
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                throw;
            }
        }

		#endregion

		#endregion

		#region Column Event Handlers

		/// <summary>
		/// Fires on each click of the Selected check box.
		/// </summary>
		private void RepositoryItemCheckEditSelected_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// Hiding the open in-place editor ends the edit right after the toggle, so the
				// user does not have to leave the cell first.
				if (_gridView.ActiveEditor != null) 
					_gridView.ActiveEditor.Hide();               
			}
			catch (Exception ex)
			{
				Logger.LogError(ex); 
				throw;
			}
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// Use this instead of the constructor so the icon and localized text are applied before
		/// the presenter shows the form.
		/// </summary>
		public static LegacyReportGeneralLedgerCreateView CreateInstance()
        {
            try
            {
                var createView = new LegacyReportGeneralLedgerCreateView();
                createView.Form_Load();             
                return createView;
            }
            catch (Exception ex)
            {
                Logger.LogError(ex);
                throw;
            }
        }

        #endregion
    }
}
