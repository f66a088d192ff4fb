/*
 * Runs template generation for one workpaper and reports the outcome. GenerateTemplateTask is
 * built with the host and Office application, the workpaper and template file names, the title
 * details and a dictionary from which its constructor resolves the workpaper template GUID. Run
 * obtains a generating-template mutex from KtMutexHelper, plus a validating-silently one unless
 * the current user's registry setting says to generate without validating. It then passes the task
 * itself to the Word or Excel generator and releases the mutexes afterwards. Failures become the
 * base task's error state instead of exceptions, and SendResults reads HasError and ErrorString to
 * tell the worker about the template file, so it belongs after Run.
 */
using System;
using System.Threading;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

using Microsoft.Office.Interop.Word;
using MSExcel = Microsoft.Office.Interop.Excel;
using EngagementDataAccess = Galdalin.Engagement.DataAccess;

using MSApp = Galdalin.TorreZa.Common.MSApp;
using KTApp = Galdalin.TorreZa.Common.KTApp;
using KtMutexHelper = Galdalin.TorreZa.Common.KtMutexHelper;
using KtRegistryCurrentUser = Galdalin.TorreZa.Common.KtRegistryCurrentUser;

using PrepareTemplate = Galdalin.TorreZa.GenerateTemplates.PrepareTemplateTask;


using Galdalin.TorreZa;
using Galdalin.Engagement.Ex.WrappedEventHelpers;

using KTDataAccess = Galdalin.TorreZa.DataAccess;
using WordLibrary = Galdalin.CommonLibrary.OfficeInterop.WordLibrary;
using Galdalin.Engagement.Ex.Database;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

using Resources = Galdalin.Engagement.Ex.Helper.Resources.Resources;
using MSExcelRefEdit;
using Galdalin.CommonLibrary.OfficeInterop;

namespace Galdalin.TorreZa.GenerateTemplates
{
    /// <summary>
    /// GenerateTemplates.dll Task
    /// </summary>
    [ComVisible(false)]
    class GenerateTemplateTask: Task
    {
        /// <summary>
        /// The same value SaveMetaDataUsingDAL writes to STRefreshContent.
        /// </summary>
        private const int m_nRefreshContent = 7;

        private string m_strCleanName = string.Empty; 
        private string m_strTemplateFilename = string.Empty; 
        private string m_strTitleName = string.Empty;
        private int m_nTitleVersion = 0 ;
        /// <summary>
        /// The constructor always replaces this initializer with the caller's release date.
        /// </summary>
        private DateTime m_dtTitleReleaseDate = DateTime.Now;
        private Guid m_guidTitleLicense = Guid.Empty;
        private Guid m_guidNewCHM = Guid.Empty;
        private Guid m_guidWPTemplate = Guid.Empty;

        /// <summary>
        /// Having no access modifier, this field is private like its neighbours; it refers to the
        /// caller's dictionary object, not a copy.
        /// </summary>
        Dictionary<Guid,Guid> m_TemplateGuidDictionary = null;

        /// <summary>
        /// These two flags share their names with the constructor parameters, so the constructor
        /// must assign them through this; without it each parameter would be assigned to itself.
        /// </summary>
        private bool bClearParentTemplateGUID = false;
        private bool bClearParentTitleGUID = false;
        /// <summary>
        /// Not set by the constructor, so it stays false until RepairWorkpapersOnly is assigned.
        /// </summary>
        private bool m_bRepairWorkpapersOnly = false;

        // ========================================================================================
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eKTApp">TorreZa Host Application</param>
        /// <param name="eOfficeApp">Office Application</param>
        /// <param name="strCleanName">Workpaper Clean Name</param>
        /// <param name="strWorkpaperFilename">Workpaper Filename</param>
        /// <param name="strTemplateFile">Template Filename.</param>
        /// <param name="strTitleName">Title Name.</param>
        /// <param name="nTitleVersion">Title Version.</param>
        /// <param name="dtReleaseDate">Release release date.</param>
        /// <param name="guidTitleLicense">License GUID.</param>
        /// <param name="guidNewCHM">CHM GUID.</param>
        /// <param name="templateGuidDictionary">WP Template GUIDs.</param>
        /// <param name="bClearParentTitleGUID">Indicates whether to clear out the parent title GUID.</param>
        /// <param name="bClearParentTemplateGUID">Indicates whether to clear out the parent template GUID.</param>
        public GenerateTemplateTask(KTApp eKTApp, MSApp eOfficeApp,
                                    string strCleanName, 
                                    string strWorkpaperFilename, 
                                    string strTemplateFile, 
                                    string strTitleName,
                                    int nTitleVersion,
                                    DateTime dtReleaseDate,
                                    Guid guidTitleLicense,
                                    Guid guidNewCHM,
                                    Dictionary<Guid,Guid> templateGuidDictionary,
                                    bool bClearParentTitleGUID,
                                    bool bClearParentTemplateGUID):
            base(eKTApp, eOfficeApp, strWorkpaperFilename)
        {
            // The trace label names the host and Office application, and the timer is created
            // before the try so the finally can always dispose it.
            FunctionTimer ft = new FunctionTimer(eKTApp.ToString() + " " + eOfficeApp.ToString()); // trace function
            try
            {
                m_strCleanName = strCleanName;
                m_strTemplateFilename = strTemplateFile;
                m_strTitleName = strTitleName;
                m_nTitleVersion = nTitleVersion;
                m_dtTitleReleaseDate = dtReleaseDate;
                m_guidTitleLicense = guidTitleLicense;
                m_guidNewCHM = guidNewCHM;
                m_guidWPTemplate = GuidWPTemplate;
                m_TemplateGuidDictionary = templateGuidDictionary;
                this.bClearParentTitleGUID = bClearParentTitleGUID;
                this.bClearParentTemplateGUID = bClearParentTemplateGUID;

                // Only the file name part matters; directories in strWorkpaperFilename are ignored
                // by the lookup.
                FileInfo workpaperInfo = new FileInfo(strWorkpaperFilename); // workpaper file name

                // For a name made of a 36-character GUID plus ".xlsx", Name has 41 characters and
                // Extension 5, so Substring(0, 36) is the GUID text and its dictionary value
                // becomes this task's template GUID. A non-GUID name, a missing key or a null
                // dictionary throws; the exception is traced and rethrown, so no task is created.
                m_guidWPTemplate = m_TemplateGuidDictionary[new Guid(workpaperInfo.Name.Substring(0,
                   workpaperInfo.Name.Length - workpaperInfo.Extension.Length))];
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                throw;
            }
            finally
            {
                // Disposing in finally writes the trace footer whether construction succeeded or
                // threw.
                ft.Dispose(); // trace function footer
            }
        }
        // ================================================================================
        /// <summary>
        /// Clean Name
        /// </summary>
        public string CleanName
        {
            get { return m_strCleanName;}
        }

        // ================================================================================
        /// <summary>
        /// Template File
        /// </summary>
        public string TemplateFilename
        {
            get { return m_strTemplateFilename; }
        }

        // ================================================================================
        /// <summary>
        /// Title Name
        /// </summary>
        public string TitleName
        {
            get { return m_strTitleName; }
        }

        // ================================================================================
        /// <summary>
        /// Name + Date of release
        /// </summary>
        public string TitleNameEx
        {
            get 
            {
                string retValue = m_strTitleName;

                // The suffix is the release date's abbreviated month name and four-digit year, in
                // the current culture.
                retValue += " - " + m_dtTitleReleaseDate.ToString("MMM yyyy");

                return retValue;
            }
        }

        // ================================================================================
        /// <summary>
        /// Title Version
        /// </summary>
        public int TitleVersion
        {
            get { return m_nTitleVersion; }
        }

        // ================================================================================
        /// <summary>
        /// Release Date
        /// </summary>
        public DateTime TitleReleaseDate
        {
            get { return m_dtTitleReleaseDate; }
        }

        // ================================================================================
        /// <summary>
        /// License GUID
        /// </summary>
        public Guid GuidTitleLicense
        {
            get { return m_guidTitleLicense;}
        }

        // ================================================================================
        /// <summary>
        /// CHM GUID
        /// </summary>
        public Guid GuidNewCHM
        {
            get { return m_guidNewCHM; }
        }

        // ================================================================================
        /// <summary>
        /// Workpaper Template GUID
        /// </summary>
        public Guid GuidWPTemplate
        {
            get { return m_guidWPTemplate; }
        }

        // ================================================================================
        /// <summary>
        /// Template GUID Dictionary
        /// </summary>
        public Dictionary<Guid, Guid> TemplateGuidDictionary
        {
            get { return m_TemplateGuidDictionary; }
        }

        // ================================================================================
        /// <summary>
        /// Repair Workpapers Only. Do not modify the templates.
        /// </summary>
        public bool RepairWorkpapersOnly
        {
            get { return m_bRepairWorkpapersOnly; }
            set { m_bRepairWorkpapersOnly = value; }
        }

        // ================================================================================
        /// <summary>
        /// ClearParentTemplateGUID
        /// </summary>
        public bool ClearParentTemplateGUID
        {
            get { return bClearParentTemplateGUID; }
            set { bClearParentTemplateGUID = value; }
        }

        // ================================================================================
        /// <summary>
        /// ClearParentTitleGUID
        /// </summary>
        public bool ClearParentTitleGUID
        {
            get { return bClearParentTitleGUID; }
            set { bClearParentTitleGUID = value; }
        }

        // ================================================================================
        /// <summary>
        /// Update the meta data for this task
        /// </summary>
        /// <param name="meta">Workpaper meta data to update.</param>
        /// <returns>Indicates whether the meta data was set.</returns>
        public bool SaveMetaDataUsingDAL(KTDataAccess.WorkpaperMetaData meta)
        {
            // Unlike PrepareTemplateTask, this writes the license and template GUIDs
            // unconditionally and leaves the parent GUID chains untouched. Fields are set in place
            // on meta; an exception midway is traced, recorded with SetError and returns false,
            // and fields already assigned keep their new values.
            FunctionTimer ft = new FunctionTimer(); // trace function
            try
            {
                // Assume failure
                bool bRetValue = false;

                // Try to set meta information
                try
                {
                    // Mode
                    meta.STMode = KTDataAccess.WorkpaperMode.Reconcilable.ToString();

                    // Title Name
                    meta.STTitleName = TitleName;

                    // Title Version
                    meta.STTitleVersion = TitleVersion;

                    // Title Release Date
                    meta.STTitleReleaseDate = TitleReleaseDate.ToString();

                   // License GUID
                    meta.STTitleLicenseGUID = GuidTitleLicense;

                    // CHM GUID
                    meta.STTitleHelpCHMFile = GuidNewCHM.ToString("B");

                    // Technical Setting
                    meta.KTStandAloneDocument = (Application == KTApp.StandAlone);

                    // Title Name Ex
                    meta.STTitleNameEx = TitleNameEx;

                    // Refresh Content
                    meta.STRefreshContent = m_nRefreshContent;

                    // Save new Template
                    meta.STWPTemplateGUID = GuidWPTemplate;
                    // SUCCESS!
                    bRetValue = true;
                }
                catch (Exception ex)
                {
                    // The fixed prefix marks the task's error text as a metadata failure.
                    GaldalinTrace.WriteException(ex);
                    SetError("Error setting meta data: " + ex.Message);
                    bRetValue = false;
                }
                return bRetValue;
            }
            finally
            {
                ft.Dispose(); // trace function footer
            }
        }

               
        // ================================================================================
        /// <summary>
        /// Runs the task
        /// </summary>
        public override void Run()
        {
           // Generation failures do not leave Run as exceptions; they become the task's error
           // state, which SendResults reports later.
           FunctionTimer ft = new FunctionTimer(); // trace function
            try
            {
                // Declared outside the inner try so the finally can release whichever mutexes were
                // actually obtained.
                Mutex mutexGeneratingTemplate = null;
                Mutex mutexValidatingSilently = null;

                try
                {
                    // A null result means no generating mutex: an error is recorded and the check
                    // below skips generation entirely.
                    mutexGeneratingTemplate = KtMutexHelper.SetGeneratingTemplate(WorkpaperFilename);
                    if (mutexGeneratingTemplate == null)
                        SetError("Error creating mutex for 'GeneratingTemplate'");
                    // While the current user's GenerateWithoutValidating setting is off, a second
                    // mutex for silent validation is also taken. Failing to get it records an
                    // error but does not stop generation, since only the generating mutex gates
                    // the work.
                    if (!KtRegistryCurrentUser.GenerateWithoutValidating)
                    {
                        mutexValidatingSilently = KtMutexHelper.SetValidatingSilently(WorkpaperFilename);
                        if (mutexValidatingSilently == null)
                            SetError("Error creating mutex for 'ValidatingSilently'");
                    }

                    if (mutexGeneratingTemplate != null)
                    {
                        // The task passes itself to the generator. An OfficeApp other than Word or
                        // Excel falls through both branches, generating nothing and recording no
                        // error of its own.
                        if (this.OfficeApp == MSApp.Word)
                        {
                            GenerateTemplatesWord.Generate(this);
                        }
                        else if (this.OfficeApp == MSApp.Excel)
                        {
                            GenerateTemplatesExcel.Generate(this);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions from the mutex helpers or the generators are traced and stored
                    // with SetError, not rethrown, so Run returns normally and callers see the
                    // failure through HasError.
                    GaldalinTrace.WriteException(ex);
                    SetError(ex.Message);
                }                
                finally
                {
                    // The releases sit in finally so both the success and the failure path give
                    // the mutexes back; the generating mutex is released before the validating
                    // one.
                    if (mutexGeneratingTemplate != null) mutexGeneratingTemplate.ReleaseMutex();

                    if (mutexValidatingSilently != null) mutexValidatingSilently.ReleaseMutex();
                }
            }
            finally
            {
                ft.Dispose(); // trace function footer
            }
        }

        // ================================================================================
        /// <summary>
        /// Send Results back to worker.
        /// </summary>
        /// <param name="worker">Worker receiving the results.</param>
        public void SendResults(GenerateTemplatesWorker worker)
        {
            // Reports whatever HasError and ErrorString hold at call time, so it must follow Run;
            // the template file name identifies the result for the worker.
            FunctionTimer ft = new FunctionTimer(); // trace function
            try
            {
                // Without an error the success resource goes out with an empty message; otherwise
                // the error resource goes out with ErrorString.
                if (!HasError)
                    worker.SendTemplateResults(
                        this.TemplateFilename, 
                        Resources.IDS_SUCCESS,
                        string.Empty);
                else
                    worker.SendTemplateResults(
                        this.TemplateFilename, 
                        Resources.IDS_ERROR, 
                        ErrorString);
            }
            catch (Exception ex)
            {
                // A failure while sending, including a null worker, is only traced and not passed
                // to the caller.
                GaldalinTrace.WriteException(ex);
            }
            finally
            {
                ft.Dispose(); // trace function footer
            }
        }
    } // end of GenerateTemplateTask
} // end of namespace
