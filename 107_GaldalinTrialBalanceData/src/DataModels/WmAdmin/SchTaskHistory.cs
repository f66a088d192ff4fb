/*
 * Carries seven values for one record as a mutable object. Each property returns or stores its own
 * backing field directly, with no validation and no link between properties, so nothing depends on
 * the order in which they are set.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class SchTaskHistory
    {
        private Int32 instanceId;
        private Int32 taskId;
        /// <summary>
        /// Status (Int32) and State (Int16) are independent fields, and setting one never changes
        /// the other.
        /// </summary>
        private Int32 status;
        /// <summary>
        /// Message is null until it is set.
        /// </summary>
        private string message;
        /// <summary>
        /// StartTime and EndTime are not compared, so an EndTime earlier than StartTime is stored
        /// as given. Either one reads as DateTime.MinValue if it is never assigned.
        /// </summary>
        private DateTime startTime;
        private DateTime endTime;
        private Int16 state;

        public Int32 InstanceID
        {
            get
            {
                return instanceId;
            }
            set
            {
                instanceId = value;
            }
        }

        public Int32 TaskID
        {
            get
            {
                return taskId;
            }
            set
            {
                taskId = value;
            }
        }

        public Int32 Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        public DateTime StartTime
        {
            get
            {
                return startTime;
            }
            set
            {
                startTime = value;
            }
        }

        public DateTime EndTime
        {
            get
            {
                return endTime;
            }
            set
            {
                endTime = value;
            }
        }

        public Int16 State
        {
            get
            {
                return state;
            }
            set
            {
                state = value;
            }
        }
    }
}
