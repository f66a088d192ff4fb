using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Galdalin.CommonLibrary.Tracing
{
    /// <summary>
    /// Factory to create an exception log entry.
    /// </summary>
    public class ExceptionLogEntryFactory
    {
        /// <summary>
        /// Create an exception log entry.
        /// </summary>
        /// <param name="ex">Exception to create log entry for.</param>
        /// <param name="skipFrames">Number of stack frames to skip when looking for the handler's function name.</param>
        /// <param name="timestamp">Timestamp to use in the exception log entry.</param>
        /// <returns>Exception log entry.</returns>
        public static ExceptionLogEntry CreateExceptionLogEntry(Exception ex, int skipFrames, DateTime timestamp)
        {
            // Skip exceptions that are expected by design.
            if (ShouldFilter(ex))
                return null;

            // Create an exception log entry from the given time and the current process and thread.
            DateTime utaittimestamp = DateTime.SpecifyKind(timestamp, DateTimeKind.Local);
            // Time, process and thread are set once here and copied to every nested entry below,
            // so the whole chain shares the same values.
            ExceptionLogEntry entry = new ExceptionLogEntry()
            {
                DateTime = utaittimestamp,
                DateTimeString = string.Format("{0:O}", utaittimestamp),
                ProcessId = Process.GetCurrentProcess().Id,
                ThreadId = Thread.CurrentThread.ManagedThreadId
            };

            // Iterate over each inner exception and fill in information.
            ExceptionLogEntry currentEntry = entry;
            // Each pass fills one level and links a new child only when another inner exception
            // exists, so the innermost entry's InnerException stays null.
            while (ex != null)
            {
                currentEntry.DateTime = entry.DateTime;
                currentEntry.DateTimeString = entry.DateTimeString;
                currentEntry.ProcessId = entry.ProcessId;
                currentEntry.ThreadId = entry.ThreadId;

                FillExceptionInformation(ex, currentEntry);
                ex = ex.InnerException;
                if (ex != null)
                {
                    currentEntry.InnerException = new ExceptionLogEntry();
                    currentEntry = currentEntry.InnerException;
                }
            }

            // The handler stack is recorded only on the outermost entry; skipFrames + 1 steps past
            // this method.
            entry.HandlerStack = GetHanderStack(skipFrames + 1);
            return entry;
        }

        /// <summary>
        /// Determine whether we should filter this exception.
        /// Some exceptions are expected by design, and we don't need to record thousands of instances of these exceptions.
        /// </summary>
        /// <param name="ex">Exception to determine whether or not to filter.</param>
        /// <returns>True if exception should not be logged to user's local log, false otherwise.</returns>
        private static bool ShouldFilter(Exception ex)
        {
            // Matching is on the short type name, so any type with one of these names, in any
            // namespace, is treated the same way.
            switch (ex.GetType().Name)
            {
                case "ErrorMessageException":
                    // Any exceptions by this type are implied to have been handled by an application and rethrown.
                    return true;

                case "NullReferenceException":
                    // This compares Source to an exact string; any other source text for the
                    // exception is still logged.
                    if (ex.Source == "Galdalin.Ribbon.ExcelAddIn.ExcelRibbon.get_ThisApplication()")
                        return true;

                    break;

                // Only the base Exception type is matched here, not derived types carrying the
                // same message.
                case "Exception":
                    // Disable logging for "Connection gracefully closed by peer" messages as these are recorded directly by the deployment server.
                    if (ex.Message == "Bytes read == 0, Connection gracefully closed by peer.")
                        return true;
                    break;
            }

            return false;
        } 

        /// <summary>
        /// Fill exception information for a particular exception.
        /// </summary>
        /// <param name="ex">Exception to fill.</param>
        /// <param name="entry">Entry to put exception information into.</param>
        private static void FillExceptionInformation(Exception ex, ExceptionLogEntry entry)
        {
            entry.Type = ex.GetType().Name;

            // Without a reflected target method the plain Source is used; otherwise it is
            // "Type.Method()".
            if (ex.TargetSite == null || ex.TargetSite.ReflectedType == null)
                entry.Source = ex.Source;
            else
                entry.Source = string.Format("{0}.{1}()", ex.TargetSite.ReflectedType.FullName, ex.TargetSite.Name);

            // Fill in some extended information (based on type of exception)
            if (ex is GaldalinApplicationException galdalinEx)
                entry.ExtendedInformation = string.Format("Error {0}(0x{1})", Convert.ToInt16(galdalinEx.ExceptionCode), Convert.ToInt16(galdalinEx.ExceptionCode).ToString("X8"));

            // These checks run in order, so a later match overwrites extended information set by
            // an earlier one.
            if (ex is COMException comEx)
                entry.ExtendedInformation = string.Format("Error {0}(0x{1})", comEx.ErrorCode, comEx.ErrorCode.ToString("X8"));

            // Loader exceptions are joined one per line, each as "<type> occurred in <source>".
            if (ex is ReflectionTypeLoadException tpex && tpex.LoaderExceptions != null)
            {
                foreach (Exception loaderException in tpex.LoaderExceptions)
                {
                    if (string.IsNullOrEmpty(entry.ExtendedInformation))
                        entry.ExtendedInformation = string.Format("{0} occurred in {1}", loaderException.GetType().Name, loaderException.Source);
                    else
                        entry.ExtendedInformation += string.Format("\n{0} occurred in {1}", loaderException.GetType().Name, loaderException.Source);
                }
            }

            entry.Message = ex.Message;
            entry.ExceptionStack = ex.StackTrace;
        }

        /// <summary>
        /// Get the stack frame where the exception was handled.
        /// </summary>
        /// <param name="skipFrames">Number of stack frames to skip before reaching ourselves.</param>
        /// <returns>Stack frame where the exception was handled.</returns>
        private static string GetHanderStack(int skipFrames)
        {
            // We show 3 frames total, starting with the immediate caller.
            // Frames without a method or declaring type are suppressed.
            StringBuilder sb = new StringBuilder();
            // Up to three frames are written; frames without a method or reflected type produce no
            // line but still count toward the three.
            for (int framesLeft = 3; framesLeft > 0; framesLeft--)
            {
                try
                {
                    // true == also look up file information for this frame
                    StackFrame frame = new StackFrame(skipFrames + 1, true);

                    MethodBase method = frame.GetMethod();
                    if (method != null && method.ReflectedType != null)
                    {
                        sb.AppendFormat("{0}.{1}()", method.ReflectedType.FullName, method.Name);
    
                        // for managed code, we print file info if the current frame has it
                        if (frame.GetFileName() != null && frame.GetFileLineNumber() > 0)
                            sb.AppendFormat(" {0}({1})", frame.GetFileName(), frame.GetFileLineNumber());

                        sb.AppendLine();
                    }

                }
                catch
                {
                    // Just stop looking at the stack when we get an invalid frame.
                    break;
                }

                // The frame index advances even for suppressed frames, so each pass looks one
                // frame further up.
                skipFrames++;
            }

            return sb.ToString();
        }
    }
}
