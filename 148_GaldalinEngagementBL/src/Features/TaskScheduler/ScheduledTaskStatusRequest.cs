using Galdalin.Engagement.BL.Features.TaskScheduler.Enums;
using Galdalin.Engagement.BL.Features.TaskScheduler.Models;

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
    /// <summary>
    /// Defines all bin maintenance scheduler features
    /// </summary>
    public class ScheduledTaskStatusRequest
    {
        /// <summary>
        /// ScheduledTaskType defaults to the enum's zero value, which must be a key in
        /// Constants.ScheduledTasks.
        /// </summary>
        private ScheduledTaskType _scheduledTaskType;
        /// <summary>
        /// Gets or sets the scheduled task type.
        /// </summary>
        /// <value>
        /// The scheduled task type.
        /// </value>
        public ScheduledTaskType ScheduledTaskType
        {
            get => _scheduledTaskType;
            set => _scheduledTaskType = value;
        }

        private string _serverName;
        /// <summary>
        /// Gets or sets the name of the server.
        /// </summary>
        /// <value>
        /// The name of the server.
        /// </value>
        public string ServerName
        {
            get => _serverName;
            set => _serverName = value;
        }

        private ScheduledTaskStatusResult _result;
        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>
        /// The result.
        /// </value>
        public ScheduledTaskStatusResult Result
        {
            get => _result;
            set => _result = value;
        }

        public ScheduledTaskStatusRequest()
        {
             // ServerName starts empty, so a request that never sets it fails validation in the
             // handler.
             _serverName = string.Empty;
            // Result is created here so the handler can write to it without a null check; the
            // caller reads the status from it after Handle returns.
            _result = new ScheduledTaskStatusResult();
        }
    }
}
