namespace Galdalin.TrialBalance.BL.Office
{
    using System;
    using System.Linq;
    using Galdalin.CommonLibrary;
    using Galdalin.CommonLibrary.Office;
    using Galdalin.CommonLibrary.ServiceAspects.LoggingTrace;
    using Galdalin.CommonLibrary.Tracing;
    using Galdalin.TrialBalance.BL.Entities;
    using Galdalin.TrialBalance.Infrastructure;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.Word;

	/// <summary>
	/// WordGlobalFunctions class
	/// </summary>
	[NoTrace]
    public static class WordGlobalFunctions
    {
        /// <summary>
        /// Gets the GUID of the binder for the specified workpaper
        /// </summary>
        /// <param name="wordApp">The Word application</param>
        /// <returns>The binder GUID</returns>
        public static string GetBinderGuid(_Application wordApp)
        {
            // A null application yields an empty GUID rather than an error, so callers can test
            // the length of the result.
            if (wordApp == null)
            {
                return string.Empty;
            }

            // Delegates to the document overload, which also returns an empty string when there is
            // no active document.
            return GetBinderGuid(wordApp.GetActiveDocumentSafely());
        }


        /// <summary>
        /// Gets the GUID of the binder for the specified workpaper
        /// </summary>
        /// <param name="doc">The Word document</param>
        /// <returns>The binder GUID</returns>
        public static string GetBinderGuid(_Document doc)
        {
            if (doc == null)
            {
                return string.Empty;
            }

            // The binder GUID is taken from the document's full path, so a document saved outside
            // a binder folder yields no binder GUID.
            return GlobalFunctions.GetBinderGuidFromPath(doc.FullName);
        }

        
        /// <summary>
        /// Gets the GUID of the workpaper that contains the given document.
        /// </summary>
        /// <param name="doc">The Word.Document</param>
        /// <returns>The workpaper guid (can be the empty guid if a Word.Document not associated with a binder).
        /// Returned value is empty if user is not a member of the engagement.</returns>
        public static string GetWorkpaperGuid(_Document doc)
        {
            if (doc == null)
            {
                return string.Empty;
            }

            // The workpaper GUID also comes from the path; an empty result means the document is
            // not treated as a workpaper.
            return GlobalFunctions.GetWpGuidFromPath(doc.FullName);
        }


        /// <summary>
        /// Count open workpaper in the word process
        /// </summary>
        /// <param name="wordApp">The Word application</param>
        /// <returns>the count of open workpaper</returns>
        public static int CountOpenWordWorkpapers(_Application wordApp)
        {
            // Only documents whose path yields a non-empty workpaper GUID are counted; ordinary
            // Word documents are ignored.
            return wordApp.Documents.Cast<Document>().Count(doc => GetWorkpaperGuid(doc).Length > 0);
        }


        /// <summary>
        /// Sets the screen updating
        /// </summary>
        /// <param name="bValue">if set to <c>true</c> [value].</param>
        /// <param name="wordApp">The word app.</param>
        /// <returns>True on success, otherwise false.</returns>
        public static bool SetScreenUpdating(bool bValue, _Application wordApp)
        {
            // NOTE: only set screen updating once per code execution
            if (wordApp != null && wordApp.ScreenUpdating != bValue)
            {
                // Writing only when the value differs avoids redundant toggles and keeps the trace
                // to one line per real change.
                wordApp.ScreenUpdating = bValue;
                GaldalinTrace.WriteLine($"**** SETTING SCREEN UPDATING {(bValue ? "ON" : "OFF")}");
            }

            // Always returns true, even when the application is null and nothing was set.
            return true;
        }

        
        /// <summary>
        /// Sets the screen updating.
        /// </summary>
        /// <param name="bValue">if set to <c>true</c> [b value].</param>
        /// <returns>True on success, otherwise false.</returns>
        public static bool SetScreenUpdating(bool bValue)
        {
            // The WordApp getter throws when no application has been set, so this overload needs
            // the in-process Word instance to exist.
            return SetScreenUpdating(bValue, WordInProcGlobals.WordApp);
        }


        /// <summary>
        /// Verify if the entire cell is selected
        /// </summary>
        /// <param name="wordApp">The Word application</param>
        /// <returns>Returns true if the entire cell is selected else returns false.</returns>
        public static bool IsEntireCellSelected(_Application wordApp)
        {
            if (wordApp.Selection.Type ==  WdSelectionType.wdSelectionColumn)
            {
                // Only the first cell of the selection is compared against the selection bounds.
                var rCells = wordApp.Selection.Cells[1].Range;

                // verify if all cell are selected
                if (rCells.Start >= wordApp.Selection.Start && rCells.End <= wordApp.Selection.End)
                {
                    return true;
                }
                
                return false;
            }
            
            return false;
        }


        /// <summary>
        /// Deletes the AO doc variable.
        /// </summary>
        /// <param name="wordApp">The Word application.</param>
        /// <param name="strName">Name of the STR.</param>
        /// <returns></returns>
        public static bool DeleteAODocVar(_Application wordApp, string strName)
        {
            try
            {
                foreach (Variable v in wordApp.GetActiveDocumentSafely().Variables)
                {
                    // Names are compared after trimming and with case sensitivity; every variable
                    // with a matching name is deleted.
                    if (v.Name.Trim() == strName.Trim()) 
                    {
                        v.Delete();
                    }
                }
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                // Failures are reported to the user, yet the method still returns true.
                AppMessageBox.ShowError(Reflector.GetFunctionName(true), exc);
            }

            return true;
        }


        /// <summary>
        /// Closes the form if exist.
        /// </summary>
        /// <param name="wordApp">The Word application.</param>
        /// <param name="hwnd">The HWND.</param>
        /// <remarks>If called when only one workpaper belonging to the binder is open, will close the open form</remarks>
        public static void CloseFormIfExist(_Application wordApp, ref IntPtr hwnd)
        {
            // The handle is validated first, so a stale window handle becomes zero and no close
            // message is sent.
            hwnd = GlobalFunctions.ValidateHwnd(hwnd);
            // The form closes only when exactly one workpaper is open, so closing one of several
            // leaves it open for the rest.
            if (hwnd != IntPtr.Zero && CountOpenWordWorkpapers(wordApp) == 1)
            {
                GlobalFunctions.SendCloseWindowMessage(hwnd);
            }
        }


        /// <summary>
        /// Finds the workbook custom doc property.
        /// </summary>
        /// <param name="doc">The doc.</param>
        /// <param name="my_key">My key.</param>
        /// <returns></returns>
        public static bool Find_WorkbookCustomDocProperty(_Document doc, string my_key)
        {
            var bFound = false;

            // ignore the temp FENSATIA.DOT
            if (!GlobalFunctions.IsFensatiaDOT(doc.Name))
            {
                // The loop does not stop at the first match; the result is the same, but every
                // property is visited.
                foreach (DocumentProperty p in (DocumentProperties)doc.CustomDocumentProperties)
                {
                    // Property names are compared case-insensitively via upper-casing.
                    if (p.Name.ToUpper() == my_key.ToUpper())
                    {
                        bFound = true;
                    }
                }
            }

            return bFound;
        }
        
        /// <summary>
        /// Protects or unprotects the document.
        /// </summary>
        /// <param name="wordDoc">The Word document.</param>
        public static void ToggleFormProtection(_Document wordDoc)
        {
            object oMissing;

            // protect the document if it is currently unprotected, otherwise unprotect it
            if (wordDoc.ProtectionType == WdProtectionType.wdAllowOnlyFormFields)
            {
                // Only form-field protection is treated as protected; any other protection type
                // falls to the branch that applies form protection.
                wordDoc.Unprotect(Type.Missing);
            }
            else
            {
                // NoReset true keeps the values already entered in form fields when protection is
                // reapplied.
                object noReset = true;
                oMissing = Type.Missing;
                wordDoc.Protect(WdProtectionType.wdAllowOnlyFormFields, ref noReset, ref oMissing, ref oMissing, ref oMissing);
            }
        }

        /// <summary>
        /// Brings to top.
        /// </summary>
        /// <param name="wordApp">The Word app.</param>
        [FunctionTrace]
        public static void BringToTop([TraceArguments] _Application wordApp)
        {
            if (!wordApp.Visible)
            {
                wordApp.Visible = true;
            }

            if (wordApp.WindowState == WdWindowState.wdWindowStateMinimize)
            {
                wordApp.WindowState = WdWindowState.wdWindowStateNormal;
            }

            // The application window and the active document window are restored separately, since
            // either can be minimized.
            if (wordApp.ActiveWindow != null && wordApp.ActiveWindow.WindowState == WdWindowState.wdWindowStateMinimize)
            {
                wordApp.ActiveWindow.WindowState = WdWindowState.wdWindowStateNormal;
            }

            // Uses the current process main window, which assumes this code runs inside the Word
            // process.
            var hwnd = System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle;
            GlobalFunctions.ForceForegroundWindow(hwnd.ToInt32());
        }
    }
}
