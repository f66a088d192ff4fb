namespace CommonLib
{
    /// <summary>
    /// The scheduled-task numbers that 137 (DCDScheduledReport) writes to the task history
    /// (USP_Admin_SchTaskHistoryIns/Upd). No part declares CommonUtil; only the members 137 calls.
    /// </summary>
    public class CommonUtil
    {
        /// <summary>
        /// The tree never numbers CreateDCDReport: the admin task ids it gives are 1, 2, 4, 5 (048's bin maintenance
        /// tasks) and 11 (148's licence update); 3 collides with none.
        /// </summary>
        public enum eTaskID
        {
            CreateDCDReport = 3
        }

        /// <summary>
        /// @i_Status of the task history: the numbers 048 (success 0, failure 1) and 148 (Succeeded 0, Failed 1) write.
        /// </summary>
        public enum eSchTaskStatus
        {
            Succeeded = 0,
            Error = 1
        }

        /// <summary>
        /// @i_State of the task history: 0 while the task runs, 1 once it is done (048 and 148's
        /// ScheduledTaskRunningState).
        /// </summary>
        public enum eSchTaskState
        {
            Incomplete = 0,
            Completed = 1
        }
    }
}
