using System;
using Word = Microsoft.Office.Interop.Word;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.OfficeInterop
{
    /// <summary>
    /// Helper methods for the Word PIA
    /// </summary>
    /// <remarks>
    /// Each method fully qualifies the use of the Word PIA assembly to avoid deploymint issues
    /// with PIAs that have been incorrectly GAC'd.
    /// </remarks>
    public static class WordLibrary
    {
        // ================================================================================
        /// <summary>
        /// Checks if there is at least 1 document is open in a given instance of the Word Object
        /// </summary>
        /// <param name="appWord">Word application instance to test.</param>
        /// <returns>
        /// True if there is at least 1 document open.
        /// </returns>
        public static bool IsAnyDocumentOpen(Word._Application appWord)
        {
            bool retValue = false;
            try
            {
                // Any exception, including one from a Word instance that is no longer reachable,
                // is reported as "no documents open" instead of being thrown.
                retValue = (GetDocumentsCount(appWord) > 0);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return retValue;
        }
        // ================================================================================
        /// <summary>
        /// Gets the number of documents opened in this instance.
        /// </summary>
        /// <param name="appWord">Word application instance to test.</param>
        /// <returns>
        /// Zero if there are no documents open, otherwise the number of documents that are open.
        /// </returns>
        public static int GetDocumentsCount(Word._Application appWord)
        {
            try
            {
                int documentCount = 0;

                // A null application or Documents collection counts as zero documents.
                if ((appWord != null) && (appWord.Documents != null))
                {
                    documentCount = appWord.Documents.Count;
                }

                GaldalinTrace.WriteLine("Word.Application.Documents.Count=" + documentCount);

                return documentCount;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
        }

        // ========================================================================================
        /// <summary>
        /// Quits a Microsoft Word instance.
        /// </summary>
        /// <param name="appWord">A reference to a variable that references a Microsoft Word instance, which will be set to null.</param>
        /// <remarks>
        /// Makes sure that documents are closed without saving changes.
        /// </remarks>
        public static void QuitWordInstance(ref Word._Application appWord)
        {
            // A null reference is a no-op, so it is safe to call this repeatedly.
            if (appWord != null)
            {
                FunctionTimer ft = new FunctionTimer();
                try
                {
                    // Don't save changes
                    object saveOption = Word.WdSaveOptions.wdDoNotSaveChanges;
                    // Use the Word document format.
                    object saveOriginalFormat = Word.WdOriginalFormat.wdWordDocument;
                    // Do not route the documents.
                    object doExitWithWordApp = false;
                    try
                    {
                        // All documents are closed without saving, so any unsaved changes in this
                        // Word instance are lost.
                        appWord.Quit(ref saveOption, ref saveOriginalFormat, ref doExitWithWordApp);
                    }
                    catch (Exception e)
                    {
                        GaldalinTrace.WriteException(e);
                    }
                }
                finally
                {
                    // The caller's reference is cleared before garbage collection, so the COM
                    // object can be freed and the process can exit, even if Quit failed.
                    appWord = null;
                    GarbageCollection.RunGC();
                    ft.Dispose();
                }
            }
        }
    }
}
