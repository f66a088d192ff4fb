/*
 * Status of a scheduled job: enabled and deleted flags plus its scheduled UTC time as text.
 */
using System;

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
    public class ScheduledTaskStatusResult
    {
        public bool bJobEnabled { get; set; }

        public bool bJobDeleted { get; set; }

        public string SchTimeUTC { get; set; } = String.Empty;
    }
}
