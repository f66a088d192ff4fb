/*
 * Creates a staff account through a fixed chain of steps. The typed Handle first requires a
 * connection to a central main office server. It then rejects the request on data-annotation
 * errors, duplicates, unknown lookups or exhausted licenses, and only after that writes the staff,
 * optional phone and rights-group rows in one data request. Next it clears the context's cached
 * staff, sets the password through a change-password request and grants the Workpaper Management
 * license. Each step throws rather than returning a failure, so an exception in a later step
 * leaves the earlier steps' effects in place.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Features.License;
using Galdalin.Engagement.BL.Features.Passwords;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Staff;
using Galdalin.Engagement.Data.DataModels.WmAdmin;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.PasswordRules;

namespace Galdalin.Engagement.BL.Features.Staff
{
    public class CreateStaffRequestHandler : IRequestHandler<CreateStaffRequest>
    {
        private readonly IContext _entityContext;

        public CreateStaffRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// A request of another type becomes null through the as cast, and the typed overload then
        /// rejects it with ArgumentNullException.
        /// </summary>
        public RequestResult Handle(object request)
        {
            if (request == null)
                throw new ArgumentNullException("request");
            return Handle(request as CreateStaffRequest);
        }

        public RequestResult Handle(CreateStaffRequest request)
        {
            if (request == null)
                throw new ArgumentNullException("request");

            ValidateOfficeServer();
            ValidateRequest(request);
            UpdateDatabase(request);
            // Clearing the cached staff right after the insert keeps the context's staff lookups
            // from serving the list cached before the new row existed.
            _entityContext.ClearCachedStaff();
            UpdateStaffPassword(request);
            AssignEngagementLicense(request);
            return RequestResult.Success;
        }

        /// <summary>
        /// Sends a bulk assignment for this single staff guid with the Workpaper Management license
        /// type, then reads the result the sink filled in on the same request object; the return
        /// value is the count of staff-license assignments it reports.
        /// </summary>
        public virtual int AssignEngagementLicense(CreateStaffRequest request)
        {
            //Grant Workpaper Management license to staff account
            var bulkAssignLicensesRequest = new BulkAssignLicenseToStaffRequest
            {
                LoggedInStaffGuid = request.LoggedinStaffGuid,
                Staff = new List<StaffGuid> { request.StaffGuid },
                Licenses = new List<ILicenseTypeEntity>
                    {_entityContext.GetLicenseType(LicenseTypeGuidConstants.WorkpaperManagement)}
            };

            _entityContext.RequestSink.Handle(bulkAssignLicensesRequest);
            return bulkAssignLicensesRequest.Result.StaffLicensesAssigned.Count;
        }

        /// <summary>
        /// Any rule failure for the login and proposed password pair throws instead of returning
        /// false, so true is the only value ever returned.
        /// </summary>
        public virtual bool ValidatePassword(CreateStaffRequest staffRequest)
        {
            var passwordRequest = new ValidateProposedPasswordRequest(staffRequest.Login, staffRequest.Password);

            _entityContext.RequestSink.Handle(passwordRequest);

            if (passwordRequest.Results.ValidationResults.HasFailures)
                throw new ArgumentOutOfRangeException("Password", "password must comply with password rules");

            return true;
        }

        /// <summary>
        /// ExistingPassword is empty because the account is new; the proposed password goes through
        /// ValidatePassword before the change request is sent, so a rule violation throws and no
        /// change request is issued.
        /// </summary>
        public virtual RequestResult UpdateStaffPassword(CreateStaffRequest request)
        {
            var passwordRequest = new ChangePasswordRequest
            {
                UserId = request.Login,
                ExistingPassword = string.Empty,
                ProposedPassword = request.Password
            };

            ValidatePassword(request);

            _entityContext.RequestSink.Handle(passwordRequest);
            return RequestResult.Success;
        }

        public void UpdateDatabase(CreateStaffRequest request)
        {
            // Every row created here receives this same createddate value rather than the current
            // time.
            var createdDate = new DateTime(1901, 2, 2, 6, 0, 0);

            // Builds the whole insert as one data request: the staff row, a phone row only when
            // PhoneNumber is non-empty (stored as the default cell phone with a fresh phone guid),
            // and the rights-group membership row. The login is stored upper-cased. jobtitle is
            // copied from the position's name, or left empty when StaffTitleId is 0, which
            // ValidateRequest treats as no position.
            var createStaffDataRequest = new CreateStaffDataRequest
            {
                DataModel = new StaffDataModel
                {
                    staffguid = request.StaffGuid,
                    active = request.Active,
                    ARMLoginID = string.Empty,
                    ARMPassword = string.Empty,
                    archive = "",
                    builtin = false,
                    createdby = request.CreatedBy,
                    createddate = createdDate,
                    dbflag = 0x40,
                    departmentid = request.DepartmentId,
                    firstname = request.FirstName,
                    homeemail = request.HomeEmail,
                    HomeCFRServer = request.HomeCfrServer,
                    jobtitle = request.StaffTitleId == 0 ? "" : _entityContext.GetPosition(request.StaffTitleId).Name,
                    lastchangedby = request.CreatedBy,
                    lastname = request.LastName,
                    login = request.Login.ToUpper(),
                    machinename = request.MachineName,
                    middlename = request.MiddleName,
                    NextGenSSOAccountNo = string.Empty,
                    NextGenSSOLoginID = string.Empty,
                    NextGenSSOPassword = string.Empty,
                    personaltitle = request.PersonalTitle,
                    PortalLoginID = string.Empty,
                    PortalPassword = string.Empty,
                    ssn = string.Empty,
                    staffinitial = request.StaffInitial,
                    stafftitleid = request.StaffTitleId,
                    workemail = request.WorkeMail
                },
                PhoneDataModel =
                    !string.IsNullOrEmpty(request.PhoneNumber)
                        ? new StaffPhoneDataModel
                        {
                            phoneguid = Guid.NewGuid(),
                            staffguid = request.StaffGuid,
                            phonetypeid = (short)StaffPhoneType.CellPhone,
                            phonenumber = request.PhoneNumber,
                            extension = string.Empty,
                            defaultflag = true,
                        }
                        : null,
                StaffRRightsGroupDataModel = new Staff_RightsGroupDataModel
                {
                    staffguid = request.StaffGuid.Guid,
                    rightsgroupid = request.RightsGroupId,
                    rights_no = request.RightsNo
                }
            };

             _entityContext.DataContext.RequestSink.Handle<CreateStaffDataRequest>(createStaffDataRequest);
        }

        public virtual void ValidateOfficeServer()
        {
            // Both conditions must hold: the data context reports itself central, and the office
            // server list holds a main server whose computer name equals the SQL computer name
            // after ToUpper on both, e.g. "srv01" matches "SRV01". The cast throws
            // InvalidCastException if the data context is not an ISqlDataContext.
            var isMainOffice = ((ISqlDataContext)_entityContext.DataContext).IsCentral;

            var officeServer =
                _entityContext.GetAllOfficeServers()
                    .FirstOrDefault(os => os.Main
                                          && os.ComputerName.ToUpper() == ((ISqlDataContext)_entityContext.DataContext).SqlComputerName.ToUpper());

            if (!isMainOffice || officeServer == null)
            {
                throw new InvalidOperationException("The connected database must be on a Central Main Office Server");
            }
        }

        public void ValidateRequest(CreateStaffRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            var results = new List<ValidationResult>();
            // Checks every data-annotation attribute on all properties of the request and throws
            // one ArgumentException whose message joins each failure's text with CRLF.
            if (!Validator.TryValidateObject(request, new ValidationContext(request, null, null), results, true))
            {
                throw new ArgumentException(String.Join("\r\n", results));
            }

            #region check for existing name and staff initials

            // A login is rejected as soon as any existing staff resolves from it.
            if (_entityContext.GetStaffByUserId(request.Login) != null)
            {
                throw new ArgumentOutOfRangeException("Login", "Staff login already exist. Must choose a different login.");
            }

            // Zero in StaffTitleId or DepartmentId means none and skips the lookup; a nonzero id
            // must resolve to an existing record.
            if (request.StaffTitleId != 0 && _entityContext.GetPosition(request.StaffTitleId) == null)
            {
                throw new ArgumentOutOfRangeException("request", "Position does not exist");
            }

            if (request.DepartmentId != 0 && _entityContext.GetDepartment(request.DepartmentId) == null)
            {
                throw new ArgumentOutOfRangeException("request", "Department does not exist");
            }

            if (_entityContext.GetStaffRightsGroup(request.RightsGroupId) == null)
            {
                throw new ArgumentOutOfRangeException("request", "Staff Group does not exist");
            }

            // Initials clash only with returned records not marked deleted; the request's own
            // staff guid is passed to the lookup along with the initials.
            if (_entityContext.GetStaffOtherByInitials(request.StaffGuid, request.StaffInitial).Any(ss => ss.Deleted == false))
            {
                throw new ArgumentOutOfRangeException("request", "Staff Initials all ready exist");
            }

            #endregion

            #region validation based on system values

            // The staff guid and the created-by guid must be set and non-empty, since both are
            // written into the new rows.
            if (request.StaffGuid == null || request.StaffGuid.IsEmptyGuid)
            {
                throw new ArgumentOutOfRangeException("request", "Staff Guid must be set");
            }

            if (request.CreatedBy == null || request.CreatedBy.IsEmptyGuid)
            {
                throw new ArgumentOutOfRangeException("request", "Staff createdby must have a value");
            }

            #endregion
            
            if (request.MachineName != null && request.MachineName.Length > 255)
            { 
                throw new ArgumentOutOfRangeException("MachineName", "Staff Machine Name cannot exceed 255 characters"); 
            } 
              
            if (request.PersonalTitle != null && request.PersonalTitle.Length > 8) 
            { 
                throw new ArgumentOutOfRangeException("PersonalTitle", "Staff Personal Title cannot exceed 8 characters"); 
            }

            if (_entityContext.GetStaffRightsGroup(request.RightsGroupId) == null)
            {
                throw new ArgumentOutOfRangeException("RightsGroupId", "Requested Rights Group does not exist");
            }

            #region check for licensing

            // Free seats are the owned count minus the Workpaper Management licenses whose
            // Unassigned flag is false. With 10 owned and 10 assigned, 10 - 10 = 0 and the request
            // fails, while 9 assigned leaves 1 and passes. The check runs before any write,
            // whereas AssignEngagementLicense runs only after the row exists.
            var wmLicenseType = _entityContext.GetLicenseType(LicenseTypeGuidConstants.WorkpaperManagement);
            var licenceOwned = wmLicenseType.LicenseCount;
            var licenesUsed = _entityContext.GetAllLicenses().Count(l => l.LicenseType == wmLicenseType && l.Unassigned == false);

            if (licenceOwned - licenesUsed <= 0)
            {
                throw new Exception("There are no more licenses available to create a new staff member");
            }

            #endregion
        }
    }
}
