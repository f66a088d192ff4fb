using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32.TaskScheduler;

namespace Galdalin.CommonLibrary.Task_Scheduler
{
    /// <summary>
    /// Each method opens and disposes its own TaskService, so no connection or COM object outlives
    /// a call and instances hold no state.
    /// </summary>
    public class GaldalinTaskScheduler
    {
        /// <summary>
        /// Triggers are added in list order; an empty list registers a task with no triggers.
        /// Registration goes through the private overload, which also creates the folder when
        /// missing.
        /// </summary>
        public void CreateTask(string taskName, string taskFolderName, string description, List<Trigger> triggers, Microsoft.Win32.TaskScheduler.Action action)
        {
            using (TaskService taskService = new TaskService())
            {
                using (TaskDefinition def = taskService.NewTask())
                {
                    def.RegistrationInfo.Description = description;

                    foreach (Trigger trigger in triggers)
                    {
                        def.Triggers.Add(trigger);
                    }

                    def.Actions.Add(action);

                    // Called inside both usings because the definition belongs to this TaskService
                    // and is disposed when the block ends.
                    CreateTask(taskName, taskFolderName, def);
                }
            }
        }

        /// <summary>
        /// Creates a task based on a created provided task definition.
        /// </summary>
        /// <param name="taskName">Desired name of the task</param>
        /// <param name="taskFolderName">The folder in which the task is placed</param>
        /// <param name="definition">Defined the task definition.</param>
        private void CreateTask(string taskName, string taskFolderName, TaskDefinition definition)
        {
            using (TaskService taskService = new TaskService())
            {
                // Creates the folder, with parent folders, before registering, so a new folder
                // name never makes registration fail.
                if (taskService.GetFolder(taskFolderName) == null)
                {
                    taskService.RootFolder.CreateFolder(taskFolderName, null, true);
                }

                // Checked again so registration runs only if the folder now exists; if creation
                // silently failed, the task is not registered and no error is raised.
                if (taskService.GetFolder(taskFolderName) != null)
                {
                    // The task path is folder plus name, so "Jobs" and "Nightly" give
                    // "Jobs\Nightly". An existing task at that path is replaced, which
                    // UpdateTaskStartTime relies on.
                    taskService.RootFolder.RegisterTaskDefinition(Path.Combine(taskFolderName, taskName), definition);
                }
            }
        }
        /// <summary>
        /// Retreives the task scheulder tasks properties data for a specified task
        /// </summary>
        /// <param name="taskName">The task name of the task</param>
        /// <param name="taskFolderName">The folder in which the task is located</param>
        /// <returns>The properties description of the task which was provided</returns>
        public GaldalinTaskProperties GetTaskProperties(string taskName, string taskFolderName = "")
        {
            using (TaskService taskService = new TaskService())
            {
                using (TaskFolder folder = taskService.GetFolder(taskFolderName))
                {
                    // Name match ignores case here, unlike TaskExistInFolder, which compares
                    // exactly.
                    using (Task task = folder.Tasks.FirstOrDefault(n => n.Name.Equals(taskName, StringComparison.CurrentCultureIgnoreCase)))
                    {
                        if (task == null)
                        {
                            throw new Exception($"Task: {taskName} was not found");
                        }

                        RegistrationInfo registrationInfo = new RegistrationInfo()
                        {
                            Date = task.Definition.RegistrationInfo.Date,
                            Description = task.Definition.RegistrationInfo.Description,
                            Uri = task.Definition.RegistrationInfo.URI
                        };

                        Settings settings = new Settings()
                        {
                            DisallowStartIfOnBatteries = task.Definition.Settings.DisallowStartIfOnBatteries,
                            StopIfGoingOnBatteries = task.Definition.Settings.StopIfGoingOnBatteries,
                            MultipleInstancesPolicy = task.Definition.Settings.MultipleInstances
                        };

                        // Only the first trigger is reported; a task with several triggers loses
                        // the rest. A task with no triggers yields null, and the trigger data is
                        // then left at its default.
                        var trigger = task.Definition.Triggers.FirstOrDefault();

                        TriggerModel triggerModlel = trigger == null ? default(TriggerModel) : new TriggerModel()
                        {
                            Enabled = trigger.Enabled,
                            EndBoundry = trigger.EndBoundary,
                            ExecutionTimeLimit = trigger.ExecutionTimeLimit,
                            Id = trigger.Id,
                            StartBoundry = trigger.StartBoundary,
                            TriggerType = trigger.TriggerType
                        };

                        GaldalinTaskProperties properties = new GaldalinTaskProperties()
                        {
                            RegistrationInfo = registrationInfo,
                            State = (State)task.State,
                            Settings = settings,
                            Trigger = triggerModlel,
                            HostName = Environment.MachineName,
                            TaskName = task.Name,
                            NextRunTime = task.NextRunTime,
                            LastRunTime = task.LastRunTime,
                            StartDateTime = trigger == null ? default(DateTime) : trigger.StartBoundary,
                            RunAsUser = task.Definition.Principal.UserId
                        };

                        return properties;
                    }
                }
            }
        }
        /// <summary>
        /// Updates the starttime of a provided task by updating the trigger of the task
        /// </summary>
        /// <param name="taskName">The task of the task which needs to be updated</param>
        /// <param name="taskFolderName">The folder in which the task is placed</param>
        /// <param name="newStartTime">The new start time for the task</param>
        public void UpdateTaskStartTime(string taskName, string taskFolderName, DateTime newStartTime)
        {
            using (TaskService taskService = new TaskService())
            {
                using (TaskFolder folder = taskService.GetFolder(taskFolderName))
                {
                    using (Task task = folder.Tasks.FirstOrDefault(n => n.Name.Equals(taskName, StringComparison.CurrentCultureIgnoreCase)))
                    {
                        if (task == null)
                        {
                            throw new Exception($"Task: {taskName} was not found");
                        }

                        // Only the first trigger is moved; First() throws when the task has no
                        // triggers.
                        task.Definition.Triggers.First().StartBoundary = newStartTime;
                        // Re-registers the edited definition under the same folder and name,
                        // overwriting the stored task so the change persists.
                        CreateTask(taskName, taskFolderName, task.Definition);
                    }
                }
            }
        }
        /// <summary>
        /// Deletes a provided task from the provided task folder
        /// </summary>
        /// <param name="taskName">The name of the task to be deleted</param>
        /// <param name="taskFolderName">The folder in which the task is located</param>
        public void DeleteTask(string taskName, string taskFolderName)
        {
            using (TaskService taskService = new TaskService())
            {
                using (TaskFolder folder = taskService.GetFolder(taskFolderName))
                {
                    if (folder == null)
                    {
                        throw new Exception($"Task folder: {taskFolderName} was not found");
                    }

                    // The full path is built from the folder's own Path, so the delete is
                    // addressed from the root. The true flag suppresses the error when the task is
                    // not there.
                    taskService.RootFolder.DeleteTask(Path.Combine(folder.Path, taskName), true);
                }
            }
        }
        /// <summary>
        /// Check if a provided task exists in the provided task folder
        /// </summary>
        /// <param name="taskName">The name of the task to look for</param>
        /// <param name="taskFolderName">Folder to search in</param>
        /// <returns>Determines if the task exsits in the provided task folder</returns>
        public bool TaskExistInFolder(string taskName, string taskFolderName = "")
        {
            using (TaskService taskService = new TaskService())
            {
                using (TaskFolder folder = taskService.GetFolder(taskFolderName))
                {
                    if (folder == null)
                    {
                        throw new Exception($"Task folder: {taskFolderName} was not found");
                    }

                    // Exact, case-sensitive comparison: "nightly" is not found when the task is
                    // "Nightly", although GetTaskProperties would find it.
                    return folder.Tasks.Any(n => n.Name.Equals(taskName));
                }
            }
        }
        /// <summary>
        /// Gets a list of task paths to which a task exsists in task scheduler
        /// </summary>
        /// <param name="taskName">The task name to find the path locations from</param>
        /// <returns>A list of paths in which the task exsits in</returns>
        public List<string> TaskLocations(string taskName)
        {
            using (TaskService taskService = new TaskService())
            {
                // This first filter ignores case and only decides whether the result is null or a
                // list.
                var allTasks = taskService.AllTasks.Where(n => n.Name.Equals(taskName, StringComparison.CurrentCultureIgnoreCase)).ToList();
                    
                if (allTasks.Any())
                {
                    // The second filter is case-sensitive, so a case-only match returns an empty
                    // list rather than null. Callers must handle both null and empty.
                    return allTasks.Where(n => n.Name == taskName).Select(p => p.Path).ToList();
                }

                // Null, not an empty list, when no task in any folder matches.
                return null;
            }
        }
        /// <summary>
        /// Gets a list of tasks from the provided task folder
        /// </summary>
        /// <param name="taskFolderName">The task folder to get all tasks from</param>
        /// <returns>A list of tasks which exist under the provided task folder</returns>
        public List<Task> AllTask(string taskFolderName)
        {
            using (TaskService taskService = new TaskService())
            {
                using (TaskFolder folder = taskService.GetFolder(taskFolderName))
                {
                    if (folder == null)
                    {
                        throw new Exception($"Task folder: {taskFolderName} was not found");
                    }
                    // An empty folder yields null rather than an empty list. The returned tasks
                    // come from a TaskService that is disposed on return.
                    return folder.Tasks.Count > 0 ? folder.Tasks.ToList() : null;
                }
            }
        }
        /// <summary>
        /// creates a task folder based on the provided task folder name
        /// </summary>
        /// <param name="taskFolderName">the folder name for which the task folder must be created as</param>
        public void CreateTaskFolder(string taskFolderName)
        {
            using (TaskService taskService = new TaskService())
            {
                // Idempotent: an existing folder is left alone, and missing parent folders are
                // created.
                if (taskService.GetFolder(taskFolderName) == null)
                {
                    taskService.RootFolder.CreateFolder(taskFolderName, null, true);
                }
            }
        }
        /// <summary>
        /// Deletes a task folder based on the provided task folder name
        /// </summary>
        /// <param name="taskFolderName">The folder to be deleted</param>
        public void DeleteTaskFolder(string taskFolderName)
        {
            using (TaskService taskService = new TaskService())
            {
                // No-op when the folder is missing. The true flag is passed through to
                // DeleteFolder.
                if (taskService.GetFolder(taskFolderName) != null)
                {
                    taskService.RootFolder.DeleteFolder(taskFolderName, true);
                }
            }
        }
        /// <summary>
        /// Determines if a task folder exists based on the provided task folder name
        /// </summary>
        /// <param name="taskFolderName">The name of the folder to search for</param>
        /// <returns>A boolean value indicating if the folder exsits or not</returns>
        public bool TaskFolderExist(string taskFolderName)
        {
            using (TaskService taskService = new TaskService())
            {
                return taskService.GetFolder(taskFolderName) != null;
            }
        }
        /// <summary>
        /// Gets a list of task schedulers task folders based on the provided root
        /// </summary>
        /// <param name="root">The root folder in which all task folders are placed in</param>
        /// <returns>A list indicating all the task folders found</returns>
        public List<TaskFolder> AllTaskFolders(string root = "")
        {
            using (TaskService taskService = new TaskService())
            {
                // An empty root means the root folder.
                using (TaskFolder folder = taskService.GetFolder(root))
                {
                    // Returns null when there are no subfolders. The folder objects outlive the
                    // TaskService that produced them.
                    return folder.SubFolders.Any() ? folder.SubFolders.ToList() : null;
                }
            }
        }
    }
}
