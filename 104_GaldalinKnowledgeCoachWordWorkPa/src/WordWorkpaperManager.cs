/*
 * Manages Word workpapers kept as {ID}.docx files in a binder folder: it renders new ones, copies
 * them between binders, turns deleted ones into static files, opens them in Word, and reads or
 * writes their custom document properties. Each workpaper has sidecar XML notification files in
 * the binder's AutoRefreshNotification folder, written from two templates cached in static fields.
 * Before Word opens a file, the file's attributes are switched to normal, its content is refreshed
 * on disk through the OpenXML renderer, the VSTO customization is reattached when the embedded
 * manifest or the stamped version differs, and the saved attributes are then restored. The Word
 * COM instance is found or started on demand and retried on RPC errors, and Word registry options
 * are adjusted before each open. Each public method catches and logs its exceptions instead of
 * passing them to the caller.
 */
using System;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Linq;
using Microsoft.Win32;
using Microsoft.VisualStudio.Tools.Applications;

using OpenXMLRenderer = Galdalin.KnowledgeCoach.OpenXMLWordRenderer;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXmlAPI;

using Word = Microsoft.Office.Interop.Word;
using Microsoft.Office.Interop.Word;
using System.Reflection;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.IO;
using Galdalin.CommonControls;

namespace Galdalin.KnowledgeCoach.WordWorkPaperManager
{
    /// <summary>
    /// Use this class to handle all the basic task like creating, deleting or opening
    /// workbooks.
    /// </summary>
    public class WordWorkpaperManager : IWorkpaperManager
    {

        #region Private data members

        /// <summary>
        /// Cached Word COM reference filled by GetWordApplication; OpenWorkpaper clears it on each
        /// RPC retry and again in its finally block, so every open starts with a fresh lookup of a
        /// running Word or a new process.
        /// </summary>
        private Microsoft.Office.Interop.Word.Application m_WordApplication;
        /// <summary>
        /// Notification template shared by all instances and loaded once per process on the first
        /// CreateNotificationFiles call, either from AutoRefreshNotification.xml in the application
        /// folder or built in memory; each per-workpaper notification file is a saved copy of it.
        /// </summary>
        private static System.Xml.XmlDocument m_autoRefreshDocument = null;
        /// <summary>
        /// Diagnostic template built in memory once per process and saved as each workpaper's _DIAG
        /// file.
        /// </summary>
        private static System.Xml.XmlDocument m_autoDiagnosticDocument = null;
        /// <summary>
        /// Set at the end of the second part of ApplyOfficeHotFix, so the Office-version registry
        /// pass completes at most once per process; it stays false when that pass throws, so the
        /// pass is tried again on the next open.
        /// </summary>
        private static bool hotFixApplied = false;

        #endregion

        /// <summary>
        /// Returns the Word.Application COM object, reusing a running instance
        /// when one exists
        /// </summary>
        /// <returns>COM object of Word.Application</returns>
        public Microsoft.Office.Interop.Word.Application GetWordApplication()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // First look for a Word instance already registered as running;
                    // GetActiveObject throws when there is none, and the empty catch treats that
                    // as not found.
                    if (m_WordApplication == null)
                    {
                        using (new ScopeTimer("GetActiveObject(\"Word.Application\")"))
                        {
                            try
                            {
                                m_WordApplication = (Microsoft.Office.Interop.Word.Application)Marshal.GetActiveObject("Word.Application");
                                if (m_WordApplication != null)
                                {
                                    GaldalinTrace.WriteLine("Found existing Word.Application object");
                                }
                            }
                            catch
                            {
                                // No existing instace. continue
                            }
                        }
                    }

                    // Reached only when nothing was cached and no running instance was found;
                    // starts a new Word process from the fixed class ID.
                    if (m_WordApplication == null)
                    {
                        using (new ScopeTimer("Instantiating new Microsoft.Office.Interop.Word.Application"))
                        {
                            m_WordApplication = (Microsoft.Office.Interop.Word.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("000209FF-0000-0000-C000-000000000046")));
                        }
                    }

                    // Later calls return this cached reference without another lookup until
                    // OpenWorkpaper clears the field.
                    return m_WordApplication;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Callers get null on any failure; in OpenWorkpaper the Documents.Open call
                    // that follows then throws an error whose message does not start with the RPC
                    // text, so it is rethrown without a retry.
                    return null;
                }
            }
        }

        /// <summary>
        /// Creates a Word Instance
        /// </summary>
        /// <param name="workpaperDataStore"></param>
        /// <param name="workpaperSkeleton"></param>
        /// <param name="binderInfo"></param>
        public void CreateWorkpaperInstance(WorkpaperDataStore workpaperDataStore, byte[] workpaperSkeleton, IBinderInfo binderInfo)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Both arguments are required; if either is null the method returns without
                    // creating any file.
                    if (workpaperDataStore == null || binderInfo == null)
                    {
                        return;
                    }

                    // Makes sure the user's Word template is in place before anything is rendered.
                    VerifyKnowledgeCoachTemplate();
                    string FileName = GetFileName(binderInfo.Path, workpaperDataStore.InstanceID.ToString());
                    OpenXMLRenderer.RenderInitialState ris = new OpenXMLRenderer.RenderInitialState(binderInfo.ID, workpaperDataStore.TitleID, workpaperDataStore, workpaperDataStore.WorkpaperSkeletonStream);
                    // Writes the rendered document to disk; the notification files and the
                    // customization below work on this saved file, so they have to follow it.
                    ris.RenderWorkpaper(FileName);
                    // Passing true overwrites all six notification files with fresh template
                    // copies, even when files for this ID already exist.
                    CreateNotificationFiles(binderInfo, workpaperDataStore.InstanceID.ToString(), true);
                    // The customization is attached last because it edits the finished file; a
                    // failure here shows a message box and is rethrown, then logged by the catch
                    // below.
                    AddWordCustomization(FileName);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Deletes the workbook containing the workpaper
        /// </summary>
        /// <param name="binderInfo"></param>
        /// <param name="workPaperInstanceID"></param>
        public void DeleteWorkpaper(IBinderInfo binderInfo, string workPaperInstanceID)
        {
            using (new FunctionTimer(workPaperInstanceID))
            {
                try
                {
                    if (binderInfo == null)
                    {
                        return;
                    }

                    // Removes the per-workpaper notification files with no prefix and with the
                    // PS_, DG_, RF_ and Risk_ prefixes; each file is checked first, so a missing
                    // one is not an error.
                    string singleWorkpaperNotificationFile =
                        System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\" + workPaperInstanceID + ".xml");
                    if (System.IO.File.Exists(singleWorkpaperNotificationFile))
                    {
                        System.IO.File.Delete(singleWorkpaperNotificationFile);
                    }

                    string singlePSWorkpaperNotificationFile =
                      System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\PS_" + workPaperInstanceID + ".xml");
                    if (System.IO.File.Exists(singlePSWorkpaperNotificationFile))
                    {
                        System.IO.File.Delete(singlePSWorkpaperNotificationFile);
                    }

                     string singleDgWorkpaperNotificationFile =
                       System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\DG_" + workPaperInstanceID + ".xml");
                    if (System.IO.File.Exists(singleDgWorkpaperNotificationFile))
                    {
                        System.IO.File.Delete(singleDgWorkpaperNotificationFile);
                    }

                    string singleRFWorkpaperNotificationFile =
                     System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\RF_" + workPaperInstanceID + ".xml");
                    if (System.IO.File.Exists(singleRFWorkpaperNotificationFile))
                    {
                        System.IO.File.Delete(singleRFWorkpaperNotificationFile);
                    }

                    string singleRiskWorkpaperNotificationFile =
                     System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\Risk_" + workPaperInstanceID + ".xml");
                    if (System.IO.File.Exists(singleRiskWorkpaperNotificationFile))
                    {
                        System.IO.File.Delete(singleRiskWorkpaperNotificationFile);
                    }

                    // The notification folder is removed only when it holds no files at all;
                    // DeleteReadOnly is an extension method called on the path string.
                    string notificationDir = System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification");
                    if (System.IO.Directory.Exists(notificationDir))
                    {
                        if (System.IO.Directory.GetFiles(notificationDir).Length == 0)
                        {
                            notificationDir.DeleteReadOnly();
                        }
                    }

                    // Convert given instance to an uninstantiated static workpaper
                    string instanceWorkpaperPath = GetFileName(binderInfo.Path, workPaperInstanceID);
                    // Passing the same path twice makes CreateStaticWorkpaper skip its copy and
                    // only strip the customization from the file in place, so the document stays
                    // on disk but is no longer customized.
                    CreateStaticWorkpaper(instanceWorkpaperPath, instanceWorkpaperPath);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Copies a workpaper from once binder to the other
        /// </summary>
        /// <param name="binderInfo"></param>
        /// <param name="targetBinderInfo"></param>
        /// <param name="sourceWorkpaperInstanceID"></param>
        /// <param name="targetWorkpaperInstanceID"></param>
        public void CopyWorkpaper(IBinderInfo binderInfo, IBinderInfo targetBinderInfo, string sourceWorkpaperInstanceID, string targetWorkpaperInstanceID)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The target notification folder is created first because File.Copy does not
                    // create missing directories; a null binder argument throws here or below and
                    // is only logged.
                    string singleWorkpaperNotificationTempPath = System.IO.Path.Combine(targetBinderInfo.Path, @"AutoRefreshNotification");
                    if (!System.IO.Directory.Exists(singleWorkpaperNotificationTempPath))
                    {
                        System.IO.Directory.CreateDirectory(singleWorkpaperNotificationTempPath);
                    }

                    // Each source notification file that exists is copied under the target ID with
                    // the same prefix, overwriting any existing file; for example PS_src.xml in
                    // the source binder becomes PS_tgt.xml in the target binder.
                    string singleWorkpaperNotificationFile =
                        System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\" + sourceWorkpaperInstanceID + ".xml");
                    string targetWorkpaperNotificationFile =
                        System.IO.Path.Combine(targetBinderInfo.Path, @"AutoRefreshNotification\" + targetWorkpaperInstanceID + ".xml");

                    if (System.IO.File.Exists(singleWorkpaperNotificationFile))
                    {
                       System.IO.File.Copy(singleWorkpaperNotificationFile, targetWorkpaperNotificationFile, true);
                    }

                    string singleWorkpaperNotificationPSFile =
                       System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\PS_" + sourceWorkpaperInstanceID + ".xml");
                    string targetWorkpaperNotificationPSFile =
                       System.IO.Path.Combine(targetBinderInfo.Path, @"AutoRefreshNotification\PS_" + targetWorkpaperInstanceID + ".xml");

                    if (System.IO.File.Exists(singleWorkpaperNotificationPSFile))
                    {
                       System.IO.File.Copy(singleWorkpaperNotificationPSFile, targetWorkpaperNotificationPSFile, true);
                    }

                    string singleWorkpaperNotificationDGFile =
                       System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\DG_" + sourceWorkpaperInstanceID + ".xml");
                    string targetWorkpaperNotificationDGFile =
                       System.IO.Path.Combine(targetBinderInfo.Path, @"AutoRefreshNotification\DG_" + targetWorkpaperInstanceID + ".xml");

                    if (System.IO.File.Exists(singleWorkpaperNotificationDGFile))
                    {
                       System.IO.File.Copy(singleWorkpaperNotificationDGFile, targetWorkpaperNotificationDGFile, true);
                    }

                   string singleWorkpaperNotificationRFFile =
                     System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\RF_" + sourceWorkpaperInstanceID + ".xml");
                   string targetWorkpaperNotificationRFFile =
                     System.IO.Path.Combine(targetBinderInfo.Path, @"AutoRefreshNotification\RF_" + targetWorkpaperInstanceID + ".xml");

                   if (System.IO.File.Exists(singleWorkpaperNotificationRFFile))
                   {
                       System.IO.File.Copy(singleWorkpaperNotificationRFFile, targetWorkpaperNotificationRFFile, true);
                   }

                   string singleWorkpaperNotificationRiskFile =
                     System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\Risk_" + sourceWorkpaperInstanceID + ".xml");
                   string targetWorkpaperNotificationRiskFile =
                     System.IO.Path.Combine(targetBinderInfo.Path, @"AutoRefreshNotification\Risk_" + targetWorkpaperInstanceID + ".xml");

                   if (System.IO.File.Exists(singleWorkpaperNotificationRiskFile))
                   {
                       System.IO.File.Copy(singleWorkpaperNotificationRiskFile, targetWorkpaperNotificationRiskFile, true);
                   }

                    // Both docx paths come from GetFileName, so the IDs are trimmed and
                    // upper-cased inside braces.
                    string instanceWorkpaperPath = GetFileName(binderInfo.Path, sourceWorkpaperInstanceID);
                    string targetWorkpaperPath = GetFileName(targetBinderInfo.Path, targetWorkpaperInstanceID);

                    // delete target workpaper if it exists
                    if (System.IO.File.Exists(targetWorkpaperPath))
                    {
                        System.IO.File.Delete(targetWorkpaperPath);
                    }

                    // After a successful delete above the target is absent, so this test comes
                    // down to whether the source docx exists; with no source, nothing is copied
                    // and no error is raised.
                    if ((System.IO.File.Exists(instanceWorkpaperPath)) && (!System.IO.File.Exists(targetWorkpaperPath)))
                    {
                        System.IO.File.Copy(instanceWorkpaperPath, targetWorkpaperPath, true);
                        // The copy is switched to normal attributes and, unlike the open path, the
                        // saved attributes are not restored afterward.
                        WorkpaperAttributes wpAttributes = new WorkpaperAttributes(targetWorkpaperPath);
                        wpAttributes.ReadFileAttributes();
                        wpAttributes.ChangeFileAttributeToNormal();

                        // Stamps the copy with the target binder ID and the target instance ID so
                        // its properties match its new location; RefreshWorkpaperOnInitialization
                        // later requires the instance ID property to be present.
                        OpenXMLLibrary.SetCustomProperty(targetWorkpaperPath, CustomDocProperties.CDP_BinderID, targetBinderInfo.ID, PropertyTypes.Text);
                        OpenXMLLibrary.SetCustomProperty(targetWorkpaperPath, CustomDocProperties.CDP_WorkpaperInstanceID, targetWorkpaperInstanceID, PropertyTypes.Text);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Creates a notification file in the Binder folder, keeping a reference
        /// of all the workpaperse in the binder for auto-refreshing 
        /// </summary>
        /// <param name="binderInfo"></param>
        ///<param name="workpaperInstanceID"></param>
        ///<param name="bFromCreate">flag indicating the method is called from creation, 
        ///it'll not consider the file existance but overwrites</param>
        private static void CreateNotificationFiles(IBinderInfo binderInfo, string workpaperInstanceID, bool bFromCreate)
        {
            // binderInfo is dereferenced before the try, so a null binder would throw to the
            // caller; both callers check for null first.
            using (new FunctionTimer(binderInfo.Path))
            {
                try
                {
                    string autoRefreshDocumentPath = System.IO.Path.Combine(CommonFunctions.GetAppPath(), @"AutoRefreshNotification.xml");
                    // The template is read only on the first call in the process, so later edits
                    // to AutoRefreshNotification.xml take effect only after a restart.
                    if (m_autoRefreshDocument == null)
                    {
                        if (System.IO.File.Exists(autoRefreshDocumentPath))
                        {
                            m_autoRefreshDocument = new XmlDocument();
                            m_autoRefreshDocument.Load(autoRefreshDocumentPath);
                        }
                        else //create dynamically 
                        {
                            GaldalinTrace.WriteLine("File Not Found: Auto Refresh notification file not found, Creating Dynamically.");
                            m_autoRefreshDocument = GetAutoRefreshDocument();
                        }
                    }

                    if (m_autoDiagnosticDocument == null)
                    {
                        m_autoDiagnosticDocument = GetAutoDiagnosticDocument();
                    }

                    // Six files per workpaper: ID_DIAG.xml from the diagnostic template, and
                    // ID.xml, PS_ID.xml, DG_ID.xml, RF_ID.xml and Risk_ID.xml from the refresh
                    // template. Each is written when missing, or always when bFromCreate is true,
                    // so opening an existing workpaper never resets a file that is already there.
                    string diagFile = System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\" + workpaperInstanceID + "_DIAG.xml");
                    if (!System.IO.File.Exists(diagFile) || bFromCreate)
                    {
                        // XmlDocument.Save does not create the AutoRefreshNotification folder; if
                        // the folder is missing, this first save throws and the remaining files
                        // are skipped after logging.
                        m_autoDiagnosticDocument.Save(diagFile);
                    }

                    string singleWorkpaperFile = System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\" + workpaperInstanceID + ".xml");
                    if (!System.IO.File.Exists(singleWorkpaperFile) || bFromCreate)
                    {
                        m_autoRefreshDocument.Save(singleWorkpaperFile);
                    }

                    string singlePSWorkpaperFile = System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\PS_" + workpaperInstanceID + ".xml");
                    if (!System.IO.File.Exists(singlePSWorkpaperFile) || bFromCreate)
                    {
                        m_autoRefreshDocument.Save(singlePSWorkpaperFile);
                    }

                    string singleDGWorkpaperFile = System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\DG_" + workpaperInstanceID + ".xml");
                    if (!System.IO.File.Exists(singleDGWorkpaperFile) || bFromCreate)
                    {
                        m_autoRefreshDocument.Save(singleDGWorkpaperFile);
                    }

                    string singleRFWorkpaperFile = System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\RF_" + workpaperInstanceID + ".xml");
                    if (!System.IO.File.Exists(singleRFWorkpaperFile) || bFromCreate)
                    {
                        m_autoRefreshDocument.Save(singleRFWorkpaperFile);
                    }

                    string singleRISKWorkpaperFile = System.IO.Path.Combine(binderInfo.Path, @"AutoRefreshNotification\Risk_" + workpaperInstanceID + ".xml");
                    if (!System.IO.File.Exists(singleRISKWorkpaperFile) || bFromCreate)
                    {
                        m_autoRefreshDocument.Save(singleRISKWorkpaperFile);
                    }

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Opens a workpaper given a binder path and workpaper instance id
        /// </summary>
        /// <param name="binderInfo">BinderInfo that holds the workpaper to open</param>
        /// <param name="titleId">Title of the workpaper being opened</param>
        /// <param name="workpaperInstanceId"></param>
        /// <param name="workpaperCaption"></param>
        /// <param name="openPhysicalFile">refresh workpaper if false</param>
        public void OpenWorkpaper(IBinderInfo binderInfo, string titleId, string workpaperInstanceId, string workpaperCaption, bool openPhysicalFile)
        {
            // Local Word reference used by the open attempts; it is cleared together with the
            // field in the finally block.
            Microsoft.Office.Interop.Word.Application wordAdd = null;

            string performanceLine = string.Empty;
            // Builds a timing label, for example " Performance : ab12  'Cash'" for instance ab12
            // and caption Cash.
            performanceLine = performanceLine + " Performance : " + workpaperInstanceId + "  '" + workpaperCaption + @"'";
            using (new FunctionTimer(performanceLine))
            {
                try
                {
                    if (binderInfo == null)
                    {
                        return;
                    }

                    // Applied on every open, before the file is touched; only the second part of
                    // the hotfix is limited to once per process.
                    ApplyOfficeHotFix();

                    // Held as an object because Documents.Open takes its arguments by ref as
                    // objects.
                    object fileName = GetFileName(binderInfo.Path, workpaperInstanceId);
                    WorkpaperAttributes wpAttributes = new WorkpaperAttributes(GetFileName(binderInfo.Path, workpaperInstanceId));
                    // Captures the current attributes so the finally block below can put them back
                    // after the refresh.
                    wpAttributes.ReadFileAttributes();

                    try
                    {
                        // Primary reason for modifying the file attributes is so that when we are unable
                        //              to refresh the file (as a result of refreshing the file externally), we want
                        //              to show the text "Waiting to Open workpaper" instead of "Currently Open workpaper"
                        //              Since we set File attributes back to Read-only whenever the workpaper is closed,
                        //              we have to switch it back to 'Normal' so we can maintain state after refreshing.
                        wpAttributes.ChangeFileAttributeToNormal();

                        // Passing false keeps any notification files that exist and only fills in
                        // missing ones.
                        CreateNotificationFiles(binderInfo, workpaperInstanceId, false);


                        // IsWorkpaperInTrash returns false on every shown path, so the
                        // refresh-and-reattach branch is the one that runs.
                        if (IsWorkpaperInTrash(binderInfo, workpaperInstanceId))
                        {
                            RemoveWordCustomization(fileName.ToString());
                        }
                        else
                        {
                            // A refresh exception is rethrown, skips the customization step and
                            // the Word open, and ends in the outer catch after the finally has
                            // restored the attributes.
                            RefreshWorkpaperOnInitialization(fileName.ToString(), titleId, workpaperInstanceId, binderInfo);
                            // Attach customization after workpaper is refreshed
                            // since the file will be closed, set customization         
                            AddWordCustomization(fileName.ToString());
                        }
                    }
                    finally
                    {
                        // We want to make sure we switch back the workpaper to Readonlymode.
                        wpAttributes.SetFileAttributes();
                    }

                    // When this is false the method stops after the on-disk refresh and never
                    // starts Word.
                    if (openPhysicalFile == true)
                    {
                        object missingValue = Type.Missing;
                        Microsoft.Office.Interop.Word.Document currentDoc = null;
                        // Counts RPC failures; the loop gives up at 30.
                        int openAttempts = 0;

                        // This Do-While is in case we get "The RPC Server is unavailable for some reason
                        //    This is just a fix becuase Excel is still opening when we call this method.
                        do
                        {
                            // Each attempt resolves Word again because a failed attempt clears
                            // m_WordApplication, so the next attempt does a new lookup or starts a
                            // new process.
                            try
                            {
                                // create app only once
                                wordAdd = GetWordApplication();

                                using (new ScopeTimer("WordApplication.Documents.Open(" + fileName.ToString() + ")"))
                                {
                                    currentDoc = wordAdd.Documents.Open(
                                        ref fileName, ref missingValue, ref missingValue, ref missingValue, ref missingValue,
                                        ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue,
                                        ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue, ref missingValue);

                                    // Waits until the document's Name can be read, or about 30
                                    // seconds have passed, before touching its window.
                                    WaitForWordWorkbookToRespond(currentDoc);
                                    // The window title shows the workpaper caption instead of the
                                    // {ID}.docx file name.
                                    currentDoc.ActiveWindow.Caption = workpaperCaption;
                                    // Runs the table-link macro inside Word once the document is
                                    // open; failures there are only logged.
                                    RefreshTBLinks(wordAdd);
                                    // Leaves the retry loop after a successful open; a break
                                    // inside the using still disposes the ScopeTimer.
                                    break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // If the RPC exception, try the 'OPEN' in while loop, else throw and fail
                                if (ex.Message.ToUpper().StartsWith("THE RPC SERVER") == false)
                                {
                                    // Only errors whose message starts with "The RPC server",
                                    // compared in upper case, are retried; any other error is
                                    // logged and rethrown to the outer catch, which logs it again.
                                    GaldalinTrace.WriteException(ex);
                                    throw;
                                }

                                // Reset the application and try again
                                m_WordApplication = null;
                                // openAttempts becomes 1, 2 and so on after each RPC failure; the
                                // 30th failure reaches 30 and rethrows, so there are at most 30
                                // attempts with 29 one-second pauses between them.
                                if (++openAttempts >= 30)
                                {
                                    GaldalinTrace.WriteException(ex);
                                    throw;
                                }
                                System.Threading.Thread.Sleep(1000);
                            }
                        } while (true);

                        // After a successful open the field still holds the instance from the last
                        // attempt; a Word instance started through COM is not visible by default,
                        // so it is shown here.
                        if (m_WordApplication != null)
                        {
                            m_WordApplication.Visible = true;
                        }

                        // Brings Word to the front first, then this document.
                        currentDoc.Application.Activate();
                        currentDoc.Activate();
                    } // end of if(openPhysicalFile == true)
                }
                catch (Exception ex)
                {
                    // Any failure, including exhausted retries, is logged here and not returned to
                    // the caller.
                    GaldalinTrace.WriteException(ex);
                }
                finally
                {
                    // Dereference local variable    
                    m_WordApplication = null;
                    wordAdd = null;
                }
            }
        }

        /// <summary>
        /// Returns a cdp value
        /// </summary>
        /// <param name="binderPath"></param>
        /// <param name="workPaperInstanceID"></param>
        /// <param name="cdpName"></param>
        /// <returns></returns>
        public string GetWorkpaperCDP(string binderPath, string workPaperInstanceID, string cdpName)
        {
            try
            {
                // Reads a text custom property straight from the docx on disk through the OpenXML
                // library, so Word need not be running; a missing property and an error both give
                // an empty string, so callers cannot tell them apart.
                object value = OpenXMLLibrary.GetCustomProperty(GetFileName(binderPath, workPaperInstanceID), cdpName, PropertyTypes.Text);
                if (value != null)
                {
                    return value.ToString();
                }
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }

            return string.Empty;
        }

        /// <summary>
        /// Sets a custom document property for a workpaper
        /// </summary>
        /// <param name="binderPath"></param>
        /// <param name="workPaperInstanceID"></param> 
        /// <param name="cdpName"></param> 
        /// <param name="cdpValue"></param> 
        public void SetWorkpaperCDP(string binderPath, string workPaperInstanceID, string cdpName, string cdpValue)
        {
            try
            {
                // Writes the property into the file on disk; failures are logged and not reported
                // to the caller.
                OpenXMLLibrary.SetCustomProperty(GetFileName(binderPath, workPaperInstanceID), cdpName, cdpValue, PropertyTypes.Text);
            }
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
        }

        #region Private Methods

        /// <summary>
        /// Returbed after the handle is available, if it takes more than 30 seconds
        /// it'll return without waiting
        /// </summary>
        /// <param name="document"></param>
        private void WaitForWordWorkbookToRespond(Microsoft.Office.Interop.Word.Document document)
        {
            using (new FunctionTimer())
            {
                try
                {
                    //This is a fix to fix WindowHandle, POtentially use the tries property
                    for (int i = 0; i < 30; i++)
                    {
                        // Reading Name is a light COM call that fails while the document is not
                        // ready, and one success ends the wait; each failure is logged and
                        // followed by a one-second sleep, so after at most 30 tries (about 30
                        // seconds) the method returns normally without signalling that the
                        // document never answered.
                        try
                        {
                            string name = document.Name;
                            break;
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                        }

                        System.Threading.Thread.Sleep(1000);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Refreshes Table Link values within the workpaper
        /// </summary>
        private void RefreshTBLinks(Microsoft.Office.Interop.Word.Application wordAdd)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Application.Run calls a Word macro by name, and every optional argument is
                    // passed as Missing.Value, so only the macro name is supplied; if no macro by
                    // that name is available, the exception is only logged.
                    object rvalue = Missing.Value;
                    wordAdd.Run("Refresh_Links", ref rvalue, ref rvalue, ref rvalue, ref rvalue,
                        ref rvalue, ref rvalue, ref rvalue, ref rvalue, ref rvalue, ref rvalue, ref rvalue,
                        ref rvalue, ref rvalue, ref rvalue, ref rvalue, ref rvalue, ref rvalue, ref rvalue,
                        ref rvalue, ref rvalue, ref rvalue, ref rvalue, ref rvalue, ref rvalue, ref rvalue,
                        ref rvalue, ref rvalue, ref rvalue, ref rvalue);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }


        /// <summary>
        /// Builds the path of the .vsto deployment manifest in the application folder and passes it
        /// to the overload below as a file URI; a null or blank path returns without doing
        /// anything, and any failure, including one from the overload, is logged and rethrown.
        /// </summary>
        private static void AddWordCustomization(string wpPath)
        {
            using (new FunctionTimer(wpPath))
            {
                try
                {
                    if (wpPath == null || wpPath.Trim() == string.Empty)
                    {
                        return;
                    }
                    GaldalinTrace.WriteLine("App startup path for VSTO asembly : " + CommonFunctions.GetAppPath());
                    string assemblyReferencePath = System.IO.Path.Combine(CommonFunctions.GetAppPath(), "Galdalin.KnowledgeCoach.Word.vsto");
                    if (!string.IsNullOrEmpty(System.Windows.Forms.Application.StartupPath))
                    {
                        assemblyReferencePath = System.IO.Path.Combine( CommonFunctions.GetAppPath(), "Galdalin.KnowledgeCoach.Word.vsto");
                    }
                    Uri uri = new Uri(assemblyReferencePath);
                    AddWordCustomization(wpPath, uri);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Attaches the customization to a workpaper
        /// </summary>
        /// <param name="wpPath"></param>
        /// <param name="uri"></param>
        private static void AddWordCustomization(string wpPath, Uri uri)
        {
            using (new FunctionTimer(wpPath))
            {
                try
                {
                    // The customization is left alone only when both checks pass: the embedded
                    // manifest URL matches, and the stamped property holds the same manifest path
                    // and the same executing-assembly version. The && short-circuits, so the
                    // property is read only when the manifest already matches.
                    if (HasCorrectDeploymentManifest(wpPath, uri) && IsCustomizationAssemblySame(wpPath, uri.AbsolutePath))
                    {
                        // do nothing, customization has already
                        // been set 
                    }
                    else
                    {
                        GaldalinTrace.WriteLine(" ========== Reattaching the customization ================");
                        //First remove customization, then add
                        RemoveWordCustomization(wpPath);

                        using (new ScopeTimer("ServerDocument.AddCustomization()"))
                        {
                            ServerDocument.AddCustomization(wpPath, uri);
                        }

                        AssemblyName currentName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
                        string assemblyVersion = currentName.Version.ToString();
                        string assemblyURL = uri.AbsolutePath + "|" + assemblyVersion.ToString();
                        GaldalinTrace.WriteLine(" Setting Custom Document Property (CDP_CustomizationAssembly) : " + assemblyURL);
                        OpenXMLLibrary.SetCustomProperty(wpPath, "CDP_CustomizationAssembly", assemblyURL, PropertyTypes.Text);
                    }
                }
                catch (Exception ex)
                {
                    // Any failure shows a localized message box before it is rethrown, so creating
                    // or opening a workpaper can put UI in front of the user.
                    GaldalinTrace.WriteException(ex);

                    MessageBoxWithMoreInfo.Show(ResourceHelper.GetString("Msg_ErrorCustomizationAssembly1"),
                        ResourceHelper.GetString("Msg_ErrorCustomizationAssembly2"));

                    throw;
                }
            }
        }

        /// <summary>
        /// Verify that the customization assembly used to build the workpaper is the same as 
        /// the assembly required at this point.
        /// URL should be the same, Also the version number.
        /// </summary>
        private static bool IsCustomizationAssemblySame(string wpPath, string Uri)
        {
            using (new FunctionTimer())
            {
                try
                {
                    //'Check if the file has CDP_CustomizationAssembly CDP
                    object preCDPValue = OpenXMLLibrary.GetCustomProperty(wpPath, "CDP_CustomizationAssembly", PropertyTypes.Text);
                    // A missing or blank property counts as a mismatch, which forces the
                    // customization to be reattached.
                    if (preCDPValue == null || preCDPValue.ToString().Trim().Length <= 0)
                    {
                        GaldalinTrace.WriteLine(" Customization Assembly CDP not found! ");
                        return false;
                    }

                    // The stored value has to contain '|'; without it index 1 throws, the catch
                    // wraps the error, and AddWordCustomization reports it and rethrows. Any
                    // segments after the second are ignored.
                    string documentUri = preCDPValue.ToString().Split('|')[0];
                    string documentversion = preCDPValue.ToString().Split('|')[1];

                    AssemblyName currentName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
                    string currentAssemblyVersion = currentName.Version.ToString();

                    GaldalinTrace.WriteLine("=====================================================================");
                    GaldalinTrace.WriteLine("");
                    GaldalinTrace.WriteLine("    Document Assembly Uri:      " + documentUri);
                    GaldalinTrace.WriteLine("    Document Assembly Version:  " + documentversion);
                    GaldalinTrace.WriteLine("    Current Assembly Uri:       " + Uri);
                    GaldalinTrace.WriteLine("    Current Assembly Version:   " + currentAssemblyVersion);
                    GaldalinTrace.WriteLine("");
                    GaldalinTrace.WriteLine("=====================================================================");


                    if (Uri.Trim().ToUpper() != documentUri.Trim().ToUpper() ||
                        currentAssemblyVersion.Trim().ToUpper() != documentversion.Trim().ToUpper())
                    {
                        GaldalinTrace.WriteLine("!!! No Match Found !!!!");
                        return false;
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    throw new Exception("Error occurred in IsCustomizationAssemblySame : "
                        + Environment.NewLine + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Verifies the deployment URL of the given workpaper is correct.
        /// </summary>
        /// <param name="wpPath"></param>
        /// <param name="uriRequired"></param>
        /// <returns></returns>
        private static bool HasCorrectDeploymentManifest(string wpPath, Uri uriRequired)
        {
            try
            {
                // Only documents customized with runtime version 3 are compared; an uncustomized
                // file or any other version falls through to false and gets reattached.
                if (ServerDocument.IsCustomized(wpPath) &&
                        ServerDocument.GetCustomizationVersion(wpPath) == 3)//vsto v3 only
                {
                    // Opens the document through ServerDocument only to read its manifest URL; the
                    // using block closes it before AddCustomization touches the file.
                    using (ServerDocument sd = new ServerDocument(wpPath))
                    {
                        GaldalinTrace.WriteLine("**************************************************************************************************");
                        GaldalinTrace.WriteLine("    Required ServerDocument.DeploymentManifestUrl.OriginalString:   " + uriRequired.OriginalString);
                        GaldalinTrace.WriteLine("    Required ServerDocument.DeploymentManifestUrl.AbsoluteUri:      " + uriRequired.AbsoluteUri);
                        GaldalinTrace.WriteLine("    Required ServerDocument.DeploymentManifestUrl.AbsolutePath:     " + uriRequired.AbsolutePath);
                        GaldalinTrace.WriteLine("    Required ServerDocument.DeploymentManifestUrl.LocalPath:        " + uriRequired.LocalPath);

                        GaldalinTrace.WriteLine("    Current  ServerDocument.DeploymentManifestUrl.AbsoluteUri:      " + sd.DeploymentManifestUrl.AbsoluteUri);
                        GaldalinTrace.WriteLine("    Current  ServerDocument.DeploymentManifestUrl.AbsolutePath:     " + sd.DeploymentManifestUrl.AbsolutePath);
                        GaldalinTrace.WriteLine("    Current  ServerDocument.DeploymentManifestUrl.LocalPath:        " + sd.DeploymentManifestUrl.LocalPath);
                        GaldalinTrace.WriteLine("**************************************************************************************************");
                        // When the stored manifest URL or its path parts are missing, the trace
                        // records it and the method returns false.
                        if (sd != null &&
                            sd.DeploymentManifestUrl != null &&
                            sd.DeploymentManifestUrl.AbsolutePath != null &&
                            sd.DeploymentManifestUrl.LocalPath != null)
                        {
                            // keep the original logic in this order!
                            if (uriRequired.AbsolutePath == sd.DeploymentManifestUrl.AbsolutePath
                                && uriRequired.LocalPath == sd.DeploymentManifestUrl.LocalPath)
                            {
                                GaldalinTrace.WriteLine("*** Already matches! ***");
                                return true;
                            }
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("*** Server document not loaded correctly ! ***");
                        }
                        GaldalinTrace.WriteLine("* ***********************************************************************************************************");
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // Failures are wrapped with the method name and rethrown rather than treated as a
                // mismatch.
                throw new Exception("Error occurred in HasCorrectDeploymentManifest : "
                       + Environment.NewLine + ex.Message, ex);
            }
            return false;
        }

        /// <summary>
        /// Removes the customization from a workpaper
        /// </summary>
        /// <param name="wpPath"></param>
        private static void RemoveWordCustomization(string wpPath)
        {
            using (new FunctionTimer(wpPath))
            {
                try
                {
                    // Blank paths and files that are not on disk are no-ops, so this can be called
                    // for a workpaper that was never created.
                    if (wpPath == null || wpPath.Trim() == string.Empty || !File.Exists(wpPath))
                    {
                        return;
                    }

                    // An uncustomized file is left as it is; errors are wrapped and rethrown,
                    // which in CreateStaticWorkpaper becomes a false return.
                    if (ServerDocument.IsCustomized(wpPath))
                    {
                        // remove customization
                        ServerDocument.RemoveCustomization(wpPath);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);

                    throw new Exception("Error occurred in Remove word customization : "
                           + Environment.NewLine + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// Refreshes the workpaper when it's been initialized after it was in Closed mode for 
        /// a longer time  (the binder was never opened)
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="titleId"></param>
        /// <param name="workpaperInstanceId"></param>
        /// <param name="binderInfo"></param>
        private static void RefreshWorkpaperOnInitialization(string fileName, string titleId,
            string workpaperInstanceId, IBinderInfo binderInfo)
        {
            using (new FunctionTimer("Performance :" + fileName))
            {
                try
                {
                    // Only files that already carry CDP_WorkpaperInstanceID are refreshed; a
                    // document without it, or a null binder, is left unchanged without error.
                    if (OpenXMLLibrary.GetCustomProperty(fileName, "CDP_WorkpaperInstanceID", PropertyTypes.Text) != null
                                && binderInfo != null)
                    {
                        // Roll-forward view state is read from the workpaper cache and passed to
                        // the refresher; it is null when no cache entry exists.
                        TableRFSettingsViewStateList tableRFViewStateList = GetTableRFViewStateList(fileName);
                        // The constructor already gets the binder and instance IDs, and the
                        // properties below set them again along with the title, path and view
                        // state. RefreshWorkPaper has to run before SaveWorkpaper, and the using
                        // block disposes the refresher even if either call throws.
                        using (OpenXMLRenderer.RefreshBeforeOpen rbo = new OpenXMLRenderer.RefreshBeforeOpen(fileName, binderInfo.ID, workpaperInstanceId))
                        {
                            rbo.BinderId = binderInfo.ID;
                            rbo.WorkpaperInstanceId = workpaperInstanceId;
                            rbo.TitleId = titleId;
                            rbo.WorkpaperFullName = fileName;
                            rbo.TableRFSettingViewStateList = tableRFViewStateList;
                            rbo.RefreshWorkPaper();
                            rbo.SaveWorkpaper();
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Rethrown so callers see the failure; OpenWorkpaper then skips reattaching
                    // the customization and opening Word.
                    throw;
                }
            }
        }

        /// <summary>
        /// Looks up the cached data store for the file and returns its roll-forward settings view
        /// state, or null when there is no cache entry or the lookup throws; errors are logged,
        /// never raised.
        /// </summary>
        private static TableRFSettingsViewStateList GetTableRFViewStateList(string filename)
        {
            using (new FunctionTimer(filename))
            {
                TableRFSettingsViewStateList tableRFSettingsViewSateList = null;
                try
                {
                    OpenXMLRenderer.CachedDataStore cds = OpenXMLRenderer.WorkpaperCacheDataStoreManager.GetCacheDataStore(filename);
                    if (cds != null)
                    {
                        tableRFSettingsViewSateList = cds.RollForwardSettingsViewStateInfo;
                    }
                }
                catch (Exception ex)
                {

                  GaldalinTrace.WriteException(ex);
                }
                return tableRFSettingsViewSateList;
            }
        }

        /// <summary>
        /// Returns path of the workpaper given a binder path and a workpaper instance id
        /// </summary>
        /// <param name="binderPath"></param>
        /// <param name="workpaperInstanceID"></param>
        /// <returns></returns>
        private static string GetFileName(string binderPath, string workpaperInstanceID)
        {
            try
            {
                // For example, binder path C:\Binders\B1 and ID " 3f2a " give
                // C:\Binders\B1\{3F2A}.docx; trimming and upper-casing map IDs that differ only in
                // case or surrounding spaces to the same file. A null argument throws here and
                // yields an empty string.
                return System.IO.Path.Combine(binderPath, "{" + workpaperInstanceID.Trim().ToUpper() + "}.docx");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Creates and returns xml document containing AutoRefreshNotification info
        /// </summary>
        /// <returns></returns>
        private static XmlDocument GetAutoRefreshDocument()
        {
            try
            {
                XmlDocument autoRefreshDocument = new XmlDocument();
                // Produces the one-element document <Workpaper Refresh="True" />, since
                // bool.ToString gives "True" with a capital T; null is returned only if building
                // it throws.
                XmlNode node = autoRefreshDocument.CreateNode(XmlNodeType.Element, "Workpaper", string.Empty);
                XmlAttribute att = autoRefreshDocument.CreateAttribute("Refresh");
                att.Value = true.ToString();
                node.Attributes.Append(att);
                autoRefreshDocument.AppendChild(node);
                return autoRefreshDocument;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Creates and returns xml document containing AutoDiagnosticNotification info
        /// </summary>
        /// <returns></returns>
        private static XmlDocument GetAutoDiagnosticDocument()
        {
            try
            {
                XmlDocument autoRefreshDocument = new XmlDocument();
                // Produces an empty <drilldownList /> root element, which is saved as each
                // workpaper's _DIAG file.
                XmlNode node = autoRefreshDocument.CreateNode(XmlNodeType.Element, "drilldownList", string.Empty);
                autoRefreshDocument.AppendChild(node);
                return autoRefreshDocument;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return null;
        }

        /// <summary>
        /// Creates a static (non-instanciated/non-refreshable) workpaper from
        /// the given workpaper
        /// </summary>
        /// <param name="workPaperPath"></param>
        /// <param name="staticWorkpaperPath"></param>
        /// <returns></returns>
        public bool CreateStaticWorkpaper(string workPaperPath, string staticWorkpaperPath)
        {
            using (new FunctionTimer())
            {
                try
                {
                    // Paths are compared trimmed and upper-cased; when they match, as in
                    // DeleteWorkpaper, no copy is made and the file is converted in place.
                    // File.Copy without overwrite throws when the target already exists, which is
                    // logged and returns false.
                    if (workPaperPath.Trim().ToUpper() != staticWorkpaperPath.Trim().ToUpper())
                    {
                        System.IO.File.Copy(workPaperPath, staticWorkpaperPath);
                    }
                    // The target's attributes are saved, set to normal for the customization
                    // removal, and restored in the finally block even when the removal fails.
                    WorkpaperAttributes wpAttributes = new WorkpaperAttributes(staticWorkpaperPath);
                    wpAttributes.ReadFileAttributes();
                    try
                    {
                        wpAttributes.ChangeFileAttributeToNormal();
                        RemoveWordCustomization(staticWorkpaperPath);
                    }
                    finally
                    {
                        wpAttributes.SetFileAttributes();
                    }
                    // True means the copy, if one was needed, and the customization removal both
                    // completed.
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                return false;
            }
        }

        /// <summary>
        /// Refreshes the work paper that is in closed state for a very long time
        /// </summary>
        /// <param name="binderInfo"></param>
        /// <param name="titleId"></param>
        /// <param name="workpaperInstanceId"></param>
        public void RefreshWorkPaperOnClosedState(IBinderInfo binderInfo, string titleId, string workpaperInstanceId)
        {
            try
            {
                // Follows the same save, normalize, refresh and restore sequence as OpenWorkpaper,
                // without touching notification files, the customization or Word; a null binder or
                // any refresh error is only logged.
                string path = GetFileName(binderInfo.Path, workpaperInstanceId);
                WorkpaperAttributes wpAttributes = new WorkpaperAttributes(path);
                wpAttributes.ReadFileAttributes();
                try
                {
                    wpAttributes.ChangeFileAttributeToNormal();
                    RefreshWorkpaperOnInitialization(path.ToString(), titleId, workpaperInstanceId, binderInfo);
                }
                finally
                {
                    // We want to make sure we switch back the workpaper to Readonly mode.
                    wpAttributes.SetFileAttributes();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Copies the Word template into the user's templates folder when it is
        /// missing or older than the installed one
        /// </summary>
        private static void VerifyKnowledgeCoachTemplate()
        {
            using (new FunctionTimer())
            {
                try
                {
                    // The user copy lives in the Microsoft\Templates folder under the roaming
                    // application data folder; the source is in the Utilities folder under the
                    // application folder.
                    string userTemplatePath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"Microsoft\Templates\Galdalin.KnowledgeCoach.dot");
                    string installedTemplatePath = System.IO.Path.Combine(CommonFunctions.GetAppPath(), @"Utilities\Galdalin.KnowledgeCoach.dot");
                    if (!System.IO.File.Exists(userTemplatePath))
                    {
                        // If the installed template is missing, this Copy throws; the error is
                        // only logged and the caller carries on.
                        System.IO.File.Copy(installedTemplatePath, userTemplatePath);
                    }
                    else if (System.IO.File.GetLastAccessTime(userTemplatePath) < System.IO.File.GetLastAccessTime(installedTemplatePath))
                    {
                        // The user copy is replaced when its last access time is earlier than that
                        // of the installed copy. If the delete fails, the Copy that follows, which
                        // does not overwrite, throws on the existing file and the outer catch logs
                        // it, leaving the old template in place.
                        try
                        {
                            System.IO.File.Delete(userTemplatePath);
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                        }
                        System.IO.File.Copy(installedTemplatePath, userTemplatePath);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Checks if the given workpaper is in "Trash". It means that/
        /// the Binder is just being saved from Save As Dialog
        /// </summary>
        /// <param name="binderInfo"></param>
        /// <param name="workPaperInstanceID"></param>
        /// <returns></returns>
        private static bool IsWorkpaperInTrash(IBinderInfo binderInfo,
            string workPaperInstanceID)
        {
            bool returnVal = false;

            try
            {
                // The result is false whether or not a host application interface object is
                // returned, and also when the lookup throws.
                if (Factory.GetHostAppIntefaceObject() != null)
                {
                    return returnVal; // return false if we are in hostmode.
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return returnVal;
        }

        /// <summary>
        /// Applies the Word option registry fixes, if they are enabled
        /// </summary>
        private static void ApplyOfficeHotFix()
        {
            RegistryKey registryKey = null;
            RegistryKey officeKey = null;

            try
            {
                // Enabled unless the HKLM setting FixMSTRenderForMonitorDpi reads false, since
                // GetBoolSafely is given true as the default; this first part is not guarded by
                // hotFixApplied and runs on every open.
                bool applyHotfix = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, @"FixMSTRenderForMonitorDpi", true);
                if (applyHotfix == true)
                {
                    // Opened writable under the current user's Office 16.0 Word options; if that
                    // key does not exist, nothing is created or changed.
                    using (RegistryKey wordOptionskey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office\16.0\Word\Options", true))
                    {
                        if (wordOptionskey != null)
                        {
                            // RenderForMonitorDpi is set to DWORD 0 when it is absent or holds
                            // anything other than 0; an existing 0 is left untouched.
                            object regstryValue = wordOptionskey.GetValue("RenderForMonitorDpi", null);
                            if (regstryValue == null)
                            {
                                wordOptionskey.SetValue("RenderForMonitorDpi", 0, RegistryValueKind.DWord);
                            }
                            else if (regstryValue.ToString() != "0")
                            {
                                wordOptionskey.SetValue("RenderForMonitorDpi", 0, RegistryValueKind.DWord);
                            }
                        }
                    }
                }
                if ((!hotFixApplied))// fix applied once - no need to apply again.
                //         Microsoft Word 2013 and 2016 no longer apply alternate styles when you copy-and-paste text with the Use Destination values (text only) paste option
                //         KB article: https://support.microsoft.com/en-us/topic/word-2013-and-2016-no-longer-apply-alternate-styles-when-you-copy-and-paste-text-with-the-use-destination-35cd7bbc-4e8f-48a0-1dae-fd70353a1681
                {
                    // Reads a comma-separated list of Office version key names from configuration,
                    // so "A,B" gives A and B; the items are not trimmed, so a space after a comma
                    // stops that entry from matching any subkey.
                    var vm = new
        {
            officeVersions = Galdalin.KnowledgeCoach.Interface.Factory.GetConfiguration().GetValue("fixmst112022768065494officeversions").Split(",".ToCharArray())
        };
                // A separate HKLM switch for this part, which also defaults to true.
                applyHotfix = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, @"FixMST112022768065494", true);
                if (applyHotfix == true)
                {
                    officeKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Office");
                    if (officeKey != null)
                    {
                        // Only Office subkeys whose names exactly equal a configured entry are
                        // touched.
                        foreach (string sFolder in officeKey.GetSubKeyNames().Where(pred => vm.officeVersions.Contains(pred)))
                        {
                            // If a matching version has no Word\Options key, OpenSubKey returns
                            // null and the next call throws; the catch logs it with hotFixApplied
                            // still false, so the pass is retried on the next open.
                            registryKey = officeKey.OpenSubKey(sFolder + @"\Word\Options", true);
                            // AlternateStyleCopyPasteNoOverwrite is set to DWORD 1 when it is
                            // missing or different, and each version key is closed before the loop
                            // moves on.
                            object regstryValue = registryKey.GetValue("AlternateStyleCopyPasteNoOverwrite");
                            if (regstryValue == null)
                            {
                                registryKey.SetValue("AlternateStyleCopyPasteNoOverwrite", 1, RegistryValueKind.DWord);
                            }
                            else if (regstryValue.ToString() != "1")
                            {
                                registryKey.SetValue("AlternateStyleCopyPasteNoOverwrite", 1, RegistryValueKind.DWord);
                            }
                            registryKey.Close();
                            registryKey = null;
                        }
                        officeKey.Close();
                        officeKey = null;
                    }
                    else
                    {
                        GaldalinTrace.WriteLine(@"ERROR : Office registy key not found, Software\Microsoft\Office");
                    }
                }
                // Set even when the switch is off, so a change to that switch takes effect only in
                // a new process.
                hotFixApplied = true;
            }
            }// end of try block
            catch (Exception exp)
            {
                GaldalinTrace.WriteException(exp);
            }
            finally
            {
                // Closes any key still open when an exception stopped the loop partway through.
                if (registryKey != null)
                {
                    registryKey.Close();
                    registryKey = null;
                }
                if (officeKey != null)
                {
                    officeKey.Close();
                    officeKey = null;
                }
            }
        }

        #endregion
    }
}
