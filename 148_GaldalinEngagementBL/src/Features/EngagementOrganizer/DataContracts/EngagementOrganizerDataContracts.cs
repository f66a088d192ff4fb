/*
 * Declares data-transfer shapes with no logic beyond list setup. A binder structure is modelled as
 * tabs that hold workpapers and child tabs. A separate request carries the identifiers and numeric
 * result of an insert. The remaining [DataContract] classes expose public fields that are
 * serialized under their own names.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer.DataContracts
{
    public class EngagementOrganizerSetBinderStructureTabDto
    {
        /// <summary>
        /// Both lists start empty, so code can add children to a new tab without null checks; the
        /// setters are public, so a caller can still assign null.
        /// </summary>
        public EngagementOrganizerSetBinderStructureTabDto()
        {
            Tabs = new List<EngagementOrganizerSetBinderStructureTabDto>();
            WorkPapers = new List<EngagementOrganizerSetBinderStructureWorkpaperDto>();
        }

        public Guid Uid { get; set; }

        public string Index { get; set; }
        public string Name { get; set; }
         
        public List<EngagementOrganizerSetBinderStructureWorkpaperDto> WorkPapers { get; set; }
        /// <summary>
        /// Tabs nest to any depth through this self-referencing list, and each level holds its own
        /// workpapers.
        /// </summary>
        public List<EngagementOrganizerSetBinderStructureTabDto> Tabs { get; set; }
    }

    public class EngagementOrganizerSetBinderStructureWorkpaperDto
    {
        public Guid Uid { get; set; }

        public string Index { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }

    public class EngagementOrganizerSetInsertResultRequestDto
    {
        public Guid OrganizerUid { get; set; }

        public Guid SagaUid { get; set; }

        public Guid GaldalinFirmUid { get; set; }

        public Guid GaldalinUserId { get; set; }

        public Guid BinderUid { get; set; }

        public Guid AttachmentUid { get; set; }

        public int ResultId { get; set; }

        public string ResultMessage { get; set; }
    }

    /// <summary>
    /// Each [DataMember] has no Name, so the field name itself is the serialized name; renaming
    /// access_token or key changes the payload.
    /// </summary>
    [DataContract]
    public class EngagementOrganizerAuthenticationResponseDto
    {
        [DataMember]
        public string access_token;
        [DataMember]
        public string key;
    }

    [DataContract]
    class EngagementOrganizerWebApiResponseDto
    {
        [DataMember]
        public string StatusCode;
        [DataMember]
        public string StatusMessage;
    }

    [DataContract]
    public class EngagementOrganizerRegisterFirmRequestDto
    {
        [DataMember]
        public string firmAccountNumber;
        [DataMember]
        public string firmGuid;
        [DataMember]
        public string firmName;
        /// <summary>
        /// FirmWebSite is capitalised unlike its siblings; since names are serialized as written,
        /// that casing is part of the contract.
        /// </summary>
        [DataMember]
        public string FirmWebSite;
        [DataMember]
        public string signature;
    }

    [DataContract]
    public class EngagementOrganizerRegisterFirmUserRequestDto
    {
        [DataMember]
        public string email;
        [DataMember]
        public string loginName;
        [DataMember]
        public string firmUniqueId;
        [DataMember]
        public string firstName;
        [DataMember]
        public string lastName;
        [DataMember]
        public string initials;
        [DataMember]
        public string phoneNumber;
        [DataMember]
        public string userGuid;
    }

    [DataContract]
    public class EngagementOrganizerRegisterOrganizerRequestDto
    {
        [DataMember]
        public string binderGuid;
        [DataMember]
        public string binderId;
        [DataMember]
        public string binderName;
        /// <summary>
        /// Sent as a string, so this class enforces no date format.
        /// </summary>
        [DataMember]
        public string binderPEDate;
        [DataMember]
        public string contactFirstName;
        [DataMember]
        public string contactLastName;
        [DataMember]
        public string emailId;
        [DataMember]
        public string firmUserUniqueId;
        [DataMember]
        public string name;
        /// <summary>
        /// GUIDs and ids are plain strings here, so nothing checks that they parse.
        /// </summary>
        [DataMember]
        public string organizerGuid;
        [DataMember]
        public string organizerId;
    }
}
