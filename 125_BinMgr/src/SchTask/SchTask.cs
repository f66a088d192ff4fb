// The bin maintenance schedule that BinDatabase reads and changes (SchTask.CBinMaintenanceSchTask); its source is
// not in the tree. The schedule is the office server's bin maintenance task, which 148's task scheduler client
// reads and moves through the server's socket service: the central task for a central file room, the local one
// otherwise (148's ScheduledTask list).
using System;
using System.Linq;
using Galdalin.Engagement.BL.Features.TaskScheduler;
using Galdalin.Engagement.BL.Features.TaskScheduler.Models;
using Galdalin.Engagement.Data.Enums;

namespace SchTask
{
    public class CBinMaintenanceSchTask
    {
        private readonly ITaskSchedulerClientFactory _clientFactory = new TaskSchedulerClientFactory();

        private static string TaskName
        {
            get
            {
                var fileRoom = BinMgr.MainWindow.m_bCFR ? FileRoom.Central : FileRoom.Local;
                return Constants.ScheduledTasks.Values.First(t => t.FileRoom == fileRoom).Name;
            }
        }

        /// <summary>The task's start time, or null when the task has no trigger.</summary>
        public DateTime? GetSchTime(string serverName, FileRoom fileRoom)
        {
            using (var client = _clientFactory.TaskSchedulerClient(serverName))
            {
                var properties = client.GetTaskProperties(new GetTaskPropertiesCommandModel { ServerName = serverName, FileRoom = fileRoom, TaskName = TaskName });
                return properties?.Trigger?.StartBoundry;
            }
        }

        /// <summary>Moves the task's start to the given time of day.</summary>
        public void ChangeTime(string startTime, string serverName, FileRoom fileRoom)
        {
            using (var client = _clientFactory.TaskSchedulerClient(serverName))
            {
                client.UpdateStartTime(new UpdateStartTimeCommandModel { NewStartTime = DateTime.Parse(startTime), ServerName = serverName, FileRoom = fileRoom, TaskName = TaskName });
            }
        }
    }
}
