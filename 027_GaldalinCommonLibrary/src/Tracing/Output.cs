/*
 * Writes trace lines through System.Diagnostics.Trace, each prefixed with the managed thread ID.
 * Lines are indented by the current ScopeTimer nesting depth so they line up with scope entry and
 * exit lines. Every method swallows its own exceptions, so a tracing failure never reaches the
 * caller.
 */
using System.Diagnostics;
using System.Threading;

namespace Galdalin.CommonLibrary.Tracing
{
	[DebuggerStepThrough]
	internal static class Output
	{
		#region Internal Methods
        [DebuggerHidden]
        internal static void OutputLine(string strText)
		{
			try
			{
				// Thread 7 writing "text" produces "[7] text".
				Trace.WriteLine(string.Format("[{0}] {1}", Thread.CurrentThread.ManagedThreadId, strText));
			}
            catch
			{
				// Ignore failures
			}
		}

        [DebuggerHidden]
        internal static void OutputLineWithContext(uint uTraceLevel, string strText, int skipFrames = 0)
        {
            try
            {
                // The indent is the depth plus 2 spaces, followed by 13 spaces of padding, and the
                // text passes through PasswordMgr.MaskPasswords before it is written.
                OutputLine(string.Format("{0}=== {1}{2}: {3}",
                    new string(' ', (int)ScopeTimer.LevelForCurrentThread + 2),
                    new string(' ', 13),
                    Reflector.GetFunctionName(skipFrames + 2, true),
                    PasswordMgr.MaskPasswords(strText)));
            }
            catch
            {
                // Ignore failures
            }            
        }

        [DebuggerHidden]
        internal static void OutputFunctionCall(uint uTraceLevel, string parameters = "", string comment = "", int skipFrames = 0)
        {
            try
            {
                // The ": " separator appears only with a non-empty comment, so parameters "x=1"
                // and no comment end the line with "(x=1)". A null comment is treated as empty.
                OutputLine( string.Format("{0}=== {1}{2}({3}){4}{5}",
                    new string(' ', (int)ScopeTimer.LevelForCurrentThread + 2),
                    new string(' ', 13),
                    Reflector.GetFunctionName(skipFrames+2, true),
                    parameters,
                    !string.IsNullOrEmpty(comment) ? ": " : string.Empty,
                    comment ?? string.Empty));
            }
            catch
            {
                // Ignore failures
            }
        }
		#endregion
	}
}
