/*
 * Handles keyboard tab order, localized captions, the bottom-pane progress bar, live-editor share
 * linking and disposal for the import wizard form. SetTabStops reads the selected page of MainTab,
 * ThirdPartyTab and GaldalinTbTab separately and hands off to a per-page helper, while
 * ClearTabStops turns TabStop off on every control except the bottom-pane buttons. LoadLocale
 * fills each caption from Localizer using FormId and a numeric text id, picking some ids by
 * ImportSource. Dispose closes the Syvofen and CSA import proxies and the trial balance connection
 * once, guarded by _disposed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Galdalin.TrialBalance.Infrastructure;
using UpgradeHelpers.VB6.Gui;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
	partial class FormImportWizard
		: Form, IFormImportWizard
	{

		#region Methods

		/// <summary>
		/// Set tab stops for the controls of currently selected tab page.
		/// </summary>
		private void SetTabStops()
		{
            try
            {
                // The three switches are independent rather than chained, so one call can run up
                // to three page helpers, one for each tab control; a page index with no matching
                // case adds nothing for that tab control.
                switch (MainTab.SelectedPageIndex)
                {
                    case PageIndex_MainTab.ImportSourcePage_0:
                        SetTabStops_ImportSourcePage();
                        break;
                    // On MainTab the case named SyvofenPage_1_Hidden goes to the text-file helper,
                    // while Syvofen tab stops are set from the ThirdPartyTab switch below.
                    case PageIndex_MainTab.SyvofenPage_1_Hidden:
                        SetTabStops_TextFilePage();
                        break;
                    case PageIndex_MainTab.AccountsPage_4:
                        SetTabStops_AccountsPage();
                        break;
                }

                switch (ThirdPartyTab.SelectedPageIndex)
                {
                    case PageIndex_ThirdPartyTab.SyvofenPage_1:
                        SetTabStops_SyvofenPage();
                        break;
                    case PageIndex_ThirdPartyTab.CsaPage_6:
                        SetTabStops_CsaPage();
                        break;
                    case PageIndex_ThirdPartyTab.GroupingsPage_2:
                        SetTabStops_GroupingsPage();
                        break;
                }

                switch (GaldalinTbTab.SelectedPageIndex)
                {
                    case PageIndex_GaldalinTbTab.GaldalinTbPage_1:
                        SetTabStops_GaldalinTbPage();
                        break;
                }
            }
            catch (Exception)
            {
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see failures from the page helpers unchanged.
                throw;
            }
		}

		/// <summary>
		/// Loops through all controls (except for bottom pane buttons) and sets their TabStops to false.
		/// </summary>
		private void ClearTabStops()
		{
            try
            {
                //Makes all tab stops to false except buttons
                using (var enumerator = ContainerHelper.Controls(this).Except(BottomPaneButtons).GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var control = enumerator.Current;
                        control.TabStop = false;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
		}

		/// <summary>
		/// Loads UI strings for form and form controls
		/// </summary>
		private void LoadLocale()
		{
            // The window title uses text id 3485 when the source is eIS_XLS and 3115 for every
            // other import source.
            var headerTextId = ImportSource == Infrastructure.Enums.ImportSourceType.eIS_XLS ? 3485 : 3115;
			Text = Localizer.GetFormText(FormId, headerTextId);

			_galdalinTbPage_ClientInfoGroupBox.Text = Localizer.GetFormText(FormId, 3120);
			_galdalinTbPage_EngagementTrialBalanceLabel.Text = Localizer.GetFormText(FormId, 3125);
			_galdalinTbPage_SelectExportFileLabel.Text = Localizer.GetFormText(FormId, 3130);
			_galdalinTbPage_ClientFileBrowseButton.Text = Localizer.GetFormText(FormId, 3135);

			_galdalinTbPage_CurrentPeriodInfoGroupBox.Text = Localizer.GetFormText(FormId, 3140);
			_galdalinTbPage_CurrentPeriodLabel.Text = Localizer.GetFormText(FormId, 3145);

			_galdalinTbPage_TaxInfoGroupBox.Text = Localizer.GetFormText(FormId, 3150);
			_galdalinTbPage_ConvertTaxCodeCheckBox.Text = Localizer.GetFormText(FormId, 3155);
			_galdalinTbPage_TaxEntityTypeLabel.Text = Localizer.GetFormText(FormId, 3160);
			_galdalinTbPage_TaxVendorLabel.Text = Localizer.GetFormText(FormId, 3165);

			_galdalinTbPage_ChartOfAccountsGroupBox.Text = Localizer.GetFormText(FormId, 3170);
			_galdalinTbPage_AppendRadioButton.Text = Localizer.GetFormText(FormId, 3175);
			_galdalinTbPage_OverwriteRadioButton.Text = Localizer.GetFormText(FormId, 3180);
			_galdalinTbPage_ConvertLeadClassificationsCheckBox.Text = Localizer.GetFormText(FormId, 3185);

			_bottomPane_BackButton.Text = Localizer.GetFormText(FormId, 3195);
			_bottomPane_NextButton.Text = Localizer.GetFormText(FormId, 3200);
			_bottomPane_CancelButton.Text = Localizer.GetFormText(FormId, 3205);
			_bottomPane_HelpButton.Text = Localizer.GetFormText(FormId, 3210);

			_importSourcePage_PageGroupBox.Text = Localizer.GetFormText(FormId, 3255);
			_importSourcePage_ImportSourceGroupBox.Text = Localizer.GetFormText(FormId, 3260);
			_importSourcePage_GaldalinTbRadioButton.Text = Localizer.GetFormText(FormId, 3270);
			_importSourcePage_CsaRadioButton.Text = Localizer.GetFormText(FormId, 3492);
			_importSourcePage_SyvofenRadioButton.Text = Localizer.GetFormText(FormId, 3491);
			_importSourcePage_TextFileRadioButton.Text = Localizer.GetFormText(FormId, 3425);
			_importSourcePage_PasteFromExcelNoteLabel.Text = Localizer.GetFormText(FormId, 3300);

			_textFilePage_PageGroupBox.Text = Localizer.GetFormText(FormId, 3430);
			_textFilePage_EngagementTrialBalanceLabel.Text = Localizer.GetFormText(FormId, 3215);
			_textFilePage_SelectFileLabel.Text = Localizer.GetFormText(FormId, 3220);
			_textFilePage_CommaDelimitedRadioButton.Text = Localizer.GetFormText(FormId, 3225);
			_textFilePage_TabDelimitedRadioButton.Text = Localizer.GetFormText(FormId, 3230);
			_textFilePage_PriorPeriodsLabel.Text = Localizer.GetFormText(FormId, 3240);
			_textFilePage_SelectFileLabel.Text = Localizer.GetFormText(FormId, 3470);
			_textFilePage_ClientFileBrowseButton.Text = Localizer.GetFormText(FormId, 3500);

			_accountsPage_PageGroupBox.Text = Localizer.GetFormText(FormId, 3380);
			_accountsPage_DiagnosticsDuplicateLabel.Text = Localizer.GetFormText(FormId, 3395);
			_accountsPage_DiagnosticsInvalidLabel.Text = Localizer.GetFormText(FormId, 3400);
            // The blank-account diagnostic label likewise switches text id, 3406 for eIS_XLS and
            // 3405 otherwise, so it must be reloaded if ImportSource changes after this runs.
            _accountsPage_DiagnosticsBlankLabel.Text = Localizer.GetFormText(FormId, ImportSource == Infrastructure.Enums.ImportSourceType.eIS_XLS ? 3406 : 3405);
			_accountsPage_RoundByLabel.Text = Localizer.GetFormText(FormId, 3410);
			_accountsPage_RoundingLabel.Text = Localizer.GetFormText(FormId, 3415);
			_summaryPage_SummaryGroupBox.Text = Localizer.GetFormText(FormId, 3420);
			_accountsPage_SelectEngagementTrialBalanceLabel.Text = Localizer.GetFormText(FormId, 3490);
			_syvofenPage_TrialBalanceLabel.Text = Localizer.GetFormText(FormId, 3505);

			_groupingsPage_ConvertAllAndMapRadioButton.Text = Localizer.GetFormText(FormId, 3510);
			_groupingsPage_MapToOneRadioButton.Text = Localizer.GetFormText(FormId, 3515);
			_groupingsPage_EngagementSelectGroupingLabel.Text = Localizer.GetFormText(FormId, 3520);
			_groupingsPage_EngagementGroupingLabel.Text = Localizer.GetFormText(FormId, 3525);
		}

		/// <summary>
		/// Shows the bottom-pane bar and sets its value to the given percent, repainting at once.
		/// </summary>
		internal void UpdateProgressBar(int iPercent)
		{
            // Turning off OS themes makes the Infragistics bar draw with its own appearance rather
            // than the system theme.
            _bottomPane_ProgressBar.UseOsThemes = DefaultableBoolean.False;

			_bottomPane_ProgressBar.Visible = true;
			_bottomPane_ProgressBar.Value = iPercent;
			// Refresh repaints the bar immediately, so progress shows even while a long import
			// keeps the UI thread from handling paint messages.
			_bottomPane_ProgressBar.Refresh();
		}

		/// <summary>
		/// Load the UltraLiveEditTB for spanning 
		/// </summary>
		private bool LoadLiveEditor()
		{
			// Returns true only when ProcessComboBoxShareTB succeeds for the current binder and
			// workpaper; on failure the user gets an information box and the result stays false.
			bool result = false;

			//Get ShareTB list
			if(_liveEditor.ProcessComboBoxShareTB(_binderGuid, _workpaperGuid) == false)
			{
                MessageBox.Show(Localizer.GetMessage(MessageId.NoTrialBalanceExistsToShare), Localizer.GetMessage(MessageId.Information), MessageBoxButtons.OK, MessageBoxIcon.Information);
				result = false;
			}
			else
			{
				result = true;
			}

			return result;
		}

		//Unload the UltraLiveEdit TB linking

		private void UnloadLiveEditor()
		{
			// The null check lets this run before the live editor has been created without
			// failing.
			if(_liveEditor != null)
			{
				_liveEditor.ProcessUnloadShareTB(_binderGuid, _workpaperGuid);
			}
		}

		/// <summary>
		/// Only hides the bar; its value is left as is until the next UpdateProgressBar call sets a
		/// new one.
		/// </summary>
		private void HideProgressBar()
		{
			_bottomPane_ProgressBar.Visible = false;
		}

		protected override void Dispose(bool disposing)
		{
			// Releases happen only when disposing is true, so the finalizer path leaves the
			// proxies and connection alone, and base.Dispose runs in every case.
			if(disposing)
			{
				// The _disposed flag makes a second Dispose call skip the releases, so proxies and
				// the connection are not closed twice.
				if(!this._disposed)
				{
					// free unmanaged resources
					ReleaseSyvofenImportObject();
					ReleaseCsaImportObject();
					if(_trialBalanceConnection != null)
					{
						_trialBalanceConnection.Dispose();
						// Clearing the field after Dispose means later null checks treat the
						// connection as gone.
						_trialBalanceConnection = null;
					}

					this._disposed = true;
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Attepts to release the creared SyvofenImport COM object.
		/// </summary>
		private void ReleaseSyvofenImportObject()
		{
            if (_syvofenImportProxy != null)
			{
                // Close is followed by nulling the field, so a repeated call finds null and does
                // nothing.
                _syvofenImportProxy.Close();
				_syvofenImportProxy = null;
			}
		}

		/// <summary>
		/// Attempts to release the created CsaImport object.
		/// </summary>
		private void ReleaseCsaImportObject()
		{
            if (_csaImportProxy != null)
            {
                // Same close-then-null pattern as the Syvofen proxy, so calling this again after
                // release is harmless.
                _csaImportProxy.Close();
                _csaImportProxy = null;
            }
		}


		#endregion

	}
}
