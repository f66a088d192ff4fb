/*
 * Lets the user link the current document selection to an HTML page in each of five tip
 * categories, and shows whether those links have unsaved edits. Each category has two combo boxes,
 * a WithClear one and a WithoutClear one. InitializeControl takes a fresh selection snapshot into
 * the business-logic object. For each category it shows one of the two combos, binds its list and
 * selects the stored page name. Edits trigger Something_Changed, which compares each shown combo's
 * text with the stored name to enable Apply and Cancel. m_bInitializing silences that handler and
 * Validate while the control fills itself. Apply checks all five texts, saves them and runs
 * InitializeControl again.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.Word.BusinessLogic;
using Galdalin.TorreZa.Word.Helper.Messages;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.UserInterface
{
	public partial class TipAssociation : BaseControl
	{
		#region "Private Members"

		/// <summary>
		/// Holds the stored names, page lists and selection type that every combo, label and button
		/// state is read from; it is only filled when InitializeControl calls Initialize.
		/// </summary>
		private Galdalin.TorreZa.Word.BusinessLogic.TipAssociation m_TipAssociationBL;
		/// <summary>
		/// True only while InitializeControl repopulates the combos, so the change events raised by
		/// binding and selecting are not treated as user edits.
		/// </summary>
		private bool m_bInitializing;
		/// <summary>
		/// Each of these five fields is set by reference in InitializeTipCategory to whichever
		/// combo of its pair was made visible, and stays null until InitializeControl first runs.
		/// </summary>
		private ComboBox m_cmbPracticePoints;
		private ComboBox m_cmbAuditAlerts;
		private ComboBox m_cmbExamples;
		private ComboBox m_cmbOptionalWorkpapers;
		private ComboBox m_cmbResources;
		#endregion

        #region "Public Methods"

		public TipAssociation()
		{
			try
			{
				m_PreferredHeight = 460;

				InitializeComponent();

				// make magenta color background for pictuer transparent
				System.Drawing.Bitmap bmp = (System.Drawing.Bitmap)m_picHelpTipAssociation.Image;
				bmp.MakeTransparent(System.Drawing.Color.Magenta);
				m_picHelpTipAssociation.Image = bmp;

				// Created here but empty until InitializeControl passes it a selection snapshot.
				m_TipAssociationBL = new Galdalin.TorreZa.Word.BusinessLogic.TipAssociation();
			}
			catch (Exception arg)
			{
				GaldalinTrace.WriteException(arg);
				throw;
			}
		}
		#endregion

		#region "Protected Methods"

		protected override void InitializeControl()
		{
			try
			{
				base.InitializeControl();
                // A new snapshot on every call means a refresh after Apply or the bookmark button
                // reads the selection as it is now.
                SelectionSnapshot oSelectionSnapshot = new SelectionSnapshot();
				m_TipAssociationBL.Initialize(oSelectionSnapshot);

				m_bInitializing = true;
				

				// The ref argument re-points the field at the visible combo. All five categories
				// share one selection type, so they are enabled or disabled together.
				InitializeTipCategory(ref m_cmbPracticePoints, m_cmbPracticePointsWithClear, m_cmbPracticePointsWithoutClear, m_lblErrorPracticePoints, m_TipAssociationBL.PracticePointsFileName, m_TipAssociationBL.PracticePointsHasMultiple, m_TipAssociationBL.TipSelectionType);
				InitializeTipCategory(ref m_cmbAuditAlerts, m_cmbAuditAlertsWithClear, m_cmbAuditAlertsWithoutClear, m_lblErrorAuditAlerts, m_TipAssociationBL.AuditAlertsFileName, m_TipAssociationBL.AuditAlertsHasMultiple, m_TipAssociationBL.TipSelectionType);
				InitializeTipCategory(ref m_cmbExamples, m_cmbExamplesWithClear, m_cmbExamplesWithoutClear, m_lblErrorExamples, m_TipAssociationBL.ExamplesFileName, m_TipAssociationBL.ExamplesHasMultiple, m_TipAssociationBL.TipSelectionType);
				InitializeTipCategory(ref m_cmbOptionalWorkpapers, m_cmbOptionalWorkpapersWithClear, m_cmbOptionalWorkpapersWithoutClear, m_lblErrorOptionalWP, m_TipAssociationBL.OptionalWorkpapersFileName, m_TipAssociationBL.OptionalWorkpapersHasMultiple, m_TipAssociationBL.TipSelectionType);
				InitializeTipCategory(ref m_cmbResources, m_cmbResourcesWithClear, m_cmbResourcesWithoutClear, m_lblErrorResources, m_TipAssociationBL.ResourcesFileName, m_TipAssociationBL.ResourcesHasMultiple, m_TipAssociationBL.TipSelectionType);

				// only update the text box if it is different.  Otherwise the caret moves to the end.
				if (m_txtSelectionDescription.Text != m_TipAssociationBL.SelectionDescription)
				{
					m_txtSelectionDescription.Text = m_TipAssociationBL.SelectionDescription;
				}
				//enabled bookmark button 
				m_btnBookmark.Enabled = (m_TipAssociationBL.TipSelectionType == TipSelection.Partial);
				
				// Recomputed only after every combo holds its stored value, so the buttons start
				// out reflecting that state rather than leftovers from the previous selection.
				this.ChangesExist = this.DoChangesExist();
				m_btnApply.Enabled = this.ChangesExist;
				m_btnCancel.Enabled = this.ChangesExist;
				m_bInitializing = false;
			}
			catch (Exception arg)
			{
				GaldalinTrace.WriteException(arg);
				throw;
			}
		}
		#endregion

		#region "Private Methods"

		/// <summary>
		/// Scans the displayed text of each item with an ordinal comparison and returns the first
		/// matching index. For example, "Intro.htm" does not match an item "intro.htm", so the
		/// result is -1.
		/// </summary>
		private int FindExactItem(ComboBox cmbTipCategory, string strHtm)
		{
			for (int i = 0; i < cmbTipCategory.Items.Count; i++)
			{
				if (string.Equals(cmbTipCategory.GetItemText(cmbTipCategory.Items[i]), strHtm, StringComparison.Ordinal))
				{
					return i;
				}
			}
			return -1;
		}


		/// <summary>
		/// Picks the WithClear combo and list when bHasMultiple is true, otherwise the WithoutClear
		/// pair. It hides and disables the other combo, then selects strHtm or shows the red error
		/// label.
		/// </summary>
		private void InitializeTipCategory(ref System.Windows.Forms.ComboBox cmbTipCategory, ComboBox cmbTipCategoryWithClear, ComboBox cmbTipCategoryWithoutClear, Label lblErrorTipCategory, string strHtm, bool bHasMultiple, TipSelection eTipSelectionType)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					try
					{
						// Both combos are frozen together because either one may be shown or
						// hidden here. The finally block releases each in its own try, so one
						// failing EndUpdate does not skip the other.
						cmbTipCategoryWithClear.BeginUpdate();
						cmbTipCategoryWithoutClear.BeginUpdate();
                        ArrayList arrayList = null;
						if (bHasMultiple)
						{
							arrayList = m_TipAssociationBL.HtmlPageNameArrayWithClear;

							cmbTipCategory = cmbTipCategoryWithClear;
							cmbTipCategoryWithClear.Enabled = true;
							cmbTipCategoryWithClear.Show();
							cmbTipCategoryWithoutClear.Hide();
							cmbTipCategoryWithoutClear.Enabled = false;
						}
						else
						{
							arrayList = m_TipAssociationBL.HtmlPageNameArray;

							cmbTipCategory = cmbTipCategoryWithoutClear;
							cmbTipCategoryWithoutClear.Enabled = true;
							cmbTipCategoryWithoutClear.Show();
							cmbTipCategoryWithClear.Hide();
							cmbTipCategoryWithClear.Enabled = false;
						}

						// Rebinding only when the list object changed avoids resetting the items
						// on every refresh. The new BindingContext stops combos bound to the same
						// list from sharing one current position, which would make selecting in
						// one move the others.
						if (cmbTipCategory.DataSource != arrayList)
						{
							cmbTipCategory.BindingContext = new BindingContext();
							cmbTipCategory.DataSource = arrayList;
						}

						// Setup enable/disable
						cmbTipCategory.Enabled = (eTipSelectionType == Galdalin.TorreZa.Word.BusinessLogic.TipSelection.Valid);

						// Setup values
						if (strHtm == string.Empty)
						{
							// The index is only written when it differs, which avoids extra
							// selection events.
							if (cmbTipCategory.SelectedIndex != -1)
							{
								cmbTipCategory.SelectedIndex = -1;
							}
							lblErrorTipCategory.Visible = false;
						}
						else
						{
							// FindExactItem is a case-sensitive whole-name match and returns -1 when no
							// item equals the name.
							int categoryIndex = FindExactItem(cmbTipCategory, strHtm);
							if (cmbTipCategory.SelectedIndex != categoryIndex)
							{
								cmbTipCategory.SelectedIndex = categoryIndex;
							}

							if (categoryIndex == -1)
							{
								// When the stored name is not in the list, for example "old.htm",
								// the index stays -1. The name is still shown as text so the
								// stored value is visible, and the red label marks it.
								cmbTipCategory.Text = strHtm;
								lblErrorTipCategory.Visible = true;
							}
							else
							{
								lblErrorTipCategory.Visible = false;
							}
						}
					}
					catch (Exception exc)
					{
						GaldalinTrace.WriteException(exc);
						throw;
					}
				}
				finally
				{
					try
					{
						cmbTipCategoryWithClear.EndUpdate();
					}
					catch (Exception arg)
					{
						GaldalinTrace.WriteException(arg);
					}
					try
					{
						cmbTipCategoryWithoutClear.EndUpdate();
					}
					catch (Exception arg2)
					{
						GaldalinTrace.WriteException(arg2);
					}
				}
			}
		}
		#endregion
                

		#region "Button Event Handlers"



		/// <summary>
		/// The &amp;&amp; chain stops at the first category that fails IsSelectionValid, so only
		/// that combo shows the message and gets focus. Nothing is saved unless all five pass.
		/// </summary>
		public override void Apply()
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					if (this.IsSelectionValid(this.m_cmbPracticePoints) && this.IsSelectionValid(this.m_cmbAuditAlerts) && this.IsSelectionValid(this.m_cmbExamples) && this.IsSelectionValid(this.m_cmbOptionalWorkpapers) && this.IsSelectionValid(this.m_cmbResources))
					{
						this.m_TipAssociationBL.SaveTipAssociation(this.m_cmbPracticePoints.Text, this.m_cmbAuditAlerts.Text, this.m_cmbExamples.Text, this.m_cmbOptionalWorkpapers.Text, this.m_cmbResources.Text);
						// Reloads from a new snapshot so the combos, labels and buttons match what
						// was just saved.
						this.InitializeControl();
						this.Focus();
					}
				}
				catch (Exception e)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}
		#endregion
        #region "Sub DoChangesExist"

		private bool DoChangesExist()
		{
            bool bChangesExist;
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					// True as soon as any category's shown text differs from its stored name; the
					// later comparisons are skipped once one differs.
					if (!this.DoesChangeExist(this.m_cmbPracticePoints, this.m_TipAssociationBL.PracticePointsFileName) && !this.DoesChangeExist(this.m_cmbAuditAlerts, this.m_TipAssociationBL.AuditAlertsFileName) && !this.DoesChangeExist(this.m_cmbExamples, this.m_TipAssociationBL.ExamplesFileName) && !this.DoesChangeExist(this.m_cmbOptionalWorkpapers, this.m_TipAssociationBL.OptionalWorkpapersFileName) && !this.DoesChangeExist(this.m_cmbResources, this.m_TipAssociationBL.ResourcesFileName))
					{
						bChangesExist = false;
					}
					else
					{
						bChangesExist = true;
					}
				}
				catch (Exception ex)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(ex);
					throw;
				}
			}
			return bChangesExist;
		}

		private bool DoesChangeExist(System.Windows.Forms.ComboBox cmbTipCategory, string strHtm)
		{
			bool result;
			try
			{
				// String != is an ordinal, case-sensitive comparison, so "A.htm" against a stored
				// "a.htm" counts as a change.
				if (cmbTipCategory.Text != strHtm)
				{
					result = true;
				}
				else
				{
					result = false;
				}
			}
			catch (Exception e)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
				throw;
			}
			return result;
		}
		#endregion 
        #region "Sub IsSelectionValid"

		private bool IsSelectionValid(ComboBox cmbTipCategory)
		{
			bool result;
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					// FindString is a case-insensitive prefix match. Text such as "Int" passes if
					// any item starts with it, which is looser than Validate's exact match.
					if (cmbTipCategory.FindString(cmbTipCategory.Text) == -1)
					{
						WordMessageBox.ShowError(Galdalin_TorreZa_Word_MessageResources.Msg_SmartTipAssociation_LongSelectValidHtm);
						cmbTipCategory.Focus();
						result = false;
						return result;
					}
					result = true;
					return result;
				}
				catch (Exception e)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e);
					throw;
				}
			}
		}
		#endregion 
        #region "Control Event Handlers"

		private void Something_Changed(object sender, System.EventArgs e)
		{
			try
			{
				// Runs on both TextChanged and SelectionChangeCommitted for all ten combos.
				// Exceptions are traced and not rethrown, so a failure does not escape the UI
				// event.
				if (!m_bInitializing)
				{
					using (FunctionTimer functionTimer = new FunctionTimer())
					{
						this.ChangesExist = this.DoChangesExist();

						this.m_btnApply.Enabled = this.ChangesExist;
						this.m_btnCancel.Enabled = this.ChangesExist;
					}
				}
			}
			catch (Exception e2)
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e2);
			}
		}


	
        #region "Sub Validate"
		private void Validate( object sender, EventArgs e )
		{

			try
			{
				if ( !m_bInitializing )
				{
					using ( FunctionTimer timer = new FunctionTimer() )
					{
						ComboBox cmbTipCategory = sender as ComboBox;
						// FindStringExact matches whole item text ignoring case. Empty text is
						// allowed, and any other text not in the list is rejected.
						if ( cmbTipCategory.FindStringExact( cmbTipCategory.Text ) == -1
							&& cmbTipCategory.Text != string.Empty )
						{
							WordMessageBox.ShowError( Galdalin_TorreZa_Word_MessageResources.Msg_SmartTipAssociation_SelectValidHtm );

							// Clearing the text raises TextChanged, so Something_Changed
							// recomputes the Apply and Cancel state.
							cmbTipCategory.Text = string.Empty;
							cmbTipCategory.Focus();
							return;
						}
					}
				}
			}
			catch ( Exception ex )
			{
				Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException( ex );
			}
		}
		#endregion
		/// <summary>
		/// Handles the control's ChangesExistChanged event, so the buttons also follow changes to
		/// ChangesExist made outside Something_Changed.
		/// </summary>
		private void ChangesExist_Changed(object sender, EventArgs e)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					this.m_btnApply.Enabled = this.ChangesExist;
					this.m_btnCancel.Enabled = this.ChangesExist;
				}
				catch (Exception e2)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e2);
				}
			}
		}

        #region "Sub pictHelpTipAssociation_Click"

		private void pictHelpTipAssociation_Click(object sender, EventArgs e)
		{
			WordMessageBox.ShowInfo(Galdalin_TorreZa_Word_MessageResources.Msg_TipAssoc_NoHelpFile);
		}
		#endregion 
        #region "Sub btnBookmark_Click"

		private void btnBookmark_Click(object sender, System.EventArgs e)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					// The bookmark button is enabled only for a Partial selection. After the
					// business object changes the selection, InitializeControl reloads the control
					// from a new snapshot.
					m_TipAssociationBL.SelectBookmarkTip();
                    InitializeControl();
				}
				catch (Exception e2)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e2);
				}
			}
		}
		#endregion 
        #region "Sub btnCancel_Click"

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					this.Cancel();
				}
				catch (Exception e2)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e2);
				}
			}
		}
		#endregion 
        #region "Sub btnApply_Click"
		private void btnApply_Click(object sender, System.EventArgs e)
		{
			using (FunctionTimer functionTimer = new FunctionTimer())
			{
				try
				{
					// Apply traces and rethrows; this handler traces the exception again and stops
					// it there.
					this.Apply();
				}
				catch (Exception e2)
				{
					Galdalin.CommonLibrary.Tracing.GaldalinTrace.WriteException(e2);
				}
			}
		}
		#endregion
		#endregion
	}
}
