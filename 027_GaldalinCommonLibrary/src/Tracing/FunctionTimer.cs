using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace Galdalin.CommonLibrary.Tracing
{
    /// <summary>
    /// This class times a function from entrace to the point where it goes out of scope.
    /// it writes a message to the debugger at entrance and reports elapsed time at exit.
    /// 
    /// The function node itself does a lazy evaluation - it does not format any strings
    /// unless the trace level is active.
    /// 
    /// For usage:
    ///   * The function timer is constructed with one line (not exceeding 80 characters)
    ///     as in:
    /// 
    ///     public void MyFunc(int n)
    ///     {
    ///         FunctionTimer ft = new FunctionTimer();
    ///     }
    /// 
    ///   * This enables you to avoid writing bracketing debug codes in functions.
    ///     By default, the FunctionTimer traces using the trace string:
    /// 
    ///     "MyFunc()"
    /// 
    /// Note: This class was written to be usable directly by PostSharp due to the requirements on the multicast attribute syntax. We also provide multiple constructors, some of which are PostSharp-supported and others that are not.
    /// </summary>
    [Guid("882B7D8C-5D95-4d86-B6DE-91DDCF235530")]
    [DebuggerStepThrough]
    public partial class FunctionTimer : ScopeTimer
    {
        #region PostSharp Constructors
        /// <summary>
        /// Level 3 is the default trace level; the name and message are formatted only when that
        /// level is active, otherwise an empty string is passed.
        /// </summary>
        public FunctionTimer(Func<string> valueOnExit = null)
            : base(3u, GaldalinTrace.IsActive(3u) ? Format(Reflector.GetFunctionName(1, true), null, null) : string.Empty, valueOnExit)
        {
        }

        /// <summary>
        /// This class is an auto-trace entrance/exit function node.
        /// The node is entered on construction and exited on destruction.
        /// The ctor sets:
        ///     * action - enter or exit
        ///     * time - timestamp for the entrace/exit
        ///     * funcName - name of the parent function;
        /// </summary>
        public FunctionTimer(uint uTraceLevel, int skipFrames, Func<string> valueOnExit = null)
            : base(uTraceLevel, GaldalinTrace.IsActive(uTraceLevel) ? Format(Reflector.GetFunctionName(skipFrames + 1, true), null, null) : string.Empty, skipFrames, valueOnExit)
        {
        }

        /// <summary>
        /// This class is an auto-trace entrance/exit function node.
        /// The node is entered on construction and exited on destruction.
        /// The ctor sets:
        ///     * action - enter or exit
        ///     * time - timestamp for the entrace/exit
        ///     * funcName - name of the parent function;
        /// </summary>
        public FunctionTimer(uint uTraceLevel, Func<string> valueOnExit = null)
            : base(uTraceLevel, GaldalinTrace.IsActive(uTraceLevel) ? Format(Reflector.GetFunctionName(1, true), null, null) : string.Empty, valueOnExit)
        {
        }

        /// <summary>
        /// This class is an auto-trace entrance/exit function node.
        /// The node is entered on construction and exited on destruction.
        /// The ctor sets:
        ///     * action - enter or exit
        ///     * time - timestamp for the entrace/exit
        ///     * funcName - name of the parent function;
        /// </summary>
        public FunctionTimer(string strParameters, Func<string> valueOnExit = null)
            : base(3u, GaldalinTrace.IsActive(3u) ? Format(Reflector.GetFunctionName(1, true), strParameters, null) : string.Empty, valueOnExit)
        {
        }

        /// <summary>
        /// This class is an auto-trace entrance/exit function node.
        /// The node is entered on construction and exited on destruction.
        /// The ctor sets:
        ///     * action - enter or exit
        ///     * time - timestamp for the entrace/exit
        ///     * funcName - name of the parent function;
        /// </summary>
        public FunctionTimer(uint uTraceLevel, string strParameters, Func<string> valueOnExit = null)
            : base(uTraceLevel, GaldalinTrace.IsActive(uTraceLevel) ? Format(Reflector.GetFunctionName(1, true), strParameters, null) : string.Empty, valueOnExit)
        {
        }

        /// <summary>
        /// This class is an auto-trace entrance/exit function node.
        /// The node is entered on construction and exited on destruction.
        /// The ctor sets:
        ///     * action - enter or exit
        ///     * time - timestamp for the entrace/exit
        ///     * funcName - name of the parent function;
        /// </summary>
        public FunctionTimer(uint uTraceLevel, int skipFrames, string strParameters, Func<string> valueOnExit = null)
            : base(uTraceLevel, GaldalinTrace.IsActive(uTraceLevel) ? Format(Reflector.GetFunctionName(skipFrames + 1, true), strParameters, null) : string.Empty, valueOnExit)
        {
        }

        /// <summary>
        /// This class is an auto-trace entrance/exit function node.
        /// The node is entered on construction and exited on destruction.
        /// The ctor sets:
        ///     * action - enter or exit
        ///     * time - timestamp for the entrace/exit
        ///     * funcName - name of the parent function;
        /// </summary>
        public FunctionTimer(string strParameters, string strComments, Func<string> valueOnExit = null)
            : base(3u, GaldalinTrace.IsActive(3u) ? Format(Reflector.GetFunctionName(1, true), strParameters, strComments) : string.Empty, valueOnExit)
        {
        }

        /// <summary>
        /// This class is an auto-trace entrance/exit function node.
        /// The node is entered on construction and exited on destruction.
        /// The ctor sets:
        ///     * action - enter or exit
        ///     * time - timestamp for the entrace/exit
        ///     * funcName - name of the parent function;
        /// </summary>
        public FunctionTimer(uint uTraceLevel, string strParameters, string strComments, Func<string> valueOnExit = null)
            : base(uTraceLevel, GaldalinTrace.IsActive(uTraceLevel) ? Format(Reflector.GetFunctionName(1, true), strParameters, strComments) : string.Empty, valueOnExit)
        {
        }
        #endregion


        /// <summary>
        /// Format a function message for tracing purposes.
        /// </summary>
        /// <param name="functionName">Path for function name (from stack frame of caller).</param>
        /// <param name="parameters">Optional parameters to this function.</param>
        /// <param name="comments">Additional comments.</param>
        /// <returns>Formatted message.</returns>
        private static string Format(string functionName, string parameters, string comments)
        {
            // Null-check parameters before using.
            parameters = parameters ?? string.Empty;

            // Null or empty comments leave out the colon entirely, giving "MyFunc()" when
            // parameters are also null.
            if (string.IsNullOrEmpty(comments))
                return string.Format("{0}({1})", functionName, parameters);
            else
                return string.Format("{0}({1}):{2}", functionName, parameters, comments);
        }
    }
}
