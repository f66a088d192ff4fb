/*
 * Writes diagnostic text, function-call records, exception details and assembly details to Output,
 * gating most writes with IsActive against the current level that GaldalinTraceLevel caches from
 * the registry. Every public writer catches its own exceptions, so tracing does not throw back to
 * the caller. WriteLine passes its text through PasswordMgr.MaskPasswords before output, while the
 * context and function-call writers hand their arguments to Output unchanged. The WriteException
 * overloads funnel into one core method and add to skipFrames so that frame counts stay relative
 * to the code that called them. The core method first passes the exception to ExceptionLog, then
 * prints the exception chain and the handler's frames.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace Galdalin.CommonLibrary.Tracing
{
    [DebuggerStepThrough()]
    public partial class GaldalinTrace
    {
        /// <summary>
        /// The private constructor keeps the class from being instantiated outside itself.
        /// </summary>
        [DebuggerHidden]
        private GaldalinTrace()
        { }

        [DebuggerHidden]
        public static bool IsActive(uint uTraceLevel)
        {
            // A level of 0 is never active. Any other level is active when it does not exceed the
            // current level, so with the current level at 3, levels 1 to 3 write and level 4 does
            // not.
            return (uTraceLevel <= 0) ? false : (uTraceLevel <= GaldalinTraceLevel.GetTraceLevel());
        }

        [Obsolete("Use Reflector.GetFunctionName()")]
        [DebuggerHidden]
        public static string GetFunctionName(int skipFrames)
        {
            // Adds one to skipFrames so that this forwarding method's own frame is not counted.
            return Reflector.GetFunctionName(skipFrames + 1, true);
        }

        [DebuggerHidden]
        public static void WriteLine(string strText)
        {
            // The empty catch keeps any failure in masking or output from reaching the caller.
            try
            {
                // Uses the normal level (3), so nothing is written unless the current level is at
                // least 3.
                if (IsActive(GaldalinTraceLevel.NormalTraceLevel))
                    Output.OutputLine(PasswordMgr.MaskPasswords(strText));
            }
            catch { }
        }

        [DebuggerHidden]
        public static void WriteLine(uint uTraceLevel, string strText)
        {
            try
            {
                if (IsActive(uTraceLevel))
                    Output.OutputLine(PasswordMgr.MaskPasswords(strText));
            }
            catch { }
        }

        [DebuggerHidden]
        public static void WriteLineWithContext(string strText, int skipFrames = 0)
        {
            try
            {
                if (IsActive(GaldalinTraceLevel.NormalTraceLevel))
                    Output.OutputLineWithContext(GaldalinTraceLevel.NormalTraceLevel, strText, skipFrames);
            }
            catch { }
        }

        [DebuggerHidden]
        public static void WriteLineWithContext(uint uTraceLevel, string strText, int skipFrames = 0)
        {
            try { if (IsActive(uTraceLevel)) Output.OutputLineWithContext(GaldalinTraceLevel.NormalTraceLevel, strText, skipFrames); }
            catch { }
        }

        [DebuggerHidden]
        public static void WriteFunctionCall()
        {
            try { if (IsActive(GaldalinTraceLevel.NormalTraceLevel)) Output.OutputFunctionCall(GaldalinTraceLevel.NormalTraceLevel, "", "", 0); }
            catch { }
        }

        [DebuggerHidden]
        public static void WriteFunctionCall(uint uTraceLevel)
        {
            try { if (IsActive(uTraceLevel)) Output.OutputFunctionCall(uTraceLevel, "", "", 0); }
            catch { }
        }

        [DebuggerHidden]
        public static void WriteFunctionCall(string parameters, int skipFrames = 0)
        {
            try { if (IsActive(GaldalinTraceLevel.NormalTraceLevel)) Output.OutputFunctionCall(GaldalinTraceLevel.NormalTraceLevel, parameters, string.Empty, skipFrames); }
            catch { }
        }

        [DebuggerHidden]
        public static void WriteFunctionCall(uint uTraceLevel, string parameters, int skipFrames = 0)
        {
            try { if (IsActive(uTraceLevel)) Output.OutputFunctionCall(uTraceLevel, parameters, string.Empty, skipFrames); }
            catch { }
        }

        [DebuggerHidden]
        public static void WriteFunctionCall(string parameters, string comment, int skipFrames = 0)
        {
            try { if (IsActive(GaldalinTraceLevel.NormalTraceLevel)) Output.OutputFunctionCall(GaldalinTraceLevel.NormalTraceLevel, parameters, comment, skipFrames); }
            catch { }
        }

        [DebuggerHidden]
        public static void WriteFunctionCall(uint uTraceLevel, string parameters, string comment, int skipFrames = 0)
        {
            try { if (IsActive(uTraceLevel)) Output.OutputFunctionCall(uTraceLevel, parameters, comment, skipFrames); }
            catch { }
        }

        public const int ExceptionStackFrameDepth = 3;
        [DebuggerHidden]
        public static void WriteException(Exception ex)
        {
            // Passing 1 makes the core method's first handler frame land on the method that called
            // this overload, one past this overload's own frame.
            WriteException(GaldalinTraceLevel.ExceptionTraceLevel, ex, 1);
        }

        [DebuggerHidden]
        public static void WriteException(Exception ex, int skipFrames)
        {
            // Adds two to the caller's count. With skipFrames 0 this becomes 2, so the core reads
            // its first handler frame at depth 3, one past the method that called this overload.
            WriteException(GaldalinTraceLevel.ExceptionTraceLevel, ex, skipFrames + 2);
        }

        [DebuggerHidden]
        public static void WriteException(uint uTraceLevel, Exception ex)
        {
            // Uses the same frame offset as the one-argument overload, but with the caller's
            // level.
            WriteException(uTraceLevel, ex, 1);
        }

        [DebuggerHidden]
        public static void WriteException(uint uTraceLevel, Exception ex, int skipFrames)
        {
            try
            {
                // This call comes before the level check, so ExceptionLog receives the exception
                // whatever the trace level is. The +1 counts this method's own frame.
                ExceptionLog.LogException(ex, skipFrames + 1);
                if (IsActive(uTraceLevel))
                {
                    // Walks the InnerException chain from outermost to innermost. For each
                    // exception it prints a header, an error code, the message, any loader errors
                    // and the stack trace, with an "Inner Exception:" line between exceptions.
                    while (ex != null)
                    {
                        //---------------------
                        // Show exception type and source/target site
                        //
                        StringBuilder strTrace = new StringBuilder();
                        strTrace.Append(ex.GetType().Name);
                        strTrace.Append(" occurred in ");
                        // TargetSite is null when no throwing method is known, as for an exception
                        // that was created but never thrown, and the exception's Source is used
                        // instead.
                        if (ex.TargetSite != null && ex.TargetSite.ReflectedType != null)
                        {
                            strTrace.Append(ex.TargetSite.ReflectedType.FullName);
                            strTrace.Append(".");
                            strTrace.Append(ex.TargetSite.Name);
                            strTrace.Append("()");
                        }
                        else
                        {
                            strTrace.Append(ex.Source);
                        }
                        strTrace.Append("\r\n");

                        //---------------------
                        // Show pertinent Error(s) in main exception
                        //
                        if (ex is GaldalinApplicationException)
                        {
                            strTrace.Append("Error ");
                            // The code is shown in decimal and as eight hex digits, so a code of
                            // 42 appears as "Error 42(0x0000002A) ".
                            strTrace.Append(Convert.ToInt16((ex as GaldalinApplicationException).ExceptionCode).ToString());
                            strTrace.Append("(0x");
                            strTrace.Append(Convert.ToInt16((ex as GaldalinApplicationException).ExceptionCode).ToString("X8"));
                            strTrace.Append(") ");
                        }
                        else if (ex is COMException)
                        {
                            strTrace.Append("Error ");
                            // A COM error's ErrorCode is formatted the same way, so 5 gives "Error
                            // 5(0x00000005) ".
                            strTrace.Append((ex as COMException).ErrorCode);
                            strTrace.Append("(0x");
                            strTrace.Append((ex as COMException).ErrorCode.ToString("X8"));
                            strTrace.Append(") ");
                        }

                        //---------------------
                        // Show exception and handler stack traces in order
                        //
                        strTrace.Append(ex.Message);
                        // The type, site, error code and message go out in one Output call.
                        Output.OutputLine(strTrace.ToString());

                        // A type-load failure carries a list of loader exceptions, and each one is
                        // printed with its type, source and message.
                        if (ex is ReflectionTypeLoadException && (ex as ReflectionTypeLoadException).LoaderExceptions != null)
                        {
                            foreach (Exception exLoad in (ex as ReflectionTypeLoadException).LoaderExceptions)
                            {
                                Output.OutputLine(exLoad.GetType().Name + " occurred in " + exLoad.Source);
                                Output.OutputLine(exLoad.Message);
                            }
                        }
                        // StackTrace is null or empty for an exception that was never thrown, and
                        // this section is then left out.
                        if (!string.IsNullOrEmpty(ex.StackTrace))
                            Output.OutputLine("=== Exception Stack Trace ===\r\n" + ex.StackTrace);

                        ex = ex.InnerException;
                        if (ex != null)
                            Output.OutputLine("Inner Exception:");
                    }

                    //---------------------
                    // Display up to n levels of handler in stack trace
                    //
                    StringBuilder strStack = new StringBuilder("=== Handler Stack Trace ===\r\n");
                    // Reads three consecutive frames outward, which gives the stack where the
                    // exception was handled rather than where it was thrown. With skipFrames 1
                    // from WriteException(ex), the frames read are at depths 2, 3 and 4 from this
                    // method.
                    for (int i = 3; i > 0; i--)
                    {
                        try
                        {
                            // The index counts from this method, so skipFrames + 1 steps over this
                            // method's own frame. The true argument requests file and line
                            // information.
                            StackFrame sfHandler = new StackFrame(skipFrames + 1, true);
                            System.Reflection.MethodBase mbHandler = sfHandler.GetMethod();
                            // A frame whose method or reflected type is unavailable adds no text,
                            // but skipFrames still advances past it.
                            if (mbHandler != null && mbHandler.ReflectedType != null)
                            {
                                strStack.Append("   ");
                                strStack.Append(mbHandler.ReflectedType.FullName);
                                strStack.Append(".");
                                strStack.Append(mbHandler.Name);
                                strStack.Append("()");
                                // File and line are appended only when symbols supply them;
                                // otherwise only the method name is listed.
                                if (sfHandler.GetFileName() != null && sfHandler.GetFileLineNumber() > 0)
                                {
                                    strStack.Append("   ");
                                    strStack.Append(sfHandler.GetFileName());
                                    strStack.Append('(');
                                    strStack.Append(sfHandler.GetFileLineNumber());
                                    strStack.Append(')');
                                }
                                strStack.Append("\r\n");
                            }
                        }
                        catch { break; }
                        skipFrames++;
                    }
                    Output.OutputLine(strStack.ToString());
                }
            }
            catch { }
        }

        [DebuggerHidden]
        public static void WriteAssemblyInfo(Assembly assy)
        {
            WriteAssemblyInfo(GaldalinTraceLevel.NormalTraceLevel, assy);
        }

        [DebuggerHidden]
        public static void WriteAssemblyInfo(uint uTraceLevel, Assembly assy)
        {
            try
            {
                // The check uses uTraceLevel, but each line below goes through WriteLine, which
                // masks the text and applies its own normal-level check.
                if (IsActive(uTraceLevel))
                {
                    AssemblyName assyName = assy.GetName();
                    GaldalinTrace.WriteLine("     ***********************************************************");
                    GaldalinTrace.WriteLine("     Assembly Name : " + assyName.Name);
                    GaldalinTrace.WriteLine("     Version       : " + assyName.Version);
                    GaldalinTrace.WriteLine("     Full Name     : " + assyName.FullName);
                    GaldalinTrace.WriteLine("     Location      : " + assy.Location);
                    GaldalinTrace.WriteLine("     Code Base     : " + assy.CodeBase);
                    GaldalinTrace.WriteLine("     GAC           : " + assy.GlobalAssemblyCache.ToString());
                    GaldalinTrace.WriteLine("     ***********************************************************");
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a null assy, is traced as an exception instead of being
                // thrown.
                GaldalinTrace.WriteException(ex);
            }
        }
    }
}
