/*
 * Captures a process's Id and start time as nullable values so two captures can be compared; both
 * stay null when built with no process or a null one.
 */
using System;
using System.Diagnostics;

namespace Galdalin.TrialBalance.Infrastructure
{
	public class ProcessSignature 
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private int? _pid;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)] private DateTime? _startTime;

	    public ProcessSignature()
	    {
	    }

	    public ProcessSignature(Process process)
	    {
	        if (process != null)
	        {
	            Pid = process.Id;
	            StartTime = process.StartTime;
	        }
	    }

	    public int? Pid
	    {
	        get { return _pid; }
	        private set { _pid = value; }
	    }

	    public DateTime? StartTime
	    {
	        get { return _startTime; }
	        private set { _startTime = value; }
	    }

	    public override string ToString()
	    {
	        return "Pid=" + Pid + " StartTime=" + StartTime;
	    }

		public bool Equals(ProcessSignature other)
        {
            // Nullable == yields true when both sides are null, so two empty signatures count as
            // equal.
            return other != null && Pid == other.Pid && StartTime == other.StartTime;
		}
	}
}
