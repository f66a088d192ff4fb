using System;
using System.Threading;

namespace Galdalin.Tracing
{
	/// <summary>
	/// Base class for timers
	/// </summary>
	public class GaldalinTimerBase
	{
		#region Protected Data
		/// <summary>
		/// ID of this timer
		/// </summary>
		private uint m_uId = 0;
		/// <summary>
		/// Per-thread counters indexed by ManagedThreadId. The array is static and shared by all
		/// threads, and m_oIdLock guards it while it grows and while a slot is incremented.
		/// </summary>
		private static uint[] m_uNextIdArray = new uint[2];
		/// <summary>
		/// Guards m_uNextIdArray
		/// </summary>
		private static readonly object m_oIdLock = new object();
		/// <summary>
		/// Trace level of this timer
		/// </summary>
		private uint m_uTraceLevel = 0;
		/// <summary>
		/// Source code line that that created this timer
		/// </summary>
		private int m_nSourceLine = 0;
		/// <summary>
		/// Enabled/disabled state
		/// </summary>
		private bool m_bEnabled = false;
		/// <summary>
		/// Time that this timer was started
		/// </summary>
		private DateTime m_dtStart = DateTime.MinValue;
		/// <summary>
		/// Duration of the event timed by this object
		/// </summary>
		private TimeSpan m_tsDuration = TimeSpan.Zero;
		/// <summary>
		/// Description of this timer's purpose
		/// </summary>
		private string m_sDescription = string.Empty;
		/// <summary>
		/// Source code file that created this timer
		/// </summary>
		private string m_sSourceFile = string.Empty;
		#endregion		//Protected Data

		#region Construction
		/// <summary>
		/// Constructor with timing range
		/// </summary>
		/// <param name="uTraceLevel">Tracing level for display greater than 0</param>
		/// <param name="sDescription">String describing the timing context</param>
		public GaldalinTimerBase( uint uTraceLevel, string sDescription )
		{
			// A setting of zero turns every timer off, whatever level is requested.
			uint uTraceLevelSetting = GaldalinTraceLevel.GetTraceLevel();

			// Correct invalid parameters and set enabled flag
			if ( uTraceLevelSetting > 0 && uTraceLevel > 0 && null != sDescription && sDescription.Length > 0  )
			{
				// A timer is enabled only when its level is at or below the configured setting. A
				// zero level, a null description or an empty description leaves it disabled.
				m_bEnabled = ( uTraceLevel <= uTraceLevelSetting );
			}

			// Set status for disabled timers
			if ( m_bEnabled )
			{
				lock ( m_oIdLock )
				{
				// If we run out of thread count...
				if ( m_uNextIdArray.GetUpperBound(0) < Thread.CurrentThread.ManagedThreadId + 1 )
				{
					// Grow array by a bit
					uint[] uNewLevelCountArray = new uint[ Thread.CurrentThread.ManagedThreadId + 10 ];
					// Existing counters are copied into the larger array so that IDs already
					// handed out on other threads carry on from where they were.
					m_uNextIdArray.CopyTo(uNewLevelCountArray, 0);
					// The array grows to ManagedThreadId + 10. For thread 5 that gives 15 slots,
					// so the next few higher thread IDs need no further growth.
					m_uNextIdArray = uNewLevelCountArray;
				}

				// IDs count up separately on each thread, so two threads can both hand out ID 0.
				// The ID is taken before the increment.
				m_uId = m_uNextIdArray[ Thread.CurrentThread.ManagedThreadId ]++;
				}
			}
			else
			{
				// Disabled timers all share ID 0, and that value is never published.
				m_uId = 0;
			}

			// Set local variables
			m_sDescription = sDescription;
			// The description and level are stored even when the timer is disabled, so the
			// properties still return the caller's values.
			m_uTraceLevel = uTraceLevel;
		}
		#endregion		//Construction

		#region Protected Methods
		/// <summary>
		/// Timer start method
		/// </summary>
		protected void Start()
		{
			// Do not start "disabled" timers
			if ( m_bEnabled )
			{
				// Save start time
				m_dtStart = DateTime.Now;
			}
		}

		/// <summary>
		/// Timer stop method
		/// </summary>
		protected void Stop()
		{
			// Do not stop "disabled" timers
			if ( m_bEnabled )
			{
				// Calculate duration
				if ( m_dtStart > DateTime.MinValue )
				{
					// MinValue here means Start was never called, so the duration stays zero.
					m_tsDuration = DateTime.Now - m_dtStart;
				}

				// Timers may only be stopped once.  Any subsequent calls should have no effect
				m_bEnabled = false;
			}
		}
		#endregion		//Protected Methods

		#region Protected Properties
		/// <summary>
		/// Get the ID of this timer
		/// </summary>
		protected uint ID
		{
			get { return m_uId; }
		}

		/// <summary>
		/// Get the Duration of this timer
		/// </summary>
		protected TimeSpan Duration
		{
			get { return m_tsDuration; }
		}

		/// <summary>
		/// Has this timer been stopped
		/// </summary>
		protected bool Enabled
		{
			// Stop sets this back to false, so it reads true only between construction and the
			// first Stop.
			get { return m_bEnabled; }
		}

		/// <summary>
		/// Get the trace level associated with this timer
		/// </summary>
		protected uint TraceLevel
		{
			get { return m_uTraceLevel; }
		}

		/// <summary>
		/// Get the description for this timer
		/// </summary>
		protected string Description
		{
			get { return m_sDescription; }
		}

		/// <summary>
		/// Get/Set the name of the source code that owns this timer
		/// </summary>
		protected string SourceFile
		{
			get { return m_sSourceFile; }
			set { m_sSourceFile = value; }
		}

		/// <summary>
		/// Get/Set the source code line that owns this timer
		/// </summary>
		protected int SourceLine
		{
			get { return m_nSourceLine; }
			set { m_nSourceLine = value; }
		}
		#endregion		//Protected Properties
	}
}
