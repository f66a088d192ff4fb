/*
 * Carries an organizer guid and a saga guid identifying a binder structure request.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer
{
    public class EngagementOrganizerSetBinderStructureRequest
    {
        public Guid OrganizerGuid { get; set; }
        public Guid SagaGuid { get; set; }
    }
}
