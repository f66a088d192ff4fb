/*
 * A dialog for stepping through consistency errors between Word document tables and DAL tables,
 * one at a time, and resolving them. It keeps the shared list from ConsistencyResolver.ErrorList
 * and the error being shown, which is taken from the list's First, Previous and Next properties,
 * so the list tracks its own position. After any move or resolve, the handlers redraw the comment
 * and status with WriteComment and reset the action buttons with SetEnableControl. After a move
 * they also reset the navigation buttons with SetEnableNavigation. All resolving, data retaining,
 * clearing of selection and showing of the log is handed to ConsistencyResolver. Each handler
 * traces and shows its exceptions instead of passing them on.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Galdalin.TorreZa.Word.Common;
using Galdalin.TorreZa.DataAccess;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Configuration;
using Galdalin.CommonLibrary.Security;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Word.BusinessLogic
{
    public partial class ResolveConsistencyError : Form
    {

        # region Variables & Enumerations

        /// <summary>
        /// The error on display. It stays null until Load finds a non-empty list, and most handlers
        /// return early while it is null.
        /// </summary>
        ConsistencyError m_ConsistencyError = null; // single error object

        /// <summary>
        /// Taken once in the constructor. It is null if ErrorList was null or the constructor
        /// failed before this assignment.
        /// </summary>
        ConsistencyErrorList m_ConsistencyErrorList = null; //error object collection

        # endregion

        #region Events Routines

        // Initialize form inside constructor
        public ResolveConsistencyError()
        {
            // A failure here is traced and shown, but the form is still created, which is why Load
            // checks the list for null.
            try
            {
                // initialize form
                InitializeComponent();

                GaldalinResManager.SetThreadCulture();

                // fetch error object collection
                m_ConsistencyErrorList = ConsistencyResolver.ErrorList;

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

   

        private void btnPrevious_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Previous moves the list's own position and returns the error there. The display
                // is then rebuilt in order: comment, action buttons, navigation buttons.
                m_ConsistencyError = m_ConsistencyErrorList.Previous;
                WriteComment();
                SetEnableControl();
                SetEnableNavigation();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        private void btnNext_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Same refresh sequence as Previous, with the list moving forward.
                m_ConsistencyError = m_ConsistencyErrorList.Next;
                WriteComment();
                SetEnableControl();
                SetEnableNavigation();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        private void btnResolve_Click(object sender, System.EventArgs e)
        {
            try
            {
                // The position does not change here, so only the action buttons and the comment
                // are refreshed, not the navigation buttons.
                ConsistencyResolver.Resolve(m_ConsistencyError, true);
                SetEnableControl();
                WriteComment();
                ConsistencyResolver.ClearSelection();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        private void btnResolveAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                ConsistencyResolver.ResolveAll();
                // After resolving everything, the view jumps back to the first error, which also
                // resets the list's position.
                m_ConsistencyError = m_ConsistencyErrorList.First;
                WriteComment();
                SetEnableControl();
                SetEnableNavigation();
                m_ConsistencyErrorList.Refresh();     
                // Resolve All is disabled here even when SetEnableControl left it enabled.
                btnResolveAll.Enabled = false;
                ConsistencyResolver.ClearSelection();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        private void ResolveConsistencyError_Load(object sender, System.EventArgs e)
        {
            try
            {
                // With nothing to resolve, every action and navigation button except Paste is
                // disabled, and the status labels keep their designer text.
                if (m_ConsistencyErrorList == null || m_ConsistencyErrorList.Count == 0)
                {
                    // initialize Buttons
                    btnNext.Enabled = false;
                    btnPrevious.Enabled = false;
                    btnLog.Enabled = false;
                    btnResolve.Enabled = false;
                    btnResolveRetainData.Enabled = false;
                    btnResolveAll.Enabled = false;
                    return;
                }

                m_ConsistencyError = m_ConsistencyErrorList.First;
                WriteComment(); // write comment
                SetEnableControl();
                SetEnableNavigation();

                // show consistecny error counts
                if (m_ConsistencyErrorList.IsResolvedAll)
                {
                    toolStripStatusLabelTotal.Text = "Total Resolved Error: "
                                                    + m_ConsistencyErrorList.Count.ToString();
                }
                else
                {
                    toolStripStatusLabelTotal.Text = "Total Error: "
                                                    + m_ConsistencyErrorList.Count.ToString();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// write Comment ie error
        /// </summary>
        private void WriteComment()
        {
            try
            {

                // With no current error, the previous heading and comment stay on screen.
                if (m_ConsistencyError == null)
                    return;

                txtComment.Clear();
                // The box is made writable only while the comment is pasted in, and made read-only
                // again after the loop.
                txtComment.ReadOnly = false;
   
                string resolvedComment = String.Empty ;

                // A column error in the table puts a warning in front of the heading text.
                if (ConsistencyResolver.HasColumnConsistencyErrorInTable(m_ConsistencyError) == true)
                {
                    resolvedComment = "Column Consistency Error in Table. Please contact Technical Support before making any changes to the workpaper.";
                }

                lblHeading.Text = resolvedComment + m_ConsistencyError.HeadingText;

                ArrayList arrComment = m_ConsistencyError.Comment();

                // write comment in text area.
                foreach (string str in arrComment)
                {
                    // Each comment string goes through the clipboard as RTF so the RichTextBox
                    // keeps its formatting. The clipboard is cleared after each string, so it is
                    // left empty afterwards.
                    System.Windows.Forms.Clipboard.SetText(str, System.Windows.Forms.TextDataFormat.Rtf);
                    txtComment.Paste();
                    System.Windows.Forms.Clipboard.Clear();
                }

                txtComment.Select(0, 0);
                txtComment.ReadOnly = true;

                if (m_ConsistencyError.IsResolved == true)
                {
                    // For example, position 3 that is still open reads "Current Error: 3 (Not
                    // Resolved)".
                    toolStripStatusLabelCurrent.Text = "Current Error: " + m_ConsistencyErrorList.NavigateIndex + " (Resolved)";
                }
                else
                {
                    toolStripStatusLabelCurrent.Text = "Current Error: " + m_ConsistencyErrorList.NavigateIndex + " (Not Resolved)";
                }

            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

    
        /// <summary>
        /// Copy workcpaer document data
        /// </summary>
        private void btnCopy_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_ConsistencyError == null)
                    return;

                // Hands the current error to ConsistencyResolver.CopyData; the null check above
                // returns first when nothing is shown.
                ConsistencyResolver.CopyData(m_ConsistencyError);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Paste copied data in workpaper
        /// DAL data use to update workpaper document data
        /// </summary>
        private void btnPaste_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_ConsistencyError == null)
                    return;

                // SetEnableControl enables this button only for resolved document-row errors, and
                // then RetainData is applied to the current error.
                ConsistencyResolver.RetainData(m_ConsistencyError);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Enable disable change buttons
        /// decide resolve data and retain data button is enable or disable
        /// depends upon error type
        /// </summary>
        private void SetEnableControl()
        {
            try
            {
                if (m_ConsistencyError == null)
                    return;

                // A column error takes precedence: all resolve actions are disabled whether or not
                // the error is resolved, and Paste is left as it was.
                if (ConsistencyResolver.HasColumnConsistencyErrorInTable(m_ConsistencyError) == true)
                {
                    btnResolve.Enabled = false;
                    btnResolveAll.Enabled = false;
                    btnResolveRetainData.Enabled = false;
                }
                else if (m_ConsistencyError.IsResolved == true)
                {
                    // disable resolve button if error is already resolved
                    btnResolve.Enabled = false;
                    btnResolveRetainData.Enabled = false;

                    // For a resolved error, Paste is on for a document row, off for a DAL row, and
                    // unchanged for any other specifier.
                    if (m_ConsistencyError.Specifier == ConsistencyErrorSpecifier.DalRow)
                        btnPaste.Enabled = false;
                    else if (m_ConsistencyError.Specifier == ConsistencyErrorSpecifier.DocumentRow)
                        btnPaste.Enabled = true;

                }
                else
                {
                    // enable resolve button if error not is resolved
                    btnResolve.Enabled = true;
                    // For an unresolved error, Paste is off and Resolve-and-retain is offered only
                    // for a document-row error.
                    btnPaste.Enabled = false;

                    if (m_ConsistencyError.Specifier == ConsistencyErrorSpecifier.DocumentRow)
                        btnResolveRetainData.Enabled = true;  // enable if error is in workpaper row.
                    else
                        btnResolveRetainData.Enabled = false; // disbale if error is in DAL row
       
                }

                // disable resolve button is all errors resolved
                if (m_ConsistencyErrorList.IsResolvedAll)
                {
                    // Once every error is resolved, this overrides whatever the branches above
                    // enabled.
                    btnResolve.Enabled = false;
                    btnResolveRetainData.Enabled = false;
                    btnResolveAll.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Enable disable navigation buttons
        /// </summary>
        private void SetEnableNavigation()
        {
            try
            {
                // With a single error, or nothing to show, both navigation buttons are off.
                if (m_ConsistencyError == null || m_ConsistencyErrorList == null || m_ConsistencyErrorList.Count == 1)
                {
                    btnNext.Enabled = false;
                    btnPrevious.Enabled = false;
                    return;
                }

                // First is checked before last; with a longer list, a middle error enables both
                // directions. For example, with three errors, the second one enables Next and
                // Previous.
                if (m_ConsistencyErrorList.IsFirstError(m_ConsistencyError) == true)
                {
                    btnNext.Enabled = true;
                    btnPrevious.Enabled = false;
                    return;
                }
                else if (m_ConsistencyErrorList.IsLastError(m_ConsistencyError) == true)
                {
                    btnNext.Enabled = false;
                    btnPrevious.Enabled = true;
                    return;
                }

                btnNext.Enabled = true;
                btnPrevious.Enabled = true;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        private void btnResolveRetainData_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (m_ConsistencyError == null)
                    return;

                // Resolve runs before RetainData. Unlike Resolve, this handler does not call
                // ClearSelection.
                ConsistencyResolver.Resolve(m_ConsistencyError, true);
                ConsistencyResolver.RetainData(m_ConsistencyError);
                SetEnableControl();
                WriteComment();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        private void btnLog_Click(object sender, EventArgs e)
        {
            try
            {
                // The log is shown through ConsistencyResolver rather than created here.
                ConsistencyResolver.ShowConsistencyErrorLogDialog();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Set focus on previous button
        /// </summary>
        private void lblHeading_Enter(object sender, EventArgs e)
        {
            try
            {
                // The heading is a read-only TextBox, so focus is sent on to Previous. If Previous
                // is disabled, the call has no effect.
                this.btnPrevious.Focus();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        private void ResolveConsistencyError_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Selection is cleared on close, as it is after Resolve and Resolve All.
                ConsistencyResolver.ClearSelection();
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                KtMessageBox.ShowError(ex.Message);
            }
        }

        #endregion 

    }
}
