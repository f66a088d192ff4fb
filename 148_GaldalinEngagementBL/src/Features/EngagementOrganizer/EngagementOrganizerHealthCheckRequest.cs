/*
 * Request object holding one Guid, passed whole to the health-request factory by its handler.
 */
using System;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer
{
    public class EngagementOrganizerHealthCheckRequest
    {
        public Guid Id { get; set; }
    }
}
