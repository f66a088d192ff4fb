using System;
using System.Collections.Generic;

namespace Galdalin.TorreZa.DataAccess
{
    public class WorkpaperRowRFInfo
    {
        /// <summary>
        /// ID starts as an empty string, but Guid stays null.
        /// </summary>
        public WorkpaperRowRFInfo() 
        { 
            ID = string.Empty;
            WorkpaperCellRFInfos = new Dictionary<string, WorkpaperCellRFInfo>();
        }
        public WorkpaperRowRFInfo(string id, string guid) 
        { 
            ID = id;
            Guid = guid;
            WorkpaperCellRFInfos = new Dictionary<string, WorkpaperCellRFInfo>();
        }
        public WorkpaperRowRFInfo(string id, string guid, Dictionary<string, WorkpaperCellRFInfo> workpaperCellRFInfos)
        {
            ID = id;
            Guid = guid;
            // The caller's dictionary is stored by reference, not copied, so later changes by the
            // caller show through. Null is accepted.
            WorkpaperCellRFInfos = workpaperCellRFInfos;
        }

        public string ID { get; set; }
        public string Guid { get; set; }

        /// <summary>
        /// Key is a workpaper cell ID (string), and the value is the associated row
        /// reconcile failure information, such as bootstrap ID, row GUID, etc.
        /// </summary>
        public Dictionary<string, WorkpaperCellRFInfo> WorkpaperCellRFInfos { get; set; }
    }
}
