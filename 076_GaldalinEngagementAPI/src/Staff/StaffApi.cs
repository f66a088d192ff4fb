/*
 * Serves staff members, staff titles (position entities) and departments to API callers, running
 * every public operation through _apiInvoker.Invoke with the caller's IApiContext. Each operation
 * opens its own IContext from Context.Instance inside the lambda. Reads map entities to response
 * DTOs through the Translate overloads. Writes build a request object for RequestSink.Handle. Add,
 * Update and DeleteStaff first check the caller through ValidateStaffRights, where staff group 0
 * counts as the administrators' group. Passwords are set only after the entity context has been
 * disposed, through a separate command.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Features.Staff;
using Galdalin.Engagement.Commands.Authentication;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Galdalin.Engagement.API.Staff
{
    /// <summary>
    /// Holds no state of its own beyond the invoker, and each call creates and disposes its own
    /// entity context.
    /// </summary>
    internal class StaffApi : IStaffApi
    {
        /// <summary>
        /// Every public method hands its work to this invoker as a lambda together with the
        /// caller's context.
        /// </summary>
        private readonly IApiInvoker _apiInvoker;

        public StaffApi(IApiInvoker apiInvoker)
        {
            _apiInvoker = apiInvoker;
        }

        /// <summary>
        /// Leaves out entities flagged Deleted, so soft-deleted staff never reach the caller here.
        /// </summary>
        public List<StaffResponseDto> GetAll(IApiContext apiContext) // IStaffApi
        {
            return _apiInvoker.Invoke(
                apiContext,
                () =>
                {
                    // The context is disposed when the lambda returns.
                    using (IContext entityContext = Context.Instance)
                    {
                        // ToList forces the query to run while the context is still open; a lazy
                        // Select returned past the using block would be enumerated after disposal.
                        return entityContext.GetAllStaff()
                                            .Where(s => !s.Deleted)
                                            .Select(Translate).ToList();
                    }
                });
        }

        public StaffResponseDto Get(IApiContext apiContext, StaffGuid staffGuid) // IStaffApi
        {
            // The lambda captures this local copy of the parameter.
            StaffGuid onstaffGuid = staffGuid;
            return _apiInvoker.Invoke(
                apiContext,
                () =>
                {
                    using (IContext entityContext = Context.Instance)
                    {
                        IStaffEntity staff = entityContext.GetStaff(onstaffGuid);
                        // A missing or soft-deleted member gives null rather than an exception.
                        return staff != null && !staff.Deleted ? Translate(staff) : null;
                    }
                });
        }

        public void Add(IApiContext apiContext, StaffAddRequestDto request)
        {
            IApiContext oncontxt = apiContext;
            StaffAddRequestDto onrequest = request;
            // Validation and the RightsGroupId check run before the invoker is entered, so their
            // exceptions are thrown directly from Add.
            ValidateRequest(onrequest);
            // A new staff member needs a rights group: an omitted one would become group 0, the
            // administrators' group.
            if (!onrequest.RightsGroupId.HasValue)
                throw new ArgumentException("The RightsGroupId field is required.");
            _apiInvoker.Invoke(
                oncontxt,
                () =>
                {
                    using (IContext entityContext = Context.Instance)
                    {
                        // No target guid is passed, so only a caller in group 0 may add staff; any
                        // other caller gets UnauthorizedAccessException.
                        ValidateStaffRights(oncontxt, entityContext);
                        // The new guid is written back onto the caller's request object, so the
                        // same value feeds both the create request and the password command after
                        // it.
                        onrequest.StaffGuid = Guid.NewGuid();
                        // Active defaults to true when omitted. LoggedinStaffGuid and CreatedBy
                        // both take the caller's guid.
                        CreateStaffRequest createRequest = new CreateStaffRequest
                        {
                            LoggedinStaffGuid = oncontxt.StaffGuid,
                            RightsGroupId = onrequest.RightsGroupId.GetValueOrDefault(),
                            PersonalTitle = onrequest.PersonalTitle,
                            FirstName = onrequest.FirstName,
                            MiddleName = onrequest.MiddleName,
                            LastName = onrequest.LastName,
                            StaffInitial = onrequest.StaffInitial,
                            HomeEmail = onrequest.HomeEmail,
                            WorkeMail = onrequest.WorkeMail,
                            Login = onrequest.Login,
                            Active = onrequest.Active.GetValueOrDefault(true),
                            DepartmentId = onrequest.DepartmentId,
                            StaffGuid = (StaffGuid)onrequest.StaffGuid,
                            StaffTitleId = onrequest.StaffTitleId,
                            PhoneNumber = onrequest.PhoneNumber,
                            CreatedBy = oncontxt.StaffGuid,
                            MachineName = onrequest.MachineName,
                            HomeCfrServer = onrequest.HomeCfrServer
                        };
                        // The create itself is carried out by whatever handler the sink routes
                        // CreateStaffRequest to.
                        entityContext.RequestSink.Handle(createRequest);
                    }

                    // This step runs outside the using block, after the context is gone. A null or
                    // empty password skips it. It takes MachineName and IsCentral from the
                    // caller's context, not from the request.
                    if (!string.IsNullOrEmpty(onrequest.Password))
                        ChangePasswordAndIgnoreRulesCommand.Invoke(oncontxt.MachineName,
                            oncontxt.IsCentral,
                            (StaffGuid)onrequest.StaffGuid,
                            onrequest.Password);
                });
        }

        /// <summary>
        /// Allows admins to update anyone and non-admins to update only themselves, keeping their
        /// current rights group.
        /// </summary>
        public void Update(IApiContext apiContext, StaffUpdateRequestDto request)
        {
            IApiContext oncontxt = apiContext;
            StaffUpdateRequestDto onrequest = request;
            // Null requests and failed data annotations are rejected before any database work.
            ValidateRequest(onrequest);
            _apiInvoker.Invoke(
                oncontxt,
                () =>
                {
                    using (IContext entityContext = Context.Instance)
                    {
                        // Passing the target guid lets a non-admin through when the target is the
                        // caller; otherwise only group 0 passes.
                        ValidateStaffRights(oncontxt, entityContext, staffGuid: onrequest.StaffGuid);
                        IStaffEntity callerEntity = entityContext.GetStaff(oncontxt.StaffGuid);
                        bool callerIsAdmin = callerEntity != null && callerEntity.StaffGroup.StaffGroupId == 0;
                        // A non-admin, who can only be editing themself here, must send a
                        // RightsGroupId equal to their current group. For example, a caller in
                        // group 3 sending 3 passes, while sending 0 or omitting the field throws,
                        // so they cannot move themself into another group.
                        if (!callerIsAdmin &&
                            (callerEntity == null ||
                             !onrequest.RightsGroupId.HasValue ||
                             onrequest.RightsGroupId.Value != callerEntity.StaffGroup.StaffGroupId))
                        {
                            throw new UnauthorizedAccessException(Resource.InsufficientRights);
                        }
                        // When no RightsGroupId is sent, the target's current group is kept.
                        IStaffEntity targetEntity = entityContext.GetStaff((StaffGuid)onrequest.StaffGuid);
                        // Only an admin can reach this with RightsGroupId unset, since the check
                        // above rejects non-admins who omit it.
                        if (!onrequest.RightsGroupId.HasValue && targetEntity != null && targetEntity.StaffGroup != null)
                            onrequest.RightsGroupId = targetEntity.StaffGroup.StaffGroupId;
                        UpdateStaffRequest updateRequest = new UpdateStaffRequest
                        {
                            LoggedinStaffGuid = oncontxt.StaffGuid,
                            RightsGroupId = onrequest.RightsGroupId.GetValueOrDefault(),
                            PersonalTitle = onrequest.PersonalTitle,
                            FirstName = onrequest.FirstName,
                            MiddleName = onrequest.MiddleName,
                            LastName = onrequest.LastName,
                            StaffInitial = onrequest.StaffInitial,
                            HomeEmail = onrequest.HomeEmail,
                            WorkeMail = onrequest.WorkeMail,
                            Login = onrequest.Login,
                            Active = onrequest.Active.GetValueOrDefault(true),
                            DepartmentId = onrequest.DepartmentId,
                            StaffGuid = (StaffGuid)onrequest.StaffGuid,
                            StaffTitleId = onrequest.StaffTitleId,
                            PhoneNumber = onrequest.PhoneNumber,
                            CreatedBy = oncontxt.StaffGuid,
                            MachineName = onrequest.MachineName,
                            HomeCfrServer = onrequest.HomeCfrServer
                        };
                        entityContext.RequestSink.Handle(updateRequest);
                    }

                    // The password is changed after the update's context is disposed. It is
                    // skipped for a null or empty Password, and the rules are ignored, as in Add.
                    if (!string.IsNullOrEmpty(onrequest.Password))
                    {
                        ChangePasswordAndIgnoreRulesCommand.Invoke(oncontxt.MachineName,
                            oncontxt.IsCentral,
                            (StaffGuid)onrequest.StaffGuid,
                            onrequest.Password);
                    }
                });
        }

        /// <summary>
        /// Staff titles are position entities, and every position is returned with no filtering.
        /// </summary>
        public List<StaffTitleResponseDto> GetAllStaffTitles(IApiContext apiContext)
        {
            return _apiInvoker.Invoke(
                apiContext,
                () =>
                {
                    using (IContext entityContext = Context.Instance)
                    {
                        return entityContext.GetAllPositions().Select(Translate).ToList();
                    }
                });
        }

        /// <summary>
        /// Unlike Get, an unknown id throws rather than returning null.
        /// </summary>
        public StaffTitleResponseDto GetStaffTitle(IApiContext apiContext, short staffTitleId)
        {
            short onstaffTitleId = staffTitleId;
            return _apiInvoker.Invoke(
                apiContext,
                () =>
                {
                    using (IContext entityContext = Context.Instance)
                    {
                        IPositionEntity staffTitleEntity = entityContext.GetPosition(onstaffTitleId);
                        if (staffTitleEntity == null)
                        {
                            throw new System.Exception("Not a valid Staff Title Id");
                        }
                        return Translate(staffTitleEntity);
                    }
                });
        }

        /// <summary>
        /// Returns every department entity unfiltered, mapped through the department Translate
        /// overload.
        /// </summary>
        public List<StaffDepartmentResponseDto> GetAllStaffDepartments(IApiContext apiContext)
        {
            return _apiInvoker.Invoke(
                apiContext,
                () =>
                {
                    using (IContext entityContext = Context.Instance)
                    {
                        return entityContext.GetAllDepartments().Select(Translate).ToList();
                    }
                });
        }

        /// <summary>
        /// An unknown id throws a plain Exception, like GetStaffTitle.
        /// </summary>
        public StaffDepartmentResponseDto GetStaffDepartment(IApiContext apiContext, short departmentId)
        {
            short ondepartmentId = departmentId;
            return _apiInvoker.Invoke(
                apiContext,
                () =>
                {
                    using (IContext entityContext = Context.Instance)
                    {
                        IDepartmentEntity departmentEntity = entityContext.GetDepartment(ondepartmentId);
                        if (departmentEntity == null)
                        {
                            throw new System.Exception("Not a valid Department Id");
                        }
                        return Translate(departmentEntity);
                    }
                });
        }

        /// <summary>
        /// The sink fills Action and LastKnownUseDate on the request object, which is then copied
        /// into the response.
        /// </summary>
        public GetStaffLastKnownUseDateResponseDto GetStaffLastKnownUseDate(IApiContext apiContext, Guid staffGuid)
        {
            Guid onstaffGuid = staffGuid;
            // The lambda returns nothing, so the result travels out through this captured
            // variable. It stays null unless the lambda has run.
            GetStaffLastKnownUseDateResponseDto response = null;
            _apiInvoker.Invoke(
                apiContext,
                () =>
                {
                    using (IContext entityContext = Context.Instance)
                    {
                        GetStaffLastKnownUseDateRequest request = new GetStaffLastKnownUseDateRequest
                        {
                            StaffGuid = (StaffGuid)onstaffGuid
                        };

                        entityContext.RequestSink.Handle(request);

                        response = new GetStaffLastKnownUseDateResponseDto()
                        {
                            StaffGuid = request.StaffGuid,
                            Action = request.Action,
                            LastKnownUseDate = request.LastKnownUseDate
                        };
                    }

                    return;
                });

            return response;
        }
        /// <summary>
        /// Admin only: ValidateStaffRights gets no target guid, so even deleting oneself is refused
        /// to non-admins.
        /// </summary>
        public void DeleteStaff(IApiContext apiContext, StaffGuid staffGuid)
        {
            IApiContext oncontxt = apiContext;
            StaffGuid onstaffGuid = staffGuid;
            _apiInvoker.Invoke(
                oncontxt,
                () =>
                {
                    using (IContext entityContext = Context.Instance)
                    {
                        ValidateStaffRights(oncontxt, entityContext);

                        // Only the guid is sent; what deletion means is left to the
                        // DeleteStaffRequest handler.
                        DeleteStaffRequest request = new DeleteStaffRequest
                        {
                            StaffGuid = onstaffGuid
                        };

                        entityContext.RequestSink.Handle(request);
                    }

                    return;
                });
        }

        /// <summary>
        /// The paging values go to GetPageStaff unchanged, and no check on their range is made
        /// here.
        /// </summary>
        public List<StaffResponseDto> GetPage(IApiContext apiContext, int pageNumber, int pageSize)
        {
            int onpageNumber = pageNumber;
            int onpageSize = pageSize;
            return _apiInvoker.Invoke(
                apiContext,
                () =>
                {
                    using (IContext entityContext = Context.Instance)
                    {
                        return entityContext.GetPageStaff(onpageNumber, onpageSize).Select(Translate).ToList();
                    }
                });
        }

        #region Private

        private StaffDepartmentResponseDto Translate(IDepartmentEntity entity)
        {
            return new StaffDepartmentResponseDto
            {
                DepartmentId = entity.DepartmentId,
                Name = entity.Name,
                Description = entity.Description
            };
        }

        /// <summary>
        /// The entity's PositionId becomes StaffPositionId in the response.
        /// </summary>
        private StaffTitleResponseDto Translate(IPositionEntity entity)
        {
            return new StaffTitleResponseDto
            {
                StaffPositionId = entity.PositionId,
                Name = entity.Name,
                Description = entity.Description
            };
        }

        /// <summary>
        /// Missing department, position and staff group are reported as 0. Missing home server,
        /// alternate group, creator and last changer are reported as null.
        /// </summary>
        private StaffResponseDto Translate(IStaffEntity entity)
        {
            return new StaffResponseDto
            {
                StaffGuid = entity.StaffGuid,
                Login = entity.Login,
                Title = entity.Title,
                LastName = entity.LastName,
                FirstName = entity.FirstName,
                MiddleName = entity.MiddleName,
                Initials = entity.Initials,
                DepartmentId = entity.Department?.DepartmentId ?? 0,
                PositionId = entity.Position?.PositionId ?? 0,
                Phone = entity.Phone,
                WorkEmail = entity.WorkEmail,
                HomeEmail = entity.HomeEmail,
                Active = entity.Active,
                DefaultLocation = entity.DefaultLocation,
                OfficeServerGuid = entity.HomeCfrServer?.OfficeServerGuid,
                StaffGroupId = entity.StaffGroup?.StaffGroupId ?? 0,
                AlternateStaffGroupId = entity.AlternateStaffGroup?.StaffGroupId,
                ArmUserId = entity.ArmUserId,
                CreatedBy = entity.CreatedBy?.StaffGuid,
                CreatedDate = entity.CreatedDate,
                LastChangedBy = entity.LastChangedBy?.StaffGuid,
                LastChangedDate = entity.LastChangedDate,
            };
        }

        /// <summary>
        /// Used by Add and Update before entering the invoker.
        /// </summary>
        private static void ValidateRequest(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(paramName: nameof(request));
            }

            List<ValidationResult> results = new List<ValidationResult>();
            // With validateAllProperties true, every validation attribute is checked, not only
            // Required. All failure messages are joined with CRLF into one ArgumentException.
            if (!Validator.TryValidateObject(request, new ValidationContext(request), results, validateAllProperties: true))
            {
                throw new ArgumentException(string.Join("\r\n", results));
            }
        }

        /// <summary>
        /// The caller passes if their staff group is 0, or if staffGuid equals their own guid. For
        /// example, non-admin A with staffGuid A passes, while A with staffGuid B or with no
        /// staffGuid throws.
        /// </summary>
        private static void ValidateStaffRights(IApiContext apiContext, IContext entityContext,
            Guid? staffGuid = null)
        {
            // A caller guid with no matching entity is treated as non-admin and falls through to
            // the self-match test.
            IStaffEntity staffEntity = entityContext.GetStaff(apiContext.StaffGuid);

            if (!(staffEntity != null && staffEntity.StaffGroup.StaffGroupId == 0))
            {
                if (!staffGuid.HasValue || apiContext.StaffGuid != staffGuid.Value)
                    throw new UnauthorizedAccessException(Resource.InsufficientRights);
            }
        }

        #endregion
    }
}
