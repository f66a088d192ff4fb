/*
 * Traces entry and exit of a code scope, so it fits a using block. Construction writes a "==>"
 * line and raises this thread's nesting depth, and Dispose lowers the depth and writes a "<=="
 * line with the elapsed seconds. Both lines carry the same depth letter and the same per-thread ID
 * from the base class, so a reader can pair them. The depth lives in a static per-thread array
 * that Output also reads for indentation. When the trace level is inactive, nothing is captured or
 * written and the depth is left unchanged.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace Galdalin.CommonLibrary.Tracing
{
    [DebuggerStepThrough]
    public class ScopeTimer : GaldalinTimerBase, IDisposable
    {
        #region Private Data Members

        /// <summary>
        /// Nesting depth per thread, indexed by ManagedThreadId; grown on demand by
        /// EnsureArraySizeForCurrentThread, always under _levelLock.
        /// </summary>
        private static uint[] _levelCounterArray = new uint [2];
        private static readonly object _levelLock = new object();
        /// <summary>
        /// Optional callback that is evaluated at exit and appended to the stop line. It is never
        /// called when tracing is inactive.
        /// </summary>
        private readonly Func<string> _valueOnExit;
        private bool _disposed;
        private string _returnValue;

        #endregion

        #region Public Properties

        /// <summary>
        /// Write-only, so set it before disposal to append ": value" to the stop line.
        /// </summary>
        public string ReturnValue
        {
            set { _returnValue = value; }
        }

        #endregion

        #region Construction

        [DebuggerHidden]
        public ScopeTimer(string sDescription, Func<string> valueOnExit = null)
            : base(3, sDescription)
        {
            _valueOnExit = valueOnExit;
            StartScopeTimer(0);
        }

        [DebuggerHidden]
        public ScopeTimer(string sDescription, int skipFrames, Func<string> valueOnExit = null)
            : base(3, sDescription)
        {
            _valueOnExit = valueOnExit;
            StartScopeTimer(skipFrames);
        }

        [DebuggerHidden]
        public ScopeTimer(uint uTraceLevel, string sDescription, Func<string> valueOnExit = null)
            : base(uTraceLevel, sDescription)
        {
            _valueOnExit = valueOnExit;
            StartScopeTimer(0);
        }

        [DebuggerHidden]
        public ScopeTimer(uint uTraceLevel, string sDescription, int skipFrames, Func<string> valueOnExit = null)
            : base(uTraceLevel, sDescription)
        {
            _valueOnExit = valueOnExit;
            StartScopeTimer(skipFrames);
        }

        #endregion

        #region Internal and Protected Members

        [DebuggerHidden]
        internal static uint LevelForCurrentThread
        {
            get
            {
                lock (_levelLock)
                {
                    EnsureArraySizeForCurrentThread();
                    return _levelCounterArray[Thread.CurrentThread.ManagedThreadId];
                }
            }
        }

        #endregion

        #region IDispose Members

        [DebuggerHidden]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [DebuggerHidden]
        protected virtual void Dispose(bool bIgnored)
        {
            // The _disposed flag makes repeated Dispose calls write only one stop line and
            // decrement the depth only once.
            if (!_disposed)
            {
                StopScopeTimer();
                _disposed = true;
            }
        }

        #endregion

        #region Private Members

        [DebuggerHidden]
        private static void EnsureArraySizeForCurrentThread()
        {
            // Callers must already hold _levelLock. Growth follows the same rule as the ID array
            // in the base class.
            if (_levelCounterArray.GetUpperBound(0) < Thread.CurrentThread.ManagedThreadId + 1)
            {
                var nextArray = new uint[Thread.CurrentThread.ManagedThreadId + 10];
                _levelCounterArray.CopyTo(nextArray, 0);
                _levelCounterArray = nextArray;
            }
        }

        [DebuggerHidden]
        private static void IncrementLevelForCurrentThread()
        {
            lock (_levelLock)
            {
                EnsureArraySizeForCurrentThread();
                _levelCounterArray[Thread.CurrentThread.ManagedThreadId]++;
            }
        }

        [DebuggerHidden]
        private static void DecrementLevelForCurrentThread()
        {
            lock (_levelLock)
            {
                EnsureArraySizeForCurrentThread();
                _levelCounterArray[Thread.CurrentThread.ManagedThreadId]--;
            }
        }

        [DebuggerHidden]
        private void StartScopeTimer(int skipFrames)
        {
            // Publishing before incrementing prints the start line at the outer depth.
            if (Enabled)
            {
                // Frame 0 is this method and frame 1 is the constructor, so skipFrames + 2 reaches
                // the code that created the timer.
                GetSourceFileAndLine(new StackFrame(skipFrames + 2, true));
                Start();
                Publish(PublishState.Start);
                IncrementLevelForCurrentThread();
            }
        }

        [DebuggerHidden]
        private void StopScopeTimer()
        {
            if (Enabled)
            {
                // Decrementing first makes the stop line show the same depth letter and indent as
                // its start line.
                DecrementLevelForCurrentThread();
                Stop();
                Publish(PublishState.Stop);
            }
        }

        [DebuggerHidden]
        private void GetSourceFileAndLine(StackFrame callStack)
        {
            // Without debug symbols GetFileName returns null and the line number is 0.
            // AppendSource then omits the source.
            if (callStack.GetFileName() != null)
                SourceFile = callStack.GetFileName();
            SourceLine = callStack.GetFileLineNumber();
        }

        enum PublishState { Start = 0, Stop = 1 }

        [DebuggerHidden]
        private void Publish(PublishState eState)
        {
            var sbPublish = new StringBuilder();

            var levelChar = (int) LevelForCurrentThread;
            // Capping at 25 keeps the depth letter within 'A' to 'Z' and limits the indent to 25
            // spaces.
            if (levelChar > 25)
                levelChar = 25;

            // indent (nest level max = 25, after which no more indent
            if (levelChar > 0)
                sbPublish.Append(' ', levelChar);

            // Publish state and nest level
            switch (eState)
            {
                case PublishState.Start:
                    sbPublish.Append(" ==> ");
                    break;
                case PublishState.Stop:
                    sbPublish.Append(" <== ");
                    break;
            }

            // For example, depth 2 and ID 5 give two spaces of indent and " ==> C.5". That is
            // followed by ten spaces, the description, and "  File.cs(42)".
            sbPublish.AppendFormat("{0}.{1}", (char) ('A' + levelChar), ID);

            switch (eState)
            {
                case PublishState.Start:
                    sbPublish.Append("          ");
                    sbPublish.Append(Description);
                    AppendSource(sbPublish);
                    break;
                case PublishState.Stop:
                    // Seconds use the N2 format, so an exit with ReturnValue "42" might read "
                    // [1.25 s] Load: 42". The return value and the callback result can both be
                    // appended, each with its own ": ".
                    sbPublish.AppendFormat(" [{0} s] {1}", Duration.TotalSeconds.ToString("N2"), Description);
                    if( _returnValue != null )
                        sbPublish.Append( ": " + _returnValue );
                    if (_valueOnExit != null)
                        sbPublish.Append(": " + _valueOnExit());
                    break;
            }

            // Output the line
            GaldalinTrace.WriteLine(TraceLevel, sbPublish.ToString());
        }


        [DebuggerHidden]
        private void AppendSource(StringBuilder sbPublish)
        {
            // The source is appended only when both a file name and a positive line number were
            // captured.
            if (SourceFile.Length > 0 && SourceLine > 0)
            {
                sbPublish.Append("  ");
                sbPublish.Append(SourceFile);
                sbPublish.Append('(');
                sbPublish.Append(SourceLine);
                sbPublish.Append(')');
            }
        }

        #endregion
    }
}
