/*
 * Plain data holder with no behavior that groups organizer, saga, attachment, firm, user, binder
 * and tab identifiers with work paper text fields and a file name.
 */
using System;
using Galdalin.CommonLibrary.Standard.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer.DataContracts
{
    public class EngagementOrganizerInsertAttachementRequestDto
    {
        public Guid OrganizerUid { get; set; }
        public Guid SagaUid { get; set; }
        public Guid AttachmentUid { get; set; }
        public Guid GaldalinFirmUid { get; set; }
        public Guid GaldalinUserUid { get; set; }
        public Guid GaldalinBinderUid { get; set; }
        public Guid TabUid { get; set; }
        /// <summary>
        /// This is the only nullable identifier here, so an absent value is null rather than
        /// Guid.Empty.
        /// </summary>
        public Guid? ReplaceWorkPaperUid { get; set; }
        public string WorkPaperIndex { get; set; }
        public string WorkPaperName { get; set; }
        public string RollForwardType { get; set; }
        public string FileName { get; set; }
    }
}
