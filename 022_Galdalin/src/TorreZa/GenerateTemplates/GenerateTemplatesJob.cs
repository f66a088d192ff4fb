/*
 * Holds the work for one workpaper file. The constructor picks the Office application from the
 * file extension, the Configure methods each build a task, and Run executes whichever tasks exist
 * in a fixed order: repair, then engagement, then standalone. The Configure methods log and
 * rethrow failures, while Run logs and swallows them. SetError passes a message to every
 * configured task.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Common;

namespace Galdalin.TorreZa.GenerateTemplates
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class GenerateTemplatesJob
    {
        /// <summary>
        /// Set only by the constructor and handed to each task built later, so every task shares
        /// the same application choice.
        /// </summary>
        private MSApp m_eOfficeApp = MSApp.None;
        private string m_strWorkpaperFilename = string.Empty;

        /// <summary>
        /// These three task fields stay null until configured; Run and SetError skip any that are
        /// null.
        /// </summary>
        private RepairWorkpaperTask m_taskRepair = null;
        private GenerateTemplateTask m_taskEngagementTemplate = null;
        private GenerateTemplateTask m_taskStandaloneTemplate = null;

        public RepairWorkpaperTask RepairTask { get { return m_taskRepair; } }
        public GenerateTemplateTask EngagementTemplateTask { get { return m_taskEngagementTemplate; } }
        public GenerateTemplateTask StandaloneTemplateTask { get { return m_taskStandaloneTemplate; } }
        public MSApp OfficeApp { get { return m_eOfficeApp; } }
        public string WorkpaperFilename { get { return m_strWorkpaperFilename; } }

        public GenerateTemplatesJob(string strWorkpaperFilename)
        {
            m_strWorkpaperFilename = strWorkpaperFilename;
            // FileInfo throws on a null or malformed path, so the job cannot be built without a
            // usable filename.
            System.IO.FileInfo wpFileInfo = new System.IO.FileInfo(m_strWorkpaperFilename);
            // The extension is lowercased before an exact match, so "Book.XLS" selects Excel while
            // ".xlsx" or ".docx" fall through to None.
            if (wpFileInfo.Extension.ToLower() == ".xls")
            {
                m_eOfficeApp = MSApp.Excel;
                return;
            }
            else if (wpFileInfo.Extension.ToLower() == ".doc")
            {
                m_eOfficeApp = MSApp.Word;
                return;
            }
            m_eOfficeApp = MSApp.None;
            return ;
        }

        public void Run()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // The order is fixed, so repair runs before either template task. One catch
                    // covers all three calls, so an exception in repair stops both template tasks.
                    if (m_taskRepair != null)
                    {
                        m_taskRepair.Run();
                    }

                    if (m_taskEngagementTemplate != null)
                    {
                        m_taskEngagementTemplate.Run();
                    }

                    if (m_taskStandaloneTemplate != null)
                    {
                        m_taskStandaloneTemplate.Run();
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged but not rethrown, so the caller gets no sign that a
                    // task failed.
                    GaldalinTrace.WriteException(e);
                }
            }
        }

        public void ConfigureRepairWorkpaperTask()
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                try
                {
                    // The repair task is built with KTApp.None. Calling this method again replaces
                    // any earlier repair task.
                    m_taskRepair = new RepairWorkpaperTask(KTApp.None, OfficeApp, WorkpaperFilename);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw ;
                }
            }
        }

        public void ConfigureGenerateTemplateTask(KTApp eKTApp, string strCleanName, string strTemplateFile, string strTitleName, int nTitleVersion, DateTime dtReleaseDate, Guid guidTitleLicense, Guid guidNewCHM, Dictionary<Guid,Guid> templateGuidDictionary, bool bClearParentTitleGUID, bool bClearParentTemplateGUID)
        {
            // The timer label joins both values, for example "Engagement Excel".
            using (FunctionTimer timer = new FunctionTimer(eKTApp.ToString() + " " + OfficeApp.ToString()))
            {
                try
                {
                    GenerateTemplateTask task = new GenerateTemplateTask(eKTApp, OfficeApp, strCleanName, WorkpaperFilename, strTemplateFile,
                        strTitleName, nTitleVersion, dtReleaseDate, guidTitleLicense, guidNewCHM, templateGuidDictionary, bClearParentTitleGUID, bClearParentTemplateGUID);

                    // Only Engagement and Global are kept; for any other value the task is built
                    // and then dropped. A second call with the same value replaces the stored
                    // task.
                    switch (eKTApp)
                    {
                        case KTApp.Engagement:
                            m_taskEngagementTemplate = task;
                            break;
                        case KTApp.Global:
                            m_taskStandaloneTemplate = task;
                            break;
                        default:
                            break;
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    // A bare throw keeps the original stack trace after logging.
                    throw ;
                }
            }
        }

        public void SetError(string strError)
        {
            using (FunctionTimer timer = new FunctionTimer())
            {
                // Only tasks already configured receive the error, so SetError should come after
                // the Configure calls.
                if (RepairTask != null)
                {
                    RepairTask.SetError(strError);
                }

                if (EngagementTemplateTask != null)
                {
                    EngagementTemplateTask.SetError(strError);
                }

                if (StandaloneTemplateTask != null)
                {
                    StandaloneTemplateTask.SetError(strError);
                }
            }
        }
    }
}
