// The request and response DTOs that 076's API classes and interfaces name and that the tree does not hold (the API's
// other DTOs stand in src/): each with the members its API class reads or fills, typed as the BL requests and entities
// it is copied to or from.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Galdalin.Engagement.API.Staff;
using Galdalin.Engagement.API.Staff.StaffRightsGroup;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.API.Client
{
    /// <summary>
    /// ToString returns Name, so list and combo controls show the client's name (empty text when
    /// Name is null).
    /// </summary>
    public class ClientResponseDto
    {
        public ClientGuid ClientGuid { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Name2 { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Url { get; set; }
        public string PrimaryEmail { get; set; }
        public string SecondaryEmail { get; set; }
        public string FederalId { get; set; }
        public string StateId { get; set; }
        /// <summary>
        /// Only the industry type is nullable. EntityTypeId is 0 when never set.
        /// </summary>
        public short? IndustryTypeId { get; set; }
        public short EntityTypeId { get; set; }
        public StaffGuid CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public StaffGuid LastChangedBy { get; set; }
        public DateTime LastChangedDate { get; set; }

        public override string ToString() => Name;
    }

    /// <summary>Add fills ClientGuid with the new client's id; Update names the client by it.</summary>
    public class ClientRequestDto
    {
        public ClientGuid ClientGuid { get; set; }
        /// <summary>
        /// Present on the request only. The response carries no file room.
        /// </summary>
        public FileRoomGuid FileRoomGuid { get; set; }
        public string Id { get; set; }
        public string Name { get; set; }
        public string Name2 { get; set; }
        public string Address { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
        public string Phone { get; set; }
        public string Fax { get; set; }
        public string Url { get; set; }
        public string PrimaryEmail { get; set; }
        public string SecondaryEmail { get; set; }
        public string FederalId { get; set; }
        public string StateId { get; set; }
        public short? IndustryTypeId { get; set; }
        public short EntityTypeId { get; set; }
    }
}

namespace Galdalin.Engagement.API.Staff
{
    /// <summary>Add fills StaffGuid with the new staff member's id; an empty Password leaves the password unset.</summary>
    public class StaffAddRequestDto
    {
        /// <summary>
        /// A plain Guid here, unlike the StaffGuid-typed members of the response DTOs.
        /// </summary>
        public Guid StaffGuid { get; set; }
        public short? RightsGroupId { get; set; }
        public string PersonalTitle { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string StaffInitial { get; set; }
        public string HomeEmail { get; set; }
        public string WorkeMail { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// Nullable here, while Active on BinderStaffAssignedResponseDto is a plain bool.
        /// </summary>
        public bool? Active { get; set; }
        /// <summary>
        /// Not nullable, so both ids are 0 when the caller leaves them unset.
        /// </summary>
        public short DepartmentId { get; set; }
        public short StaffTitleId { get; set; }
        public string PhoneNumber { get; set; }
        public string MachineName { get; set; }
        public Guid? HomeCfrServer { get; set; }
    }

    /// <summary>Names the staff member to update by StaffGuid; an empty Password keeps the password.</summary>
    public class StaffUpdateRequestDto : StaffAddRequestDto
    {
    }
}

namespace Galdalin.Engagement.API.Staff.StaffRightsGroup
{
    public class StaffRightsGroupResponseDto
    {
        /// <summary>
        /// Short, like RightsGroupId on StaffAddRequestDto.
        /// </summary>
        public short StaffGroupId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public DateTime? LastChangedDate { get; set; }

        /// <summary>
        /// Lets list controls show the group by its name.
        /// </summary>
        public override string ToString() => Name;
    }
}

namespace Galdalin.Engagement.API.Binder
{
    public class BinderStaffAssignedResponseDto
    {
        public StaffGuid StaffGuid { get; set; }
        public string Login { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public string Initials { get; set; }
        public StaffRightsGroupResponseDto StaffGroup { get; set; }
        public StaffDepartmentResponseDto Department { get; set; }
        public StaffTitleResponseDto Position { get; set; }
        public bool IsBuiltIn { get; set; }
        public bool Active { get; set; }
        public bool Deleted { get; set; }
    }

    public class BinderTeamAssignedResponseDto
    {
        public TeamGuid TeamGuid { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool Builtin { get; set; }
        /// <summary>
        /// Null until filled, not an empty list.
        /// </summary>
        public List<BinderStaffAssignedResponseDto> Staff { get; set; }
        public bool Deleted { get; set; }
    }
}

namespace Galdalin.Engagement.API.Workpaper
{
    /// <summary>Workpapers to add to one binder; each gets its CreatedWorkpaperId filled.</summary>
    public class WorkpaperBulkAddRequestDto
    {
        /// <summary>
        /// Both targets are Required for DataAnnotations validation. Workpapers is not, so it may
        /// arrive null.
        /// </summary>
        [Required]
        public FileRoomGuid TargetFileRoomId { get; set; }

        [Required]
        public BinderGuid TargetBinderId { get; set; }

        public List<BulkEditWorkpaper> Workpapers { get; set; }
    }

    public class WorkpaperDeleteRequestDto
    {
        /// <summary>
        /// All three keys are Required: file room, binder and workpaper together name the workpaper
        /// to delete.
        /// </summary>
        [Required]
        public FileRoomGuid FileRoomGuid { get; set; }

        [Required]
        public BinderGuid BinderGuid { get; set; }

        [Required]
        public WorkpaperGuid WorlpaperGuid { get; set; }
    }
}
