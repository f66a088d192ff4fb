/*
 * Declares two COM entry points that take a binder GUID and a workpaper path, and a task that
 * writes one workpaper's target title information into its metadata. PrepareTemplateTask is built
 * from the host and Office application, the workpaper file and the title details. At construction
 * it resolves its template GUID from a dictionary keyed by the GUID in the workpaper's file name.
 * SaveMetaDataUsingDAL copies the title fields into a WorkpaperMetaData object. When the license
 * or template GUID changes, it appends the previous value to a slash-separated parent chain, which
 * the two clear flags can wipe afterwards. Failures are reported through the base task's SetError
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;

using KTDataAccess = Galdalin.TorreZa.DataAccess;
using KtMutexHelper = Galdalin.TorreZa.Common.KtMutexHelper;
using WordLibrary = Galdalin.CommonLibrary.OfficeInterop.WordLibrary;

using KT = Galdalin.TorreZa;

using Microsoft.Office.Interop.Word;
using WdOriginalFormat = Microsoft.Office.Interop.Word.WdOriginalFormat;

using MSExcelRefEdit;
using WordRefEdit;

using MSApp = Galdalin.TorreZa.Common.MSApp;
using KTApp = Galdalin.TorreZa.Common.KTApp;


using Galdalin.TorreZa;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;


namespace Galdalin.TorreZa.GenerateTemplates
{
    /// <summary>
    /// Defines the IGaldalinGenerateTemplates COM interface.
    /// </summary>
    [Guid("6037951D-0987-0000-A1E8-F7311FA964B9")]
    public interface IGaldalinGenerateTemplates
    {
        void RunGenTemplates(string strGuidBinder, string strWpPath);
        void RunRepair(string strGuidBinder, string strWpPath);
    };
    
    /// <summary>
    /// Prepare Template Task
    /// </summary>
    [ComVisible(false)]
    public class PrepareTemplateTask : Task
    {
        /// <summary>
        /// This fixed value is written to STRefreshContent on every metadata update.
        /// </summary>
        private const int m_nRefreshContent = 7;
        private string m_strTemplateFile = string.Empty;
        private string m_strTitleName = string.Empty;
        private int m_nTitleVersion = 0;
        private Guid m_guidNewCHM = Guid.Empty;
        /// <summary>
        /// The constructor overwrites this initializer with the caller's release date, which
        /// TitleNameEx and TitleReleaseDate then read.
        /// </summary>
        private DateTime m_dtTitleReleaseDate = DateTime.Now;
        /// <summary>
        /// Filled by the constructor from the dictionary lookup, not from a parameter.
        /// </summary>
        private Guid m_guidWPTemplate = Guid.Empty;
        private Guid m_guidTitleLicense = Guid.Empty;

        private bool m_bClearParentTitleGuid = false;
        private bool m_bClearParentTemplateGuid = false;

        /// <summary>
        /// Refers to the caller's dictionary object itself, so later changes the caller makes show
        /// through TemplateGuidDictionary.
        /// </summary>
        private Dictionary<Guid,Guid> m_TemplateGuidDictionary = null;

        // ========================================================================================
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="eKTApp">TorreZa Host Application</param>
        /// <param name="eOfficeApp">Office Application</param>
        /// <param name="strWorkpaperFilename">Workpaper Filename</param>
        /// <param name="strDestFilePath">Template Filename</param>
        public PrepareTemplateTask(KTApp eKTApp, MSApp eOfficeApp,
                                    string strWorkpaperFilename, 
                                    string strDestFilePath,
                                    string strTitleName,
                                    int nTitleVersion,
                                    Guid guidNewCHM,
                                    Dictionary<Guid,Guid> templateGuidDictionary,
                                    DateTime dtReleaseDate,
                                    Guid guidTitleLicense,
                                    bool bClearParentTitleGuid,
                                    bool bClearParentTemplateGuid):
            base(eKTApp, eOfficeApp, strWorkpaperFilename)
        {
            // strDestFilePath becomes the template file name exposed by TemplateFilename; the
            // workpaper file name goes to the base Task instead.
            m_strTemplateFile = strDestFilePath;
            m_strTitleName = strTitleName;
            m_nTitleVersion = nTitleVersion;
            m_guidNewCHM = guidNewCHM;
            m_TemplateGuidDictionary = templateGuidDictionary;
            m_dtTitleReleaseDate = dtReleaseDate;
            m_guidTitleLicense = guidTitleLicense;

            this.m_bClearParentTitleGuid = bClearParentTitleGuid;
            this.m_bClearParentTemplateGuid = bClearParentTemplateGuid;

            // Only the file name and its extension feed the lookup; the directory part of the path
            // plays no role.
            FileInfo TemplateName = new FileInfo(strWorkpaperFilename);
            // Example: for a name made of a 36-character GUID plus ".docx", Name has 41 characters
            // and Extension 5, so Substring(0, 36) yields the GUID text, which is parsed and
            // looked up. Non-GUID text makes the Guid constructor throw, and a key missing from
            // the dictionary throws KeyNotFoundException; either escapes the constructor.
            m_guidWPTemplate = m_TemplateGuidDictionary
               [new Guid(TemplateName.Name.Substring(0, TemplateName.Name.Length - TemplateName.Extension.Length))];

        }

        // ================================================================================
        /// <summary>
        /// Template File
        /// </summary>
        public string TemplateFilename
        {
            get { return m_strTemplateFile; }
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
        public string TitleNameEx
        {
            get 
            {
                string retValue = m_strTitleName;
                // Appends " - " and the release date as an abbreviated month name and a four-digit
                // year, formatted with the current culture.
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
        /// CHM GUID
        /// </summary>
        public Guid GuidNewCHM
        {
            get { return m_guidNewCHM; }
        }
        // ================================================================================
        public Dictionary<Guid,Guid> TemplateGuidDictionary
        {
            get { return m_TemplateGuidDictionary; }
        }
        // ================================================================================
        public DateTime TitleReleaseDate
        {
            get { return m_dtTitleReleaseDate; }
        }
        // ================================================================================
        public Guid GuidWPTemplate
        {
            get { return m_guidWPTemplate; }
        }
        // ================================================================================
        public Guid GuidTitleLicense
        {
            get { return m_guidTitleLicense; }
        }
        // ================================================================================
        public bool ClearParentTitleGuid
        {
            // Settable after construction, so SaveMetaDataUsingDAL uses whatever value was
            // assigned last before it runs; ClearParentTemplateGuid below works the same way.
            get { return m_bClearParentTitleGuid; }
            set { m_bClearParentTitleGuid = value; }
        }
        // ================================================================================
        public bool ClearParentTemplateGuid
        {
            get { return m_bClearParentTemplateGuid; }
            set { m_bClearParentTemplateGuid = value; }
        }
        // ================================================================================
        /// <summary>
        /// Update the meta data for this task
        /// </summary>
        /// <param name="meta">Workpaper to add meta data to.</param>
        /// <returns>Indicates whether the work succeeded.</returns>
        public bool SaveMetaDataUsingDAL(KTDataAccess.WorkpaperMetaData meta)
        {
            // Writes into meta in place and returns true once every assignment completes. Any
            // exception midway is traced, recorded with SetError and yields false, while fields
            // assigned before the failure stay changed.
            FunctionTimer ft = new FunctionTimer(); // trace function.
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
                    meta.STTitleName = this.TitleName;

                    // Title Version
                    meta.STTitleVersion = this.TitleVersion;

                    // Title Release Date
                    meta.STTitleReleaseDate = this.TitleReleaseDate.ToString();

                    // License GUID
                    if (meta.STTitleLicenseGUID.ToString().Trim().ToUpper() != GuidTitleLicense.ToString().Trim().ToUpper())
                    {
                        // Reached only when the stored license GUID differs from this task's,
                        // compared as trimmed upper-case text so letter case alone does not count;
                        // the old value is kept as text before it is overwritten.
                        string strSTTitleLicenseGUID = meta.STTitleLicenseGUID.ToString();
                        meta.STTitleLicenseGUID = GuidTitleLicense;
                        // The old GUID is appended with a slash only when the chain already has
                        // non-blank text: an empty chain becomes "A", a later change from B gives
                        // "A/B", and a chain of only spaces gets the GUID with no slash.
                        meta.STParentTitleLicenceGUID +=
                            meta.STParentTitleLicenceGUID.Trim() != string.Empty ?
                            "/" + strSTTitleLicenseGUID : strSTTitleLicenseGUID;
                    }

                    // CHM GUID
                    meta.STTitleHelpCHMFile = GuidNewCHM.ToString("B");

                    // Technical Setting
                    meta.KTStandAloneDocument = (Application == KTApp.StandAlone);

                    // Title Name Ex
                    meta.STTitleNameEx = TitleNameEx;

                    // Refresh Content
                    meta.STRefreshContent = m_nRefreshContent;

                    // Save new Template
                    if (meta.STWPTemplateGUID.ToString().Trim().ToUpper() != GuidWPTemplate.ToString().Trim().ToUpper())
                    {
                        // Same pattern for the workpaper template GUID: the previous value is kept
                        // as text before GuidWPTemplate replaces it, then appended to
                        // STParentWPTemplateGUID by the same slash rule.
                        string strParentWorkpaperGuid = meta.STWPTemplateGUID.ToString();
                        meta.STWPTemplateGUID = GuidWPTemplate;
                        meta.STParentWPTemplateGUID +=
                            meta.STParentWPTemplateGUID.Trim() != string.Empty ?
                            "/" + strParentWorkpaperGuid : strParentWorkpaperGuid;
                    }

                    // The clears run after the appends, so a set flag leaves the chain empty even
                    // if a GUID was added to it during this call.
                    if (m_bClearParentTitleGuid)
                        meta.STParentTitleLicenceGUID = string.Empty;

                    if (m_bClearParentTemplateGuid)
                        meta.STParentWPTemplateGUID = string.Empty;
                    // SUCCESS!
                    bRetValue = true;
                }
                catch (Exception ex)
                {
                    // Any exception from a metadata setter, or from Trim on a null parent chain,
                    // lands here; the message gets a prefix in the task's error text.
                    GaldalinTrace.WriteException(ex);
                    SetError("Error setting meta data: " + ex.Message);
                    bRetValue = false;
                }
                return bRetValue;
            }
            finally
            {
                // Disposing in finally writes the trace footer on both the success and the failure
                // path.
                ft.Dispose(); // trace function footer
            }
        }

        // ================================================================================
        /// <summary>
        /// Runs the task
        /// </summary>
        public override void Run()
        {
        }
    }
}
