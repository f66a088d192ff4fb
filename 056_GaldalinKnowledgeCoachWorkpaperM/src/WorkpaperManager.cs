/*
 * Routes each workpaper action to an editor manager that Factory.GetEditorManager picks by the
 * name of a WorkpaperRenderType. The type is normally found on disk: a binder folder holds a file
 * named with the instance id in braces and a .docx or .xlsx extension, while the path-only
 * overload looks just at the extension. When several files share an id, the type comes from the
 * stored workpaper info and its content library definition, and the other duplicate plus matching
 * .xml files are deleted. All public methods except CreateWorkpaperInstance and the path-only
 * GetRenderType trace exceptions and return a default. The CDP read and write set the file's
 * attributes to normal around the editor call and then restore them.
 */
using System;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.KnowledgeCoach.ContentLibrary;
using Galdalin.KnowledgeCoach.DataObjects;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.WorkpaperManager
{
    /// <summary>
    ///     Responsible for all major actions related to the Workpaper
    /// </summary>
    public class WorkpaperManager
    {
        /// <summary>
        ///     Creates a completed Workpaper instance from a Workpaper Skeleton and a Source
        ///     Workpaper Instance
        /// </summary>
        /// <param name="workPaperDataStore"></param>
        /// <param name="binderInfo">Binder where the Workpaper instance is to be created</param>
        public void CreateWorkpaperInstance(BinderWorkpaperDataStore workPaperDataStore, IBinderInfo binderInfo)
        {
            // The timer is labelled with the workpaper name and wraps the whole call, including
            // the rethrow path.
            using (new FunctionTimer(workPaperDataStore.WorkpaperName))
            {
                try
                {
                    // Returns without creating anything when either argument is null.
                    if (workPaperDataStore == null || binderInfo == null)
                        return;

                    // Here the editor manager is chosen by the render type recorded in the data
                    // store rather than by a disk lookup, and the skeleton stream is taken from
                    // the same store.
                    Factory.GetEditorManager(workPaperDataStore.WorkpaperRenderType.ToString()).CreateWorkpaperInstance(workPaperDataStore, workPaperDataStore.WorkpaperSkeletonStream, binderInfo);
                }
                catch (Exception ex)
                {
                    // This is the only public method that rethrows: the exception is traced, and
                    // then `throw;` keeps its original stack, so callers see the failure.
                    GaldalinTrace.WriteException(ex);
                    throw;
                }
            }
        }

        public void DeleteWorkpaper(IBinderInfo binderInfo, string workpaperInstanceId)
        {
            using (var functionTimer = new FunctionTimer(workpaperInstanceId))
            {
                try
                {
                    // The type is resolved from the files in the binder folder; if no file is
                    // found this gives Invalid, and its name is still handed to the factory.
                    var workpaperRenderType = GetRenderType(binderInfo.ID, binderInfo.Path, workpaperInstanceId);
                    IWorkpaperManager workpaperManger;
                    workpaperManger = Factory.GetEditorManager(workpaperRenderType.ToString());
                    // Returns without deleting when the factory yields no manager for the resolved
                    // type.
                    if (binderInfo == null || workpaperManger == null)
                        return;

                    workpaperManger.DeleteWorkpaper(binderInfo, workpaperInstanceId);
                }
                catch (Exception ex)
                {
                    // Failures are traced and swallowed, so the caller gets no signal that the
                    // delete did not happen.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void CopyWorkpaper(IBinderInfo binderInfo, IBinderInfo targetBinderInfo, string sourceWorkpaperInstanceID,
            string targetWorkpaperInstanceID)
        {
            using (var functionTimer = new FunctionTimer())
            {
                try
                {
                    // The type comes from the source workpaper in the source binder only; the
                    // target binder and target id are passed through unchanged.
                    var workpaperRenderType = GetRenderType(binderInfo.ID, binderInfo.Path, sourceWorkpaperInstanceID);
                    IWorkpaperManager workpaperManger;
                    workpaperManger = Factory.GetEditorManager(workpaperRenderType.ToString());
                    if (binderInfo == null || workpaperManger == null)
                        return;

                    workpaperManger.CopyWorkpaper(binderInfo, targetBinderInfo, sourceWorkpaperInstanceID,
                        targetWorkpaperInstanceID);
                }
                catch (Exception ex)
                {
                    // Traced and swallowed like the other actions, so a failed copy returns
                    // normally.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void OpenWorkpaper(IBinderInfo binderInfo, string titleId, string workpaperInstanceId, string workPaperCaption, bool openPhysicalWorkpaper)
        {
            // The timer label joins the instance id and the caption in quotes, so trace lines can
            // be matched to the workpaper the user opened.
            using (new FunctionTimer(workpaperInstanceId + "  '" + workPaperCaption + "'"))
            {
                try
                {
                    // The lookup can resolve duplicates as a side effect, which may delete a file
                    // before the workpaper is opened.
                    var workpaperRenderType = GetRenderType(binderInfo.ID, binderInfo.Path, workpaperInstanceId);
                    IWorkpaperManager workpaperManger;
                    workpaperManger = Factory.GetEditorManager(workpaperRenderType.ToString());
                    if (binderInfo == null)
                        return;

                    if (workpaperManger == null)
                        return;

                    // openPhysicalWorkpaper is passed through unchanged, and the editor manager
                    // decides what it means.
                    workpaperManger.OpenWorkpaper(binderInfo, titleId, workpaperInstanceId, workPaperCaption, openPhysicalWorkpaper);
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        /// <summary>
        /// Returns the value of a named custom property, or an empty string when no manager is
        /// found or any step throws.
        /// </summary>
        public string GetWorkpaperCDP(string binderID, string binderPath, string workpaperIntanceID, string cdpName)
        {
            try
            {
                WorkpaperRenderType workpaperRenderType = GetRenderType(binderID, binderPath, workpaperIntanceID);
                IWorkpaperManager workpaperManger = Factory.GetEditorManager(workpaperRenderType.ToString());
                WorkpaperAttributes workpaperAttributes = null;
                string cdpValue = string.Empty;
                if (workpaperManger != null)
                {
                    // The resolved file's current attributes are read first so they can be put
                    // back later; an unresolved id gives an empty file name here.
                    workpaperAttributes = new WorkpaperAttributes(GetFileName(binderID, binderPath, workpaperIntanceID));
                    workpaperAttributes.ReadFileAttributes();
                    try
                    {
                        // Attributes are set to normal before the editor touches the file, for
                        // example when a workpaper is read-only, and the finally block restores
                        // the saved ones even if the read throws.
                        workpaperAttributes.ChangeFileAttributeToNormal();
                        cdpValue = workpaperManger.GetWorkpaperCDP(binderPath, workpaperIntanceID, cdpName);
                    }
                    finally
                    {
                        workpaperAttributes.SetFileAttributes();
                    }
                    // The value is returned only after the finally block has restored the
                    // attributes.
                    return cdpValue;
                }
                else
                    return string.Empty;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }

            return string.Empty;
        }

        /// <summary>
        /// Wraps the write in the same save, set-normal and restore sequence as GetWorkpaperCDP;
        /// errors are traced and swallowed, with no result reported.
        /// </summary>
        public void SetWorkpaperCDP(string binderID, string binderPath, string workpaperIntanceID, string cdpName, string cdpValue)
        {
            try
            {
                WorkpaperRenderType workpaperRenderType = GetRenderType(binderID, binderPath, workpaperIntanceID);
                IWorkpaperManager workpaperManger = Factory.GetEditorManager(workpaperRenderType.ToString());
                WorkpaperAttributes workpaperAttributes = null;
                if (workpaperManger != null)
                {
                    workpaperAttributes = new WorkpaperAttributes(GetFileName(binderID, binderPath, workpaperIntanceID));
                    workpaperAttributes.ReadFileAttributes();
                    try
                    {
                        workpaperAttributes.ChangeFileAttributeToNormal();
                        workpaperManger.SetWorkpaperCDP(binderPath, workpaperIntanceID, cdpName, cdpValue);
                    }
                    finally
                    {
                        workpaperAttributes.SetFileAttributes();
                    }
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        public bool CreateStaticWorkpaper(string workPaperPath, string staticWorkpaperPath)
        {
            try
            {
                // This uses the path-only overload, so the type comes from the extension of
                // workPaperPath; any exception makes the method return false.
                WorkpaperRenderType workpaperRenderType = GetRenderType(workPaperPath);

                return Factory.GetEditorManager(workpaperRenderType.ToString()).CreateStaticWorkpaper(workPaperPath, staticWorkpaperPath);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return false;
        }

        public static WorkpaperRenderType GetRenderType(string workPaperPath)
        {
            // Trims and upper-cases the path before testing, so "C:\b\{id}.xlsx " gives XLSX;
            // every other path, including .xls or no extension, falls back to DOCX.
            if (workPaperPath.Trim().ToUpper().EndsWith(".XLSX"))
                return WorkpaperRenderType.XLSX;
            return WorkpaperRenderType.DOCX;
        }


        public static WorkpaperRenderType GetRenderType(string binderID, string binderPath, string workPaperInstanceId)
        {
            try
            {
                // The pattern "{id}.*" matches the braced id with any extension.
                var filePath = "{" + workPaperInstanceId + "}" + ".*";
                var files = System.IO.Directory.GetFiles(binderPath, filePath);
                var renderType = WorkpaperRenderType.Invalid;
                // With exactly one match, the type follows whichever of .docx or .xlsx exists; the
                // xlsx check runs second and wins, and a single file with another extension stays
                // Invalid.
                if (files.Length == 1)
                {
                    var docxFilePath = System.IO.Path.Combine(binderPath, "{" + workPaperInstanceId + "}" + ".docx");
                    var xlsxFilePath = System.IO.Path.Combine(binderPath, "{" + workPaperInstanceId + "}" + ".xlsx");
                    if (System.IO.File.Exists(docxFilePath))
                        renderType = WorkpaperRenderType.DOCX;

                    if (System.IO.File.Exists(xlsxFilePath))
                        renderType = WorkpaperRenderType.XLSX;
                }
                else if (files.Length == 0)
                    renderType = WorkpaperRenderType.Invalid;
                else
                    renderType = GetCorrectWorkpaperRenderTypeAmongDuplicateWorkpapers(binderID, binderPath, workPaperInstanceId);

                return renderType;
            }
            catch (Exception ex)
            {
                // IO failures, such as a missing binder folder, are traced and give Invalid.
                GaldalinTrace.WriteException(ex);
            }
            return WorkpaperRenderType.Invalid;
        }

        /// <summary>
        /// Uses the same lookup as GetRenderType but returns the full file path, or an empty string
        /// when the workpaper cannot be resolved.
        /// </summary>
        public static string GetFileName(string binderID, string binderPath, string workPaperInstanceId)
        {
            try
            {
                var fileName = string.Empty;
                var filePath = "{" + workPaperInstanceId + "}" + ".*";
                var files = System.IO.Directory.GetFiles(binderPath, filePath);
                if (files.Length == 1)
                {
                    var docxFilePath = System.IO.Path.Combine(binderPath, "{" + workPaperInstanceId + "}" + ".docx");
                    var xlsxFilePath = System.IO.Path.Combine(binderPath, "{" + workPaperInstanceId + "}" + ".xlsx");
                    if (System.IO.File.Exists(docxFilePath))
                        fileName = docxFilePath;

                    if (System.IO.File.Exists(xlsxFilePath))
                        fileName = xlsxFilePath;
                }
                else if (files.Length == 0)
                    fileName = string.Empty;
                else
                {
                    // Shares duplicate resolution with GetRenderType, so either call can delete
                    // the unwanted copy; a later lookup then finds a single file.
                    switch (GetCorrectWorkpaperRenderTypeAmongDuplicateWorkpapers(binderID, binderPath, workPaperInstanceId))
                    {
                        case WorkpaperRenderType.XLSX:
                            fileName = System.IO.Path.Combine(binderPath, "{" + workPaperInstanceId + "}" + ".xlsx");
                            break;
                        case WorkpaperRenderType.DOCX:
                            fileName = System.IO.Path.Combine(binderPath, "{" + workPaperInstanceId + "}" + ".docx");
                            break;
                        case WorkpaperRenderType.Invalid:
                        default:
                            fileName = string.Empty;
                            break;
                    }
                }

                return fileName;
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
            return string.Empty;
        }

        public void RefreshWorkPaper(IBinderInfo binderInfo, string titleId, string workpaperInstanceId, string workPaperCaption)
        {
            try
            {
                // The caption is used by none of the calls below; only the binder, title id and
                // instance id reach the editor manager.
                var workpaperRenderType = GetRenderType(binderInfo.ID, binderInfo.Path, workpaperInstanceId);
                IWorkpaperManager workpaperManger;
                workpaperManger = Factory.GetEditorManager(workpaperRenderType.ToString());
                if (binderInfo == null)
                    return;

                if (workpaperManger == null)
                    return;

                // Delegates to the closed-state refresh of the editor manager chosen for the
                // resolved type.
                workpaperManger.RefreshWorkPaperOnClosedState(binderInfo, titleId, workpaperInstanceId);
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
            }
        }

        /// <summary>
        /// Picks the intended type for an id that matches several files, and removes the other
        /// format's file once the type is known.
        /// </summary>
        private static WorkpaperRenderType GetCorrectWorkpaperRenderTypeAmongDuplicateWorkpapers(string binderID, string binderPath, string workpaperInstanceID)
        {
            using (new FunctionTimer("Binder ID : " + binderID + ", WorkpaperInstanceID : " + workpaperInstanceID + ", Binder Path : " + binderPath))
            {
                try
                {
                    var renderType = WorkpaperRenderType.Invalid;
                    // With an empty binder id, no stored info is consulted, so renderType stays
                    // Invalid and the error box below is shown.
                    if (!string.IsNullOrEmpty(binderID))
                    {
                        var binderInfo = new BinderInfo(binderID);
                        // A workpaper id that is not a valid Guid throws here, and the catch below
                        // returns Invalid without showing the message box.
                        var workpaperInstanceGuid = new Guid(workpaperInstanceID);
                        var workpaperDefinition = PersistentBDS.DataStorage.GetWorkpaperInfo(binderInfo, workpaperInstanceGuid);
                        if (workpaperDefinition != null)
                        {
                            // The short definition is found by the stored reference tag and title
                            // id, and its render type decides which file is kept.
                            var workpaperDefination = ContentLibrary.ContentLibrary.GetShortWorkpaperDefination(workpaperDefinition.ReferenceTag, workpaperDefinition.TitleID);
                            if (workpaperDefination != null)
                                renderType = workpaperDefination.WorkpaperRenderType;
                        }
                    }

                    switch (renderType)
                    {
                        case WorkpaperRenderType.Invalid:
                            {
                                var errorMessage = "Multiple workpaper with same guid exists in the binder and application is unable to identify workpaper type." + Environment.NewLine + "WorkpaperGuid : " + workpaperInstanceID + Environment.NewLine + "BinderGuid : " + binderID;
                                // A modal error box blocks the calling thread until the user
                                // dismisses it, and the same text is then written to the trace.
                                System.Windows.Forms.MessageBox.Show(errorMessage, ResourceHelper.GetMessageCaption(), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                GaldalinTrace.WriteLine("Exception : " + errorMessage);
                            }
                            break;
                        case WorkpaperRenderType.XLSX:
                            // For XLSX the .docx copy is deleted; the DOCX case below deletes the
                            // .xlsx copy.
                            DeleteDuplicateUnwantedFile(binderID, binderPath, workpaperInstanceID, ".docx");
                            break;
                        case WorkpaperRenderType.DOCX:
                            DeleteDuplicateUnwantedFile(binderID, binderPath, workpaperInstanceID, ".xlsx");
                            break;
                    }
                    return renderType;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }

                return WorkpaperRenderType.Invalid;
            }
        }

        /// <summary>
        /// Deletes the files for the id whose extension equals deleteFileExtension, then every XML
        /// file in the folder whose name ends with the id.
        /// </summary>
        private static void DeleteDuplicateUnwantedFile(string binderID, string binderPath, string workpaperInstanceID, string deleteFileExtension)
        {
            using (new FunctionTimer())
            {
                try
                {
                    var filePath = "{" + workpaperInstanceID + "}" + ".*";
                    foreach (var workpaperfilePath in System.IO.Directory.GetFiles(binderPath, filePath))
                    {
                        // GetExtension returns the extension with its leading dot, so
                        // deleteFileExtension must include the dot, as in ".docx".
                        if (System.IO.Path.GetExtension(workpaperfilePath).IsStringEqual(deleteFileExtension))
                        {
                            try
                            {
                                // Each delete has its own try, so one locked file does not stop
                                // the rest from being removed.
                                System.IO.File.Delete(workpaperfilePath);
                            }
                            catch (Exception ex)
                            {
                                GaldalinTrace.WriteException(ex);
                            }
                        }
                    }

                    // The pattern "*id.xml" matches any XML name ending in the id, with or without
                    // braces, and these files are deleted whichever format was kept.
                    filePath = "*" + workpaperInstanceID + ".xml";
                    foreach (var workpaperAttributeFilePath in System.IO.Directory.GetFiles(binderPath, filePath))
                    {
                        try
                        {
                            System.IO.File.Delete(workpaperAttributeFilePath);
                        }
                        catch (Exception ex)
                        {
                            GaldalinTrace.WriteException(ex);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Errors such as an unreadable folder are traced, and the caller goes on to
                    // return the type it already chose.
                    GaldalinTrace.WriteException(ex);
                }
            }
        }
    }
}
