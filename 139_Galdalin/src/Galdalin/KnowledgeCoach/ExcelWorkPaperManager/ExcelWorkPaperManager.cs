/*
 * Manages Excel workpaper files kept in a binder folder, each named after its instance ID, and the
 * Excel automation objects used with them. Creating a workpaper writes the supplied skeleton bytes
 * to disk, stamps custom document properties through OpenXMLLibrary, and then attaches a
 * customization through ServerDocument. Copying, reading and writing properties, and stripping the
 * customization all go through the same file-name rule in GetFileName. Attaching reuses an
 * existing customization when both its manifest and its recorded assembly property match, and
 * removes and re-adds it otherwise. Public members log failures through GaldalinTrace and mostly
 * return quietly, while the private customization helpers rethrow so callers see the failure.
 */
using System;
using System.Text;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using System.Security.Permissions;
using System.IO;
using System.Reflection;
using System.Threading;

using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonControls;
using Galdalin.KnowledgeCoach.Services;
using Galdalin.KnowledgeCoach.Interface;
using Galdalin.KnowledgeCoach.OpenXmlAPI;
using Microsoft.VisualStudio.Tools;
using Microsoft.VisualStudio.Tools.Applications;

namespace Galdalin.KnowledgeCoach.ExcelWorkPaperManager
{
    public partial class ExcelWorkPaperManager : IWorkpaperManager
    {
        /// <summary>
        /// Cached Excel application; once set it is returned by every later call to
        /// GetExcelApplication, whatever flag that call passes.
        /// </summary>
        internal Excel.Application m_excelApplicationClass;

        #region Methods -- GetExcelApplication

        /// <summary>
        /// Returns the cached application if one exists; otherwise attaches to a running Excel
        /// unless a separate launch is requested, and falls back to creating a new COM instance;
        /// returns null if creation fails.
        /// </summary>
        internal Excel.Application GetExcelApplication(bool bIsSeparateExcelLaunch)
        {
            try
            {
                if (m_excelApplicationClass == null)
                {
                    try
                    {
                        // With a separate launch requested, the running instance is skipped so a
                        // new process is always created below.
                        if (!bIsSeparateExcelLaunch)
                        {
                            m_excelApplicationClass = (Excel.Application)System.Runtime.InteropServices.Marshal.GetActiveObject("Excel.Application");

                        }

                    }
                    catch
                    {
                        // Ignore
                    }
                    // Reached when attaching was skipped or GetActiveObject threw because no
                    // instance is registered, which the empty catch above absorbs.
                    if (m_excelApplicationClass == null)
                    {
                        m_excelApplicationClass = (Excel.Application)Activator.CreateInstance
                                                    (System.Runtime.InteropServices.Marshal.GetTypeFromCLSID
                                                    (new Guid("00024500-0000-0000-C000-000000000046")));
                    }
                }

                return m_excelApplicationClass;
            }
            catch { return null; }
        }

        #endregion Methods -- GetExcelApplication

        #region IWorkpaperManager Members

        /// <summary>
        /// Builds a new workpaper file in the binder folder. The order of steps matters: the file
        /// is written and closed, its existence is checked, the custom properties are set on the
        /// closed file, and the customization is attached last. Any failure, including the one
        /// AddExcelCustomization rethrows, is logged and swallowed.
        /// </summary>
        public void CreateWorkpaperInstance(WorkpaperDataStore workpaperDataStore,
            byte[] workpaperSkeleton, IBinderInfo binderInfo)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (workpaperDataStore == null || binderInfo == null)
                        return;

                    string fileName = GetFileName(binderInfo.Path,
                        workpaperDataStore.InstanceID.ToString());

                    // With a null or empty skeleton nothing is written, so the method continues
                    // only if a file with that name already exists.
                    if (workpaperSkeleton != null && workpaperSkeleton.Length > 0)
                    {
                        using (var fsMemory = new FileStream(fileName, FileMode.Create, FileAccess.Write))
                        {
                            fsMemory.Write(workpaperSkeleton, 0, workpaperSkeleton.Length);
                            fsMemory.Close();
                        }
                    }

                    if (File.Exists(fileName) == false)
                    {
                        GaldalinTrace.WriteLine("ERROR : File not created : " + fileName);
                        return;
                    }

                    #region Set Custom Document Properties (CDPs)

                    // These properties link the file to its binder, title and instance;
                    // CopyWorkpaper later rewrites the binder and instance values on copies.
                    OpenXMLLibrary.SetCustomProperty(fileName, CustomDocProperties.CDP_BinderID, binderInfo.ID,
                        PropertyTypes.Text);
                    OpenXMLLibrary.SetCustomProperty(fileName, CustomDocProperties.CDP_TitleID, workpaperDataStore.TitleID,
                        PropertyTypes.Text);
                    OpenXMLLibrary.SetCustomProperty(fileName, CustomDocProperties.CDP_WorkpaperInstanceID, workpaperDataStore.InstanceID.ToString(),
                        PropertyTypes.Text);
                    OpenXMLLibrary.SetCustomProperty(fileName, CustomDocProperties.CDP_IsKCDocument, bool.TrueString,
                        PropertyTypes.Text);
                    #endregion
                    AddExcelCustomization(fileName);
                    return;

                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return;
                }
            }
        }

        /// <summary>
        /// Does not remove the file: it passes the same path as source and target, so
        /// CreateStaticWorkpaper skips its copy and strips the customization in place. A null
        /// binderInfo throws here and is logged.
        /// </summary>
        public void DeleteWorkpaper(IBinderInfo binderInfo, string workPaperInstanceID)
        {
            using (new FunctionTimer(workPaperInstanceID))
            {
                try
                {
                    string fileName = GetFileName(binderInfo.Path, workPaperInstanceID);

                    CreateStaticWorkpaper(fileName, fileName);

                    return;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return;
                }
            }

        }

        /// <summary>
        /// Copies a workpaper between binders under a new instance ID and rewrites the binder and
        /// instance properties on the copy; the title property and any customization carry over
        /// unchanged. If the source is missing, the old target is still deleted and nothing
        /// replaces it.
        /// </summary>
        public void CopyWorkpaper(IBinderInfo binderInfo, IBinderInfo targetBinderInfo, 
            string sourceWorkpaperInstanceID, string targetWorkpaperInstanceID)
        {
            try
            {
                string sourceFile = GetFileName(binderInfo.Path, sourceWorkpaperInstanceID);
                string targetFile = GetFileName(targetBinderInfo.Path, targetWorkpaperInstanceID);

                // File.Delete throws if the target is locked, so the copy is skipped and the error
                // is logged.
                if (File.Exists(targetFile) == true)
                {
                    File.Delete(targetFile);
                }

                if (File.Exists(sourceFile) == true && File.Exists(targetFile) == false)
                {
                    File.Copy(sourceFile, targetFile, true);

                    #region Update Custom Document Properties (CDPs) specific to the copied workpaper

                    OpenXMLLibrary.SetCustomProperty(targetFile, CustomDocProperties.CDP_BinderID, targetBinderInfo.ID,
                        PropertyTypes.Text);
                    OpenXMLLibrary.SetCustomProperty(targetFile, CustomDocProperties.CDP_WorkpaperInstanceID, targetWorkpaperInstanceID,
                        PropertyTypes.Text);
                    #endregion
                }

                return;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return;
            }
        }

        /// <summary>
        /// Returns the property as text, or an empty string when it is absent or reading fails, so
        /// callers cannot tell a missing property from an empty one.
        /// </summary>
        public string GetWorkpaperCDP(string binderPath, string workPaperInstanceID, string cdpName)
        {
            try
            {
                string filePath = GetFileName(binderPath, workPaperInstanceID);

                object cdpValue = OpenXMLLibrary.GetCustomProperty(filePath, cdpName, PropertyTypes.Text);

                if (cdpValue != null)
                {
                    return cdpValue.ToString();
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes one text property on the workpaper's file; failures are only traced.
        /// </summary>
        public void SetWorkpaperCDP(string binderPath, string workPaperInstanceID, string cdpName, string cdpValue)
        {
            try
            {
                try
                {
                    string filePath = GetFileName(binderPath, workPaperInstanceID);
                    OpenXMLLibrary.SetCustomProperty(filePath, cdpName, cdpValue, PropertyTypes.Text);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Produces a copy of the workpaper with its customization removed, or strips the workpaper
        /// itself when both paths match; returns false on any failure.
        /// </summary>
        public bool CreateStaticWorkpaper(string workPaperPath, string staticWorkpaperPath)
        {
            using (new FunctionTimer())
            {
                try
                {

                    // Paths are compared trimmed and case-insensitively, so "C:\A.xlsx" and "
                    // c:\a.XLSX" count as the same file and no copy is made.
                    if (workPaperPath.Trim().ToUpper() != staticWorkpaperPath.Trim().ToUpper())
                    {
                        // File.Copy here does not overwrite, so an existing target file makes it
                        // throw and the method return false.
                        File.Copy(workPaperPath, staticWorkpaperPath);
                    }

                    WorkpaperAttributes wpAttrbs = new WorkpaperAttributes(staticWorkpaperPath);

                    // The current attributes are captured before they are changed so that the
                    // finally block can restore them, for example read-only, even when removal
                    // throws.
                    wpAttrbs.ReadFileAttributes();
                    try
                    {
                        wpAttrbs.ChangeFileAttributeToNormal();

                        RemoveExcelCustomization(staticWorkpaperPath);
                    }
                    finally
                    {
                        wpAttrbs.SetFileAttributes();
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                return false;
            }
        }

        public void RefreshWorkPaperOnClosedState(IBinderInfo binderInfo, string titleId, string workpaperInstanceId)
        {
            // do nothing
        }

        #endregion

        #region Methods

        /// <summary>
        /// Polls the workbook's Name up to 30 times at one-second intervals and stops at the first
        /// read that succeeds; after about half a minute it returns without signalling whether
        /// Excel ever answered.
        /// </summary>
        private void WaitForExcelWorkbookToRespond(Excel.Workbook workBook)
        {
            using (new FunctionTimer())
            {
                try
                {
                    for (int i = 0; i < 30; i++)
                    {
                        try
                        {
                            string wbName = workBook.Name;
                            break;
                        }
                        catch (Exception ex) { GaldalinTrace.WriteException(ex); }
                        Thread.Sleep(1000);
                    }
                    return;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return;
                }
            }
        }

        /// <summary>
        /// Runs the workbook macro named "RefreshWorkbook" in the given Excel instance with the
        /// file name as its first argument; Type.Missing fills the remaining positional arguments
        /// so COM treats them as omitted.
        /// </summary>
        private void RefreshExcelWorkbook(Excel.Application excelApp, String fileName)
        {
            using (new FunctionTimer())
            {
                try
                {
                    object missing = System.Type.Missing;

                    excelApp.Run("RefreshWorkbook", fileName, missing, missing, missing, missing,
                        missing, missing, missing, missing, missing,
                        missing, missing, missing, missing, missing,
                        missing, missing, missing, missing, missing,
                        missing, missing, missing, missing, missing,
                        missing, missing, missing, missing, missing);
                    return;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    return;
                }
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Maps an instance ID to its file: for example binderPath "C:\Binder" and ID " ab12 " give
        /// "C:\Binder\{AB12}.xlsx". Trimming and upper-casing let differently cased IDs reach the
        /// same file. A null ID or path is logged and yields an empty string.
        /// </summary>
        private static string GetFileName(string binderPath, string workpaperInstanceID)
        {
            try
            {
                return (Path.Combine(binderPath, "{" + workpaperInstanceID.Trim().ToUpper() + "}.xlsx"));
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                return string.Empty;
            }
        }


        /// <summary>
        /// Attaches the customization using the .vsto manifest located under the application path;
        /// a null or blank path is ignored, and errors are logged and rethrown to the caller.
        /// </summary>
        private static void AddExcelCustomization(string WpPath)
        {
            using (new FunctionTimer(WpPath))
            {
                try
                {
                    if (WpPath == null || WpPath.Trim() == string.Empty)
                        return;

                    GaldalinTrace.WriteLine("App startup path for VSTO asembly : " + CommonFunctions.GetAppPath());
                    string netPath = System.IO.Path.Combine(CommonFunctions.GetAppPath(),
                        "Galdalin.KnowledgeCoach.Excel.vsto");

                    if (string.IsNullOrEmpty(CommonFunctions.GetAppPath()) == false)
                    {
                        netPath = System.IO.Path.Combine(CommonFunctions.GetAppPath(),
                            "Galdalin.KnowledgeCoach.Excel.vsto");
                    }

                    // Building a Uri from a local path gives a file URI whose AbsolutePath is what
                    // the checks and the stored property compare against.
                    var vstoEnabler = new Uri(netPath);

                    AddExcelCustomization(WpPath, vstoEnabler);
                    return;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Reattaches the customization only when the document's deployment manifest or its
        /// recorded assembly property differs from the current one; otherwise the document is left
        /// untouched.
        /// </summary>
        private static void AddExcelCustomization(string WpPath, Uri Uri)
        {
            using (new FunctionTimer(WpPath))
            {
                try
                {
                    // Evaluation short-circuits: if the manifest check already fails, the assembly
                    // property is not read.
                    if (!HasCorrectDeploymentManifest(WpPath, Uri) ||
                            (!IsCustomizationAssemblySame(WpPath, Uri.AbsolutePath)))
                    {
                        GaldalinTrace.WriteLine(" === === === === Reattaching the customization === === === === === ===");
                        // Any existing customization is removed first so that AddCustomization
                        // starts from a document without one.
                        RemoveExcelCustomization(WpPath);
                        using (new ScopeTimer("ServerDocument.AddCustomization()"))
                        {
                            //adding the new VSTO assembly, as we have removed the old VSTO above
                            ServerDocument.AddCustomization(WpPath, Uri); 
                        }
                        AssemblyName assemblyName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
                        string vstoVersion = assemblyName.Version.ToString();

                        // Stored as the manifest path, a pipe, then the running assembly's
                        // version; IsCustomizationAssemblySame splits on that pipe, so both must
                        // use Uri.AbsolutePath for the next check to match.
                        string NewCDPValue = Uri.AbsolutePath + "|" + vstoVersion.ToString();
                        GaldalinTrace.WriteLine(" Setting Custom Document Property (CDP_CustomizationAssembly) : " + NewCDPValue);

                        OpenXMLLibrary.SetCustomProperty(WpPath, CustomDocProperties.CDP_CustomizationAssembly, NewCDPValue, PropertyTypes.Text);
                    }
                    return;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    // Besides being rethrown, the failure is shown to the user in a message box,
                    // so this helper must run where UI is allowed.
                    MessageBoxWithMoreInfo.Show(ResourceHelper.GetString("Msg_ErrorCustomizationAssembly1"),
                        ResourceHelper.GetString("Msg_ErrorCustomizationAssembly3"));
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns true only when the stored customization property names the same manifest path
        /// and the same version as the running assembly; a missing or blank property returns false.
        /// </summary>
        private static bool IsCustomizationAssemblySame(string WpPath, string Uri)
        {
            using (new FunctionTimer())
            {
                try
                {
                    object CDPValue = OpenXMLLibrary.GetCustomProperty(WpPath,
                        CustomDocProperties.CDP_CustomizationAssembly, PropertyTypes.Text);

                    if (CDPValue == null || CDPValue.ToString().Trim().Length <= 0)
                    {
                        GaldalinTrace.WriteLine(" Customization Assembly CDP not found! ");
                        return false;
                    }

                    // A stored value without a pipe makes index 1 go out of range; that exception
                    // is wrapped and rethrown below rather than counted as a mismatch.
                    var docVSTOUri = CDPValue.ToString().Split('|')[0];
                    var docVSTOVersion = CDPValue.ToString().Split('|')[1];

                    AssemblyName assemblyName = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
                    string vstoVersion = assemblyName.Version.ToString();

                    GaldalinTrace.WriteLine("=====================================================================");
                    GaldalinTrace.WriteLine(string.Empty);
                    GaldalinTrace.WriteLine("    Document Assembly Uri:      " + docVSTOUri);
                    GaldalinTrace.WriteLine("    Document Assembly Version:  " + docVSTOVersion);
                    GaldalinTrace.WriteLine("    Current Assembly Uri:       " + Uri);
                    GaldalinTrace.WriteLine("    Current Assembly Version:   " + vstoVersion);
                    GaldalinTrace.WriteLine(string.Empty);
                    GaldalinTrace.WriteLine("=====================================================================");

                    // Comparison ignores case and surrounding spaces, so "c:/app/x.vsto" matches
                    // "C:/APP/X.VSTO"; a version difference alone is enough to force reattachment.
                    if (Uri.Trim().ToUpper() != docVSTOUri.Trim().ToUpper() ||
                        vstoVersion.Trim().ToUpper() != docVSTOVersion.Trim().ToUpper())
                    {
                        GaldalinTrace.WriteLine("!!! No Match Found !!!!");
                        return false;
                    }

                    return true;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw new Exception("Error occurred in IsCustomizationAssemblySame : " + Environment.NewLine + ex.Message, ex);
                }
            }
        }

        /// <summary>
        /// True only for a document that is customized, reports customization version 3, and whose
        /// manifest URL matches the required one in both AbsolutePath and LocalPath; every other
        /// case, including a document that fails to load, falls through to false.
        /// </summary>
        private static bool HasCorrectDeploymentManifest(string WpPath, Uri uriRequired)
        {
                try
                {
                    // Checking IsCustomized first keeps an uncustomized file from being opened as
                    // a ServerDocument.
                    if (ServerDocument.IsCustomized(WpPath) && ServerDocument.GetCustomizationVersion(WpPath) == 3)
                    {
                        // The using block disposes the ServerDocument, releasing the file before
                        // the caller removes or adds a customization.
                        using (ServerDocument curDoc = new ServerDocument(WpPath))
                        {
                            GaldalinTrace.WriteLine("Required ServerDocument.DeploymentManifestUrl.OriginalString: " + uriRequired.OriginalString);
                            GaldalinTrace.WriteLine("Required ServerDocument.DeploymentManifestUrl.AbsoluteUri: " + uriRequired.AbsoluteUri);
                            GaldalinTrace.WriteLine("Required ServerDocument.DeploymentManifestUrl.AbsolutePath: " + uriRequired.AbsolutePath);
                            GaldalinTrace.WriteLine("Required ServerDocument.DeploymentManifestUrl.LocalPath: " + uriRequired.LocalPath);

                            GaldalinTrace.WriteLine("Current  ServerDocument.DeploymentManifestUrl.AbsoluteUri: " + curDoc.DeploymentManifestUrl.AbsoluteUri);
                            GaldalinTrace.WriteLine("Current  ServerDocument.DeploymentManifestUrl.AbsolutePath: " + curDoc.DeploymentManifestUrl.AbsolutePath);
                            GaldalinTrace.WriteLine("Current  ServerDocument.DeploymentManifestUrl.LocalPath: " + curDoc.DeploymentManifestUrl.LocalPath);
                            GaldalinTrace.WriteLine("Current  ServerDocument.SolutionId: " + curDoc.SolutionId.ToString());

                            if (curDoc != null && curDoc.DeploymentManifestUrl != null && curDoc.DeploymentManifestUrl.AbsolutePath != null && curDoc.DeploymentManifestUrl.LocalPath != null)
                            {
                                if (uriRequired.AbsolutePath == curDoc.DeploymentManifestUrl.AbsolutePath && uriRequired.LocalPath == curDoc.DeploymentManifestUrl.LocalPath)
                                {
                                    GaldalinTrace.WriteLine("*** Already matches! ***");
                                    return true;
                                }
                            }
                            else
                            {
                                GaldalinTrace.WriteLine("*** Server document not loaded correctly ! ***");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw new Exception("Error occurred in HasCorrectDeploymentManifest : " + Environment.NewLine + ex.Message, ex);
                }
                return false;    //default to false
        }

        /// <summary>
        /// Strips the customization if the document has one; blank paths are ignored, and errors
        /// are wrapped with a message and rethrown.
        /// </summary>
        private static void RemoveExcelCustomization(string WpPath)
        {
            using (new FunctionTimer(WpPath))
            {
                try
                {
                    if (WpPath == null || WpPath.Trim() == string.Empty)
                        return;

                    if (ServerDocument.IsCustomized(WpPath))
                    {
                        ServerDocument.RemoveCustomization(WpPath);
                    }

                    return;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                    throw new Exception("Error occurred in Remove word customization : " + Environment.NewLine + ex.Message, ex);
                }
            }

        }

        /// <summary>
        /// Reads the user option that tells GetExcelApplication to start a new Excel process; any
        /// failure is logged and treated as false.
        /// </summary>
        private static bool GetSeparateExcelLaunchFlag()
        {
            try
            {
                new BinderServices();
                return Factory.GetHostAppIntefaceObject().GetUserAppOptions("SEPARATE_EXCEL_LAUNCH");
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        #endregion Helpers
    }
}
