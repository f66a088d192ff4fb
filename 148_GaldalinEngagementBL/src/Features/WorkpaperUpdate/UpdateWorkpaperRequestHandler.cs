/*
 * Updates one workpaper's properties and, for placeholders, replaces its file. Handle looks up the
 * binder and workpaper, validates the request against their state, takes binder and workpaper
 * locks, uploads a source file when a placeholder gets one, writes the change through the data
 * layer, and only then applies it to the in-memory entity. A failed database write deletes the
 * uploaded remote file before the error propagates. Non-central updates end by sending a
 * properties refresh request through the context's request sink.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Exceptions;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Refresh;
using Galdalin.Engagement.BL.Features.Refresh.Requests;
using Galdalin.Engagement.Data.Commands.Workpaper;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.WorkpaperUpdate
{
    public class UpdateWorkpaperRequestHandler : IRequestHandler<UpdateWorkpaperRequest>
    {
        /// <summary>
        /// Supplies the binder lookup, file room workpaper paths, the data-layer request sink and
        /// the refresh request sink used throughout the update.
        /// </summary>
        private readonly IContext _entityContext;

        public UpdateWorkpaperRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// The as-cast turns any object that is not an UpdateWorkpaperRequest into null, so the
        /// typed overload then throws ArgumentNullException for it.
        /// </summary>
        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            return Handle(request as UpdateWorkpaperRequest);
        }

        public RequestResult Handle(UpdateWorkpaperRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            // GetBinder may return null; the null-conditional then leaves workpaper null too, and
            // ValidateRequest reports either case as an ArgumentException before any lock is
            // taken.
            var binder = _entityContext.GetBinder(request.TargetFileRoomId, request.TargetBinderId);
            var workpaper = binder?.GetWorkpaper(request.WorkpaperId);

            ValidateRequest(request, binder, workpaper);

            // Both locks are disposed when this block exits, whether by return or by exception.
            using (var binderLock = new ResourceLock())
            {
                using (var workpaperLock = new ResourceLock())
                {
                    // Lock owner label in the form "LastName, FirstName".
                    var lockedBy = $"{request.ModifiedBy.LastName}, {request.ModifiedBy.FirstName}";

                    var binderLocked = binderLock.LockBinder(request.TargetMachineName, request.TargetFileRoomId, request.TargetBinderId, lockedBy);
                    var workpaperLocked = workpaperLock.LockWorkpaper(request.TargetMachineName, request.TargetFileRoomId, request.TargetBinderId, request.WorkpaperId, lockedBy);

                    // When both locks were refused, the binder failure is the one reported.
                    if (!binderLocked)
                    {
                        throw new ArgumentException("binderWasLocked", "The binder is locked");
                    }

                    if (!workpaperLocked)
                    {
                        throw new ArgumentException("workpaperWasLocked", "The workpaper is locked");
                    }

                    // Stays null unless a file is uploaded; CleanUpOnError tests the same
                    // placeholder and source-path condition, so it only builds remote names when
                    // this was set.
                    string workpaperPath = null;
                    // ValidateRequest already rejected source paths for non-placeholders, so this
                    // branch runs only for a placeholder receiving a file; central requests upload
                    // into the central file room's workpaper folder, others into the local one.
                    if (workpaper.WorkpaperType == WorkpaperType.PlaceHolder && !string.IsNullOrWhiteSpace(request.SourceFilePath))
                    {
                        workpaperPath = request.IsCentral
                                            ? _entityContext.GetCentralFileRoom(request.TargetFileRoomId).WorkpaperPath
                                            : _entityContext.GetLocalFileRoom(request.TargetFileRoomId).WorkpaperPath;

                        UploadFile(request, workpaper, workpaperPath);
                    }

                    // The database write comes after the upload so that a failure here can remove
                    // the uploaded file; the finally rethrows the database exception even if the
                    // cleanup itself throws, so the cleanup error is replaced.
                    try
                    {
                        UpdateDatabase(request, workpaper);
                    }
                    catch (Exception ex)
                    {
                        try
                        {
                            CleanUpOnError(request, workpaper, workpaperPath);
                        }
                        finally
                        {
                            throw ex;
                        }
                    }

                    // The in-memory entity changes only after the database write succeeded, so a
                    // failed write leaves the entity untouched.
                    UpdateEntity(request, workpaper);

                    // Only non-central file rooms get a properties refresh request; central
                    // updates return without one.
                    if (!request.IsCentral)
                    {
                        IRefreshRequest refreshWorkpaperPropertiesRequest = new UpdateWorkpaperPropertiesRefreshRequest
                                                                    {
                                                                        MachineName = request.TargetMachineName, 
                                                                        FileRoomGuid = request.TargetFileRoomId,
                                                                        BinderGuid = request.TargetBinderId, 
                                                                        WorkpaperGuid = request.WorkpaperId
                                                                    };

                        _entityContext.RequestSink.Handle(refreshWorkpaperPropertiesRequest);
                    }

                    return RequestResult.Complete;
                }
            }
        }

        /// <summary>
        /// Copies the source file into its own folder under the name
        /// &lt;WORKPAPER-GUID&gt;&lt;ext&gt;, for example "&lt;GUID&gt;.docx" for a ".docx" source,
        /// then uploads it to &lt;workpaperPath&gt;\&lt;binderId&gt;\ on the target machine. For
        /// central requests the copy is first zipped into the system temp folder as
        /// "&lt;GUID&gt;.docx.szp" and that archive is uploaded instead. Both temporary files are
        /// SelfDeletingTempFile instances scoped to their using blocks.
        /// </summary>
        private static void UploadFile(UpdateWorkpaperRequest request, IWorkpaperEntity workpaper, string workpaperPath)
        {
            var tempFolder = Path.GetDirectoryName(request.SourceFilePath);
            var tempFile = $"{workpaper.WorkpaperGuid.ToString().ToUpper()}{Path.GetExtension(request.SourceFilePath)}";

            using (var tempOldFile = new SelfDeletingTempFile(tempFolder, tempFile))
            {
                // File.Copy without overwrite throws if a file with the temp name already exists
                // in the source folder.
                File.Copy(request.SourceFilePath, tempOldFile.Path);

                using (var fal = new FileAccessLayerFactory().CreateFileAccessLayer(request.TargetMachineName))
                {
                    if (request.IsCentral)
                    {
                        var zipName = Path.Combine($"{workpaper.WorkpaperGuid.ToString().ToUpper()}{Path.GetExtension(request.SourceFilePath)}.szp");

                        using (var tempZipFile = new SelfDeletingTempFile(Path.GetTempPath(), zipName))
                        {
                            using (var bfal = new FileAccessLayer())
                            {
                                // Compresses the renamed copy into the temp archive, which is what
                                // gets uploaded for central requests.
                                bfal.FileZip(tempOldFile.Path, tempZipFile.Path, "SyncZip");

                                // full file name including extension on remote
                                var remoteName = Path.Combine(
                                    workpaperPath, 
                                    request.TargetBinderId.ToString(), 
                                    $"{workpaper.WorkpaperGuid.ToString().ToUpper()}{Path.GetExtension(request.SourceFilePath)}.szp");

                                fal.FileUpload(tempZipFile.Path, remoteName);
                            }
                        }
                    }
                    else
                    {
                        // full file name including extension on remote
                        var remoteName = Path.Combine(
                            workpaperPath, 
                            request.TargetBinderId.ToString(), 
                            $"{workpaper.WorkpaperGuid.ToString().ToUpper()}{Path.GetExtension(request.SourceFilePath)}");

                        fal.FileUpload(tempOldFile.Path, remoteName);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the remote file that UploadFile writes by rebuilding the same name, with the
        /// ".szp" suffix for central requests and the plain name otherwise. It repeats the upload
        /// condition, so when no file was uploaded it does nothing and the null workpaperPath is
        /// never used.
        /// </summary>
        private static void CleanUpOnError(UpdateWorkpaperRequest request, IWorkpaperEntity workpaper, string workpaperPath)
        {
            if (workpaper.WorkpaperType == WorkpaperType.PlaceHolder && !string.IsNullOrWhiteSpace(request.SourceFilePath))
            {
                using (var fal = new FileAccessLayerFactory().CreateFileAccessLayer(request.TargetMachineName))
                {
                    if (request.IsCentral)
                    {
                        // full file name including extension on remote
                        var remoteName = Path.Combine(
                            workpaperPath,
                            request.TargetBinderId.ToString(),
                            $"{workpaper.WorkpaperGuid.ToString().ToUpper()}{Path.GetExtension(request.SourceFilePath)}.szp");

                        fal.FileDelete(remoteName);
                    }
                    else
                    {
                        // full file name including extension on remote
                        var remoteName = Path.Combine(
                            workpaperPath,
                            request.TargetBinderId.ToString(),
                            $"{workpaper.WorkpaperGuid.ToString().ToUpper()}{Path.GetExtension(request.SourceFilePath)}");

                        fal.FileDelete(remoteName);
                    }

                }
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure throws: annotation validation, binder
        /// existence and state, workpaper existence, checkout ownership, trash and lock state, then
        /// the source-file rules.
        /// </summary>
        private void ValidateRequest(UpdateWorkpaperRequest request, IBinderEntity binder, IWorkpaperEntity workpaper)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            var errors = new List<ValidationResult>();

            // Validates all properties' data annotations, and every failure is joined with CRLF
            // into a single exception message.
            if (!Validator.TryValidateObject(request, new ValidationContext(request, null, null), errors, true))
            {
                throw new ArgumentException(string.Join("\r\n", errors));
            }

            if (binder == null)
            {
                throw new ArgumentException("Binder does not exist", "TargetBinderId");
            }

            if (binder.Archived)
            {
                throw new ArgumentException("Binder has been archived", "TargetBinderId");
            }

            if (binder.Finalized)
            {
                throw new ArgumentException("Binder has been finalized", "TargetBinderId");
            }

            // A central request is rejected as "in transition" when the binder's
            // AdminBinder.destCFR is set to a non-empty Guid.
            if (request.IsCentral && binder.DataModels.AdminBinder?.destCFR != null && binder.DataModels.AdminBinder.destCFR != Guid.Empty)
            {
                throw new ArgumentException("Binder is in transition", "TargetBinderId");
            }

            if (workpaper == null)
            {
                throw new ArgumentException("Workpaper does not exist", "TargetBinderId");
            }

            // Central updates require that no file room has the workpaper checked out; local
            // updates require that it is checked out by exactly the target file room, so a
            // workpaper with no checkout also fails there.
            if (request.IsCentral)
            {
                if (workpaper.CheckedOutByFileRoom?.FileRoomGuid != null)
                {
                    throw new ArgumentException("Not current editor of workpaper", "WorkpaperId");
                }
            }
            else
            {
                if (workpaper.CheckedOutByFileRoom?.FileRoomGuid != request.TargetFileRoomId)
                {
                    throw new ArgumentException("Not current editor of workpaper", "WorkpaperId");
                }
            }

            if (workpaper.IsEmptiedFromTrash)
            {
                throw new ArgumentException("Workpaper has been deleted", "workpaper");
            }

            if (workpaper.IsTrash)
            {
                throw new ArgumentException("Workpaper is in trash", "workpaper");
            }

            if (workpaper.IsLocked)
            {
                throw new ArgumentException("Workpaper is locked", "workpaper");
            }

            // Only placeholders may receive a source file; other workpaper types can still update
            // their properties when no source path is given.
            if (workpaper.WorkpaperType != WorkpaperType.PlaceHolder && !string.IsNullOrWhiteSpace(request.SourceFilePath))
            {
                throw new ArgumentException("Only Place Holders can be replaced", "workpaper");
            }

            // A placeholder with no source path is kept as it is; a given source path must exist.
            if (workpaper.WorkpaperType == WorkpaperType.PlaceHolder && !string.IsNullOrWhiteSpace(request.SourceFilePath) && !File.Exists(request.SourceFilePath))
            {
                throw new FileNotFoundException("Source file not found", "request");
            }
        }

        private void UpdateDatabase(UpdateWorkpaperRequest request, IWorkpaperEntity workpaper)
        {
            // Holds a path from which only the extension is taken: the source file for
            // placeholders, the existing file otherwise. For example, "C:\in\plan.xlsx" gives
            // ".xlsx", which is stored as "xlsx". A placeholder with no source path gives a null
            // path, GetExtension returns null, and the ?? yields an empty string.
            var fileExtension = workpaper.WorkpaperType == WorkpaperType.PlaceHolder ? request.SourceFilePath : workpaper.FilePath;

            // The enums RollForward and WorkpaperType are passed as their short values, and the
            // modifier is identified only by StaffGuid.
            var command = new UpdateWorkpaperDataRequest
                              {
                                  IsCentral = request.IsCentral,
                                  TargetFileRoomId = request.TargetFileRoomId,
                                  TargetBinderId = request.TargetBinderId,
                                  WorkpaperId = request.WorkpaperId,
                                  Index = request.Index,
                                  Name = request.Name,
                                  SourceFilePath = request.SourceFilePath,
                                  RollForward = (short)request.RollForward,
                                  ReplaceFileWith = request.ReplaceFileWith,
                                  FileExtension = Path.GetExtension(fileExtension)?.Replace(".", string.Empty) ?? string.Empty, 
                                  WorkpaperType = (short)workpaper.WorkpaperType,
                                  ModifiedBy = request.ModifiedBy.StaffGuid 
                              };

            // Exceptions thrown from this sink reach the catch in Handle, which removes any
            // uploaded file.
            _entityContext.DataContext.RequestSink.Handle(command);
        }

        /// <summary>
        /// Applies the request to the entity through the entity's own Handle; it is called only
        /// after the database write has succeeded.
        /// </summary>
        private void UpdateEntity(UpdateWorkpaperRequest request, IWorkpaperEntity workpaper)
        {
            workpaper.Handle(request);
        }
    }
}
