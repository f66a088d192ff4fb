using System;
using System.Data.SqlClient;

using Galdalin.CommonLibrary;
using Galdalin.Engagement.Data;



namespace BinMaintenanceMgr
{
    /// <summary>
    /// BR:3B9C431538EC48FC843F40BC859FCB13
    /// 
    ///  Purpose:       Type of Operation performed on databases
    /// </summary>
    public enum OperationType
    {
        /// <summary>
        /// Selects both the registry value name and the default timeout in GetCommandTimeOut.
        /// </summary>
        StatsUpdate,
        IndexRebuild
    }

    
    /// <summary>
    /// SCHTask
    /// 
    /// Records the details of the SchTask table.
    /// 
    /// </summary>
    struct SchTask
    {
        public int   InstanceID;
        public int   TaskID;
        public int   Status;
        public String Message;
        public DateTime StartTime;
        public DateTime EndTime;
    }
}
