using System.Linq;
using UpgradeHelpers.VB6.Gui;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Import.Common;

namespace Galdalin.TrialBalance.Import.FormImportWizard
{
	partial class FormImportWizard
	{
		internal void PopulateSyvofenCurrentPeriodComboBox(int ind)
		{
			_syvofenPage_CurrentPeriodComboBox.Items.Clear();
			foreach (string item in _syvofenImportProxy.CurrentPeriodSequence(ind))
			{
				_syvofenPage_CurrentPeriodComboBox.AddItem(item);
			}
			_bottomPane_NextButton.Enabled = false;
		}

		internal void PopulateSyvofenPeriodSequenceComboBox()
		{
			_syvofenPage_PeriodSequenceComboBox.Items.Clear();
			if (_syvofenImportProxy.AvailablePeriodSequences() != null)
			{
				foreach (string item in _syvofenImportProxy.AvailablePeriodSequences())
				{
					_syvofenPage_PeriodSequenceComboBox.AddItem(item);
				}
			}
			if (_syvofenPage_PeriodSequenceComboBox.Items.Count > 0)
			{
				_syvofenPage_PeriodSequenceComboBox.SelectedIndex = 0;
			}
		}

		private void SyvofenPage_EngagementTrialBalanceComboBox_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
		{
			SelectTrialBalanceEntity();
		}

		private bool ValidatePage_SyvofenPage()
		{
			if ( _syvofenPage_PeriodSequenceComboBox.Text != _binderPeriodTypeInfo.SyvofenText )
			{
				ErrorHandler.DisplayMessageBox( MessageId.InvalidPeriodSequenceForFileData, Microsoft.VisualBasic.MsgBoxStyle.Critical, _binderPeriodTypeInfo.AutoAppText );
				_syvofenPage_PeriodSequenceComboBox.Select( );
				return false;
			}
			else if ( _syvofenPage_RoundByComboBox.SelectedIndex > 0 && _syvofenPage_RoundingAccountComboBox.SelectedIndex == -1 )
			{
				UserConfirmation.AcknowledgeRoundingAccountRequiredForImport( );
				return false;
			}
			else
			{
				if ( _syvofenPage_ConvertTaxCodeCheckBox.CheckState == System.Windows.Forms.CheckState.Checked )
				{
					if ( _syvofenPageData_ShowGifi )
					{
						if ( _syvofenPage_GifiCodeComboBox.SelectedIndex == -1 )
						{
							UserConfirmation.AcknowledgeCritical( MessageId.SelectTaxYearGifiParamsBeforeContinuing );
							return false;
						}
					}
					else if ( _syvofenPage_TaxVendorComboBox.SelectedIndex == -1 || _syvofenPage_TaxEntityComboBox.SelectedIndex == -1 || _syvofenPage_TaxYearComboBox.SelectedIndex == -1 )
					{
						UserConfirmation.AcknowledgeCritical( MessageId.SelectTaxYearGifiParamsBeforeContinuing );
						return false;
					}
				}

				bool confirm = ( _syvofenPage_OverwriteRadioButton.Checked ? UserConfirmation.ConfirmImportOverwrite( ) : UserConfirmation.ConfirmImportAppend( ) );

				if ( !confirm )
				{
					return false;
				}

				else if ( !_syvofenImportProxy.OpenEngagementDatabases( BL.Entities.CurrentUserEntity.LogonSqlComputerName,
																		 _trialBalanceEntity.DataModel.BinDatabaseName,
																		 _trialBalanceEntity.DataModel.TrialBalanceIntId ) )
				{
					return false;
				}
				else if ( !LoadLiveEditor( ) )
				{
					return false;
				}
				else
				{
					_syvofenPageData_StartPeriod = _syvofenPage_PeriodSequenceComboBox.SelectedIndex;
					_syvofenPageData_FinalPeriod = _syvofenPage_CurrentPeriodComboBox.SelectedIndex;

					if ( _syvofenImportProxy != null )
					{
						_syvofenImportProxy.EntityName = _syvofenPage_EntityComboBox.Text;		// set the EntityName
					}

					return true;
				}
			}
		}

		private void SetTabStops_SyvofenPage()
		{
			_syvofenPage_ClientFileBrowseButton.TabStop = true;
			_syvofenPage_EntityComboBox.TabStop = true;
			_syvofenPage_EngagementTrialBalanceComboBox.TabStop = true;
			_syvofenPage_PeriodSequenceComboBox.TabStop = true;
			_syvofenPage_CurrentPeriodComboBox.TabStop = true;
			_syvofenPage_CurrentPeriodBalanceTypeComboBox.TabStop = true;
			_syvofenPage_ConvertTaxCodeCheckBox.TabStop = true;
			_syvofenPage_TaxVendorComboBox.TabStop = true;
			_syvofenPage_TaxEntityComboBox.TabStop = true;
			_syvofenPage_TaxYearComboBox.TabStop = true;
			_syvofenPage_RoundByComboBox.TabStop = true;
			_syvofenPage_RoundingAccountComboBox.TabStop = true;

			SetOneRadioButtonTabStop(_syvofenPage_AppendOverwriteGroupBox.Controls);
		}

		private void SyvofenPage_ConvertTaxCodeCheckBox_CheckStateChanged(object eventSender, System.EventArgs eventArgs)
		{
			HandleTaxCodeCheckBoxChanged( _inUse_ConvertTaxCodeCheckBox.CheckState == System.Windows.Forms.CheckState.Checked, PopulateSyvofenTaxYearComboBox );
		}

		private void SyvofenPage_TaxVendorComboBox_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
		{
			_inUse_TaxEntityComboBox.Enabled = _inUse_TaxVendorComboBox.SelectedIndex != -1;

			if ( _inUse_TaxVendorComboBox.SelectedIndex != -1 && _syvofenPageData_ShowGifi )
			{
				PopulateSyvofenTaxYearComboBox( );
			}
		}

		private void SyvofenPage_TaxEntityComboBox_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
		{
			HandleTaxEntityComboBox( );
		}

		private void SyvofenPage_RoundByComboBox_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
		{
			HandleRoundByComboBoxSelectedIndexChanged();
		}

		private void SyvofenPage_RoundingAccountComboBox_SelectedIndexChanged(object eventSender, System.EventArgs eventArgs)
		{
			_syvofenImportProxy.IsNewRounding = HandleRoundingAccountComboBoxSelectionChanged( a => Helpers.AccountHelper.IsAccountInListOrTrialBalance( a, _syvofenPage_AppendRadioButton.Checked,
					( from i in _inUse_RoundingAccountComboBox.Items.Cast<object>( )
					  select i.ToString( ) ),
					_trialBalanceEntity
					));
		}

		internal void PopulateSyvofenTaxYearComboBox()
		{
			int taxVendor;

			_syvofenPage_TaxYearComboBox.Items.Clear();

			if ( Infrastructure.Localizer.IsCanada )
			{
				// for aoptx and gifi, the vendors are 1 and 2 so you add 1 to the combobox index
				taxVendor = ( _inUse_TaxVendorComboBox.Text == "Other" ) ? 1 : _inUse_TaxVendorComboBox.SelectedIndex + 1;

				var mdbPath = Infrastructure.GlobalPaths.AoptxMdbPath;
				_syvofenImportProxy.AoptxMdbPath = mdbPath;
				PopulateTaxYearComboBox( _syvofenPage_TaxYearComboBox, _syvofenImportProxy.TaxYears( taxVendor ).Cast<int>( ) );
			}
			else if ( Infrastructure.Localizer.IsEnglishUS )
			{
				var groupingTaxYear = _syvofenImportProxy.GetGroupingTaxYear();
				var aoConvert = new Galdalin.TrialBalance.Import.AoConvert.AoConvert();
				var maxTaxYear = aoConvert.GetSupportedTaxYears( aoConvert.GetConversionTables( Infrastructure.Enums.ImportSourceType.Casewin ) ).Max();
				if ( groupingTaxYear >= 2005 && groupingTaxYear <= maxTaxYear )
				{
					PopulateTaxYearComboBox( _syvofenPage_TaxYearComboBox, groupingTaxYear );
				}
				else
				{
					var result = System.Windows.Forms.MessageBox.Show(Infrastructure.Localizer.GetMessage(Infrastructure.MessageId.GroupingTaxYearNotAvailable),
						Infrastructure.Localizer.GetMessage(Infrastructure.MessageId.Question), System.Windows.Forms.MessageBoxButtons.YesNo);
					if ( result == System.Windows.Forms.DialogResult.Yes )
					{
						PopulateTaxYearComboBox( _syvofenPage_TaxYearComboBox, 2005 );
					}
					else
					{
						_syvofenPage_ConvertTaxCodeCheckBox.CheckState = System.Windows.Forms.CheckState.Unchecked;
						_bottomPane_NextButton.Enabled = true;
					}
				}
			}
		}

		private void LoadPage_TextFilePage()
		{
			_bottomPane_BackButton.Enabled = true;
			_bottomPane_NextButton.Enabled = false;

			// Only show controls which might apply to Text file client imports.
			ShowHideTextFilePageControls();

			if ( ImportSource != _importSourceTypeChange )
			{
				_textFilePage_ClientFilePathTextBox.Text = string.Empty;	// Clear when transition from particular file import (e.g. from excel) to generic file import (e.g. from text)
				// Clear the global text file info in these cases
				// To repopulate the file path, select the particular source again.
				_textFilePageData_fileName = null;
				_importSourceTypeChange = ImportSource;
				// Clear the info stored on the earlier page; changing the source type here can change the possible fields to be populated in the following pages, therefore invalidate.
				_createRoundingAccount = false;
				_accountsPage_RoundingAccountComboBox.Items.Clear();
				// The Number of prior periods has to be removed!  Its value has no meaning when the import source type changed.
				_textFilePageData_NumberOfPriorPeriods = 0;
			}

			if ( _textFilePage_ClientFilePathTextBox.Text == string.Empty )
			{
				_bottomPane_NextButton.Enabled = false;
			}

			_inUse_EngagementTrialBalanceComboBox = _textFilePage_EngagementTrialBalanceComboBox;

			int selectedIndex = _textFilePage_EngagementTrialBalanceComboBox.SelectedIndex;

			PopulateTrialBalanceComboBox( _textFilePage_EngagementTrialBalanceComboBox, _binderGuid, _initialWorkpaperGuid );

			if ( selectedIndex != -1 )
			{
				_textFilePage_EngagementTrialBalanceComboBox.SelectedIndex = selectedIndex;		// re-selects the entity
			}

			ShowHideTextFilePageControls();
		}

		private void SetTabStops_TextFilePage()
		{
			SetOneRadioButtonTabStop(_textFilePage_DelimiterGroupBox.Controls);

			_textFilePage_EngagementTrialBalanceComboBox.TabStop = true;
			_textFilePage_ClientFileBrowseButton.TabStop = true;
			_textFilePage_PriorPeriodsNumericUpDown.TabStop = true;

			_textFilePage_EngagementTrialBalanceComboBox.Focus();
			_textFilePage_EngagementTrialBalanceComboBox.Select();
		}

		private bool ValidatePage_TextFilePage()
		{
			var clipboardText = BL.Office.Excel.ExcelClipboardText.GetClipboardTextFromFileViaExcel(_textFilePageData_fileName, _textFilePage_TabDelimitedRadioButton.Checked, _textFilePage_CommaDelimitedRadioButton.Checked, 39 );
			bool cont = ValidateInputs_AccountsPage(clipboardText, MessageId.BalRetainedEarningsInvalidFormat);
			return cont;
		}

		/// <summary>
		/// Shows or hides the Text file page controls that are no needed for other import sources.
		/// </summary>
		private void ShowHideTextFilePageControls()
		{
			bool isImportFromTextCSV = ( ImportSource == Infrastructure.Enums.ImportSourceType.TextCSV ); 

			_textFilePage_PriorPeriodsLabel.Visible = 
			_textFilePage_PriorPeriodsNumericUpDown.Visible = 
			_textFilePage_CommaDelimitedRadioButton.Visible = 
			_textFilePage_TabDelimitedRadioButton.Visible = 
			_textFilePage_ClientFilePathTextBox.Visible =
			_textFilePage_ClientFileBrowseButton.Visible =
			_textFilePage_NoColumnHeadingsNoteLabel.Visible = isImportFromTextCSV;

			if ( isImportFromTextCSV)
			{
				_textFilePage_EngagementTrialBalanceComboBox.Select();     //In Text import mode, select the focus in the Engagement Trial Balance combo 
			}
		}

		private void TextFilePage_ClientFileBrowseButton_Click(object eventSender, System.EventArgs eventArgs)
		{
			string selectedClientFile = Common.ClientFileBrowser.SelectClientFile(Infrastructure.Enums.ImportSourceType.TextCSV);

			if (!string.IsNullOrEmpty(selectedClientFile))
			{
				_textFilePageData_fileName = selectedClientFile;
				_textFilePage_ClientFilePathTextBox.Text = selectedClientFile;
			}
		}

		private void TextFilePage_ClientFilePathTextBox_TextChanged(object eventSender, System.EventArgs eventArgs)
		{
			if ( ImportSource == Infrastructure.Enums.ImportSourceType.TextCSV )
			{
				if ( _textFilePage_EngagementTrialBalanceComboBox.Text != string.Empty &&
					_textFilePage_ClientFilePathTextBox.Text != string.Empty )
				{
					_bottomPane_NextButton.Enabled = true;
				}
			}
		}
	}
}
