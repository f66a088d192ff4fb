using Microsoft.Win32.TaskScheduler;
using System;

namespace Galdalin.CommonLibrary.Task_Scheduler
{
    /// <summary>
    /// Plain snapshot of a task's first trigger, filled by GetTaskProperties. Property names keep
    /// the "Boundry" spelling, so callers must use it as written; renaming them breaks every caller
    /// and any serialized form.
    /// </summary>
    public class TriggerModel
    {
        /// <summary>
        ///     boolean value that indicates if trigger is enabled
        /// </summary>
        public bool Enabled { get; set; }

        /// <summary>
        ///     The date and time at which the trigger stops
        /// </summary>
        public DateTime EndBoundry { get; set; }

        /// <summary>
        ///     The time limit for the event to be executed
        /// </summary>
        public TimeSpan ExecutionTimeLimit { get; set; }

        /// <summary>
        ///     item id
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        ///     The date and time at which the trigger starts
        /// </summary>
        public DateTime StartBoundry { get; set; }
        /// <summary>
        ///     trigger type
        /// </summary>
        public TaskTriggerType TriggerType { get; set; }
    }

}
