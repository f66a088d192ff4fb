/*
 * Plain property containers describing one scheduled task: its path, host, name, run times and
 * run-as account, plus nested objects for registration details and for settings, including idle
 * behavior.
 */
using System;
using Microsoft.Win32.TaskScheduler;

namespace Galdalin.CommonLibrary.Task_Scheduler
{
    public class GaldalinTaskProperties
    {
        public RegistrationInfo RegistrationInfo { get; set; }
        public Settings Settings { get; set; }
        public TriggerModel Trigger { get; set; }
        public State State { get; set; }
        public string Path { get; set; }
        public string HostName { get; set; }
        public string TaskName { get; set; }
        public DateTime NextRunTime { get; set; }
        public DateTime LastRunTime { get; set; }
        /// <summary>
        /// Nullable, unlike NextRunTime and LastRunTime, so a missing start time is null rather
        /// than DateTime.MinValue.
        /// </summary>
        public DateTime? StartDateTime { get; set; }
        public string RunAsUser { get; set; }
    }

    public class RegistrationInfo
    {
        public DateTime Date { get; set; }
        public string Description { get; set; }
        public string Uri { get; set; }
    }

    public class Settings
    {
        public bool DisallowStartIfOnBatteries { get; set; }
        public bool StopIfGoingOnBatteries { get; set; }
        public TaskInstancesPolicy MultipleInstancesPolicy { get; set; }
        public SettingsIdleSettings IdleSettings { get; set; }
    }

    public class SettingsIdleSettings
    {
        /// <summary>
        /// Both durations are kept as unparsed strings, and nothing here checks their format.
        /// </summary>
        public string Duration { get; set; }
        public string WaitTimeout { get; set; }
        public bool StopOnIdleEnd { get; set; }
        public bool RestartOnIdle { get; set; }
    }
}
