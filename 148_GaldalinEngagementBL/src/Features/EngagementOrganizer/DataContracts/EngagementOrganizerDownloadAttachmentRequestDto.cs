/*
 * Carries the organizer, saga, attachment, binder, firm and user Guids that identify an attachment
 * to download.
 */
using System;

namespace Galdalin.Engagement.BL.Features.EngagementOrganizer.DataContracts
{
	public class EngagementOrganizerDownloadAttachmentRequestDto
	{
		public Guid OrganizerUid { get; set; }
		public Guid SagaUid { get; set; }
		public Guid AttachmentUid { get; set; }
		public Guid GaldalinFirmUid { get; set; }
		public Guid GaldalinUserId { get; set; }
		public Guid BinderUid { get; set; }
	}
}
