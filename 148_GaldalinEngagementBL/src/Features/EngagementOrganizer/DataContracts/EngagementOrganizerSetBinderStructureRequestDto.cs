/*
 * Plain data holder that carries identifiers and a list of tab entries, plus result fields that
 * can be set on it.
 */
using System;
using System.Collections.Generic;
using Galdalin.CommonLibrary.Standard.Collections.Generic;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer.DataContracts
{
    public class EngagementOrganizerSetBinderStructureRequestDto
    {
        public EngagementOrganizerSetBinderStructureRequestDto()
        {
            // A newly built instance starts with an empty list rather than null, though the public
            // setter can still assign null.
            Tabs = new List<EngagementOrganizerSetBinderStructureTabDto>();
        }

        public Guid OrganizerUid { get; set; }
        public Guid SagaUid { get; set; }
        public Guid GaldalinFirmUid { get; set; }
        public Guid GaldalinUserId { get; set; }
        public Guid BinderUid { get; set; }
        public List<EngagementOrganizerSetBinderStructureTabDto> Tabs { get; set; }

        /// <summary>
        /// ResultId stays 0 and ResultMessage stays null until something assigns them.
        /// </summary>
        public int ResultId { get; set; }
        public string ResultMessage { get; set; }
    }
}
