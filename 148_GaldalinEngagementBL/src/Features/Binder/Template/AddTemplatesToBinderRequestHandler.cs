/*
 * Adds template files to an existing binder by checking the request, confirming in the database
 * that the staff member, file room and binder it names exist, transferring the template files and
 * then recording the transfers in the workpaper database. The handler runs these stages in order,
 * and any stage that fails stops the ones after it. Outcomes and errors go into the request's
 * Results collection, not into the return value. The staff and file room entities found during
 * setup are kept in instance fields, so a handler instance carries them from one request to the
 * next.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.DataAccessLayer;
using Galdalin.Engagement.BL.Features.AddWorkpapers;

namespace Galdalin.Engagement.BL.Features.Binder.Template
{
    public class AddTemplatesToBinderRequestHandler : IRequestHandler<AddTemplatesToBinderRequest>
    {
        private readonly ITemplateTransfer _templateTransferer;
        private readonly IWorkpaperDatabase _workpaperDb;
        /// <summary>
        /// Set by SetupEntities on each handled request and overwritten by the next one;
        /// AddTemplates does not read them.
        /// </summary>
        private IFileRoomEntity _fileRoom;
        private IStaffEntity _staffEntity;

        /// <summary>
        /// The template transferer moves the files and the workpaper database records them; both
        /// are only used once validation and setup have passed.
        /// </summary>
        public AddTemplatesToBinderRequestHandler(ITemplateTransfer templateTransferer, IWorkpaperDatabase workpaperDb)
        {
            _templateTransferer = templateTransferer;
            _workpaperDb = workpaperDb;
        }
        
        /// <summary>
        /// Untyped entry point: a null request throws here, and anything else is cast and passed to
        /// the typed overload.
        /// </summary>
        public RequestResult Handle(object request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            return Handle(request as AddTemplatesToBinderRequest);
        }

        /// <summary>
        /// Every path returns Processed, so callers must inspect request.Results to tell success
        /// from failure; exceptions from the transfer or database stages are caught below and
        /// applied to Results, not rethrown.
        /// </summary>
        public RequestResult Handle(AddTemplatesToBinderRequest request)
        {
            GaldalinTrace.WriteLine(3u, request.ToString("F"));

            try
            {
                var validationResults = Validate(request);
                if(validationResults.HasErrors)
                {
                    request.Results.Add(validationResults);
                    return RequestResult.Processed;
                }
                        
                // Setup runs only after validation, because it uses the validated staff, file room
                // and binder ids to query the database.
                var entityResults = SetupEntities(request);
                if(!entityResults.Succeeded)
                {
                    request.Results.Apply(entityResults);
                    return RequestResult.Processed;
                }

                AddTemplates(request);
            }
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
                request.Results.Apply(e);
            }

            GaldalinTrace.WriteLine(3u, request.Results.ToString("F"));

            return RequestResult.Processed;
        }

        /// <summary>
        /// Validate has already rejected an empty TemplateProperties list, so this guard only keeps
        /// the transferer from being called with nothing to move.
        /// </summary>
        private void AddTemplates(AddTemplatesToBinderRequest request)
        {
            // add templates
            if(request.TemplateProperties.Any())
            {
                List<FileTransferResult> transferResults = _templateTransferer.Do(request);

                // add the successful file transfers to the workpaper database as templates
                AddSuccessfullFileTransfersToDatabase(request, transferResults);
            }
        }

        /// <summary>
        /// The whole transfer result list is passed on, and the database request takes its file
        /// room from LocalUserFileRoomId, not from the target binder. The template path puts the
        /// binder id under the workpapers path, for example a workpapers path of C:\wp gives C:\wp\
        /// followed by the binder id.
        /// </summary>
        private void AddSuccessfullFileTransfersToDatabase(AddTemplatesToBinderRequest request, List<FileTransferResult> transferResults)
        {
            InsertTemplateDbRequest iwpDbRequest = new InsertTemplateDbRequest()
            {
                StaffId = request.StaffId,
                FileRoomId = request.LocalUserFileRoomId,
                BinderId = request.TargetBinder.BinderId,
                TemplateFilePath = Path.Combine(request.TargetBinder.WorkpapersPath, request.TargetBinder.BinderId),
                TransferResults = transferResults
            };

            _workpaperDb.Do(iwpDbRequest);
        }

        /// <summary>
        /// Each check throws, and the catch turns the first failure into a GeneralFailure result
        /// with that message, so a request with several problems reports only the first one found:
        /// machine names first, then the staff, file room and binder ids, then the template list.
        /// </summary>
        private ValidationResults Validate(AddTemplatesToBinderRequest request)
        {
            ValidationResults _results = new ValidationResults();

            try
            {
                if (request == null)
                    throw new ArgumentNullException(nameof(AddTemplatesToBinderRequest));

                if (string.IsNullOrWhiteSpace(request.TargetBinder.MachineName))
                    throw new ArgumentNullException(nameof(AddTemplatesToBinderRequest), "target machine name required");

                if (string.IsNullOrWhiteSpace(request.LocalMachineName))
                    throw new ArgumentNullException(nameof(AddTemplatesToBinderRequest), "local machine name required");

                // An id counts as missing when it is either null or the empty guid.
                if (null == request.TargetBinder.StaffId || request.TargetBinder.StaffId.IsEmptyGuid)
                    throw new ArgumentOutOfRangeException(nameof(AddTemplatesToBinderRequest), "staff guid is required");

                if (null == request.TargetBinder.FileRoomId || request.TargetBinder.FileRoomId.IsEmptyGuid)
                    throw new ArgumentOutOfRangeException(nameof(AddTemplatesToBinderRequest), "file room guid required");

                if (null == request.TargetBinder.BinderId || request.TargetBinder.BinderId.IsEmptyGuid)
                    throw new ArgumentOutOfRangeException(nameof(AddTemplatesToBinderRequest), "binder id is required");

                if (request.TemplateProperties == null || request.TemplateProperties.Count < 1)
                    throw new ArgumentOutOfRangeException(nameof(AddTemplatesToBinderRequest), "file paths must be not null and not empty");
            }
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
                _results.GeneralFailure = true;
                _results.ExceptionText = e.Message;
            }

            return _results;
        }

        /// <summary>
        /// Returns a failed result instead of throwing, so Handle can stop without running the
        /// transfer; the context is disposed before the result is built.
        /// </summary>
        private SetupEntitiesResults SetupEntities(AddTemplatesToBinderRequest request)
        {
            try
            {
                using (IContext dbContext = Context.Instance)
                {
                    _staffEntity = dbContext.GetStaff(request.TargetBinder.StaffId);
                    if (_staffEntity == null)
                        throw new ArgumentOutOfRangeException(nameof(AddTemplatesToBinderRequest), "staff not found");

                    // IsCentral decides whether the file room id is looked up among central or
                    // local file rooms, so a correct id with the wrong flag ends in the not-found
                    // error below.
                    if (request.TargetBinder.IsCentral)
                        _fileRoom = dbContext.GetCentralFileRoom(request.TargetBinder.FileRoomId);
                    else
                        _fileRoom = dbContext.GetLocalFileRoom(request.TargetBinder.FileRoomId);

                    if (_fileRoom == null)
                        throw new ArgumentOutOfRangeException(nameof(AddTemplatesToBinderRequest), "is central and file room id must have valid matching semantics");

                    // The binder has to belong to the given file room; a binder id that exists
                    // under a different file room is rejected.
                    var binderEntity = dbContext.GetBinder(request.TargetBinder.FileRoomId, request.TargetBinder.BinderId);
                    if(binderEntity == null)
                        throw new ArgumentOutOfRangeException(nameof(AddTemplatesToBinderRequest), "Binder must exist in file room");
                }

                return SetupEntitiesResults.CreateSucceeded();
            }
            catch(Exception e)
            {
                GaldalinTrace.WriteException(e);
                return SetupEntitiesResults.CreateFrom(e);
            }
        }
    }
}
