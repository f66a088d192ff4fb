/*
 * Carries three Guid values, for organizer, saga and attachment, for an attachment insert request.
 */
using System;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer
{
    public class EngagementOrganizerInsertAttachmentRequest
    {
        public Guid OrganizerGuid { get; set; }

        public Guid SagaGuid { get; set; }

        public Guid AttachmentGuid { get; set; }
    }
}
