/*
 * Base for timers that measure one traced span. The constructor asks GaldalinTrace.IsActive
 * whether the trace level is active, and only if it is does it assign a per-thread sequence ID.
 * Derived classes call Start and then Stop. After Stop, Duration holds the elapsed wall-clock time
 * and Enabled turns false. Source file and line are left for the derived class to fill in through
 * the protected setters.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Galdalin.CommonLibrary.Tracing
{
    [DebuggerStepThrough]
    public class GaldalinTimerBase
    {
        #region Private Data Members

        /// <summary>
        /// Next ID for each thread, indexed by ManagedThreadId and grown on demand. It is shared by
        /// all instances and only read or changed under _nextIdLock.
        /// </summary>
        private static uint[] _nextIdArray = new uint[2];
        private static readonly object _nextIdLock = new object();
        private readonly string _description;
        private readonly uint _id;
        private readonly uint _traceLevel;

        private bool _enabled;
        /// <summary>
        /// MinValue means the timer was never started, and Stop checks for it to skip computing a
        /// duration.
        /// </summary>
        private DateTime _startTime = DateTime.MinValue;
        private string _sourceFile = string.Empty;
        private int _sourceLine;
        private TimeSpan _duration = TimeSpan.Zero;

        #endregion

        #region Get/Set Properties

        [DebuggerHidden]
        protected uint ID
        {
            get { return _id; }
        }

        [DebuggerHidden]
        protected TimeSpan Duration
        {
            get { return _duration; }
        }

        [DebuggerHidden]
        protected bool Enabled
        {
            get { return _enabled; }
        }

        [DebuggerHidden]
        protected uint TraceLevel
        {
            get { return _traceLevel; }
        }

        [DebuggerHidden]
        protected string Description
        {
            get { return _description; }
        }

        [DebuggerHidden]
        protected string SourceFile
        {
            get { return _sourceFile; }
            set { _sourceFile = value; }
        }

        [DebuggerHidden]
        protected int SourceLine
        {
            get { return _sourceLine; }
            set { _sourceLine = value; }
        }

        #endregion

        #region Construction

        [DebuggerHidden]
        public GaldalinTimerBase(uint uTraceLevel, string sDescription)
        {
            _sourceLine = 0;
            // A disabled timer skips the ID counter entirely, and Start and Stop do nothing for
            // it.
            _enabled = GaldalinTrace.IsActive(uTraceLevel);
            if (_enabled)
            {
                lock (_nextIdLock)
                {
                    // The array grows when its Length is no more than threadId + 1. For example,
                    // thread 5 with the initial 2-slot array gets a 15-slot array, and the old
                    // counts are copied so earlier threads keep their sequences.
                    if (_nextIdArray.GetUpperBound(0) < Thread.CurrentThread.ManagedThreadId + 1)
                    {
                        var nextArray = new uint[Thread.CurrentThread.ManagedThreadId + 10];
                        _nextIdArray.CopyTo(nextArray, 0);
                        _nextIdArray = nextArray;
                    }
                    // IDs count from 0 separately on each thread, so they are unique only within
                    // one thread, and every disabled timer gets 0.
                    _id = _nextIdArray[Thread.CurrentThread.ManagedThreadId]++;
                }
            }
            else
            {
                _id = 0;
            }
            _description = sDescription;
            _traceLevel = uTraceLevel;
        }
        #endregion

        #region Protected Members

        [DebuggerHidden]
        protected void Start()
        {
            if (_enabled)
            {
                _startTime = DateTime.Now;
            }
        }

        [DebuggerHidden]
        protected void Stop()
        {
            if (_enabled)
            {
                // Stop without a prior Start leaves Duration at zero. Clearing _enabled makes a
                // second Stop a no-op, so the first measured Duration is kept.
                if (_startTime > DateTime.MinValue)
                    _duration = DateTime.Now - _startTime;
                _enabled = false;
            }
        }

        #endregion
    }
}
