/*
 * Identifies an organizer attachment within a saga by three Guids for a get or insert.
 */
using System;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer.DataContracts
{
	public class EngagementOrganizerGetInsertAttachmentRequestDto
	{
		public Guid OrganizerUid { get; set; }
		public Guid SagaUid { get; set; }
		public Guid AttachmentUid { get; set; }
	}
}
