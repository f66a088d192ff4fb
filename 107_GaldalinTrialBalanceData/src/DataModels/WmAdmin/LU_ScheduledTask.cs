/*
 * Holds a scheduled task's identifier and name as two plain properties that store and return
 * assigned values without checks.
 */
using System.Windows.Forms;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class LU_ScheduledTask
    {
		private int _taskid;
		private string _taskname;

        public int TaskID
        {
            get { return _taskid; }
			set {_taskid = value;}
        }

        public string TaskName
        {
            get { return _taskname; }
			set {_taskname = value;}
        }

    }
}
