using System;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Object for data needed for Clock.
    /// </summary>
    public class ClockData : EventArgs
    {
        /// <summary>
        /// Id of client.
        /// </summary>
        public Guid ClientId { get; set; }
        /// <summary>
        /// Id of project.
        /// </summary>
        public Guid ProjectId { get; set; }
        /// <summary>
        /// Id of workstep.
        /// </summary>
        public Guid WorkstepId { get; set; }
        /// <summary>
        /// Id of service code.
        /// </summary>
        public Guid ServiceCodeId { get; set; }
        /// <summary>
        /// Notes.
        /// </summary>
        public string Notes { get; set; }
    }
}
