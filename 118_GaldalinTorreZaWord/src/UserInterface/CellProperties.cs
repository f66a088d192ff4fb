/*
 * Drives a side-panel editor for the properties of the table cell under the current Word
 * selection. InitializeControl takes a selection snapshot, loads the saved values into the
 * business-logic object, then calls InitializeControls to lay out and fill the controls for one
 * cell type. Event handlers call DoChangesExist, which compares what the controls now show, read
 * through DefaultValue, ListAssociationID and CaptureResetBehavior, with the saved values and sets
 * ChangesExist. Apply saves through the business-logic object and then runs InitializeControl
 * again so the panel shows the stored state. m_bInitializing mutes the handlers while controls are
 * being filled in code.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.DataAccess;
using Galdalin.TorreZa.Word.BusinessLogic;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.Core;
using Galdalin.TorreZa.Word.Helper.Messages;

namespace Galdalin.TorreZa.Word.UserInterface
{
	public partial class CellProperties : BaseControl
	{
		#region Not Needed by Windows Forms designer

		/// <summary>
		/// Holds the saved state of the selected cell and the lists of cell types and list names;
		/// filled by Initialize in InitializeControl and written by SaveCellProperties in Apply.
		/// </summary>
		BusinessLogic.CellProperties m_CellPropertiesBL;

		/// <summary>
		/// While true, the change handlers do nothing, so filling controls in code does not rebuild
		/// the layout or recompute ChangesExist; InitializeControls clears it once the controls are
		/// filled.
		/// </summary>
		bool m_bInitializing;

		/// <summary>
		/// Rules for the cell type now shown in the combo: which options the builder may override,
		/// the defaults, and whether values come from a chosen list or typed input.
		/// </summary>
		TaxonomyCellType m_SelectedTaxonomyCellType;

		#endregion

		#region private ArrayList DefaultValue

		/// <summary>
		/// Reads the default values from whichever control the current layout uses. A check list
		/// gives one entry per checked item, another builder choice list gives the bottom combo's
		/// text, typed input gives the raw text box text with its semicolons. Any other layout
		/// gives a single empty string. With no cell type selected the list is empty.
		/// </summary>
		private ArrayList DefaultValue
		{
			get
			{
				ArrayList retval;
				int i;

				using (FunctionTimer ft = new FunctionTimer(FunctionTimer.TraceCategories.Word_UI))
				{
					retval = new ArrayList();

					try
					{
						if (m_SelectedTaxonomyCellType != null)
						{
							switch (m_SelectedTaxonomyCellType.ContainList)
							{
								case CellContainList.BUILDERCHOICELIST:
									if (m_SelectedTaxonomyCellType.Type == CellType.CheckList)
									{
										for (i = 0; i < this.m_chklDefaultValues.CheckedItems.Count; i++)
										{
											retval.Add(this.m_chklDefaultValues.CheckedItems[i].ToString());
										}
									}
									else
									{
										retval.Add(m_cmbBottom.Text);
									}
									break;

								case CellContainList.INPUT:
									retval.Add(m_txtTop.Text);
									break;

								default:
									retval.Add(string.Empty);
									break;
							}
						}
					}
					catch (Exception ex)
					{
						// Errors are only logged, so callers get whatever entries were added
						// before the failure.
						GaldalinTrace.WriteException(ex);
					}
				}

				return retval;
			}
		}

		#endregion

		#region private string ListAssociationID

		/// <summary>
		/// Turns the chosen list name into its ID through the data access layer. For builder choice
		/// lists the name comes from the top combo; for typed input it comes from the bottom combo,
		/// and only while the list association box is checked. In every other case the result is an
		/// empty string.
		/// </summary>
		private string ListAssociationID
		{
			get
			{
				string retval;

				using (FunctionTimer ft = new FunctionTimer(FunctionTimer.TraceCategories.Word_UI))
				{
					retval = string.Empty;

					try
					{
						if (m_SelectedTaxonomyCellType != null)
						{
							switch (m_SelectedTaxonomyCellType.ContainList)
							{
								case CellContainList.BUILDERCHOICELIST:
									// Prefers the selected item and falls back to the typed text,
									// so a name typed into the combo without choosing it from the
									// drop-down still resolves.
									if (m_cmbTop.SelectedItem != null)
									{
										retval = Globals.ThisDocument.KTDataAccess.GetTitleListIDByName(
											m_cmbTop.SelectedItem.ToString());
									}
									else
									{
										retval = Globals.ThisDocument.KTDataAccess.GetTitleListIDByName(
											m_cmbTop.Text);
									}
									break;

								case CellContainList.INPUT:
									if (this.m_chkListAssociation.Checked)
									{
										if (m_cmbBottom.SelectedItem != null)
										{
											retval = 
												Globals.ThisDocument.KTDataAccess.GetTitleListIDByName(
												m_cmbBottom.SelectedItem.ToString());
										}
										else
										{
											retval = 
												Globals.ThisDocument.KTDataAccess.GetTitleListIDByName(
												m_cmbBottom.Text);
										}
									}
									break;
							}
						}
					}
					catch (Exception ex)
					{
						GaldalinTrace.WriteException(ex);
					}
				}

				return retval;
			}
		}

		#endregion

		#region public CellProperties()

		/// <summary>
		/// m_PreferredHeight is set before InitializeComponent builds the controls.
		/// </summary>
		public CellProperties()
		{
			try
			{
				m_PreferredHeight = 370;
			
				// This call is required by the Windows Form Designer.
				this.InitializeComponent();
				// Add any constructor code after InitializeComponent call
				m_CellPropertiesBL = new BusinessLogic.CellProperties();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}

		#endregion

		#region protected override void InitializeControl()

		/// <summary>
		/// Rebuilds the panel from the current Word selection. It also runs after every Apply, so
		/// it must always read the saved state again and not trust what the controls show.
		/// </summary>
		protected override void InitializeControl()
		{
			try
			{
				base.InitializeControl();
				// Starts disabled; every editable control below copies this flag, so the panel is
				// read-only unless the checks further down enable it.
				m_cmbCellType.Enabled = false;
				m_cmbCellType.SelectedIndex = -1;

				SelectionSnapshot selSnapshot = new SelectionSnapshot();

				m_CellPropertiesBL.Initialize(selSnapshot);

				// Set before DataSource and SelectedIndex are assigned so that the handlers ignore
				// these changes.
				m_bInitializing = true;

				m_cmbCellType.DataSource = m_CellPropertiesBL.CellTypeList;
				m_cmbCellType.SelectedIndex =
					m_cmbCellType.FindStringExact(m_CellPropertiesBL.CellTypeName, -1);
				// The is a tagged table that contains cells
				if (selSnapshot.OverviewSelectionType ==
					OverviewSelectionType.InsideTable &&
					selSnapshot.STCellSelectionType != CellSelectionType.NoCell &&
					selSnapshot.HasTaggedTable &&
					m_CellPropertiesBL.CellTypeList != null &&
					m_CellPropertiesBL.CellTypeList.Count > 0)
				{
					// A table whose only choice is Sheet stays read-only. With CellTypeList
					// holding just Sheet the combo stays disabled, each option below is disabled,
					// and DoChangesExist returns false.
					if (!(m_CellPropertiesBL.CellTypeList.Count == 1 &&
						(CellType)m_CellPropertiesBL.CellTypeList[0] == CellType.Sheet))
					{
						m_cmbCellType.Enabled = true;
					}
				}

				this.InitializeControls(m_CellPropertiesBL.CellTypeName);
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}
		#endregion

		#region public override void Apply()

		/// <summary>
		/// Word screen updating is handled by the WordScreenUpdating scope for the whole save.
		/// </summary>
		public override void Apply()
		{
			using (FunctionTimer ft = new FunctionTimer())
			{
				try
				{
					using (new WordScreenUpdating(TempSetting.OnNow_RestoreWhenDisposed))
					{
						// List-based cell types cannot be saved without a list. If the name does
						// not resolve to an ID, the user is told, focus moves to the list combo,
						// and nothing is saved.
						if (m_cmbCellType.Text == CellType.ListEditable.ToString() ||
							m_cmbCellType.Text == CellType.SearchList.ToString() ||
							m_cmbCellType.Text == CellType.CheckList.ToString())
						{
							if (this.ListAssociationID == "")
							{
								WordMessageBox.ShowError(
									Galdalin_TorreZa_Word_MessageResources.Msg_CellProperties_ToAsk_ListAssociation);
								m_cmbTop.Focus();
								return;
							}
						}

						m_CellPropertiesBL.SaveCellProperties(
							m_cmbCellType.Text,
							m_chkEnabled.Checked,
							m_optRetain.Checked,
							this.CaptureResetBehavior(),
							this.DefaultValue, this.ListAssociationID);

						// Reloads from the saved state, which resets ChangesExist to match what
						// was stored.
						this.InitializeControl();
						this.Focus();
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					// Save errors are logged and shown in a message box, not thrown to the caller.
					WordMessageBox.ShowError(ex.Message);
				}
			}
		}
		#endregion

		#region private void InitializeControls(string strCellType)
		/// <summary>
		/// Resets every value control to hidden, disabled and cleared, then shows and enables the
		/// ones the given cell type needs. Saved values are loaded only when the type is the cell's
		/// saved type; otherwise the taxonomy defaults are shown. An empty or Undefined name leaves
		/// everything disabled. Any other name must match a CellType member, or Enum.Parse throws.
		/// </summary>
		private void InitializeControls(string strCellType)
		{
			try
			{
				m_bInitializing = true;
				m_chkEnabled.Enabled = false;
				m_chkEnabled.Checked = false;

				m_optRetain.Enabled = false;
				m_optRetain.Checked = false;
				m_optReset.Enabled = false;
				m_optReset.Checked = false;

				m_optResetToUnanswered.Enabled = false;
				m_optResetToUnanswered.Checked = false;
				m_optResetToDefaultValues.Enabled = false;
				m_optResetToDefaultValues.Checked = false;

				m_chkListAssociation.Enabled = false;
				m_chkListAssociation.Visible = false;

				m_txtTop.Enabled = false;
				m_txtTop.Visible = true;
				m_txtTop.Text = "";

				// m_txtBottom is disabled in the designer, so for typed input it only fills the
				// space below.
				m_txtBottom.Visible = true;

				m_cmbTop.Enabled = false;
				m_cmbTop.Visible = false;

				m_cmbBottom.Enabled = false;
				m_cmbBottom.Visible = false;
				m_cmbBottom.DropDownStyle = ComboBoxStyle.DropDownList;

				m_chklDefaultValues.Enabled = false;
				m_chklDefaultValues.Visible = false;
				m_chklDefaultValues.Items.Clear();

				m_lblTop.Text = "List Association";
				m_lblBottom.Visible = true;

				this.m_lblTextDefaultNote.Visible = false;

				if (strCellType != string.Empty &&
					strCellType != CellType.Undefined.ToString())
				{
					CellType cellType = (CellType)Enum.Parse(typeof(CellType), strCellType);
					m_SelectedTaxonomyCellType = 
						m_CellPropertiesBL.GetTaxomonyInfoFromCellType(cellType);

					// Each option is editable only when the taxonomy lets the builder override it
					// and the panel itself is editable.
					m_chkEnabled.Enabled = 
						m_SelectedTaxonomyCellType.BuilderToggleEnabled &&
						m_cmbCellType.Enabled;

					m_optRetain.Enabled = 
						m_SelectedTaxonomyCellType.IsBuilderOverrideRetainValue &&
						m_cmbCellType.Enabled;

					m_optReset.Enabled = 
						m_SelectedTaxonomyCellType.IsBuilderOverrideRetainValue &&
						m_cmbCellType.Enabled;

					// The asterisk marks this type's default, matching the "* Indicates default"
					// note.
					if (m_SelectedTaxonomyCellType.RetainValue == ValueRetention.RETAIN)
					{
						this.m_optRetain.Text = "*Retain";
						this.m_optReset.Text = "Reset";
					}
					else
					{
						this.m_optRetain.Text = "Retain";
						this.m_optReset.Text = "*Reset";
					}

					m_optResetToUnanswered.Enabled = 
						m_SelectedTaxonomyCellType.IsBuilderOverrideBehaviorOnReset &&
						m_cmbCellType.Enabled;

					m_optResetToDefaultValues.Enabled = 
						m_SelectedTaxonomyCellType.IsBuilderOverrideBehaviorOnReset &&
						m_cmbCellType.Enabled;

					if (m_SelectedTaxonomyCellType.BehaviorOnReset == ResetBehavior.DEFAULT_VALUES)
					{
						this.m_optResetToUnanswered.Text = "Unanswered";
						this.m_optResetToDefaultValues.Text = "*Default value(s)";
					}
					else
					{
						this.m_optResetToUnanswered.Text = "*Unanswered";
						this.m_optResetToDefaultValues.Text = "Default value(s)";
					}

					// For builder choice lists the top combo picks the list and the bottom area
					// holds the defaults. For typed input the roles swap: the top text box takes
					// defaults separated by semicolons, and the bottom combo, in free-text
					// DropDown style, picks the optional list.
					switch (m_SelectedTaxonomyCellType.ContainList)
					{
						case CellContainList.BUILDERCHOICELIST:
							// Show combo box.
							m_txtTop.Visible = false;
							m_txtBottom.Visible = false;
							m_cmbTop.Enabled = m_cmbCellType.Enabled;
							m_cmbTop.Visible = true;
							m_cmbTop.DataSource = m_CellPropertiesBL.ListAssociationList;
							m_cmbTop.SelectedIndex = -1;

							switch (cellType)
							{
								case CellType.CheckList:
									m_chklDefaultValues.Enabled = m_cmbCellType.Enabled;
									m_chklDefaultValues.Visible = true;
									m_chklDefaultValues.Items.Clear();
									break;
								case CellType.SearchList:
								case CellType.ListEditable:
									m_cmbBottom.Enabled = m_cmbCellType.Enabled;
									m_cmbBottom.Visible = true;
									// Clears any earlier binding so
									// UpdateDefaultValueListForCombBox can fill Items by hand.
									m_cmbBottom.DataSource = null;
									m_cmbBottom.SelectedIndex = -1;
									break;
							}
							break;
						case CellContainList.INPUT:
							m_lblBottom.Visible = false;
							m_txtBottom.Visible = false;
							m_lblTop.Text = "Default Value(s)";
							m_txtTop.Enabled = m_cmbCellType.Enabled;
							m_lblTextDefaultNote.Visible = true;

							m_chkListAssociation.Enabled = m_cmbCellType.Enabled;
							m_chkListAssociation.Visible = true;

							m_cmbBottom.DropDownStyle = ComboBoxStyle.DropDown;
							m_cmbBottom.Visible = true;
							m_cmbBottom.DataSource = m_CellPropertiesBL.ListAssociationList;
							m_cmbBottom.SelectedIndex = -1;
							break;
					}

					if (strCellType == this.m_CellPropertiesBL.CellTypeName)
					{
						m_chkEnabled.Checked = m_CellPropertiesBL.CellEnabled;
						m_optRetain.Checked = m_CellPropertiesBL.RetainValue;
						// Each radio pair is set as complements, so exactly one option in each
						// pair is checked.
						m_optReset.Checked = !m_optRetain.Checked;
						this.m_optResetToUnanswered.Checked =
							m_CellPropertiesBL.BehaviorOnReset == ResetBehavior.NO_ANSWER;
						m_optResetToDefaultValues.Checked = !m_optResetToUnanswered.Checked;

						switch (m_SelectedTaxonomyCellType.ContainList)
						{
							case CellContainList.BUILDERCHOICELIST:
								// The list combo must be selected before the default values are
								// loaded, because both Update methods read ListAssociationID from
								// that combo.
								WorkpaperList list = Globals.ThisDocument.KTDataAccess
									.GetTitleListByID(m_CellPropertiesBL.ListAssociationID);

								if (list != null)
								{
									m_cmbTop.SelectedIndex = m_cmbTop.FindStringExact(
										list.Name, -1);
								}

								switch (cellType)
								{
									case CellType.CheckList:
										this.UpdateDefaultValueListForCheckList();

										// Check list items for all of the ArrayList's Items
										foreach (string strValue in
											m_CellPropertiesBL.DefaultValue)
										{
											// Saved values that are no longer items of the list
											// are skipped and stay unchecked.
											int pos = 
												m_chklDefaultValues.Items.IndexOf(strValue);

											if (pos >= 0)
											{
												m_chklDefaultValues.SetItemChecked(pos, true);
											}
										}
										break;

									case CellType.ListEditable:
									case CellType.SearchList:
										this.UpdateDefaultValueListForCombBox();
										// FindStringExact gives -1 when the saved default is not
										// in the list, leaving the combo empty.
										m_cmbBottom.SelectedIndex = m_cmbBottom.FindStringExact(
											m_CellPropertiesBL.DefaultValue[0].ToString(), -1);
										break;
								}
								break;
							case CellContainList.INPUT:
								m_txtTop.Text = m_CellPropertiesBL.DefaultValue[0].ToString();
								this.m_chkListAssociation.Checked =
									(m_CellPropertiesBL.ListAssociationID != string.Empty);
								// The bottom list combo is editable only when the panel is
								// editable and a list is already associated.
								m_cmbBottom.Enabled = m_cmbCellType.Enabled &&
									m_chkListAssociation.Checked;

								WorkpaperList items = Globals.ThisDocument.KTDataAccess
									.GetTitleListByID(m_CellPropertiesBL.ListAssociationID);

								if (items != null)
								{
									m_cmbBottom.SelectedIndex = m_cmbBottom.FindStringExact(
										items.Name, -1);
								}

								break;
						}
					}
					else
					{
						// Switching to a type other than the saved one shows the taxonomy
						// defaults; no list or default values are preselected.
						m_chkEnabled.Checked = m_SelectedTaxonomyCellType.Enabled;
						m_optRetain.Checked =
							(m_SelectedTaxonomyCellType.RetainValue == ValueRetention.RETAIN);
						m_optReset.Checked = !m_optRetain.Checked;

						this.m_optResetToUnanswered.Checked =
							m_SelectedTaxonomyCellType.BehaviorOnReset == ResetBehavior.NO_ANSWER;
						m_optResetToDefaultValues.Checked = !m_optResetToUnanswered.Checked;
					}
				}

				// Computed after all the assignments above, while the handlers are still muted.
				this.ChangesExist = this.DoChangesExist();
				m_bInitializing = false;
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}
		#endregion

		#region private void UpdateDefaultValueListForCombBox()

		/// <summary>
		/// Fills the bottom combo with the values of the list currently chosen in the top combo,
		/// with nothing selected. When the name does not resolve to a list, the combo is left
		/// empty.
		/// </summary>
		private void UpdateDefaultValueListForCombBox()
		{
			using (FunctionTimer ft = new FunctionTimer())
			{
				try
				{
					WorkpaperList list = Globals.ThisDocument.KTDataAccess
						.GetTitleListByID(this.ListAssociationID);

					// The DataSource is set to null before Items is touched, because WinForms does
					// not allow changes to Items while a data source is bound.
					m_cmbBottom.DataSource = null;
					m_cmbBottom.Items.Clear();

					if (list != null)
					{
						foreach (WorkpaperListItem item in list.Items)
						{
							m_cmbBottom.Items.Add(item.Value);
						}
					}

					m_cmbBottom.SelectedIndex = -1;
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		#endregion

		#region private void UpdateDefaultValueListForCheckList()

		/// <summary>
		/// Refills the check list from the chosen list. Earlier checks are lost, so a new list
		/// always starts with no defaults checked.
		/// </summary>
		private void UpdateDefaultValueListForCheckList()
		{
			using (FunctionTimer ft = new FunctionTimer())
			{
				try
				{
					WorkpaperList list = Globals.ThisDocument.KTDataAccess
						.GetTitleListByID(this.ListAssociationID);

					m_chklDefaultValues.Items.Clear();

					if (list != null)
					{
						foreach (WorkpaperListItem item in list.Items)
						{
							m_chklDefaultValues.Items.Add(item.Value);
						}
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}
		}

		#endregion

		#region private bool DoChangesExist()

		/// <summary>
		/// Compares the controls with the saved state and returns true at the first difference,
		/// checking in order the cell type, enabled, retain, reset behavior, list ID and default
		/// values. A disabled panel or the Sheet type always gives false.
		/// </summary>
		private bool DoChangesExist()
		{
			bool retval;

			using (FunctionTimer ft = new FunctionTimer())
			{
				try
				{
					if (m_cmbCellType.Enabled)
					{
						if (m_cmbCellType.Text == CellType.Sheet.ToString())
						{
							retval = false;
						}
						else if (m_cmbCellType.Text != m_CellPropertiesBL.CellTypeName)
						{
							retval = true;
						}
						else if (m_chkEnabled.Checked != m_CellPropertiesBL.CellEnabled)
						{
							retval = true;
						}
						else if (m_optRetain.Checked != m_CellPropertiesBL.RetainValue)
						{
							retval = true;
						}
						else if (this.CaptureResetBehavior() != m_CellPropertiesBL.BehaviorOnReset)
						{
							retval = true;
						}
						else if (this.ListAssociationID != m_CellPropertiesBL.ListAssociationID)
						{
							retval = true;
						}
						else if (!CollectionUtils.IsEquivalentArrayLists(this.DefaultValue,
							m_CellPropertiesBL.DefaultValue))
						{
							retval = true;
						}
						else
						{
							retval = false;
						}
					}
					else
					{
						retval = false;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}

			return retval;
		}

		#endregion

		#region private ResetBehavior CaptureResetBehavior()

		/// <summary>
		/// Determine the ResetBehavior enum from UI
		/// </summary>
		/// <returns>ResetBehavior</returns>
		private ResetBehavior CaptureResetBehavior()
		{
			// Only the "Default value(s)" button gives DEFAULT_VALUES. Every other state,
			// including neither button checked, gives NO_ANSWER.
			ResetBehavior retval;

			using (FunctionTimer ft = new FunctionTimer(FunctionTimer.TraceCategories.Word_UI))
			{
				try
				{
					if (m_optResetToDefaultValues.Checked)
					{
						retval = ResetBehavior.DEFAULT_VALUES;
					}
					else
					{
						retval = ResetBehavior.NO_ANSWER;
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
					throw;
				}
			}

			return retval;
		}

		#endregion

		#region Event Handlers

		#region CellType_Changed

		/// <summary>
		/// A cell type picked by the user rebuilds the whole layout. InitializeControls then loads
		/// saved values only if the pick matches the saved type.
		/// </summary>
		private void CellType_Changed(object sender, EventArgs e)
		{
			using (FunctionTimer ft = new FunctionTimer())
			{
				try
				{
					if (!m_bInitializing)
					{
						this.InitializeControls(m_cmbCellType.Text);
					}
				}
				catch (Exception ex)
				{
					// Errors here and in the other handlers are logged and not rethrown, so a
					// failure in one event does not break the panel.
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		#endregion

		#region Update form when list association changes

		/// <summary>
		/// Runs on the top combo's selection and text changes and on the list association box. For
		/// builder choice lists it reloads the default choices from the newly named list. For typed
		/// input the box switches the bottom list combo on or off, and the typed defaults are
		/// cleared because they were checked against the old list.
		/// </summary>
		private void AssociatedListID_Changed(object sender, EventArgs e)
		{
			using (FunctionTimer ft = new FunctionTimer())
			{
				try
				{
					if (!m_bInitializing)
					{
						switch (m_SelectedTaxonomyCellType.ContainList)
						{
							case CellContainList.BUILDERCHOICELIST:
								switch (this.m_SelectedTaxonomyCellType.Type)
								{
									case CellType.SearchList:
									case CellType.ListEditable:
										this.UpdateDefaultValueListForCombBox();
										break;

									case CellType.CheckList:
										this.UpdateDefaultValueListForCheckList();
										break;
								}
								break;

							case CellContainList.INPUT:
								m_cmbBottom.Enabled = m_chkListAssociation.Checked;
								m_txtTop.Text = "";
								break;
						}
						this.ChangesExist = this.DoChangesExist();
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}
		#endregion

		#region SomethingElse_Changed

		/// <summary>
		/// Shared handler for the enabled box, the radio buttons, the bottom combo and the check
		/// list; it only refreshes ChangesExist.
		/// </summary>
		private void SomethingElse_Changed(object sender, EventArgs e)
		{
			using (FunctionTimer ft = new FunctionTimer())
			{
				try
				{
					if (!m_bInitializing)
					{
						this.ChangesExist = this.DoChangesExist();
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}
		#endregion

		#region DefaultValueTextField_TopTextBox_LostFocus

		/// <summary>
		/// Checks typed defaults when the text box loses focus, but only after the user has edited
		/// it. Values are checked only while a list is associated, which here means the bottom
		/// combo is enabled.
		/// </summary>
		private void DefaultValueTextField_TopTextBox_LostFocus(object sender, EventArgs e)
		{
			string[] strList;

			using (FunctionTimer ft = new FunctionTimer())
			{
				try
				{
					if (m_txtTop.Modified)
					{
						// ISA Dropdown... so must check that user selected from dropdown!
						if (m_cmbBottom.Enabled &&
							m_txtTop.Text.Trim().ToString() != string.Empty)
						{
							// For example, "a;b" is split into "a" and "b". If any piece is not
							// found in the associated list, the text is cleared and focus is returned to
							// the box. The loop stops after the first failure, so only one error
							// message is shown.
							strList = m_txtTop.Text.Split(';');
							WorkpaperList list = Globals.ThisDocument.KTDataAccess
								.GetTitleListByID(this.ListAssociationID);
							ArrayList listValues = new ArrayList();
							if (list != null)
							{
								foreach (WorkpaperListItem item in list.Items)
								{
									listValues.Add(item.Value);
								}
							}
							// Matching is exact and nothing is trimmed. With the list values "a"
							// and "b", the text "a; b" fails on " b", and so does "a;;b" on its
							// empty piece. If no list resolves, listValues is empty and every
							// piece fails.
							foreach (string strValue in strList)
							{
								if (listValues.IndexOf(strValue) == -1)
								{
									WordMessageBox.ShowError(
										Galdalin_TorreZa_Word_MessageResources.Msg_CellProperties_Invalid_Default_ListAssociation);
									m_txtTop.Text = "";
									m_txtTop.Focus();
									break;
								}
							}
						}

						// Runs even after a failed check, so the cleared text counts toward
						// ChangesExist.
						this.ChangesExist = this.DoChangesExist();
					}
				}
				catch (Exception ex)
				{
					GaldalinTrace.WriteException(ex);
				}
			}
		}

		#endregion
		#endregion
	}
}
