/*
 * Maps each ScheduledTaskType to one shared ScheduledTask definition giving its name, file room
 * and ordered subtasks, and it is the only source of these definitions.
 * ScheduledTaskStatusRequestHandler looks an entry up with the dictionary indexer, so a type with
 * no entry here throws KeyNotFoundException. It then sends the entry's Name and FileRoom to the
 * task scheduler client to find the installed task. Changing a Name therefore changes which
 * installed task is queried. All callers share these same instances, so editing an entry at run
 * time affects every later lookup.
 */
using System.Collections.Generic;
using Galdalin.Engagement.Data.Enums;
using Galdalin.Engagement.BL.Features.TaskScheduler.Enums;
using Galdalin.Engagement.BL.Features.TaskScheduler.Models;

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
    /// <summary>
    /// This class defines global constants
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// This is put here because it's only used locally
        /// </summary>
        public static readonly Dictionary<ScheduledTaskType, ScheduledTask> ScheduledTasks = new Dictionary<ScheduledTaskType, ScheduledTask>()
        {
            {
                ScheduledTaskType.CentralBinMaintenance,
                new ScheduledTask()
                {
                    Type = ScheduledTaskType.CentralBinMaintenance,
                    Name = "Central Bin Maintenance",
                    FileRoom = FileRoom.Central,
                    SubTasks = new List<ScheduledTaskSubTask>()
                    {
                        new ScheduledTaskSubTask()
                        {
                            // The central task has four subtasks. Its first two match the local
                            // task's list by id and name, and backup status and admin and KC space
                            // checks come after them.
                            SubTaskId = ScheduledTaskSubTaskId.CheckBinDatabaseSpaceUsage,
                            Name = "Check Bin Database Space Usage"
                        },
                        new ScheduledTaskSubTask()
                        {
                            SubTaskId = ScheduledTaskSubTaskId.UpdateBinDatabaseStatistics,
                            Name = "Update Bin Database Statistics"
                        },
                        new ScheduledTaskSubTask()
                        {
                            SubTaskId = ScheduledTaskSubTaskId.CheckLatestDatabaseBackupStatus,
                            Name = "Check Latest Database Backup Status"
                        },
                        new ScheduledTaskSubTask()
                        {
                            SubTaskId = ScheduledTaskSubTaskId.CheckAdminAndKcDatabaseSpaceUsage,
                            Name = "Check Admin and KC Database Space Usage"
                        },
                    }
                }
            },
            {
                ScheduledTaskType.LocalBinMaintenance,
                new ScheduledTask()
                {
                    Type = ScheduledTaskType.LocalBinMaintenance,
                    Name = "Local Bin Maintenance",
                    FileRoom = FileRoom.Local,
                    SubTasks = new List<ScheduledTaskSubTask>()
                    {
                        new ScheduledTaskSubTask()
                        {
                            // The local task reuses the first two central subtask ids with
                            // identical names but in separate objects. Editing one list does not
                            // change the other.
                            SubTaskId = ScheduledTaskSubTaskId.CheckBinDatabaseSpaceUsage,
                            Name = "Check Bin Database Space Usage"
                        },
                        new ScheduledTaskSubTask()
                        {
                            SubTaskId = ScheduledTaskSubTaskId.UpdateBinDatabaseStatistics,
                            Name = "Update Bin Database Statistics"
                        }
                    }
                }
            },
            {
                ScheduledTaskType.LicenseUpdate,
                new ScheduledTask()
                {
                    Type = ScheduledTaskType.LicenseUpdate,
                    Name = "GaldalinEngagementLTUpdate",
                    FileRoom = FileRoom.Central,
                    SubTasks = new List<ScheduledTaskSubTask>()
                    {
                        new ScheduledTaskSubTask()
                        {
                            // This single subtask belongs to a task whose Name breaks the spaced
                            // style of the other entries. The Name still serves as the task name
                            // looked up on the server.
                            SubTaskId = ScheduledTaskSubTaskId.DownloadAndUpdateLicense,
                            Name = "Download and Update License"
                        }
                    }
                }
            }
        };
    }
}
