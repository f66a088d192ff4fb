/*
 * Plain data holder with no behavior that pairs an organizer identifier with a saga identifier; an
 * unset Guid stays Guid.Empty.
 */
using System;
using Galdalin.CommonLibrary.Standard.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer.DataContracts
{
    public class EngagementOrganizerGetSetBinderStructureRequestDto
    {
        public Guid OrganizerUid { get; set; }
        public Guid SagaUid { get; set; }
    }
}
