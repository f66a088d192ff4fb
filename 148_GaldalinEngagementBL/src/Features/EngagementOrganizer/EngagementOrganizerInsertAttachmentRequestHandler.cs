/*
 * Takes an insert-attachment request from the organizer web API and files the attachment into a
 * local engagement binder as a workpaper, then posts the outcome back. The steps run in order:
 * authenticate, fetch the insert details, check staff, file room and binder locally, download the
 * file into a temporary directory, add it through the request sink, and send the result.
 * AuthenticateSession stores a token and key on the shared request factory, so it must run before
 * any other web call. A rejection sets ResultId 1, an exception during download or insert sets
 * ResultId 2, and a result is posted only if authentication and the detail fetch succeed.
 */
using PostSharp;
using System;
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Features.EngagementOrganizer.DataContracts;
using Galdalin.Engagement.BL.WebApi;
using Galdalin.Engagement.Infrastructure;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer
{
    public class EngagementOrganizerInsertAttachmentRequestHandler : IRequestHandler<EngagementOrganizerInsertAttachmentRequest>
    {
        private readonly IContext _entityContext;
        /// <summary>
        /// Holds the token and RSA key set by AuthenticateSession for the later requests this
        /// handler builds, so that state lasts as long as the handler instance.
        /// </summary>
        private readonly EngagementOrganizerWebApiRequestFactory _webApiRequestFactory;

        public EngagementOrganizerInsertAttachmentRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
            _webApiRequestFactory = new EngagementOrganizerWebApiRequestFactory();
        }

        public RequestResult Handle(object request)
        {
            // The `as` cast turns a request of any other type into null before it reaches the
            // typed overload.
            return Handle(request as EngagementOrganizerInsertAttachmentRequest);
        }
        [Log]
        public RequestResult Handle(EngagementOrganizerInsertAttachmentRequest request)
        {
            this.AuthenticateSession();
            var requestDto = this.GetInsertAttachmentRequest(request);
            
            // The identifying uids are copied before validation, so every result sent back,
            // including a rejection, carries them; note BinderUid and GaldalinUserId come from the
            // Galdalin-prefixed request fields.
            var resultDto = new EngagementOrganizerSetInsertResultRequestDto()
            {
                SagaUid = requestDto.SagaUid,
                OrganizerUid = requestDto.OrganizerUid,
                AttachmentUid = requestDto.AttachmentUid,

                BinderUid = requestDto.GaldalinBinderUid,
                GaldalinFirmUid = requestDto.GaldalinFirmUid,
                GaldalinUserId = requestDto.GaldalinUserUid
            };

            // On a failed check Validate has already filled ResultId 1 and a message, so the
            // download is skipped but the result is still sent below.
            if (this.Validate(requestDto, resultDto))
            {
                using (var tempDir = new SelfDeletingTempDirectory())
                {
                    // GetFileName drops any directory part of the remote name so the file lands
                    // directly in the temp directory, e.g. "docs/report.pdf" becomes "report.pdf".
                    var filename = Path.Combine(tempDir.Path, Path.GetFileName(requestDto.FileName));
                    try
                    {
                        this.DownloadAttachment(requestDto, filename);
                        this.InsertIntoEngagement(requestDto, filename, resultDto);
                    }

                    catch (Exception e)
                    {
                        // Any exception from download or insert becomes ResultId 2 with its
                        // message; a ResultId 1 set inside InsertIntoEngagement without throwing
                        // is left as is.
                        resultDto.ResultId = 2;
                        resultDto.ResultMessage = e.Message;
                    }
                }
            }

            // Reached after success, rejection or a caught error; if posting fails it throws, even
            // though the workpaper may already be inserted.
            this.SendResult(resultDto);
            return RequestResult.Success;
        }

        [Log]
        private void AuthenticateSession()
        {
            var response = WebApiHandler.PostWebApiRequest(_webApiRequestFactory.CreateAuthenticateRequest());
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception("Failed to authenticate session");
            }
            var responseDto = JsonHelper.Deserialize<EngagementOrganizerAuthenticationResponseDto>(response.ResponseString);
            _webApiRequestFactory.Token = responseDto.access_token;
            // The key field is itself a JSON string, so it is deserialized a second time into
            // RsaKeyInfo.
            _webApiRequestFactory.RsaKeyInfo = JsonHelper.Deserialize<RsaKeyInfo>(responseDto.key);
        }

        [Log]
        private EngagementOrganizerInsertAttachementRequestDto GetInsertAttachmentRequest(EngagementOrganizerInsertAttachmentRequest request)
        {
            var response = WebApiHandler.PostWebApiRequest(_webApiRequestFactory.CreateGetInsertRequest(request));
            if (!response.IsSuccessStatusCode)
            {
                throw new Exception("Failed to Get Insert Attachment Request.");
            }
            return JsonHelper.Deserialize<EngagementOrganizerInsertAttachementRequestDto>(response.ResponseString);
        }

        private bool Validate(EngagementOrganizerInsertAttachementRequestDto requestDto, EngagementOrganizerSetInsertResultRequestDto resultDto)
        {
            try
            {
                // The session's staff is preferred; only without one is staff looked up by the
                // requested user uid, and either way ValidateStaff then requires it to match that
                // uid.
                var staff = CurrentWmSession.Staff
                            ?? _entityContext.GetStaff(requestDto.GaldalinUserUid);
                if (!this.ValidateStaff(staff, requestDto, resultDto))
                {
                    return false;
                }

                // FirstOrDefault gives null when the user has no local file room, which
                // ValidateFileroom reports as a missing profile.
                var fileRoom = CurrentWmSession.FileRoom
                               ?? _entityContext.GetAllLocalFileRooms().FirstOrDefault(lfr => lfr.Local && lfr.Staff.StaffGuid == requestDto.GaldalinUserUid);
                if (!this.ValidateFileroom(fileRoom, resultDto))
                {
                    return false;
                }

                // fileRoom is non-null here because ValidateFileroom has already rejected null.
                var binder = _entityContext.GetBinder(fileRoom?.FileRoomGuid, requestDto.GaldalinBinderUid);
                if (!this.ValidateBinder(binder, resultDto))
                {
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private bool ValidateStaff(IStaffEntity staff, EngagementOrganizerInsertAttachementRequestDto requestDto, EngagementOrganizerSetInsertResultRequestDto resultDto)
        {
            try
            {
                if (staff == null)
                {
                    resultDto.ResultId = 1;
                    resultDto.ResultMessage = "Invalid Staff";
                    return false;
                }

                // Guards the case where the session's staff is a different user from the one the
                // request names.
                if (staff.StaffGuid != requestDto.GaldalinUserUid)
                {
                    resultDto.ResultId = 1;
                    resultDto.ResultMessage = "Requested staff does not match the staff for the current Galdalin Engagement session.";
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private bool ValidateFileroom(IFileRoomEntity fileRoom, EngagementOrganizerSetInsertResultRequestDto resultDto)
        {
            try
            {
                if (fileRoom == null)
                {
                    resultDto.ResultId = 1;
                    resultDto.ResultMessage = "Requested staff does not have a profile on this machine.";
                    return false;
                }

                // The file room's firm must equal the firm uid from the request, which was copied
                // into resultDto.
                if (_entityContext.GetFirm(fileRoom.FileRoomGuid).FirmGuid != resultDto.GaldalinFirmUid)
                {
                    resultDto.ResultId = 1;
                    resultDto.ResultMessage = "Requested firm does not match the firm for the current Galdalin Engagement session.";
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private bool ValidateBinder(IBinderEntity binder, EngagementOrganizerSetInsertResultRequestDto resultDto)
        {
            try
            {
                // A missing binder and a binder without DataModels are both reported as not
                // existing locally.
                if (binder?.DataModels == null)
                {
                    resultDto.ResultId = 1;
                    resultDto.ResultMessage = "Requested binder does not exist locally.";
                    return false;
                }

                if (binder.Finalized)
                {
                    resultDto.ResultId = 1;
                    resultDto.ResultMessage = "Requested binder is finalized.";
                    return false;
                }

                return true;
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void DownloadAttachment(EngagementOrganizerInsertAttachementRequestDto insertRequestDto, string filename)
        {
            try
            {
                // CreateNew throws if the file already exists; any throw here ends up as ResultId
                // 2 in Handle.
                using (var fileStream = File.Open(filename, FileMode.CreateNew, System.IO.FileAccess.ReadWrite))
                {
                    var response = WebApiHandler.PostStreamWebApiRequest(_webApiRequestFactory.CreateDownloadRequest(insertRequestDto), fileStream);
                    if (!response.IsSuccessStatusCode)
                    {
                        throw new Exception("Failed to download attachment.");
                    }
                    // Flushes the downloaded bytes before the stream is disposed and the file is
                    // handed to the insert.
                    fileStream.Flush();
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void InsertIntoEngagement(EngagementOrganizerInsertAttachementRequestDto requestDto, string filename, EngagementOrganizerSetInsertResultRequestDto resultDto)
        {
            try
            {
                // Repeats the lookup from Validate, but First throws instead of returning null if
                // no matching file room exists.
                var localFileRoom = CurrentWmSession.FileRoom ?? _entityContext.GetAllLocalFileRooms().First(lfr => lfr.Local && lfr.Staff.StaffGuid == requestDto.GaldalinUserUid);

                // RollForwardType arrives as a string holding the enum's integer value; a
                // non-numeric value such as "abc" makes int.Parse throw, reported as ResultId 2.
                var rollForward = (RollForward)int.Parse(requestDto.RollForwardType);
                // A non-empty replace uid is reused, otherwise a new guid is made; the last
                // WorkpaperProperties argument is true only in the reuse case, e.g. a null
                // ReplaceWorkPaperUid gives a new guid and false.
                var addWorkpaperUid = requestDto.ReplaceWorkPaperUid.HasValue && requestDto.ReplaceWorkPaperUid != Guid.Empty ? requestDto.ReplaceWorkPaperUid : Guid.NewGuid();
                var addWorkpaperRequest = new AddWorkpapersToBinderRequest
                {
                    LocalUserFileRoomId = localFileRoom.FileRoomGuid,
                    StaffId = requestDto.GaldalinUserUid,
                    TargetBinder = new SelectedBinder(localFileRoom.ComputerName, localFileRoom.FileRoomGuid, requestDto.GaldalinBinderUid, requestDto.GaldalinUserUid, false, localFileRoom.WorkpaperPath),
                    When = DateTime.Now.ToUniversalTime(),
                    WorkpaperProperties = new System.Collections.Generic.List<WorkpaperAddProperties>
                    {
                        new WorkpaperAddProperties
                        {
                            // The downloaded temp file is kept as the source; file copy transfer
                            // is used only when this machine is the file room's computer.
                            DeleteSourceAfterTransfer = false,
                            SourceFileExtension = Path.GetExtension(requestDto.FileName),
                            WorkpaperProperties = new WorkpaperProperties(addWorkpaperUid.Value, requestDto.WorkPaperIndex ?? string.Empty, requestDto.WorkPaperName ?? string.Empty, requestDto.TabUid,
                                rollForward, string.Empty, filename, WorkpaperType.Native, addWorkpaperUid == requestDto.ReplaceWorkPaperUid)
                        }
                    },
                    UseFileCopyForLocalTransfer = Environment.MachineName == localFileRoom.ComputerName,
                    SuppressMessages = true
                };
                // The request is handled through the sink and its Results are read back from the
                // same object afterwards.
                this._entityContext.RequestSink.Handle(addWorkpaperRequest);

                // Checks run in this order: validation errors, authorization and binder lock
                // become ResultId 1 with a message (only the first validation message is kept),
                // while general or per-workpaper failures throw so Handle records ResultId 2.
                if (addWorkpaperRequest.Results.HasValidationErrors)
                {
                    resultDto.ResultId = 1;
                    resultDto.ResultMessage = addWorkpaperRequest.Results.ValidationResults.First().Messages.First().Message;
                }
                else if (!addWorkpaperRequest.Results.IsAuthorized)
                {
                    resultDto.ResultId = 1;
                    resultDto.ResultMessage = "Insufficient rights to add workpapers to the requested binder.";
                }
                else if (addWorkpaperRequest.Results.FailedBinderLock)
                {
                    resultDto.ResultId = 1;
                    resultDto.ResultMessage = "The binder or workpaper to be replaced is locked for use.";
                }
                else if (addWorkpaperRequest.Results.GeneralFailure)
                {
                    throw new Exception(addWorkpaperRequest.Results.ExceptionMessage);
                }
                else if (addWorkpaperRequest.Results.WorkpaperInfos.Any(i => !i.Succeeded))
                {
                    // Reports only the first failed workpaper's message.
                    throw new Exception(addWorkpaperRequest.Results.WorkpaperInfos.Where(i => !i.Succeeded).Select(i => i.FailureMessage).First());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void SendResult(EngagementOrganizerSetInsertResultRequestDto resultDto)
        {
            try
            {
                // Posts the filled result DTO; a non-success status throws to the caller of
                // Handle.
                var response = WebApiHandler.PostWebApiRequest(_webApiRequestFactory.CreateSetInsertResultRequest(resultDto));
                if (!response.IsSuccessStatusCode)
                {
                    throw new Exception("Failed to Set Insert Result Request.");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
