using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Windows.Forms;
using System.IO;
using System.Resources;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.DataAccess;
using Galdalin.Engagement.Ex.Helper.Messages;
using Galdalin.Engagement.Ex.Helper.Resources;

namespace Galdalin.Engagement.WM.InsertMultipleWPsLib
{
    /// <summary>
    /// Form displayed to enter the WP Properties to insert multiple WPs
    /// </summary>
    public partial class EditMutipleOptions : System.Windows.Forms.Form
	{
		#region FormLevel Declarations
		private System.Windows.Forms.Panel panelGeneralOption;
		private System.Windows.Forms.RadioButton radioButtonRFKTTemplate;
		private System.Windows.Forms.RadioButton radioButtonRFReplacePlaceHld;
		private System.Windows.Forms.RadioButton radioButtonRFInclude;
		private System.Windows.Forms.RadioButton radioButtonRFNotInclude;
		private System.Windows.Forms.RadioButton radioButtonRFWithFile;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.TextBox textBoxFileName;
		private System.Windows.Forms.Panel panelKT;
		private System.Windows.Forms.CheckBox checkBoxMerge;
		private System.Windows.Forms.CheckBox checkBoxKeepComment;
		private System.Windows.Forms.CheckBox checkBoxKeepAns;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonHelp;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.TextBox textBoxTab;
		private System.Windows.Forms.Button buttonTreeView;
		private System.Windows.Forms.Label lblTab;
		DisplayColumnMode m_DisplayMode = DisplayColumnMode.NONE;

		private ArrayList m_RowViewList;
		bool m_OverwriteEnableState = true;
		bool m_AllSelectedItemsOverwriteSet = true;
		bool m_ManualReportPlaceholderType = true;
		bool m_canSetRFOptions = true;
		bool m_NoteForNextPeriod = true;
		bool m_TabEnableState = true;
		bool m_AccessKeepCommentsAnswer = true;
		bool m_InitKeepAns = false;
		bool m_InitKeepComment = false;
		bool m_InitMerge = false;
		bool m_InitOverwrite = false;
		string m_strHelpFilePath = string.Empty;

		private System.Windows.Forms.TreeView m_TreeView;
		private System.Windows.Forms.CheckBox checkBoxOverwrite;
		string m_TemplateFilePath;
        bool m_bIsKTExcelWorkpaper;
		#endregion

		#region Public Functions
		/// <summary>
		/// Initializes a new instance of the <see cref="EditMutipleOptions"/> class.
		/// </summary>
		/// <param name="pRowViwList">The p row viw list.</param>
		/// <param name="pTabTreeView">The p tab tree view.</param>
		/// <param name="pTemplateFile">The p template file.</param>
        public EditMutipleOptions(ArrayList pRowViwList, TreeView pTabTreeView, string pTemplateFile)
        {
			// The caller's list of DataRowView rows. Row 0 supplies the values shown, and OK
			// writes the edits back into all rows.
			m_RowViewList = pRowViwList;
			m_TemplateFilePath = pTemplateFile;
			//Required for Windows Form Designer support
			InitializeComponent();

            // Sets the culture for the current thread
            GaldalinResManager.SetThreadCulture();
						
            // The caller's tree view is shared with this dialog. It starts hidden and undocked so
            // it can drop down below the tab box, and FormClosing hands it back.
            m_TreeView = pTabTreeView;
            this.Controls.Add(m_TreeView);
            m_TreeView.Visible = false;
            m_TreeView.Scrollable = true;
            m_TreeView.Dock = DockStyle.None;
			m_TreeView.KeyUp += new KeyEventHandler(m_TreeView_KeyUp);
			m_TreeView.AfterSelect += new TreeViewEventHandler(m_TreeView_AfterSelect);

            // Captions are read after the thread culture is set.
            SetCaptionText();

            m_strHelpFilePath = System.IO.Path.Combine(DBAccessMgr.ApplicationPath, HelpFileManager.m_strWMHelpFile);
        }
		#endregion
		#region Main Functions
		/// <summary>
		/// Loads the default details.
		/// </summary>
		private void InitializeProperty()
		{
            try
            {
				InitializeOtherOption();
				if(m_DisplayMode == DisplayColumnMode.ONLYKT)
				{
					InitializeKTOption();
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Initialize the roll fwd, replace file with etc...
		/// </summary>
		private void InitializeOtherOption()
		{
            try
            {
				DataRowView pRowView = (DataRowView)m_RowViewList[0];

				// The canSetRFOptions flag will determine whether Roll fwd reporting and kt place holder can be
				// changed.
				if(m_canSetRFOptions && m_RowViewList.Count <=1 && !CheckForChangeInOption("rollForward",pRowView["rollForward"].ToString()))
				{
					int rollForwardTemp = Convert.ToInt32(pRowView["rollForward"]);
					// If [Don't include in next period] is disabled, set the setting inside template
					if(!m_NoteForNextPeriod && rollForwardTemp == InsertMultipleWPs.RF_DO_NOT_RF)
						radioButtonRFNotInclude.Checked = true;
						// Else if the previous Workpaper has overridden the default value, set it.
					else if(rollForwardTemp == InsertMultipleWPs.RF_INCLUDE_IN_RF)
						radioButtonRFInclude.Checked = true;
					else if(m_ManualReportPlaceholderType && rollForwardTemp == InsertMultipleWPs.RF_REPLACE_IN_RF)
						radioButtonRFWithFile.Checked = true;
					else if(rollForwardTemp == InsertMultipleWPs.RF_REPLACE_WITH_PLACEHOLDER)
						radioButtonRFReplacePlaceHld.Checked = true;
					else if(rollForwardTemp == InsertMultipleWPs.RF_REPLACE_WITH_KT)
						radioButtonRFKTTemplate.Checked = true;
				}

				// The file name is shown only when every row has the same replaceFileWith and file
				// replacement is allowed.
				if(m_ManualReportPlaceholderType && !CheckForChangeInOption("replaceFileWith",pRowView["replaceFileWith"].ToString()))
				{
					textBoxFileName.Text = (pRowView["replaceFileWith"] == null) ?string.Empty:pRowView["replaceFileWith"].ToString();
				}

				if(m_OverwriteEnableState)
				{
					checkBoxOverwrite.Checked = m_AllSelectedItemsOverwriteSet;
				}
				
				// The tab GUID is taken only when the tab name is also shared, so the name and
				// GUID stay paired.
				if (!CheckForChangeInOption("tabLocation",pRowView["tabLocation"].ToString()))
				{
					textBoxTab.Text = (pRowView["tabLocation"] == null)?string.Empty:pRowView["tabLocation"].ToString();
					if (!CheckForChangeInOption("tabGUID",pRowView["tabGUID"].ToString()))
						textBoxTab.Tag = (pRowView["tabGUID"] == null)?string.Empty:pRowView["tabGUID"].ToString();
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Initializes the KT option.
		/// </summary>
		private void InitializeKTOption()
		{
            try
            {
				DataRowView pRowView = (DataRowView)m_RowViewList[0];

				// These casts expect boolean columns. A DBNull value throws, and the error is then
				// shown to the user.
				if(m_AccessKeepCommentsAnswer && !CheckForChangeInOption("keepAnswers",pRowView["keepAnswers"].ToString()))
					checkBoxKeepAns.Checked = (bool)pRowView["keepAnswers"];
				if(m_AccessKeepCommentsAnswer && !CheckForChangeInOption("keepComments",pRowView["keepComments"].ToString()))
					checkBoxKeepComment.Checked = (bool)pRowView["keepComments"];
				if(!CheckForChangeInOption("mergePriorRowCustomization",pRowView["mergePriorRowCustomization"].ToString()))
					checkBoxMerge.Checked = (bool)pRowView["mergePriorRowCustomization"];
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}
		/// <summary>
		/// Refreshes the row viw list. Refresh the DataView being passed 
		/// to the AddMultipleWPForm with the new values.
		/// </summary>
		private void RefreshRowViwList()
		{
            try
            {
				// -1 means no roll-forward radio is checked, for example after a multi-row load.
				// The rows then keep their own rollForward values.
				int rollForward = -1;

				foreach(DataRowView rowView in m_RowViewList)
				{
					if(radioButtonRFNotInclude.Checked)
						rollForward = InsertMultipleWPs.RF_DO_NOT_RF;
					else if(radioButtonRFInclude.Checked)
						rollForward = InsertMultipleWPs.RF_INCLUDE_IN_RF;
					else if(radioButtonRFWithFile.Checked)
						rollForward = InsertMultipleWPs.RF_REPLACE_IN_RF;
					else if(radioButtonRFReplacePlaceHld.Checked)
						rollForward = InsertMultipleWPs.RF_REPLACE_WITH_PLACEHOLDER;
					else if(radioButtonRFKTTemplate.Checked)
						rollForward = InsertMultipleWPs.RF_REPLACE_WITH_KT;

					// replaceFileWith is written only when a roll-forward option is chosen. The text
					// box is emptied whenever the file radio is unchecked, so other choices store an
					// empty string. The keep, merge and overwrite flags are written only when their
					// state differs from the one set at load.
					if(rollForward != -1)
					{
						rowView["rollForward"] = rollForward;
						rowView["replaceFileWith"] = textBoxFileName.Text;
					}
					if(checkBoxKeepAns.Checked != m_InitKeepAns)
						rowView["keepAnswers"] = checkBoxKeepAns.Checked;
					if(checkBoxKeepComment.Checked != m_InitKeepComment)
						rowView["keepComments"] = checkBoxKeepComment.Checked;
					if(checkBoxMerge.Checked != m_InitMerge)
						rowView["mergePriorRowCustomization"] = checkBoxMerge.Checked;
					if(checkBoxOverwrite.Checked != m_InitOverwrite)
						rowView["overwrite"] = checkBoxOverwrite.Checked;
					// An empty tab box leaves each row's own tab unchanged, and tabGUID is written
					// only when the box carries a tag.
					if(textBoxTab.Text.Trim()!=string.Empty)
					{
						rowView["tabLocation"] = textBoxTab.Text;
						if (textBoxTab.Tag != null)
							rowView["tabGUID"] = textBoxTab.Tag.ToString();
					}
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}
		#endregion
		#region Events
		/// <summary>
		/// Handles the Click event of the buttonOK control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
            try
            {
				// Rows are changed only after validation passes, so a rejected OK leaves the
				// caller's list as it was.
				if(ValidateInput()== false)
					return;
				// These DataRowViews are the caller's objects. The edits land in the caller's data
				// before the dialog closes with OK.
				RefreshRowViwList();
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Validates the input if sufficent data is available to proceed further
		/// </summary>
		private bool ValidateInput()
		{
            try
            {
                //If radioButtonRFWithFile is checked, validate path of the file
                if (radioButtonRFWithFile.Checked)
                {
                    if (textBoxFileName.Text.Trim() == string.Empty)
                    {

                        KtMessageBox.ShowError(Galdalin_Engagement_Ex_MessageResources.Msg_RollForward_MustSpecifyFile);
                        textBoxFileName.Focus();
                        return false;
                    }

                    string fileName = textBoxFileName.Text;
                    if (!File.Exists(fileName))
                    {
                        KtMessageBox.ShowError(Galdalin_Engagement_Ex_MessageResources.Msg_RollForward_InvalidPath);
                        textBoxFileName.Focus();
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
            // Reached only after an exception, so a failure during validation blocks OK.
            return false;
		}
		/// <summary>
		/// Handles the Click event of the buttonCancel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
            try
            {
				this.DialogResult = DialogResult.Cancel;
				this.Close();
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
                // The dialog still closes when cancelling throws, so it can never get stuck open.
                this.Close();
            }
		}

		/// <summary>
		/// Handles the Click event of the buttonHelp control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void buttonHelp_Click(object sender, System.EventArgs e)
		{
            try
            {
                // Display help topic
                HelpFileManager help = new HelpFileManager(m_strHelpFilePath);
                help.ShowHTMLHelp(Convert.ToInt32(HelpFileManager.KT_HH_HelpTopic.KT_IMCreateNewWP), 0);
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Handles the Click event of the buttonBrowse control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
            try
            {
				OpenFileDialog dlg = new OpenFileDialog();
				//Initialize directory only when WP is a ktWP
				if(m_DisplayMode == DisplayColumnMode.ONLYKT)
					dlg.InitialDirectory = m_TemplateFilePath;
				dlg.Filter = "All files (*.*)|*.*";
				dlg.FilterIndex = 3; 
				dlg.RestoreDirectory = true; 
				if ((dlg.ShowDialog()) == DialogResult.OK)
				{
					textBoxFileName.Text = dlg.FileName;
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Handles the Load event of the EditMutipleOptions control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void EditMutipleOptions_Load(object sender, System.EventArgs e)
		{
            // Order matters: the Set* methods fill the flags that InitializeProperty and
            // ResizeFormBasedOnKTWp read. SetDisplayMode must run before InitializeProperty, which
            // picks the KT fields by display mode. Resizing comes last so the controls hold their
            // loaded values before they are disabled or moved.
            try
            {
                SetRollForwardState();
                SetOverwriteState();
                SetTabSelectionState();
                SetKTExcelWpState();
                SetManualReportPlaceholderType();
                SetNoteForNextPeriod();
                SetAccessKeepCommentsAnswer();
                SetDisplayMode();
                // Values are loaded before controls are disabled. Setting a radio here fires its
                // CheckedChanged handler, which may enable panelKT, and the resize step can then
                // disable it again.
                InitializeProperty();
                ResizeFormBasedOnKTWp();
                m_InitKeepAns = checkBoxKeepAns.Checked;
                m_InitKeepComment = checkBoxKeepComment.Checked;
                m_InitMerge = checkBoxMerge.Checked;
                m_InitOverwrite = checkBoxOverwrite.Checked;
            }
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

		/// <summary>
		/// Determines whether manual report or placeholder for rf exists 
		/// in the current selcted set of controls
		/// </summary>
		private void SetManualReportPlaceholderType()
		{
            try
            {
				object workpaperTypeValue=null;
				// Cleared by the first row whose type is in this list. If any selected row has one
				// of these types, the replace-with-file and placeholder choices are turned off for
				// the whole selection.
				m_ManualReportPlaceholderType = true;
				foreach(DataRowView pRowView in m_RowViewList)
				{
					workpaperTypeValue = pRowView["workpaperType"];
					// Rows with no workpaper type are skipped rather than treated as a match.
					if (workpaperTypeValue != null && workpaperTypeValue.ToString() != string.Empty)
					{
						if ((Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.CustomSchedule))
							||(Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ExcelPivotTable))
							||(Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.KTWordForm))
							||(Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.LeadSheet))
							||(Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ManualList))
							||(Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ManualReport))
						    ||(Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ManualSchedule)))
						{
							m_ManualReportPlaceholderType = false;
							break;
						}
					}
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Sets the state of the control for Rf option
		/// </summary>
		private void SetRollForwardState()
		{
            try
            {
				object value = null;
				object workpaperType = null;
				// One row is enough to lock the roll-forward choices: either its canSetRFOptions
				// is false or its type is Document, Folder, GridSpreadsheet or Spreadsheet.
				m_canSetRFOptions = true;
				foreach (DataRowView rowView in m_RowViewList)
				{
					value = rowView["canSetRFOptions"];
					workpaperType = rowView["workpaperType"];
					if(value != null && !Convert.ToBoolean(value))
					{
						// The canSetRFOptions flag will determine whether Roll fwd reporting and kt place holder can be
						// changed.
						m_canSetRFOptions = false;
						break;
					}

					// if the workpaper type is grid file, document or folder then disable the 
					// roll forward option
					if(workpaperType != null && workpaperType.ToString() != string.Empty)
					{
						if ((Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Document))
							|| (Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Folder))
							|| (Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.GridSpreadsheet))
							|| (Convert.ToInt32(workpaperType) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Spreadsheet))
							)
						{
							m_canSetRFOptions = false;
							break;
						}
					}
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Sets the state of the overwrite option
		/// </summary>
		private void SetOverwriteState()
		{
            try
            {
				object value = null;
				object workpaperTypeValue = null;
				// Overwrite stays enabled only if no row sets disableOverwrite and no row has one
				// of the listed types.
				m_OverwriteEnableState = true;
				foreach (DataRowView rowView in m_RowViewList)
				{
					value = rowView["overwrite"];
					// m_AllSelectedItemsOverwriteSet stays true only while every scanned row has
					// overwrite set. The checkbox is later preset from it.
					if(value != null && m_AllSelectedItemsOverwriteSet && !Convert.ToBoolean(value))
						m_AllSelectedItemsOverwriteSet = false;

					value = rowView["disableOverwrite"];
					if(value != null && value.ToString() != string.Empty &&
						Convert.ToBoolean(value))
					{
						m_OverwriteEnableState = false;
						break;
					}
					if(m_OverwriteEnableState)
					{
						workpaperTypeValue = rowView["workpaperType"];
						if (workpaperTypeValue != null && workpaperTypeValue.ToString() != string.Empty)
						{
							if ((Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.CustomSchedule))
                                || (Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ExcelPivotTable))
                                || (Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.GridSpreadsheet))
								|| (Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Folder))
								|| (Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Document))
								|| (Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.Spreadsheet))
								|| (Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.KTWordForm))
								|| (Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.LeadSheet))
								|| (Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ManualList))
								|| (Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ManualReport))
								|| (Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.ManualSchedule)))
							{
								m_OverwriteEnableState = false;
								break;
							}
						}
					}
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		private void SetNoteForNextPeriod()
		{
            try
            {
				object value = null;
				// IF Not Note for next Period
				m_NoteForNextPeriod = false;
				foreach (DataRowView rowView in m_RowViewList)
				{
					value = rowView["disableDoNotIncludeInRF"];

					if(value != null && Convert.ToBoolean(value))
					{
						// The disableDoNotIncludeInRF flag will determine whether Roll fwd reporting is
						// going to be changed.
						m_NoteForNextPeriod = true;
						break;
					}
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}
		private void SetTabSelectionState()
		{
			object value = null;
			// Any single row with disableTabSelection locks tab selection for the whole selection.
			m_TabEnableState = true;
			foreach (DataRowView rowView in m_RowViewList)
			{
				value = rowView["disableTabSelection"];

				if(value != null && Convert.ToBoolean(value))
				{
					// The disableTabSelection flag will determine whether the tab can be selected.
					m_TabEnableState = false;
					break;
				}
			}
		}
		private void SetAccessKeepCommentsAnswer()
		{
            try
            {
				object value = null;
				// Keep answers and keep comments become read-only if any row forbids changing
				// them.
				m_AccessKeepCommentsAnswer = true;
				foreach (DataRowView rowView in m_RowViewList)
				{
					value = rowView["canSetKeepAnswerCommentOptions"];
					if(value != null && !Convert.ToBoolean(value))
					{
						// The canSetKeepAnswerCommentOptions flag will determine whether keep answers and keep comments can be
						// changed
						m_AccessKeepCommentsAnswer = false;
						break;
					}
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}
		/// <summary>
		/// Sets the KT excel wp state.
		/// </summary>
		private void SetKTExcelWpState()
		{
            try
            {
				object workpaperTypeValue = null;
				// True when at least one row is a KT worksheet with an Excel extension, for
				// example ".XLSX", since the comparison ignores case. In that case panelKT is kept
				// disabled.
				m_bIsKTExcelWorkpaper = false;
				bool bIsExcel = false;
				foreach (DataRowView rowView in m_RowViewList)
				{
					bIsExcel = false;
					object oExtension = rowView["wpDotExt"];
					// wpDotExt holds an extension with its leading dot. It is compared with the
					// Excel extensions, not with a full file name.
					string fileName = oExtension.ToString();
					workpaperTypeValue = rowView["workpaperType"];
					// Check for file extension
					if (String.Compare(fileName, ".xls", true) == 0
						|| String.Compare(fileName, ".xlt", true) == 0
						|| String.Compare(fileName, ".xlsx", true) == 0
						|| String.Compare(fileName, ".xltx", true) == 0
						|| String.Compare(fileName, ".xltm", true) == 0
						|| String.Compare(fileName, ".xlsm", true) == 0
						)
					{
						bIsExcel = true;
					}

					if (workpaperTypeValue != null && workpaperTypeValue.ToString() != string.Empty)
					{
						if (Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.KTWorksheet))
						{
							if (bIsExcel)
							{
								m_bIsKTExcelWorkpaper = true;
							}
						}
					}
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}
		/// <summary>
		/// Checks for KT wp in row.
		/// </summary>
		/// <param name="pRowView">The p row view.</param>
		/// <returns></returns>
		private bool CheckForKTWpInRow(DataRowView pRowView)
		{
            try
            {
				bool bIsKTWp = false;
				object workpaperTypeValue = null;
				// A row with no workpaperType column, or an empty type, is counted as a KT
				// workpaper.
				object extensionValue = (pRowView.Row.Table.Columns.Contains("wpDotExt"))?pRowView.Row["wpDotExt"]:string.Empty;
				if(pRowView.Row.Table.Columns.Contains("workpaperType"))
				{
					workpaperTypeValue = pRowView.Row["workpaperType"];
					if (workpaperTypeValue == null || workpaperTypeValue.ToString() == string.Empty || Convert.ToInt32(workpaperTypeValue) == Convert.ToInt32(DBAccessMgr.WorkpaperType.KTWorksheet))
					{
						bIsKTWp = true;
					}
				}
				else
				{
					bIsKTWp=true;
				}
				return bIsKTWp;
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
            return false;
		}

		/// <summary>
		/// Sets the display mode.
		/// </summary>
		private void SetDisplayMode()
		{
            try
            {
				int countKTWp=0;
				int countNonKTWp=0;
				foreach (DataRowView rowView in m_RowViewList)
				{
					// To Check KT wp and Non KT 
					if(CheckForKTWpInRow(rowView))
						countKTWp++;
					else
						countNonKTWp++;
				}
				// An empty list gives zero for both counts and therefore ONLYKT. The loaders still
				// read row 0, so they assume at least one row.
				if(countKTWp == m_RowViewList.Count)
				{
					m_DisplayMode = DisplayColumnMode.ONLYKT;
				}
				else if(countNonKTWp == m_RowViewList.Count)
				{
					m_DisplayMode = DisplayColumnMode.ONLYNONKT;
				}
				else
				{
					// A mixed selection keeps every control but disables the KT-only ones. Its
					// options must therefore make sense for both kinds of workpaper.
					m_DisplayMode = DisplayColumnMode.KTANDNONKT;
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Resizes the form based on KT wp.
		/// </summary>
		private void ResizeFormBasedOnKTWp()
		{
            try
            {
				// Disabling the panel locks every roll-forward radio and the file controls inside
				// it.
				if(m_canSetRFOptions == false)
				{
					panelGeneralOption.Enabled = false;
				}
				if(m_DisplayMode == DisplayColumnMode.ONLYKT) // If KTWp, remove the placeholder option
				{
					radioButtonRFReplacePlaceHld.Visible= false;
					// The text box and Browse button take the file radio's old Top before that
					// radio moves. Changing this order would leave them out of line.
					textBoxFileName.Top = radioButtonRFWithFile.Top;
					buttonBrowse.Top = radioButtonRFWithFile.Top;
					radioButtonRFWithFile.Top = radioButtonRFKTTemplate.Top;
					radioButtonRFKTTemplate.Top = radioButtonRFReplacePlaceHld.Top;
					// Everything below is raised by the height of the removed radio, so no empty
					// gap is left where it was.
					panelGeneralOption.Height = panelGeneralOption.Height - radioButtonRFReplacePlaceHld.Height;
					panelKT.Top = panelKT.Top - radioButtonRFReplacePlaceHld.Height;
					panelBottom.Top = panelBottom.Top - radioButtonRFReplacePlaceHld.Height;
					this.Height = this.Height - radioButtonRFReplacePlaceHld.Height;
				}
				else if(m_DisplayMode == DisplayColumnMode.ONLYNONKT) // hide rf kt options.
				{
					radioButtonRFKTTemplate.Visible = false;
					panelKT.Visible = false;
					textBoxFileName.Top = radioButtonRFWithFile.Top;
					buttonBrowse.Top = radioButtonRFWithFile.Top;
					radioButtonRFWithFile.Top = radioButtonRFKTTemplate.Top;
					panelGeneralOption.Height = panelGeneralOption.Height - radioButtonRFKTTemplate.Height;
					// panelKT is hidden, so the bottom panel takes its place, less the height of
					// the hidden radio.
					panelBottom.Top = panelKT.Top - radioButtonRFKTTemplate.Height;
					this.Height = this.Height - panelKT.Height - radioButtonRFKTTemplate.Height;

				}
				else if(m_DisplayMode == DisplayColumnMode.KTANDNONKT) // Disable KT options.
				{
					radioButtonRFReplacePlaceHld.Enabled= false;
					radioButtonRFKTTemplate.Enabled= false;
					panelKT.Enabled= false;
				}

				if (!m_OverwriteEnableState)
				{
					checkBoxOverwrite.Enabled = false;
				}
				if(!m_ManualReportPlaceholderType) // Disable the use file replacewith option..
				{
					radioButtonRFReplacePlaceHld.Enabled = false;
					radioButtonRFWithFile.Enabled = false;
					buttonBrowse.Enabled = false;
					textBoxFileName.Enabled = false;
				}
				if(m_bIsKTExcelWorkpaper)
				{
					panelKT.Enabled = false;
				}


				// The flag means "do not include" is disabled by some row, so the radio is turned
				// off when it is true.
				if (m_NoteForNextPeriod)
					radioButtonRFNotInclude.Enabled = false;

				if(!m_AccessKeepCommentsAnswer)
				{
					checkBoxKeepAns.Enabled = false;
					checkBoxKeepComment.Enabled = false;
				}
				// Hiding the tree here also covers the case where it was opened before the lock
				// was applied.
				if(!m_TabEnableState)
				{
					buttonTreeView.Enabled=false;
					m_TreeView.Visible = false;
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Checks for change in option.
		/// </summary>
		/// <param name="pFieldName">Name of the p field.</param>
		/// <param name="pValue">The p value.</param>
		/// <returns></returns>
		private bool CheckForChangeInOption(string pFieldName, string pValue)
		{
            try
            {
                // With a single row there is nothing to compare, so the row's own value is always
                // shown.
                if (m_RowViewList.Count == 1) return false;

                DataRowView rowView = null;
                bool status = false;

                // Begin with the next row view row to check whether the subsequent rows
                // match the setting of the first row.
                for (int i = 1; i < m_RowViewList.Count; i++)
                {
                    rowView = (DataRowView)m_RowViewList[i];
                    // Rows are compared as strings, ignoring case, so "True" and "TRUE" count as
                    // the same setting; a missing column throws, is reported, and the method
                    // returns false, which makes the field look shared.
                    if (rowView.Row[pFieldName].ToString().ToUpper() != pValue.ToUpper())
                    {
                        status = true;
                        break;
                    }
                }
                return status;
            }
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
            return false;
		}
		/// <summary>
		/// Handles the Click event of the buttonTreeView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void buttonTreeView_Click(object sender, System.EventArgs e)
		{
            try
            {
				// Each click toggles the drop-down. It is placed just below the tab box and raised
				// above the panels so it overlaps them.
				if(m_TreeView.Visible == false)
				{
					m_TreeView.Visible = true;
				}
				else
					m_TreeView.Visible = false;
				
				// Size and position are set again on every click, because the caller's tree may
				// have been reshaped.
				m_TreeView.Left = textBoxTab.Left;
				m_TreeView.Top = textBoxTab.Top + textBoxTab.Height;
				m_TreeView.BringToFront();
				panelGeneralOption.SendToBack();
				m_TreeView.Width = 170;
				m_TreeView.Height = 100;
				m_TreeView.Scrollable = true;
				// With no stored tab GUID, no node is preselected and the tree is not focused.
				if (textBoxTab.Tag == null || textBoxTab.Tag.ToString() == string.Empty)
				{
					m_TreeView.SelectedNode = null;
					return;
				}
				else
				{
					// The tag holds a GUID string written in "B" (braced) form when a node is
					// picked. Guid accepts that form back.
					Guid guidTab = new Guid(textBoxTab.Tag.ToString());
					// Searches the whole tree recursively. The loop that follows looks only at
					// top-level nodes and repeats a match already found.
					SelectTreeNode(m_TreeView.Nodes, guidTab);
					foreach (TreeNode nodeTemp in m_TreeView.Nodes)
					{
						if (guidTab.CompareTo(nodeTemp.Tag) == 0)
						{
							m_TreeView.SelectedNode = nodeTemp;
							break;
						}
					}
				}
				m_TreeView.Select();
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Selects the tree node.
		/// </summary>
		/// <param name="nodesParent">The nodes parent.</param>
		/// <param name="guidTab">The unique id of the tab.</param>
		private bool SelectTreeNode(TreeNodeCollection nodesParent, Guid guidTab)
		{
            try
            {
				// Depth-first search. It returns true at the first node whose Tag matches guidTab,
				// and that node becomes selected.
				foreach (TreeNode nodeTemp in nodesParent) 
				{
					if (guidTab.CompareTo(nodeTemp.Tag)==0)
					{
						m_TreeView.SelectedNode = nodeTemp;
						return true;
					}
					if (nodeTemp.Nodes != null) 
					{
						bool returnValue = SelectTreeNode(nodeTemp.Nodes, guidTab); 
						if (returnValue)
						{
							return true;
						}
					}
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
			return false;
		}
		#endregion

		#region TREEVIEW Events
		/// <summary>
		/// Handles the KeyUp event of the m_TreeView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
		private void m_TreeView_KeyUp(object sender, KeyEventArgs e)
		{
            try
            {
				// Enter picks the highlighted node, so keyboard users get the same result as a
				// mouse click.
				if(e.KeyCode == Keys.Enter && m_TreeView.SelectedNode != null)
				{
					Guid gdTabId = new Guid(m_TreeView.SelectedNode.Tag.ToString());
					textBoxTab.Text = m_TreeView.SelectedNode.Text;
					// Stored in braced "B" form. buttonTreeView_Click parses this form back to
					// find the node again.
					textBoxTab.Tag = gdTabId.ToString("B");
					if(m_TreeView.Visible == true)
					{
						m_TreeView.Visible = false;
					}
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Handles the AfterSelect event of the m_TreeView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.TreeViewEventArgs"/> instance containing the event data.</param>
		private void m_TreeView_AfterSelect(object sender,System.Windows.Forms.TreeViewEventArgs e)
		{
            try
            {
				// Only mouse selections are applied. Selections made by code or arrow keys do not
				// write a tab until Enter is pressed.
				if(e.Action == TreeViewAction.ByMouse  && m_TreeView.SelectedNode != null)
				{
					Guid gdTabId = new Guid(m_TreeView.SelectedNode.Tag.ToString());
					textBoxTab.Text = m_TreeView.SelectedNode.Text;
					textBoxTab.Tag = gdTabId.ToString("B");
					if(m_TreeView.Visible == true)
					{
						m_TreeView.Visible = false;
					}
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Handles the MouseUp event of the m_TreeView control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		private void m_TreeView_MouseUp(object sender, MouseEventArgs e)
		{
            try
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Get the clicked node.
                    TreeNode nodeClicked = m_TreeView.GetNodeAt(e.X, e.Y);
                    if (nodeClicked != null)
                    {
                        Guid gdTabId = new Guid(nodeClicked.Tag.ToString());
                        textBoxTab.Text = nodeClicked.Text;
                        textBoxTab.Tag = gdTabId.ToString("B");
                        if (m_TreeView.Visible == true)
                        {
                            m_TreeView.Visible = false;
                        }
                    }
                }
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}
		#endregion

        /// <summary>
        /// Controls the mouse click.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		private void Control_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            try
            {
				// A click anywhere else on the form closes the open tab drop-down.
				if(m_TreeView.Visible == true)
				{
					m_TreeView.Visible = false;
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Handles the FormClosing event of the EditMutipleOptions control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.FormClosingEventArgs"/> instance containing the event data.</param>
		private void EditMutipleOptions_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
            try
            {
				// The tree view belongs to the caller. It is taken out of this form's controls so
				// it is not disposed with the dialog, and is returned visible and non-scrolling.
				this.Controls.Remove(m_TreeView);
				m_TreeView.SendToBack();
				m_TreeView.Visible = true;
				m_TreeView.Scrollable = false;
				// The handlers are detached so the caller's tree no longer calls into this closed
				// dialog.
				m_TreeView.KeyUp -= new KeyEventHandler(m_TreeView_KeyUp);
				m_TreeView.AfterSelect -= new TreeViewEventHandler(m_TreeView_AfterSelect);
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Handles the CheckedChanged event of the radioButtonRFWithFile control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void radioButtonRFWithFile_CheckedChanged(object sender, System.EventArgs e)
		{
            try
            {
				// When replacing with a file, the file name can be entered.
				// So enable the browse button, else disable it.
				if(!radioButtonRFWithFile.Checked)
				{
					textBoxFileName.Text = string.Empty;
					buttonBrowse.Enabled = false;
					textBoxFileName.Enabled = false;
				}
				else
				{
					buttonBrowse.Enabled = true;
					textBoxFileName.Enabled = true;
					// Replacing with a file clears keep answers and comments, because the content
					// is replaced.
					checkBoxKeepAns.Checked = false;
					checkBoxKeepComment.Checked = false;
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Handles the CheckedChanged event of the radioButtonRFKTTemplate control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void radioButtonRFKTTemplate_CheckedChanged(object sender, System.EventArgs e)
		{
            try
            {
				// Enable/Disable KT options
				if(!radioButtonRFKTTemplate.Checked)
				{
					// These self-assignments change nothing. Only merge is cleared, and the KT
					// panel is disabled.
					checkBoxKeepAns.Checked = checkBoxKeepAns.Checked;
					checkBoxKeepComment.Checked = checkBoxKeepComment.Checked;
					checkBoxMerge.Checked = false;
					panelKT.Enabled = false;
				}
				else
				{
					// KT Excel worksheets keep panelKT disabled, even when the KT-template choice
					// is picked.
					if(!m_bIsKTExcelWorkpaper)
					{
						panelKT.Enabled = true;
					}
					checkBoxMerge.Enabled = true;
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Handles the MouseClick event of the textBoxTab control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
		private void textBoxTab_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
            try
            {
				// Clicking the read-only tab box behaves like the drop-down button, so it also
				// toggles the tree.
				buttonTreeView.PerformClick();
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Sets the caption text.
		/// </summary>
		private void SetCaptionText()
		{
            try
            {
				this.Text = Resources.EDIT_FORM_CAPTION;
				buttonBrowse.Text = Resources.BROWSE_CAPTION;
				buttonOK.Text =  Resources.OK_CAPTION;
				buttonCancel.Text = Resources.CANCEL_CAPTION;
				buttonHelp.Text = Resources.HELP_CAPTION;
				radioButtonRFWithFile.Text = Resources.EDIT_REPLACERFFILE_CAPTION;
				radioButtonRFKTTemplate.Text = Resources.EDIT_REPLACERFKT_CAPTION;
				radioButtonRFReplacePlaceHld.Text = Resources.EDIT_REPLACERFPLACEHLD_CAPTION;
				radioButtonRFInclude.Text = Resources.EDIT_INCLUDERF_CAPTION;
				radioButtonRFNotInclude.Text = Resources.EDIT_NOINCLUDERF_CAPTION;
				checkBoxMerge.Text = Resources.EDIT_MERGECUSTOM_CAPTION;
				checkBoxKeepComment.Text = Resources.COLUMN_KEEPCOMMENTS_CAPTION;
				checkBoxKeepAns.Text = Resources.COLUMN_KEEPANS_CAPTION;
				checkBoxOverwrite.Text = Resources.COLUMN_OVERWRITE_CAPTION;
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Handles the CheckedChanged event of the radioButtonRFInclude control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void radioButtonRFInclude_CheckedChanged(object sender, System.EventArgs e)
		{
            try
            {
				// The KT options apply only when the row selection
				// consists of KT workpapers only.
				if(m_DisplayMode == DisplayColumnMode.ONLYKT)
				{
					if(!radioButtonRFInclude.Checked)
					{
						checkBoxKeepAns.Checked = checkBoxKeepAns.Checked;
						checkBoxKeepComment.Checked = checkBoxKeepComment.Checked;
						panelKT.Enabled = false;
					}
					else
					{
						if(!m_bIsKTExcelWorkpaper)
							panelKT.Enabled = true;
						// Including in roll forward allows keep answers and comments, but merge
						// stays disabled.
						checkBoxMerge.Enabled = false;
					}
				}
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}

		/// <summary>
		/// Handles the CheckedChanged event of the radioButtonRFNotInclude control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void radioButtonRFNotInclude_CheckedChanged(object sender, System.EventArgs e)
		{
			if(radioButtonRFNotInclude.Checked)
			{
				// Not carrying into the next period clears keep answers and comments.
				checkBoxKeepAns.Checked = false;
				checkBoxKeepComment.Checked = false;
			}
		}

		/// <summary>
		/// Handles the CheckedChanged event of the checkBoxOverwrite control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
		private void checkBoxOverwrite_CheckedChanged(object sender, System.EventArgs e)
		{
            try
            {
				// With overwrite on, or with tab selection locked for the selection, the tab cannot
				// be picked. A tab chosen earlier stays in the text box and is still saved.
				if(checkBoxOverwrite.Checked)
					buttonTreeView.Enabled = false;
				else
					buttonTreeView.Enabled = m_TabEnableState;
			}
            catch (Exception ex)
            {
                // Display error message
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
		}
    }
}
