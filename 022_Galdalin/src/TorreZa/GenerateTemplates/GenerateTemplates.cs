/*
 * Runs Word through COM automation to either resave an existing workpaper in place (RepairOnly) or
 * turn a workpaper into a Word template (Generate). In Generate, a document macro is run on the
 * workpaper, which is then saved in template format. Both entry points get the shared Word
 * instance first, open the file, do their work, and close the document without saving further
 * changes. Failures are recorded on the task rather than thrown, and each later step checks
 * task.HasError to decide whether to run. A fully successful job lets the next job reuse the same
 * Word process. Any save or close failure clears that permission, so Word is restarted instead.
 * TabWorkpaperInfo is a separate tree node that holds an id, parent, name and a path-safe form of
 * that name.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Word;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.OfficeInterop;


namespace Galdalin.TorreZa.GenerateTemplates
{
    [System.Runtime.InteropServices.ComVisible(false)]
    static class GenerateTemplatesWord
    {
        /// <summary>
        /// The one Word process shared by every call. It stays null until GetWordInstance creates
        /// it, and is handed by ref to WordLibrary.QuitWordInstance to shut it down.
        /// </summary>
        private static _Application m_appWord = null;
        /// <summary>
        /// One-shot permission to reuse Word. It is set only at the end of a job that finished
        /// without error, consumed by the next GetWordInstance, and cleared by any save or close
        /// failure.
        /// </summary>
        private static bool m_bAllowApplicationReuseOnce = false;
        /// <summary>
        /// Reuses of the current Word process so far. With the check "&lt; 9", one process serves
        /// at most 10 successful jobs: the job that created it plus 9 reuses, counted 1 to 9. On
        /// the 11th job the count is 9, so Word is quit and recreated.
        /// </summary>
        private static int m_nCountApplicationReuse = 0;

        /// <summary>
        /// Passed by ref for every optional COM parameter that is left unspecified.
        /// </summary>
        private static object missing = Type.Missing;

        /// <summary>
        /// Opens the workpaper in Word and saves it back under the same name and format. Any
        /// read-only attribute is cleared for the duration of the job and put back afterwards.
        /// </summary>
        static public void RepairOnly(RepairWorkpaperTask task)
        {
            using (FunctionTimer timer = new FunctionTimer(task.WorkpaperFilename))
            {
                _Document workpaper = null;
                FileInfo fInfo = null;
                bool bRestoreWriteable = false;
                FileAttributes fileref_preservedAttributes = (FileAttributes)0;

                try
                {
                    // if the workpaper we need to open is read-only, make it writeable
                    // for our purposes
                    try
                    {
                        fInfo = new FileInfo(task.WorkpaperFilename);
                        // If the attributes cannot be read or changed, the exception is only
                        // traced and the job goes on, so opening or saving may then fail and set
                        // the task error.
                        if (fInfo.IsReadOnly)
                        {
                            bRestoreWriteable = true;
                            // The whole attribute set is kept, including ReadOnly, so writing it
                            // back at the end makes the file read-only again.
                            fileref_preservedAttributes = fInfo.Attributes;
                            fInfo.Attributes &= ~FileAttributes.ReadOnly;
                        }
                    }
                    catch (Exception x)
                    {
                        GaldalinTrace.WriteException(x);
                    }

                    try
                    {
                        GetWordInstance();

                        workpaper = OpenDocument(task, task.WorkpaperFilename);
                        // OpenDocument reports failure through the task instead of throwing, so
                        // the save only runs when the open succeeded.
                        if (!task.HasError)
                        {
                            SaveDocument(task, workpaper);
                        }
                    }
                    catch (Exception x)
                    {
                        GaldalinTrace.WriteException(x);
                        task.SetError($"Unable to repair the Word workpaper:  {x.Message}");
                    }
                    finally
                    {
                        // The document is closed before the original attributes are restored, so
                        // the save has finished before the file becomes read-only again.
                        if (workpaper != null)
                        {
                            CloseDocument(task, workpaper);
                        }

                        try
                        {
                            if (fInfo != null)
                            {
                                if (bRestoreWriteable)
                                {
                                    fInfo.Attributes = fileref_preservedAttributes;
                                }
                            }
                        }
                        catch (Exception x)
                        {
                            GaldalinTrace.WriteException(x);
                        }
                    }
                }
                finally
                {
                    // Reuse is allowed only if no step set an error, including the close, since
                    // CloseDocument records its own failures on the task.
                    if (!task.HasError)
                    {
                        m_bAllowApplicationReuseOnce = true;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a template from a workpaper in four steps: delete any old template, open the
        /// workpaper, run the prepare macro, then save in template format. Each step after the open
        /// runs only while the task has no error.
        /// </summary>
        static public void Generate(GenerateTemplateTask task)
        {
            using (FunctionTimer timer = new FunctionTimer(task.WorkpaperFilename + " " + task.Application.ToString()))
            {
                _Document workpaper = null;

                try
                {
                    // delete old template if it exists
                    if (System.IO.File.Exists(task.TemplateFilename))
                    {
                        System.IO.File.Delete(task.TemplateFilename);
                    }
                    GetWordInstance();

                    // open the workpaper
                    workpaper = OpenDocument(task, task.WorkpaperFilename);

                    // run GALDALIN_KT_PrepareTemplate macro on opened workpaper document
                    if (!task.HasError)
                    {
                        // The macro runs on the open document before the save, so any changes it
                        // makes end up in the template.
                        RunPrepareTemplateMacro(task, workpaper);
                    }

                    // save as template
                    if (!task.HasError)
                    {
                        SaveAsTemplate(task, task.TemplateFilename, workpaper);
                    }

                    // check for success
                    if (!task.HasError)
                    {
                        // A SaveAs that returns without an exception is still treated as a failure
                        // if no template file exists at the expected path.
                        if (System.IO.File.Exists(task.TemplateFilename))
                        {
                            GaldalinTrace.WriteLine($"*** CREATED TEMPLATE: {task.TemplateFilename}");
                        }
                        else
                        {
                            task.SetError("Error Generating Template; see trace log for details");
                        }
                    }
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                    task.SetError($"Error Generating Template: {x.Message}");
                }
                finally
                {
                    if (workpaper != null)
                    {
                        CloseDocument(task, workpaper);
                    }

                    if (!task.HasError)
                    {
                        m_bAllowApplicationReuseOnce = true;
                    }
                }
            }
        }

        /// <summary>
        /// Opens a file in the shared Word instance without a conversion prompt and without adding
        /// it to the recent-files list. It returns null on failure and records the error on the
        /// task.
        /// </summary>
        private static _Document OpenDocument(Task task, string strFilename)
        {
            _Document workpaper = null;
            using (FunctionTimer timer = new FunctionTimer(strFilename))
            {
                try
                {
                    object oFileName = strFilename;
                    object oConfirmConversions = false;
                    object oReadOnly = false;
                    object oAddToRecentFiles = false;
                    object oOpenAsTemplate = WdOriginalFormat.wdWordDocument;
                    object oRevert = false;

                    using (new ScopeTimer($"Word Documents.Open() : {strFilename}"))
                    {
                        workpaper = m_appWord.Documents.Open(
                            ref oFileName,
                            ref oConfirmConversions,
                            ref oReadOnly,
                            ref oAddToRecentFiles,
                            ref missing,
                            ref missing,
                            ref missing,
                            ref missing,
                            ref missing,
                            ref oOpenAsTemplate,
                            ref missing,
                            ref oRevert,
                            ref missing,
                            ref missing,
                            ref missing,
                            ref missing);
                    }

                    WaitForWord(workpaper);
                    // After Word responds to a read of the document name, a further fixed
                    // one-second pause follows before the document is used.
                    System.Threading.Thread.Sleep(1000);
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                    task.SetError($"Error in Word Documents.Open: {x.Message}");
                }
            }

            return workpaper;
        }

        /// <summary>
        /// Calls the document macro by name and passes eleven values from the task to it. The macro
        /// returns a message, and any non-empty string is taken as the error text for the task.
        /// </summary>
        private static void RunPrepareTemplateMacro(GenerateTemplateTask task, _Document wdDoc)
        {
            using (FunctionTimer timer = new FunctionTimer(task.Application.ToString()))
            {
                try
                {
                    string strMsg = string.Empty;

                    object arg1 = task.Application;
                    object arg2 = task.WorkpaperFilename;
                    object arg3 = task.TemplateFilename;
                    object arg4 = task.TitleName;
                    object arg5 = task.TitleVersion;
                    object arg6 = task.GuidNewCHM;
                    object arg7 = task.TemplateGuidDictionary;
                    object arg8 = task.TitleReleaseDate;
                    object arg9 = task.GuidTitleLicense;
                    object arg10 = task.ClearParentTitleGUID;
                    object arg11 = task.ClearParentTemplateGUID;

                    // Application.Run takes a fixed list of optional arguments, so every slot
                    // after the eleventh is filled with Missing.
                    object msg = wdDoc.Application.Run("GALDALIN_KT_PrepareTemplate",
                        ref arg1,
                        ref arg2,
                        ref arg3,
                        ref arg4,
                        ref arg5,
                        ref arg6,
                        ref arg7,
                        ref arg8,
                        ref arg9,
                        ref arg10,
                        ref arg11,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing,
                        ref missing);
                    // A null result or a result that is not a string becomes null here, so it
                    // counts as success.
                    strMsg = msg as string;

                    if (!string.IsNullOrEmpty(strMsg))
                    {
                        task.SetError(strMsg);
                    }

                    WaitForWord(wdDoc);
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                    task.SetError($"Error running macro GALDALIN_KT_PrepareTemplate : {x.Message}");
                }
            }
        }

        /// <summary>
        /// Saves the open document under the template path in Word's template format, so the
        /// document in Word becomes the template file.
        /// </summary>
        private static void SaveAsTemplate(GenerateTemplateTask task, string strTemplateFilename, _Document wdDoc)
        {
            using (FunctionTimer timer = new FunctionTimer(strTemplateFilename))
            {
                try
                {
                    object oFileName = strTemplateFilename;
                    object oOpenAsTemplate = WdSaveFormat.wdFormatTemplate;
                    object oAddToRecentFiles = false;

                    using (new ScopeTimer($"Word Document.SaveAs() : {strTemplateFilename}"))
                    {
                        wdDoc.SaveAs(
                            ref oFileName,
                            ref oOpenAsTemplate,
                            ref missing,
                            ref missing,
                            ref oAddToRecentFiles,
                            ref missing,
                            ref missing,
                            ref missing,
                            ref missing,
                            ref missing,
                            ref missing,
                            ref missing,
                            ref missing,
                            ref missing,
                            ref missing,
                            ref missing);
                    }

                    WaitForWord(wdDoc);
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                    // After a failed save the current Word process is not offered for reuse, so
                    // the next GetWordInstance quits it and starts a new one.
                    m_bAllowApplicationReuseOnce = false;
                    task.SetError($"Error in Word Document.SaveAs: {x.Message}");
                }
            }
        }

        /// <summary>
        /// Saves the document in place under its current name and format. A failure clears reuse in
        /// the same way as a failed SaveAs.
        /// </summary>
        private static void SaveDocument(Task task, _Document wdDoc)
        {
            using (var timer = new FunctionTimer())
            {
                try
                {
                    using (new ScopeTimer("Word Document.Save() : "))
                    {
                        wdDoc.Save();
                    }
                    WaitForWord(wdDoc);
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                    m_bAllowApplicationReuseOnce = false;
                    task.SetError($"Error in Word Document.Save: {x.Message}");
                }
            }
        }

        /// <summary>
        /// Closes the document and discards unsaved changes, because the work has already been
        /// saved by then. It returns true only if Close did not throw. A failure is recorded on the
        /// task and blocks reuse of Word.
        /// </summary>
        private static bool CloseDocument(Task task, _Document wdDoc)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                bool bOk = false;
                try
                {
                    object oSaveChanges = WdSaveOptions.wdDoNotSaveChanges;
                    wdDoc.Close(ref oSaveChanges, ref missing, ref missing);
                    wdDoc = null;
                    bOk = true;
                }
                catch (Exception x)
                {
                    GaldalinTrace.WriteException(x);
                    m_bAllowApplicationReuseOnce = false;
                    task.SetError($"Error closing document: {x.Message}");
                }

                return bOk;
            }
        }

        /// <summary>
        /// Waits until Word answers a property read on the document, trying at most 10 times. Each
        /// failed read is traced and followed by a one-second sleep, so the wait stops after about
        /// 10 seconds. It returns quietly even if every attempt failed.
        /// </summary>
        private static void WaitForWord(_Document wdDoc)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                for (int i = 0; i < 10; i++)
                {
                    try
                    {

                        // Reading Name is the probe, and the first read that does not throw ends
                        // the loop at once.
                        object oST = wdDoc.Name;
                        break;

                    }
                    catch (Exception x)
                    {
                        GaldalinTrace.WriteException(x);
                    }

                    try { System.Threading.Thread.Sleep(1000); }
                    catch { }
                }
            }
        }
        /// <summary>
        /// Decides whether to reuse the current Word process or start a new one. An existing
        /// process is kept only if the last job allowed it and fewer than 9 reuses have happened;
        /// otherwise it is quit and the counter reset. Any exception is traced and rethrown to the
        /// caller's catch.
        /// </summary>
        public static void GetWordInstance()
        {

            try
            {
                if (m_appWord != null)
                {
                    if (m_bAllowApplicationReuseOnce && m_nCountApplicationReuse < 9)
                    {
                        GaldalinTrace.WriteLine($"Reusing Word instance, count = {++m_nCountApplicationReuse}");
                    }
                    else
                    {
                        QuitWordInstance();
                        m_nCountApplicationReuse = 0;
                    }
                }

                // Cleared in every branch, so each successful job permits reuse only for the call
                // right after it.
                m_bAllowApplicationReuseOnce = false;

                // A new Word application is created only when no instance is held at this point.
                if (m_appWord == null)
                {
                    using (new FunctionTimer(@"new WordInterop.Word.Application()"))
                    {
                        m_appWord = new ApplicationClass();
                    }
                }
            }
            catch (Exception x)
            {
                GaldalinTrace.WriteException(x);
                // The caller's catch turns this exception into a task error.
                throw;
            }
        }

        /// <summary>
        /// Shuts down the held Word process, if any, through WordLibrary. Both the reuse flag and
        /// the counter are reset in the finally block, even if quitting throws.
        /// </summary>
        public static void QuitWordInstance()
        {
            if (m_appWord != null)
            {
                using (FunctionTimer timer = new FunctionTimer())
                {
                    try
                    {
                        WordLibrary.QuitWordInstance(ref m_appWord);
                    }
                    catch (Exception x)
                    {
                        GaldalinTrace.WriteException(x);
                    }
                    finally
                    {
                        m_bAllowApplicationReuseOnce = false;
                        m_nCountApplicationReuse = 0;
                    }
                }
            }
        }
    }

    /// <summary>
    /// A node in a tree of tabs and workpapers. It holds an id, parent id, display name, tab flag,
    /// file extension and children. The parent can be reassigned, while the name and its cleaned
    /// form are fixed at construction.
    /// </summary>
    class TabWorkpaperInfo
    {
        bool m_bTab = false;
        System.Guid m_guidID = System.Guid.Empty;
        string m_strName = string.Empty;
        System.Guid m_guidParent = System.Guid.Empty;
        string m_strFileExt = string.Empty;
        /// <summary>
        /// Children are kept sorted by their string keys under the default comparer. SortedList.Add
        /// throws on a duplicate key.
        /// </summary>
        SortedList<string, TabWorkpaperInfo> m_arrChildItemsGuid = new SortedList<string, TabWorkpaperInfo>();
        string m_strCleanName = string.Empty;

        public TabWorkpaperInfo(System.Guid guidID, string strName, System.Guid guidParent, bool bTab, string strFileExt)
        {
            this.m_guidID = guidID;
            this.m_strName = strName;
            this.m_guidParent = guidParent;
            this.m_bTab = bTab;
            this.m_strFileExt = strFileExt;
            // The cleaned name is computed once here, which is possible because Name has no
            // setter. A null name makes Regex.Replace throw, so the constructor throws too.
            m_strCleanName = CleanupStringForPath(this.m_strName);
        }

        public System.Guid ID
        {
            get { return this.m_guidID; }
        }

        public string Name
        {
            get { return this.m_strName; }
        }

        public System.Guid Parent
        {
            get { return this.m_guidParent; }
            set { this.m_guidParent = value; }
        }

        public bool IsTab
        {
            get { return this.m_bTab; }
        }

        public string FileExtension
        {
            get { return this.m_strFileExt; }
        }

        public SortedList<string, TabWorkpaperInfo> ChildItems
        {
            get { return m_arrChildItemsGuid; }
        }

        public string CleanName
        {
            get { return m_strCleanName; }
        }

        /// <summary>
        /// Makes a name usable in a file path by applying five character replacements in turn. For
        /// example, "Q&lt;1&gt;: A/B.doc?" becomes "Q(1): A/B.doc?", then "Q(1)- A/B.doc?", then
        /// "Q(1)- A/B.doc", and finally "Q(1)- ABdoc".
        /// </summary>
        private static string CleanupStringForPath(string strIn)
        {
            string str = strIn;
            str = Regex.Replace(str, @"[<]", "(");
            str = Regex.Replace(str, @"[>]", ")");
            str = Regex.Replace(str, @"[|:]", "-");
            // Inside a character class "$" is a literal, so both dollar signs and question marks
            // are removed.
            str = Regex.Replace(str, @"[$\?]", "");
            // Slashes, backslashes, asterisks and dots are all removed, so an extension separator
            // in the name disappears as well.
            str = Regex.Replace(str, @"[/\\\*\.]", "");
            return str;
        }
    }
}
