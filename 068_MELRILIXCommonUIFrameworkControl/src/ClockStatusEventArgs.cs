using System;

namespace MELRILIX.CommonUIFramework.Controls
{
    /// <summary>
    /// Event args for clock status change.
    /// </summary>
    public class ClockStatusEventArgs : EventArgs
    {
        /// <summary>
        /// Workproduct code.
        /// </summary>
        public byte WorkproductCode { get; set; }
        /// <summary>
        /// Clock status.
        /// </summary>
        public byte NewStatus { get; set; }
        /// <summary>
        /// Clock Id.
        /// </summary>
        public Guid ClockId { get; set; }
    }
}
