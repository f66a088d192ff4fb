/*
 * Updates an existing staff member's record, but only while connected to a central database whose
 * SQL machine is a main office server. Handle runs the server check, then ValidateRequest, then
 * UpdateDatabase, and then clears the context's cached staff. UpdateDatabase builds one data
 * request holding the staff row, an optional work phone and the rights-group link. When the Active
 * flag changes, it first assigns or unassigns licenses through separate data requests, updates the
 * license entities, clears cached licenses and writes an admin activity log entry. All writes go
 * through the data context's request sink.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.AdminLog;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Staff;
using Galdalin.Engagement.Data.Commands.Staff.LicenseAssignment;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.Staff
{
    public class UpdateStaffRequestHandler : IRequestHandler<UpdateStaffRequest>
    {
        private readonly IContext _entityContext;

        /// <summary>
        /// Not set by the constructor; LogActivity creates a new AdminActivityLog here each time it
        /// logs.
        /// </summary>
        private IActivityLogger adminActivityLog;
        public UpdateStaffRequestHandler(IContext context)
        {
            _entityContext = context;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            return Handle(request as UpdateStaffRequest);
        }

        public RequestResult Handle(UpdateStaffRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));
            // Runs before validation, so a connection to the wrong server fails before any lookups
            // or writes.
            ValidateOfficeServer();
            ValidateRequest(request);
            UpdateDatabase(request);

            // Reached only if validation and every sink call returned without throwing, so a
            // failed update leaves the cached staff as they were.
            _entityContext.ClearCachedStaff();
            return RequestResult.CompleteSuccess;
        }

        private void ValidateOfficeServer()
        {
            // Both conditions must hold: the data context reports itself central, and some main
            // office server's computer name equals the SQL computer name, compared in upper case
            // so that "srv1" matches "SRV1". The explicit casts throw InvalidCastException if the
            // data context is not an ISqlDataContext.
            var isCentral = ((ISqlDataContext)_entityContext.DataContext).IsCentral;
            var localOfficeServer = _entityContext.GetAllOfficeServers()
                .FirstOrDefault(os => os.Main && os.ComputerName.ToUpper() == ((ISqlDataContext)_entityContext.DataContext).SqlComputerName.ToUpper());
            if (!isCentral || localOfficeServer == null)
                throw new InvalidOperationException("The connected database must be on a Central Main Office Server");
        }


        public void UpdateDatabase(UpdateStaffRequest request)
        {
            // The current entity supplies the archive value and the built-in flag, which the
            // request does not carry, and the old Active value compared below.
            IStaffEntity staffEntity = _entityContext.GetStaff(request.StaffGuid);
            UpdateStaffDataRequest updatestaffrequest = new UpdateStaffDataRequest();

            // The job title is stored as the position's name. A StaffTitleId of 0 means no
            // position and gives an empty title, which is why ValidateRequest checks a position
            // only for nonzero ids. The login is stored in upper case, e.g. "abc" becomes "ABC".
            updatestaffrequest.DataModel =
            new StaffDataModel
            {
                staffguid = request.StaffGuid
                ,
                active = request.Active
                ,
                archive = staffEntity.DataModel.archive
                ,
                builtin = staffEntity.IsBuiltIn
                ,
                dbflag = 0x40
                ,
                departmentid = request.DepartmentId
                ,
                firstname = request.FirstName
                ,
                homeemail = request.HomeEmail
                ,
                HomeCFRServer = request.HomeCfrServer
                ,
                jobtitle = (request.StaffTitleId == 0) ? string.Empty : _entityContext.GetPosition(request.StaffTitleId).Name
                ,
                lastchangedby = request.LoggedinStaffGuid
                ,
                lastname = request.LastName
                ,
                login = request.Login.ToUpper()
                ,
                machinename = request.MachineName
                ,
                middlename = request.MiddleName
                ,
                personaltitle = request.PersonalTitle
                ,
                ssn = string.Empty
                ,
                staffinitial = request.StaffInitial
                ,
                stafftitleid = request.StaffTitleId
                ,
                workemail = request.WorkeMail
            };
            // A null or empty phone number sends no phone model. Otherwise one default work phone
            // with no extension is written.
            updatestaffrequest.PhoneDataModel = (string.IsNullOrEmpty(request.PhoneNumber)) ? null :
                new StaffPhoneDataModel
                {
                    staffguid = request.StaffGuid
                    ,
                    phonetypeid = (int)PhoneTypeConstants.Work
                    ,
                    phonenumber = request.PhoneNumber
                    ,
                    extension = string.Empty
                    ,
                    defaultflag = true
                };

            // The rights-group row takes the raw Guid inside the StaffGuid wrapper.
            updatestaffrequest.StaffRRightsGroupDataModel =
            new Staff_RightsGroupDataModel
            {
                staffguid = request.StaffGuid.Guid
                ,
                rightsgroupid = request.RightsGroupId
                ,
                rights_no = request.RightsNo
            };
            
            // Licenses change only when Active flips. Activating reassigns an existing workpaper
            // management license record, and deactivating unassigns every license that is still
            // assigned.
            if(staffEntity.Active != request.Active)
            {
                Assign_UnAssignStaffLicense(request);

            }

            // Sent last, after any license data requests made by Assign_UnAssignStaffLicense.
            _entityContext.DataContext.RequestSink.Handle(updatestaffrequest);
        }

        private void Assign_UnAssignStaffLicense(UpdateStaffRequest request)
        {
            if (request.Active)
            {               
                var staffLicenses = new List<ILicenseTypeEntity>();
      
                // Looks for an existing workpaper management license record belonging to this
                // staff member. When there is none, nothing is assigned or logged.
                var workpaperLicense = _entityContext.GetAllLicenses()
               .Where(l => l.LicenseType.LicenseGuid == LicenseTypeGuidConstants.WorkpaperManagement && l.Staff.StaffGuid == request.StaffGuid)
                   .FirstOrDefault();
                staffLicenses = new List<ILicenseTypeEntity> { workpaperLicense?.LicenseType };


                if (workpaperLicense != null)
                    {
                        var assignLicenseRequest = new AssignLicenseToStaffDataRequest()
                        {
                            Licenses = staffLicenses.Select(lt => (lt.LicenseGuid, request.StaffGuid)).ToList()
                        };
                        _entityContext.DataContext.RequestSink.Handle(assignLicenseRequest);

                        UpdateEntity(assignLicenseRequest, staffLicenses);

                        LogActivity(staffLicenses, request.LoggedinStaffGuid);
                    }
            }
            else
            {
                List<ILicenseTypeEntity> staffLicenses = new List<ILicenseTypeEntity>();
                // Collects only licenses not already unassigned. For example, a staff member
                // holding three licenses, one of them already unassigned, yields two pairs to
                // unassign.
                staffLicenses = _entityContext.GetAllLicenses()
                    .Where(l => !l.Unassigned && l.Staff.StaffGuid == request.StaffGuid)
                    .Select(lt => lt.LicenseType)
                    .ToList();

                // An empty list sends no request, touches no entity and writes no log entry.
                if (staffLicenses != null && staffLicenses.Any())
                {
                    var unassignLicenseRequest = new UnassignLicenseFromStaffDataRequest()
                    {
                        StaffLicenses = staffLicenses
                            .Select(bs => (bs.LicenseGuid, request.StaffGuid))
                            .ToList()
                    };
                    _entityContext.DataContext.RequestSink.Handle(unassignLicenseRequest);

                    UpdateEntity(unassignLicenseRequest, staffLicenses);

                    LogActivity(staffLicenses, request.LoggedinStaffGuid);
                }
            }
        }

        private void LogActivity(List<ILicenseTypeEntity> staffLicenses, StaffGuid loggedinStaffGuid)
        {
            if (staffLicenses.Any())
            {
                // The count in the description comes from the list size, e.g. two licenses give
                // "Bulk Unassign License: [2 Successfully unassigned]".
                this.adminActivityLog = new AdminActivityLog();

                string logDescription = $"Bulk Unassign License: [{staffLicenses.Count} Successfully unassigned]";
     
                adminActivityLog.Log(loggedinStaffGuid, logDescription,"Success","");
            }
        }

        /// <summary>
        /// Each license type entity handles the same data request that was sent to the sink,
        /// keeping the entities in step with what was written. Afterwards the context's cached
        /// licenses are cleared.
        /// </summary>
        private void UpdateEntity(object request, List<ILicenseTypeEntity> staffLicenses)
        {
            foreach (var lt in staffLicenses)
            {
                lt.Handle(request);
            }
            _entityContext.ClearCachedLicenses();
        }

        public void ValidateRequest(UpdateStaffRequest request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            var run = new List<ValidationResult>();
            // Passing true checks every data annotation, not only Required. All failures are
            // joined, one per line, into the exception message.
            if (!Validator.TryValidateObject(request, new ValidationContext(request), run, true))
                throw new ArgumentException(string.Join("\r\n", run));

            if (_entityContext.GetStaff(request.StaffGuid) == null)
                throw new ArgumentOutOfRangeException(nameof(request.StaffGuid), "Staff member not found.");

            // A login already held by the same staff member is allowed, so keeping one's own login
            // passes this check.
            var existingStaff = _entityContext.GetStaffByUserId(request.Login);
            if (existingStaff != null && existingStaff.StaffGuid != request.StaffGuid)
                throw new ArgumentOutOfRangeException(nameof(request.Login), "Staff login already exist. Must choose a different login.");

            if (request.CreatedBy == null || request.CreatedBy.IsEmptyGuid)
                throw new ArgumentOutOfRangeException(nameof(request.CreatedBy), "Staff createdby msut have a value");

            // Zero means no position, and below no department, so only nonzero ids must exist.
            if ((request.StaffTitleId != 0) && _entityContext.GetPosition(request.StaffTitleId) == null)
                throw new ArgumentOutOfRangeException(nameof(request), "Position does not exist");

            if ((request.DepartmentId != 0) && _entityContext.GetDepartment(request.DepartmentId) == null)
                throw new ArgumentOutOfRangeException(nameof(request), "Department does not exist");

            if (_entityContext.GetStaffRightsGroup(request.RightsGroupId) == null)
                throw new ArgumentOutOfRangeException(nameof(request), "Staff Group does not exist");

            // Matches marked Deleted are ignored, so initials held only by deleted staff can be
            // reused.
            if (_entityContext.GetStaffOtherByInitials(request.StaffGuid, request.StaffInitial).Where(s1 => !s1.Deleted).Any())
                throw new ArgumentOutOfRangeException(nameof(request), "Staff Initials all ready exist");

            // A null MachineName or PersonalTitle passes its length check. Only values over 255 or
            // 8 characters respectively are rejected.
            if (request.MachineName != null && request.MachineName.Length > 255)
                throw new ArgumentOutOfRangeException(nameof(request.MachineName), "Staff Machine Name cannot exceed 255 characters");

            if (request.PersonalTitle != null && request.PersonalTitle.Length > 8)
                throw new ArgumentOutOfRangeException(nameof(request.PersonalTitle), "Staff Personal Title cannot exceed 8 characters");

            if (_entityContext.GetStaffRightsGroup(request.RightsGroupId) == null)
                throw new ArgumentOutOfRangeException(nameof(request.RightsGroupId), "Requested Rights Group does not exist");
        }
    }
}
