/*
 * Acts as a static bridge between the clean-up logic and the main form: it keeps the form
 * reference and two accumulating text buffers, one for diagnostics and one for user actions, and
 * forwards button, check box and grid updates to the form. InitializeCfrBinderCleanUpViewData must
 * run first, since every method that reaches the form uses the stored reference. Each text update
 * appends to its buffer, adds trailing newlines and sends the whole buffer to the form, so the
 * form shows the full accumulated text.
 */
using CFRBinderCleanUp.UI;
using System.Collections.Generic;
using CFRBinderCleanUp.BL.Entity;
using System.Text;
using CFRBinderCleanUp.Helper;
using System;

namespace CFRBinderCleanUp.ViewData
{
    public static class CfrBinderCleanUpViewData
    {
        private static FormCfrBinderCleanUp FrmCfrBinderCleanUp { get; set; }

        public static string DiagnosticText { get; set; }

        public static string UserActionText { get; set; }

        public static void InitializeCfrBinderCleanUpViewData(FormCfrBinderCleanUp frmCfrBinderCleanUp, BL.CfrBinderCleanUp cfrBinderCleanUp)
        {
            // set reference for UI views
            FrmCfrBinderCleanUp = frmCfrBinderCleanUp;
            DiagnosticText = string.Empty;
            UserActionText = string.Empty;
        }

        public static void ResetUserActionText()
        {
            UserActionText = string.Empty;
        }

        public static void ResetDiagnosticText()
        {
            DiagnosticText = string.Empty;
        }

        /// <summary>
        /// Appends text to the buffer, or replaces the buffer when reset is true, then adds
        /// numberOfNewLine newlines and sends the whole buffer to the form. ClearUserAction calls
        /// it with empty text and reset, which leaves a single newline rather than an empty buffer.
        /// </summary>
        public static void UpdateUserAction(string text, bool reset = false, int numberOfNewLine = 1)
        {
            UserActionText = (reset ? string.Empty : UserActionText) + text;
            StringBuilder sb = new StringBuilder(UserActionText);
            for (int i = 0; i < numberOfNewLine; i++)
            {
                sb.Append(Environment.NewLine);
            }
            UserActionText = sb.ToString();
            FrmCfrBinderCleanUp.UpdateUserActionItemTextBox(UserActionText, true);
        }

        public static List<string> GetSelectedBids()
        {
            return FrmCfrBinderCleanUp.GetSelectedBids();
        }

        /// <summary>
        /// Unless keepDiagnosisText is set, also empties the diagnostics. It always clears the user
        /// action text, disables the clean-up button, hides the sync check box, and clears and
        /// re-enables binder selection so the user can pick again.
        /// </summary>
        public static void ClearAll(bool keepDiagnosisText = false)
        {
            if (!keepDiagnosisText)
            {
                ClearDiagnostics();
            }
            ClearUserAction();
            EnableDisableCleanUpButton(false);
            HideCheckBoxConfirmSync();
            FrmCfrBinderCleanUp.ClearProblemBinderSelection();
            FrmCfrBinderCleanUp.EnableDisableProblemBindersSelection(true);
        }
        public static void ClearDiagnostics()
        {
            UpdateDiagnostics(string.Empty, reset: true);
        }
        public static void ClearUserAction()
        {
            UpdateUserAction(string.Empty, reset: true);
        }


        /// <summary>
        /// Works like UpdateUserAction but on the diagnostics buffer. After each update the phrase
        /// User action required is highlighted again, and when highlight is true the text just
        /// added is highlighted too.
        /// </summary>
        public static void UpdateDiagnostics(string text, bool reset = false, int numberOfNewLine = 1, bool highlight = false)
        {
            DiagnosticText = (reset ? string.Empty : DiagnosticText) + text;
            StringBuilder sb = new StringBuilder(DiagnosticText);
            for (int i = 0; i < numberOfNewLine; i++)
            {
                sb.Append(Environment.NewLine);
            }
            DiagnosticText = sb.ToString();
            FrmCfrBinderCleanUp.UpdateDiagnosisTextBox(DiagnosticText);
            FrmCfrBinderCleanUp.HighlightDianosticsText("User action required");
            if (highlight)
            {
                FrmCfrBinderCleanUp.HighlightDianosticsText(text);
            }
        }

        public static void AddSingleLineToDiagnostics(string line, int numberOfTabs = 1, bool highlight = false)
        {
            // Wraps at 70 characters with the given indent and then appends the result with one
            // newline.
            UpdateDiagnostics(WrappedLine(line, numberOfTabs, 70), false, 1, highlight);
        }

        /// <summary>
        /// Splits on single spaces, appends each word with a trailing space, and counts the word
        /// length plus one. Once the count exceeds the limit, it breaks the line and re-indents.
        /// The break comes after the word that crossed the limit, so lines run past it: with limit
        /// 70 and nine-letter words, seven words reach exactly 70 and the break follows the eighth
        /// at 80. Tabs are not counted, and a break after the last word leaves a trailing newline
        /// and tabs.
        /// </summary>
        public static string WrappedLine(string line, int numberOfTabs, int maxCharactersInLine)
        {
            string tabs = new string('\t', numberOfTabs);
            string[] words = line.Split(' ');
            int charCounter = 0;
            StringBuilder sb = new StringBuilder(tabs);
            foreach (var word in words)
            {
                sb.Append(word);
                sb.Append(' ');
                charCounter += word.Length + 1;
                if (charCounter > maxCharactersInLine)
                {
                    sb.Append(Environment.NewLine);
                    sb.Append(new string('\t', numberOfTabs));
                    charCounter = 0;
                }
            }
            tabs = sb.ToString();
            return tabs;
        }

        
        public static void ShowCheckBoxConfirmSync(string text)
        {
            FrmCfrBinderCleanUp.ShowHideCheckBoxFirmBinderSync(text, show: true);            
        }

        public static void HideCheckBoxConfirmSync()
        {
            FrmCfrBinderCleanUp.ShowHideCheckBoxFirmBinderSync(string.Empty, show: false);
        }

        public static void UpdateCleanUpButton(string caption, bool enabled)
        {
            FrmCfrBinderCleanUp.btnCleanUp_ChnageText(caption);
            FrmCfrBinderCleanUp.EnableDisableCleanUpButton(enabled);
        }

        public static void EnableDisableCleanUpButton(bool enabled)
        {
            FrmCfrBinderCleanUp.EnableDisableCleanUpButton(enabled);
        }

        public static void ClearProblemBindersView()
        {
            FrmCfrBinderCleanUp.ClearProblemBinderDataGridView();
        }

        /// <summary>
        /// Clears the user action text first, then empties the grid, reloads it with the new list
        /// and refreshes it.
        /// </summary>
        public static void RefreshProblemBindersView(List<ProblemBinder> problemBinders)
        {
            UpdateUserAction(string.Empty, reset: true);
            FrmCfrBinderCleanUp.ClearProblemBinderDataGridView();
            FrmCfrBinderCleanUp.ReloadProblemBinders(problemBinders);
            FrmCfrBinderCleanUp.RefreshProblemBindersDataGridView();
        }
    }
}
