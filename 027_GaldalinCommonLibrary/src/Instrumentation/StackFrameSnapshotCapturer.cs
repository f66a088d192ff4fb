/*
 * Captures method, file name and line number of call-stack frames into plain snapshots, either a
 * single frame or a run of consecutive frames.
 */
#region using

using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using PostSharp.Patterns.Diagnostics;


#endregion

namespace Galdalin.CommonLibrary.Instrumentation
{
	public class StackFrameSnapshot
	{
		public int FileLineNumber { get; set; }

		public string FileName { get; set; }

		public MethodBase MethodBase { get; set; }
	}

	public static class StackFrameSnapshotCapturer
	{
		[Log]
		public static StackFrameSnapshot[] Capture(int skipFrames, int depth)
		{
			var sfsList = new List<StackFrameSnapshot>();
			// The +1 skips this overload's own frame. Each loop pass raises skipFrames to step one
			// frame further up. The loop stops at depth snapshots or at a null one.
			var sfs = Capture(skipFrames + 1);
			for (; sfs != null && depth-- > 0; sfs = Capture(skipFrames + 1))
			{
				sfsList.Add(sfs);
				skipFrames += 1;
			}
			return sfsList.ToArray();
		}

		[Log]
		public static StackFrameSnapshot Capture(int skipFrames)
		{
			StackFrameSnapshot sfs;
			try
			{
				// The +1 skips this method's frame; true requests file and line information.
				sfs = Capture(new StackFrame(skipFrames + 1, true));
			}
			catch
			{
				sfs = null;
			}

			return sfs;
		}

		[Log]
		public static StackFrameSnapshot Capture(StackFrame frame)
		{
			StackFrameSnapshot sfs;
			try
			{
				sfs = new StackFrameSnapshot
				{
					MethodBase = frame.GetMethod(),
					FileName = frame.GetFileName(),
					FileLineNumber = frame.GetFileLineNumber()
				};
			}
			catch
			{
				sfs = null;
			}

			return sfs;
		}
	}
}
