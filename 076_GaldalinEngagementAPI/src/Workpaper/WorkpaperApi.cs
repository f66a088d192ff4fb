/*
 * Exposes reads and writes of workpapers inside binders, mapping API request and response DTOs to
 * business-layer entities and requests. Every public method runs its work as a delegate through
 * the injected invoker along with the caller's context, and opens a business-layer context inside
 * that delegate, disposing it when the delegate ends. Reads resolve the binder through
 * GetBinderEntity and map each entity with Translate. Writes check data annotations and the
 * caller's rights group on the target binder, then build a business-layer request and pass it to
 * the context's request sink. Add and BulkAdd then read the request's result object and write
 * generated workpaper ids back onto the DTOs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Workpaper
{
    /// <summary>
    /// Workpaper Api
    /// </summary>
    internal class WorkpaperApi : IWorkpaperApi
    {
        /// <summary>
        /// Set once in the constructor. Each public method hands its work to this invoker as a
        /// delegate instead of running it directly, and returns whatever the invoker returns.
        /// </summary>
        private readonly IApiInvoker _apiInvoker;

        public WorkpaperApi(IApiInvoker apiInvoker)
        {
            _apiInvoker = apiInvoker;
        }

        /// <summary>
        /// Resolves the binder with its existence checks, then scans the binder's Workpapers for
        /// the first entry whose guid matches. A guid that matches nothing ends in
        /// ArgumentOutOfRangeException rather than a null result.
        /// </summary>
        public WorkpaperResponseDto Get(IApiContext apiContext, FileRoomGuid fileRoomGuid, BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            var response = _apiInvoker.Invoke(
                apiContext,
                () =>
                {
                    // Translate runs inside this using block, so the entity's properties are read
                    // before the context is disposed.
                    using (var context = BL.Context.Instance)
                    {
                        BL.Entities.IWorkpaperEntity entity = GetBinderEntity(fileRoomGuid, binderGuid, context)
                            .Workpapers.FirstOrDefault(wp => wp.WorkpaperGuid == workpaperGuid);

                        if (entity == null)
                        {
                            throw new ArgumentOutOfRangeException(nameof(workpaperGuid), "Workpaper does not exist.");
                        }

                        return Translate(entity);
                    }
                });

            return response;
        }

        /// <summary>
        /// Maps every workpaper of the binder, in the order the binder's collection yields them. A
        /// binder with no workpapers gives an empty list, while a missing file room or an invalid
        /// binder throws from GetBinderEntity.
        /// </summary>
        public List<WorkpaperResponseDto> GetAll(IApiContext apiContext, FileRoomGuid fileRoomGuid, BinderGuid binderGuid)
        {
            var response = _apiInvoker.Invoke(
                apiContext,
                () =>
                {
                    using (var context = BL.Context.Instance)
                    {

                        // ToList forces the lazy Select to run here. Without it, the mapping would
                        // run after the using block had disposed the context.
                        List<WorkpaperResponseDto> workpaperResponses = GetBinderEntity(fileRoomGuid, binderGuid, context)
                            .Workpapers
                            .Select(Translate)
                            .ToList();

                        return workpaperResponses;
                    }
                });

            return response;
        }

        /// <summary>
        /// Adds a workpaper to a binder.
        /// </summary>
        public void Add(IApiContext apiContext, WorkpaperAddRequestDto request)
        {
            // Data annotations are checked before any business-layer context is opened, so a
            // malformed request never reaches the file room. Passing true validates all
            // properties, not only the Required ones.
            _apiInvoker.Invoke(
                apiContext,
                () =>
                {
                    List<ValidationResult> validationResults = new List<ValidationResult>();
                    if (!Validator.TryValidateObject(request, new ValidationContext(request), validationResults, true))
                    {
                        // Each ValidationResult prints as its error message, and the messages are
                        // joined with CRLF. For example, two failing properties give a two-line
                        // exception message.
                        throw new ArgumentException(string.Join("\r\n", validationResults));
                    }

                    // The guid is generated up front so it can be placed in the workpaper
                    // properties and, once the sink succeeds, returned through CreatedWorkpaperId.
                    Guid workpaperGuid = Guid.NewGuid();

                    using (var context = BL.Context.Instance)
                    {
                        // Authorization step. The caller must belong to a rights group on the
                        // target binder, and that group must allow workpaper creation. A null
                        // group means no membership and is rejected the same way as a missing
                        // Create right.
                        BL.Entities.IBinderEntity targetBinder = context.GetBinder(request.TargetFileRoomId, request.TargetBinderId);
                        BL.Entities.IStaffEntity contextStaff = context.GetStaff(apiContext.StaffGuid);
                        BL.Entities.IStaffRightsGroupEntity staffRights = targetBinder.GetStaffRightsGroup(contextStaff);

                        if (staffRights == null || !staffRights.GroupRights.WorkpaperRights.Create)
                        {
                            throw new UnauthorizedAccessException(Resource.InsufficientRights);
                        }

                        //  Convert API parameters to BL structures.
                        BL.Entities.IFileRoomEntity targetFileRoom = GetBinderEntity(request.TargetFileRoomId, request.TargetBinderId, context).FileRoom;
                        // The binder is fetched again through GetBinderEntity, which adds the file
                        // room and DataModels checks. Its file room supplies the workpaper path
                        // used here and the computer name compared below.
                        var targetBinderValues = new BL.Features.BinderContentView.SelectedBinder(
                            apiContext.MachineName,
                            request.TargetFileRoomId,
                            request.TargetBinderId,
                            apiContext.StaffGuid,
                            apiContext.IsCentral,
                            targetFileRoom.WorkpaperPath);

                        // The extension keeps its leading dot, so a source path ending in
                        // report.xlsx gives .xlsx.
                        string sourceFileExtension = Path.GetExtension(request.SourceFilePath);

                        // The workpaper is always added as Native. DeleteSourceAfterTransfer is
                        // false, so the caller's source file stays in place after the transfer.
                        var workpaperAddProperties = new BL.Features.AddWorkpapers.WorkpaperAddProperties
                        {
                            WorkpaperProperties = new BL.Features.AddWorkpapers.WorkpaperProperties(
                                workpaperGuid,
                                request.Index,
                                request.Name,
                                request.Tab,
                                request.RollForward,
                                request.ReplaceFileWith,
                                request.SourceFilePath,
                                BL.Entities.Enums.WorkpaperType.Native,
                                true),
                            SourceFileExtension = sourceFileExtension,
                            DeleteSourceAfterTransfer = false
                        };

                        // The collection initializer adds the single properties object to the
                        // request's existing list. The local-copy flag compares the name of the
                        // machine running this code with the file room's computer, not the
                        // caller's MachineName. The timestamp is taken in UTC.
                        var contextRequest = new BL.Features.AddWorkpapers.AddWorkpapersToBinderRequest
                        {
                            LocalUserFileRoomId = request.TargetFileRoomId,
                            StaffId = apiContext.StaffGuid,
                            TargetBinder = targetBinderValues,
                            WorkpaperProperties = { workpaperAddProperties },
                            UseFileCopyForLocalTransfer = Environment.MachineName == targetFileRoom.ComputerName,
                            When = DateTime.UtcNow,
                            Results = new BL.Features.AddWorkpapers.WorkpapersAddedToBinderResult()
                        };

                        // Handle fills Results, so the checks below are only meaningful after this
                        // call.
                        context.RequestSink.Handle(contextRequest);

                        // Validation errors
                        if (contextRequest.Results.HasValidationErrors)
                        {
                            // Flattens every message of every validation result into one list,
                            // which is then joined with CRLF into a single exception message.
                            List<string> error = new List<string>();

                            foreach (var validationResult in contextRequest.Results.ValidationResults)
                            {
                                foreach (var message in validationResult.Messages)
                                {
                                    error.Add(message.ToString());
                                }
                            }

                            throw new ArgumentException(string.Join("\r\n", error));
                        }

                        // Authorization errors
                        if (!contextRequest.Results.IsAuthorized)
                        {
                            // This is checked after validation errors, so a request that fails
                            // both is reported as a validation failure.
                            throw new Exception("Not assigned to binder.");
                        }

                        // The caller reads the new id from the same DTO it passed in. It is set
                        // only after both result checks pass.
                        request.CreatedWorkpaperId = workpaperGuid;
                    }
                });
        }

        /// <summary>
        /// Adds several workpapers to one binder through a single business-layer request. Unlike
        /// Add, the rights check runs before data-annotation validation, so a caller without Create
        /// rights gets UnauthorizedAccessException even when the input is also invalid.
        /// </summary>
        public void BulkAdd(IApiContext apiContext, WorkpaperBulkAddRequestDto request)
        {

            _apiInvoker.Invoke(
                apiContext,
                () =>
                {
                    using (var context = BL.Context.Instance)
                    {
                        BL.Entities.IBinderEntity targetBinder = context.GetBinder(request.TargetFileRoomId, request.TargetBinderId);
                        BL.Entities.IStaffEntity contextStaff = context.GetStaff(apiContext.StaffGuid);
                        BL.Entities.IStaffRightsGroupEntity staffRights = targetBinder.GetStaffRightsGroup(contextStaff);

                        if (staffRights == null || !staffRights.GroupRights.WorkpaperRights.Create)
                        {
                            throw new UnauthorizedAccessException(Resource.InsufficientRights);
                        }

                        // The same results list serves the outer request and every item. The outer
                        // check passes only when it adds no failures, and each failing item throws
                        // at once, so each message holds only the failures found so far.
                        List<ValidationResult> validationResults = new List<ValidationResult>();
                        if (!Validator.TryValidateObject(request, new ValidationContext(request), validationResults, true))
                        {
                            throw new ArgumentException(string.Join("\r\n", validationResults));
                        }
                        // The first invalid item aborts the whole batch before anything is sent to
                        // the business layer.
                        foreach (var requestTemp in request.Workpapers)
                        {
                            if (!Validator.TryValidateObject(requestTemp, new ValidationContext(requestTemp), validationResults, true))
                            {
                                throw new ArgumentException(string.Join("\r\n", validationResults));
                            }
                        }
                        //  Convert API parameters to BL structures.
                        BL.Entities.IFileRoomEntity targetFileRoom = GetBinderEntity(request.TargetFileRoomId, request.TargetBinderId, context).FileRoom;
                        var targetBinderValues = new BL.Features.BinderContentView.SelectedBinder(
                            apiContext.MachineName,
                            request.TargetFileRoomId,
                            request.TargetBinderId,
                            apiContext.StaffGuid,
                            apiContext.IsCentral,
                            targetFileRoom.WorkpaperPath);

                        // One properties object per requested workpaper, kept in request order.
                        var workpaperAddPropertiesList = new List<BL.Features.AddWorkpapers.WorkpaperAddProperties>();

                        foreach (var requestWorkpaper in request.Workpapers)
                        {

                            string sourceFileExtension = Path.GetExtension(requestWorkpaper.SourceFilePath);
                          
                            // Each item gets its own fresh guid.
                            Guid workpaperGuid = Guid.NewGuid();
                            var workpaperAddProperties = new BL.Features.AddWorkpapers.WorkpaperAddProperties
                            {
                                WorkpaperProperties = new BL.Features.AddWorkpapers.WorkpaperProperties(
                                    workpaperGuid,
                                    requestWorkpaper.Index,
                                    requestWorkpaper.Name,
                                    requestWorkpaper.Tab,
                                    requestWorkpaper.RollForward,
                                    requestWorkpaper.ReplaceFileWith,
                                    requestWorkpaper.SourceFilePath,
                                    BL.Entities.Enums.WorkpaperType.Native,
                                    true),
                                SourceFileExtension = sourceFileExtension,
                                DeleteSourceAfterTransfer = false
                            };
                            workpaperAddPropertiesList.Add(workpaperAddProperties);
                            // Each item DTO gets its generated id as the item is built, so callers
                            // can match ids back to their own item objects.
                            requestWorkpaper.CreatedWorkpaperId = workpaperGuid;

                        }

                        

                        // The whole list is assigned directly, so the batch goes to the sink in
                        // one request.
                        var contextRequest = new BL.Features.AddWorkpapers.AddWorkpapersToBinderRequest
                        {
                            LocalUserFileRoomId = request.TargetFileRoomId,
                            StaffId = apiContext.StaffGuid,
                            TargetBinder = targetBinderValues,
                            WorkpaperProperties = workpaperAddPropertiesList,
                            UseFileCopyForLocalTransfer = Environment.MachineName == targetFileRoom.ComputerName,
                            When = DateTime.UtcNow,
                            Results = new BL.Features.AddWorkpapers.WorkpapersAddedToBinderResult()
                        };


                        // One Handle call covers every item. The result checks below therefore
                        // apply to the batch as a whole.
                        context.RequestSink.Handle(contextRequest);
                        // Validation errors
                        if (contextRequest.Results.HasValidationErrors)
                        {
                            List<string> error = new List<string>();

                            foreach (var validationResult in contextRequest.Results.ValidationResults)
                            {
                                foreach (var message in validationResult.Messages)
                                {
                                    error.Add(message.ToString());
                                }
                            }

                            throw new ArgumentException(string.Join("\r\n", error));
                        }

                        // Authorization errors
                        if (!contextRequest.Results.IsAuthorized)
                        {
                            // Same authorization check as Add, but with a different exception
                            // message.
                            throw new Exception("Not assigned to binder Staff Rights Group does not exist.");
                        }

                        

                    }
                });
        }

        /// <summary>
        /// Updates a workpaper's property.
        /// </summary>
        public void Update(IApiContext apiContext, WorkpaperUpdateRequestDto request)
        {
            // Applies edited properties to an existing workpaper. Annotations are validated before
            // the context opens.
            _apiInvoker.Invoke(
                apiContext,
                () =>
                {
                    List<ValidationResult> validationResults = new List<ValidationResult>();
                    if (!Validator.TryValidateObject(request, new ValidationContext(request), validationResults, true))
                    {
                        throw new ArgumentException(string.Join("\r\n", validationResults));
                    }

                    using (var context = BL.Context.Instance)
                    {
                        BL.Entities.IBinderEntity targetBinder = context.GetBinder(request.TargetFileRoomId, request.TargetBinderId);
                        BL.Entities.IStaffEntity contextStaff = context.GetStaff(apiContext.StaffGuid);
                        BL.Entities.IStaffRightsGroupEntity staffRights = targetBinder.GetStaffRightsGroup(contextStaff);

                        // The workpaper may be null. The null-conditional reads below then yield
                        // null for every compared value.
                        BL.Entities.IWorkpaperEntity workpaper = targetBinder.GetWorkpaper(request.WorkpaperId);

                        // The caller needs a rights group on the binder. SetRFOptions is needed
                        // only when the file path, roll-forward or replace-with value differs from
                        // what is stored. For example, renaming alone passes for any group member,
                        // while changing RollForward without SetRFOptions is rejected. With a null
                        // workpaper, any non-null requested value counts as a change.
                        if (staffRights == null
                            || ((workpaper?.FilePath != request.SourceFilePath
                            || workpaper?.RollForward != request.RollForward
                            || workpaper?.ReplaceFileWith != request.ReplaceFileWith
                            ) && !staffRights.GroupRights.WorkpaperRights.SetRFOptions))
                        {
                            throw new UnauthorizedAccessException(Resource.InsufficientRights);
                        }

                        // Staff is looked up again here for ModifiedBy. Tab is not part of this
                        // request, so Update does not change it.
                        var contextRequest = new BL.Features.WorkpaperUpdate.UpdateWorkpaperRequest
                        {
                            ModifiedBy = context.GetStaff(apiContext.StaffGuid),
                            IsCentral = apiContext.IsCentral,
                            TargetMachineName = apiContext.MachineName,
                            TargetFileRoomId = request.TargetFileRoomId,
                            TargetBinderId = request.TargetBinderId,
                            WorkpaperId = request.WorkpaperId,
                            Index = request.Index,
                            Name = request.Name,
                            SourceFilePath = request.SourceFilePath,
                            RollForward = request.RollForward,
                            ReplaceFileWith = request.ReplaceFileWith
                        };

                        // No result object is read after Handle, so any outcome comes only from
                        // what the sink throws.
                        context.RequestSink.Handle(contextRequest);
                    }
                });
        }

        /// <summary>
        /// Deletes a workpaper from a binder.
        /// </summary>
        public void Delete(IApiContext apiContext, WorkpaperDeleteRequestDto request)
        {
            // Removes a workpaper from a binder after validating the request and checking delete
            // rights, including the stricter rule after the document completion date.
            _apiInvoker.Invoke(
                apiContext,
                () =>
                {
                    List<ValidationResult> validationResults = new List<ValidationResult>();
                    if (!Validator.TryValidateObject(request, new ValidationContext(request), validationResults, true))
                    {
                        throw new ArgumentException(string.Join("\r\n", validationResults));
                    }



                    using (var context = BL.Context.Instance)
                    {
                        BL.Entities.IBinderEntity targetBinder = context.GetBinder(request.FileRoomGuid, request.BinderGuid);
                        BL.Entities.IStaffEntity contextStaff = context.GetStaff(apiContext.StaffGuid);
                        BL.Entities.IStaffRightsGroupEntity staffRights = targetBinder.GetStaffRightsGroup(contextStaff);

                        // Current time in UTC, compared below with the binder's document
                        // completion date.
                        DateTime currentDate = DateTime.UtcNow;
                        DateTime? dcd = targetBinder.DocumentCompletionDate;
                        BL.Entities.IWorkpaperEntity wp = targetBinder.GetWorkpaper(request.WorlpaperGuid);

                        // Deletion needs the Delete right. If the binder has a completion date and
                        // now is later than it, DeleteAfterDCD is needed as well. For example,
                        // with the date set to yesterday, a group holding only Delete is rejected.
                        // When no date is set, the pattern test fails and Delete alone is enough.
                        if (staffRights == null
                            || !staffRights.GroupRights.WorkpaperRights.Delete
                            || (dcd is DateTime
                               && currentDate > dcd
                               && !staffRights.GroupRights.WorkpaperRights.DeleteAfterDCD))
                        {
                            throw new UnauthorizedAccessException(Resource.InsufficientRights);
                        }

                        //  Convert API parameters to BL structures.
                        var contextRequest = new BL.Features.WorkpaperDelete.DeleteWorkpaperRequest
                        {
                            IsCentral = apiContext.IsCentral,
                            MachineName = apiContext.MachineName,
                            FileRoomGuid = request.FileRoomGuid,
                            BinderGuid = request.BinderGuid,
                            WorkpaperGuid = request.WorlpaperGuid,
                            ModifiedBy = context.GetStaff(apiContext.StaffGuid)
                        };

                        // Handle receives the request built from the same file room, binder and
                        // workpaper ids that the rights check used.
                        context.RequestSink.Handle(contextRequest);
                    }


                });
        }

        /// <summary>
        /// Shared by the reads, Add and BulkAdd to resolve a binder with existence checks. The file
        /// room must exist as either a central or a local file room; only when both lookups return
        /// null is it rejected. A binder whose DataModels is null is treated as an invalid id
        /// rather than returned.
        /// </summary>
        private static BL.Entities.IBinderEntity GetBinderEntity(FileRoomGuid fileRoomGuid, BinderGuid binderGuid, BL.IContext context)
        {
            BL.Entities.ICentralFileRoomEntity centralFileRoom = context.GetCentralFileRoom(fileRoomGuid);
            BL.Entities.IFileRoomEntity localFileRoom = context.GetLocalFileRoom(fileRoomGuid);

            if (centralFileRoom == null && localFileRoom == null)
            {
                throw new ArgumentOutOfRangeException(nameof(fileRoomGuid), "File Room does not exist.");
            }

            var binder = context.GetBinder(fileRoomGuid, binderGuid);
            if (binder.DataModels == null)
                throw new ArgumentOutOfRangeException(nameof(binderGuid), "Target Binder Id is not valid");
            return binder;
        }

        /// <summary>
        /// Copies entity fields into a response DTO. Optional references go through
        /// null-conditionals, so a workpaper with no tab or no checkout gives null ids. The
        /// checkout file room is mapped only when it is an IFileRoomEntity; any other type gives
        /// null.
        /// </summary>
        private WorkpaperResponseDto Translate(BL.Entities.IWorkpaperEntity entity)
        {
            var response = new WorkpaperResponseDto
            {
                WorkpaperGuid = entity.WorkpaperGuid,
                TabGuid = entity.Tab?.TabGuid,
                Index = entity.Index,
                Name = entity.Name,
                WorkpaperType = entity.WorkpaperType,
                FilePath = entity.FilePath,
                IsTrash = entity.IsTrash,
                IsConflict = entity.IsConflict,
                IsInTrashOrConflict = entity.IsInTrashOrConflict,
                IsLocked = entity.IsLocked,
                IsFrozen = entity.IsFrozen,
                IsPublished = entity.IsPublished,
                CheckedOutBy = entity.CheckedOutBy?.StaffGuid,
                CheckedOutByFileRoom = (entity.CheckedOutByFileRoom as BL.Entities.IFileRoomEntity)?.FileRoomGuid,
                AlternateWorkpaperId = entity.AlternateWorkpaperId,
                TrialBalanceId = entity.TrialBalanceId,
                IsEmptiedFromTrash = entity.IsEmptiedFromTrash,
                ModifiedDate = entity.ModifiedDate,
                RollForward = entity.RollForward,
                ReplaceFileWith = entity.ReplaceFileWith
            };

            return response;
        }
    }
}
