/*
 * Describes one scheduled task: its type, name, file room (all files by default) and the subtasks
 * whose history results the handler fills in.
 */
using System.Collections.Generic;
using Galdalin.Engagement.BL.Features.TaskScheduler.Enums;
using Galdalin.Engagement.Data.Enums;

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
    public class ScheduledTask
    {
        public ScheduledTaskType Type { get; set; }

        public string Name { get; set; } = string.Empty;

        public FileRoom FileRoom { get; set; } = FileRoom.AllFiles;

        public List<ScheduledTaskSubTask> SubTasks { get; set; } = new List<ScheduledTaskSubTask>();
    }
}
