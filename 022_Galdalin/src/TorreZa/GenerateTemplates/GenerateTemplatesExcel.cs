/*
 * Drives a hidden Excel instance through COM interop to either re-save an existing workpaper in
 * place (RepairOnly) or copy a workpaper to a new template file and then write custom document
 * properties onto that copy (Generate). Every method shares one static Excel application.
 * GetExcelInstance decides whether to keep it or replace it, and only a call that finishes without
 * a task error sets the flag that lets the next call keep it. Each run opens, saves or copies,
 * then closes, in that order. Most failures are recorded on the task through SetError rather than
 * thrown, and later steps check task.HasError before going on.
 */
using System;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Utility;
using Galdalin.TorreZa.Common;
using Galdalin.TorreZa.DataAccess;

using System.Windows.Forms;

using Excel = Microsoft.Office.Interop.Excel;

using ExcelInterop = global::Microsoft.Office.Interop.Excel;
using System.IO;
using Galdalin.CommonLibrary.OfficeInterop;

namespace Galdalin.TorreZa.GenerateTemplates
{
    /// <summary>
    /// Has only static members, so all callers share the same Excel instance, reuse flag and reuse
    /// counter.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class GenerateTemplatesExcel
    {
        /// <summary>
        /// The Excel application shared by every call. GetExcelInstance creates it and
        /// QuitExcelInstance releases it. OpenWorkbook uses it directly, so an instance must exist
        /// before a workbook is opened.
        /// </summary>
        static ExcelInterop.Application m_appExcel = null;
        /// <summary>
        /// Set only after a RepairOnly or Generate finishes with no task error. Every
        /// GetExcelInstance call clears it, and save, close and quit failures also clear it, so it
        /// permits reuse for the next acquisition only.
        /// </summary>
        static bool m_bAllowApplicationReuseOnce = false;
        /// <summary>
        /// Counts consecutive reuses of the same instance and is reset to 0 whenever the instance
        /// is quit or replaced.
        /// </summary>
        static int  m_nCountApplicationReuse     = 0;

        ///////////////////////////////////////////////////////////////
        static object missing = System.Type.Missing;

        #region PUBLIC FUNCTIONS
        ///////////////////////////////////////////////////////////////
        public static void RepairOnly(RepairWorkpaperTask task)
        {
            // RepairOnly does not call GetExcelInstance itself. It opens the workbook in whatever
            // instance m_appExcel holds at that moment, so the caller must have acquired one
            // beforehand.
            using(new FunctionTimer(task.WorkpaperFilename))
            {
                // Open the workbook and then save it
                ExcelInterop.Workbook excelWorkbook = null;

                // These are declared outside the first try so that the finally block can still put
                // the file's attributes back after the workbook is closed.
                FileInfo fileInfo = null;
                bool     bRestoreReadOnly = false;
                FileAttributes attributes = new FileAttributes();
                try
                {
                    fileInfo = new FileInfo(task.WorkpaperFilename);
                    // Determine if my workpaper is readonly, if so...
                    //   Clear the ReadOnly attribute to allow the save to succeed.
                    if (fileInfo.IsReadOnly == true)
                    {
                        // The full attribute set is saved before ReadOnly is cleared. For example,
                        // Archive|ReadOnly is remembered, the file becomes Archive only for the
                        // save, and then it is restored to Archive|ReadOnly.
                        bRestoreReadOnly = true;
                        attributes = fileInfo.Attributes;
                        fileInfo.Attributes = fileInfo.Attributes & ~FileAttributes.ReadOnly;
                    }
                }
                catch (Exception e)
                {
                    // A failure here is only traced. The repair still goes on, and the later Save
                    // may then fail on the read-only file and set the task error there.
                    GaldalinTrace.WriteException(e);
                }
                try
                {
                    // OpenWorkbook returns null and sets the task error when opening fails, so the
                    // HasError check keeps the save from running on a null workbook.
                    excelWorkbook = OpenWorkbook(task, task.WorkpaperFilename);
                    if (!task.HasError)
                        SaveWorkbook(task, excelWorkbook);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    task.SetError("Unable to repair the Excel workpaper:  " + e.Message);
                }
                finally
                {
                    // The workbook is closed whether or not the save succeeded. CloseWorkbook
                    // records its own error, which then blocks the reuse flag below.
                    if (excelWorkbook != null)
                        CloseWorkbook(task, excelWorkbook);

                    try
                    {
                        if (fileInfo != null)
                        {
                            if (bRestoreReadOnly)
                            {
                                // This runs after CloseWorkbook, so the original attributes,
                                // ReadOnly included, are restored once the save and close have
                                // been attempted.
                                fileInfo.Attributes = attributes;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        GaldalinTrace.WriteException(e);
                    }

                    // Reuse of the Excel instance is allowed only when open, save and close all
                    // finished without an error on the task.
                    if (!task.HasError)
                        m_bAllowApplicationReuseOnce = true;
                }
            }
        }

        ///////////////////////////////////////////////////////////////
        public static void Generate(GenerateTemplateTask task)
        {
            using(new FunctionTimer(task.WorkpaperFilename + " " + task.Application.ToString()))
            {
                // Open the workbook
                Excel.Workbook excelWorkbook = null;
                // The template is deleted first so that the File.Exists check after the copy can
                // only succeed if this run wrote the file.
                string         strError      = string.Empty;
                try
                {
                    // Make sure the template doesn't exist
                    if (File.Exists(task.TemplateFilename))
                        File.Delete(task.TemplateFilename);
                    // Get an instance of Excel
                    GetExcelInstance();

                    // GetExcelInstance has just run and may have replaced the instance, so
                    // m_appExcel is valid here unless it threw, and in that case the catch below
                    // records the error.
                    excelWorkbook = OpenWorkbook(task, task.WorkpaperFilename);

                    // The copy is attempted only when the open succeeded. SaveAsTemplate reports
                    // its own failures on the task.
                    if (!task.HasError)
                        SaveAsTemplate(task, task.TemplateFilename, excelWorkbook);

                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    task.SetError("Error generating template:  " + e.Message);
                }
                finally
                {
                    // Closing happens before the metadata step because the properties are written
                    // to the template file outside Excel.
                    if (excelWorkbook != null)
                        CloseWorkbook(task, excelWorkbook);
                }
                
                // Update the template's metadata information
                try
                {
                    // The metadata step has its own try so that its failures are reported with a
                    // separate message and the finally below still decides reuse.
                    if (!task.HasError)
                    {
                        if (File.Exists(task.TemplateFilename))
                        {
                            // SaveMetaDataUsingDso sets the task error itself and returns false on
                            // failure, so only a successful write is traced as a created template.
                            if (SaveMetaDataUsingDso(task))
                                GaldalinTrace.WriteLine("*** CREATED TEMPLATE: " + task.TemplateFilename);
                        }
                        else
                        {
                            // No earlier step reported an error, yet the copy is not on disk, so
                            // the run is marked failed here.
                            task.SetError("Error Generating Template; see trace log for details");
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    task.SetError("Error Generating Template: " + e.Message);
                }
                finally
                {
                    // The instance is marked reusable only when the copy, the close and the
                    // metadata write all succeeded.
                    if (!task.HasError)
                        m_bAllowApplicationReuseOnce = true;
                }
            }
        }
        #endregion

        #region PRIVATE FUNCTIONS

        ///////////////////////////////////////////////////////////////
        ///////////////////////////////////////////////////////////////
        static Excel.Workbook OpenWorkbook(Task task, string strFilename)
        {
            using(new FunctionTimer(strFilename))
            {
                Excel.Workbook excelWorkbook = null;
                try
                {
                    // These locals are named after the Workbooks.Open parameters they fill.
                    // AddToMru false keeps the file off Excel's recent list, Editable true is
                    // passed, and IgnoreReadOnly false is passed.
                    object AddToMru           = false;
                    object Editable           = true;
                    object Notify             = missing;
                    object ReadOnly           = missing;
                    object Format             = missing;
                    object Password           = missing;
                    object WriteResPassword   = missing;
                    object IgnoreReadOnly     = false;
                    object Origin             = missing;
                    object Delimiter          = missing;
                    object Editor             = missing;
                    object Tspec              = missing;
                    using(new ScopeTimer("Excel Workbooks._Open() : " + strFilename))
                    {
                        // The arguments are positional: filename, UpdateLinks, ReadOnly, Format,
                        // Password, WriteResPassword, IgnoreReadOnly, Origin, Delimiter, Editable,
                        // Notify, Converter, AddToMru. Changing their order changes which option
                        // each value sets.
                        excelWorkbook = (Excel.Workbook)m_appExcel.Workbooks._Open(strFilename, missing, ReadOnly, Format, Password, 
                                                    WriteResPassword, IgnoreReadOnly, Origin, Delimiter, Editable, Notify, missing, AddToMru);
                    }
                    // Excel likes to state that it is busy, so let's try to wait until it isn't busy
                    Galdalin.CommonLibrary.OfficeInterop.ExcelLibrary.WaitForExcel(excelWorkbook);
                }
                catch (Exception e)
                {
                    // On failure the method still returns normally, with a null workbook and the
                    // task error set, instead of throwing to the caller.
                    GaldalinTrace.WriteException(e);
                    task.SetError("Error in Excel Workbooks._Open(): " + e.Message);
                }
                return excelWorkbook;
            }
        }

        ///////////////////////////////////////////////////////////////
        static void SaveAsTemplate(GenerateTemplateTask task, string strTemplateFilename, Excel.Workbook excelWorkbook)
        {
            using(new FunctionTimer(strTemplateFilename))
            {
                try
                {
                    // A workbook open in shared (multi-user) mode is switched to exclusive access
                    // before it is copied. If that switch fails, the exception is rethrown to the
                    // outer catch.
                    if (excelWorkbook.MultiUserEditing == true)
                    {
                        using (new ScopeTimer("Found MultiUserEditing is true; setting ExclusiveAccess to false"))
                        {
                            try
                            {
                                excelWorkbook.ExclusiveAccess();
                            }
                            catch (Exception e)
                            {
                                GaldalinTrace.WriteException(e);
                                // Rethrowing sends the failure to the outer catch, which sets the
                                // task error and skips the copy.
                                throw;
                            }
                        }
                    }
                    Galdalin.CommonLibrary.OfficeInterop.ExcelLibrary.WaitForExcel(excelWorkbook);

                    // Save it as a template
                    using(new ScopeTimer("Excel Workbook._SaveAs() : " + strTemplateFilename))
                    {
                        try
                        {
                            object Filename                = strTemplateFilename;
                            // SaveCopyAs writes a copy to the template path while the open
                            // workbook keeps its original name and location, so the source
                            // workpaper on disk is not rewritten.
                            excelWorkbook.SaveCopyAs(Filename);
                        }
                        catch (Exception e)
                        {
                            GaldalinTrace.WriteException(e);
                            throw;
                        }
                    }
                    Galdalin.CommonLibrary.OfficeInterop.ExcelLibrary.WaitForExcel(excelWorkbook);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    // Any failure in the exclusive-access switch, the copy or the waits ends up
                    // here as a task error, and the method returns normally.
                    task.SetError("Error in Excel Workbook._SaveAs:  " + e.Message);
                }
            }
        }

        ///////////////////////////////////////////////////////////////
        static void SaveWorkbook(Task task, Excel.Workbook excelWorkbook)
        {
            using (new FunctionTimer()) 
            {
                try
                {
                    // This is the same shared-workbook handling as in SaveAsTemplate. Save writes
                    // back to the file that was opened.
                    if (excelWorkbook.MultiUserEditing == true)
                    {
                        using (new ScopeTimer("Found MultiUserEditing is true; setting ExclusiveAccess to false"))
                        {
                            try
                            {
                                excelWorkbook.ExclusiveAccess();
                            }
                            catch (Exception e)
                            {
                                GaldalinTrace.WriteException(e);
                                throw;
                            }
                        }
                    }
                    Galdalin.CommonLibrary.OfficeInterop.ExcelLibrary.WaitForExcel(excelWorkbook);

                    // Save the file
                    using (new ScopeTimer("Excel Workbook.Save() : "))
                    {
                        try
                        {
                            // Save overwrites the workpaper at its own path. This is why
                            // RepairOnly clears ReadOnly on the file before opening it.
                            excelWorkbook.Save();
                        }
                        catch (Exception e)
                        {
                            GaldalinTrace.WriteException(e);
                            throw;
                        }
                    }
                    Galdalin.CommonLibrary.OfficeInterop.ExcelLibrary.WaitForExcel(excelWorkbook);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    // A failed save also clears the reuse flag, so the next GetExcelInstance
                    // replaces the instance instead of reusing it.
                    m_bAllowApplicationReuseOnce = false;
                    task.SetError("Error in Excel Workbook.Save: " + e.Message);
                }
            }
        }

        ///////////////////////////////////////////////////////////////
        static bool CloseWorkbook(Task task, Excel.Workbook excelWorkbook)
        {
            using (new FunctionTimer())
            {
                bool bSucceeded = false;
                // Close the file
                try
                {
                    // The workbook is closed without saving, so edits made
                    // after the save or the copy are discarded.
                    excelWorkbook.Close(false, missing, missing);
                    // Only the local parameter is set to null here. The caller's variable still
                    // refers to the closed workbook.
                    excelWorkbook = null;
                    bSucceeded = true;
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    m_bAllowApplicationReuseOnce = false;
                    task.SetError("Error closing document: " + e.Message);
                }
                // Returns true only when Close did not throw. On failure it also sets the task
                // error and clears reuse.
                return bSucceeded;
            }
        }

        #endregion


        #region PUBLIC METHODS
        ///////////////////////////////////////////////////////////////
        public static void GetExcelInstance()
        {
            try
            {
                if (m_appExcel != null)
                {
                    // Reuse is allowed only when the last operation succeeded and fewer than nine
                    // reuses have occurred. For example, counts run from 1 to 9 across reuses; on
                    // the next call the count is 9, so the instance is quit and a new one is
                    // started.
                    if ((m_bAllowApplicationReuseOnce == true) && (m_nCountApplicationReuse < 9))
                    {
                        GaldalinTrace.WriteLine("Reusing Excel instance, count = " + ++m_nCountApplicationReuse);
                    }
                    else
                    {
                        // The instance is quit when reuse is not permitted or the limit has been
                        // reached, and the counter starts over for the next instance.
                        QuitExcelInstance();
                        m_nCountApplicationReuse = 0;
                    }
                }

                // The flag is consumed here, so a later reuse needs another successful RepairOnly
                // or Generate first.
                m_bAllowApplicationReuseOnce = false;
                if (m_appExcel == null)
                {
                    using (new FunctionTimer("new ExcelInterop.Excel.Application()"))
                    {
                        // A new instance is created only when none is held, either on the first
                        // call or after the quit above. It is kept hidden with alerts off so that
                        // Excel shows no dialogs during automation.
                        m_appExcel = new ExcelInterop.Application();
                        m_appExcel.Visible = false;
                        m_appExcel.DisplayAlerts = false;
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                // Errors are traced and rethrown. Generate's catch then turns them into a task
                // error.
                throw;
            }
        }

        ///////////////////////////////////////////////////////////////
        public static void QuitExcelInstance()
        {
            // If the application exists, then exit it
            if (m_appExcel != null)
            {
                using (new FunctionTimer())
                {
                    try
                    {
                        // The field is passed by ref, which lets the library update the shared
                        // reference when it shuts Excel down.
                        ExcelLibrary.QuitExcelInstance(ref m_appExcel);
                    }
                    catch (Exception e)
                    {
                        GaldalinTrace.WriteException(e);
                    }
                    finally
                    {
                        // The reuse state is reset in finally, so it is cleared even when quitting
                        // Excel throws.
                        m_bAllowApplicationReuseOnce = false;
                        m_nCountApplicationReuse = 0;
                    }
                }
            }
        }
        #endregion

        ///////////////////////////////////////////////////////////////
        public static bool SaveMetaDataUsingDso(GenerateTemplateTask task)
        {
            using (new FunctionTimer())
            {
                bool bSuccess = false;
                try
                {
                    DsoFileWrapper dso = new DsoFileWrapper();
                    // Set the title meta data
                    CustomPropertyValue[] customProperties = new CustomPropertyValue[10];
                    
                    // The array has a fixed length of 10, and each of the indices 0 through 9 is
                    // filled below. Adding a property means enlarging the array, or the new index
                    // will be out of range.
                    customProperties[0] = new CustomPropertyValue();
                    customProperties[0].PropertyName = WorkpaperMetaData.CDP_ST_TITLE_NAME;
                    customProperties[0].PropertyValue = task.TitleName;
                    // IsDirty is set on every entry, marking each one to be written.
                    customProperties[0].IsDirty = true;

                    customProperties[1] = new CustomPropertyValue();
                    customProperties[1].PropertyName = WorkpaperMetaData.CDP_ST_TITLE_VERSION;
                    customProperties[1].PropertyValue = task.TitleVersion.ToString();
                    customProperties[1].IsDirty = true;

                    customProperties[2] = new CustomPropertyValue();
                    customProperties[2].PropertyName = WorkpaperMetaData.CDP_ST_TITLE_RELEASE_DATE;
                    customProperties[2].PropertyValue = task.TitleReleaseDate;
                    customProperties[2].IsDirty = true;

                    customProperties[3] = new CustomPropertyValue();
                    customProperties[3].PropertyName = WorkpaperMetaData.CDP_ST_TITLE_HELP_CHM_FILE;
                    // Format "B" produces the GUID wrapped in braces, for example
                    // {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
                    customProperties[3].PropertyValue = task.GuidNewCHM.ToString("B");
                    customProperties[3].IsDirty = true;
                    
                    customProperties[4] = new CustomPropertyValue();
                    customProperties[4].PropertyName = WorkpaperMetaData.CDP_ST_MODE;
                    customProperties[4].PropertyValue = WorkpaperMode.Workpaper.ToString();
                    customProperties[4].IsDirty = true;
                    
                    customProperties[5] = new CustomPropertyValue();
                    customProperties[5].PropertyName = WorkpaperMetaData.CDP_ST_TITLE_NAME_EX;
                    customProperties[5].PropertyValue = task.TitleNameEx;
                    customProperties[5].IsDirty = true;

                    customProperties[6] = new CustomPropertyValue();
                    customProperties[6].PropertyName = WorkpaperMetaData.CDP_ST_REFRESH_CONTENT;
                    // This property is stored as the integer 7, not as a string.
                    customProperties[6].PropertyValue = 7;
                    customProperties[6].IsDirty = true;

                    customProperties[7] = new CustomPropertyValue();
                    customProperties[7].PropertyName = WorkpaperMetaData.CDP_ST_WP_TEMPLATE_GUID;
                    customProperties[7].PropertyValue = task.GuidWPTemplate.ToString("B");
                    customProperties[7].IsDirty = true;

                    customProperties[8] = new CustomPropertyValue();
                    customProperties[8].PropertyName = WorkpaperMetaData.CDP_ST_TITLE_LICENSE_GUID;
                    // Only the license GUID is upper-cased. The other GUIDs keep the lowercase
                    // letters that ToString produces.
                    customProperties[8].PropertyValue = task.GuidTitleLicense.ToString("B").ToUpper();
                    customProperties[8].IsDirty = true;

                    customProperties[9] = new CustomPropertyValue();
                    customProperties[9].PropertyName = WorkpaperMetaData.CDP_KT_STANDALONE_DOCUMENT;
                    // Stores a boolean that is true only when the task's application equals
                    // KTApp.ByrneAndThomasAddIn, comparing both values as integers.
                    customProperties[9].PropertyValue = (int)task.Application == (int)KTApp.ByrneAndThomasAddIn;
                    customProperties[9].IsDirty = true;

                    // nCount counts lock-violation retries. bDone ends the loop on success, on
                    // retry exhaustion, or on any other error.
                    int nCount = 0;
                    bool bDone = false;
                    while (!bDone)
                    {
                        try
                        {
                            // The property array is passed by ref, so the wrapper may replace or
                            // change it during the call.
                            dso.SetCustomDocumentProperties(task.TemplateFilename, ref customProperties);
                            bDone = true;
                            bSuccess = true;
                            break;
                        }
                        catch(Exception e)
                        {
                            // Lock violations are recognized only by the text of the exception
                            // message. Any other message goes to the rethrow branch.
                            if (e.Message.Contains("A lock violation has occurred."))
                            {
                                // Lock violations are retried with a one-second pause. The first
                                // attempt plus six retries gives at most seven attempts, about six
                                // seconds of waiting. After that the loop ends with bSuccess still
                                // false and an error set on the task.
                                if (nCount > 5)
                                {
                                    bDone = true;
                                    task.SetError("Unable to save the workpaper meta data:  " + e.Message);
                                }
                                else
                                {
                                    nCount++;
                                    System.Threading.Thread.Sleep(1000);
                                }
                            }
                            else
                            {
                                bDone = true;
                                // Errors other than lock violations are rethrown to the outer
                                // catch, which traces them, sets the task error and makes the
                                // method return false.
                                throw;
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    // bSuccess is forced to false here, so a caller such as Generate sees failure
                    // even if an exception came after a successful write.
                    task.SetError("Unable to save the workpaper meta data:  " + e.Message);
                    bSuccess = false;
                }
                return bSuccess;
            }
        }
    }
}
