using System;
using System.Diagnostics;
using System.Text;
using System.Threading;

namespace Galdalin.Tracing
{
	/// <summary>
	/// ScopeTimer measures from constructor invocation to destructor invocation.
	/// </summary>
	public class ScopeTimer : GaldalinTimerBase, IDisposable
	{
		/// <summary>
		/// Publishing states of the ScopeTimer
		/// </summary>
		private enum PublishState
		{
			/// <summary>
			/// Start lines carry the source location. Stop lines carry the duration instead.
			/// </summary>
			Start,
			Stop
		};

		#region Protected Data
		/// <summary>
		/// true if the object has been disposed, false otherwise
		/// </summary>
		private bool m_bDisposed = false;
		/// <summary>
		/// Level indentation
		/// </summary>
		private uint m_uLevel = 0;
		/// <summary>
		/// Level counters for each thread
		/// </summary>
		private static uint[] m_uLevelCounterArray = new uint[2];
		/// <summary>
		/// Guards m_uLevelCounterArray
		/// </summary>
		private static readonly object m_oLevelLock = new object();
		#endregion		//Protected Data

		#region Construction
		/// <summary>
		/// Constructor with timing range
		/// </summary>
		/// <param name="sDescription">String describing the timing context</param>
		public ScopeTimer( string sDescription )
			: base( 3, sDescription )
		{
			// Level 3 is used here, the same default that GaldalinTrace.WriteLine(string) uses.
			StartScopeTimer();
		}

		/// <summary>
		/// Constructor with timing range
		/// </summary>
		/// <param name="uTraceLevel">Trace level to display this 
		/// scope timer if trace level for debugging is set to this
		/// value or higher</param>
		/// <param name="sDescription">String describing the timing context</param>
		public ScopeTimer( uint uTraceLevel, string sDescription )
			: base( uTraceLevel, sDescription )
		{
			StartScopeTimer();
		}

		/// <summary>
		/// Finalizer calls the destructor method.
		/// </summary>
		~ScopeTimer()
		{
			// Call dispose, but don't free managed objects
			// in the deterministic destructor
			Dispose( false );
		}

		/// <summary>
		/// Stops the scope timer and publishes the stop message.
		/// </summary>
		public void Dispose()
		{
			// Call dispose, and free managed objects
			// in the deterministic destructor
			Dispose( true );

			// Suppress finalization
			GC.SuppressFinalize( this );
		}
		#endregion		//Construction

		#region Protected Virtual Methods
		/// <summary>
		/// Dispose method of the ScopeTimer class
		/// </summary>
		/// <param name="bIgnored">true if IDispose was called, false if the finalizer was called</param>
		protected virtual void Dispose( bool bIgnored )
		{
			// Perform dispose actions only if it has not yet been called
			if ( !m_bDisposed )
			{
				// This runs from Dispose and from the finalizer alike. On the finalizer thread the
				// level decrement lands on that thread's slot, not the creator's.
				StopScopeTimer();

				// The flag stops a second Dispose call from decrementing the level counter twice.
				m_bDisposed = true;
			}
		}
		#endregion		//Protected Virtual Methods

		#region Other Private Methods
		/// <summary>
		/// Method to start the ScopeTimer functionality
		/// </summary>
		void StartScopeTimer()
		{
			// Only start enabled timers
			if ( Enabled )
			{
				lock ( m_oLevelLock )
				{
				// If we run out of thread count...
				if ( m_uLevelCounterArray.GetUpperBound(0) < Thread.CurrentThread.ManagedThreadId + 1 )
				{
					// Grow array by a bit
					uint[] uNewLevelCountArray = new uint[ Thread.CurrentThread.ManagedThreadId + 10 ];
					// Copying keeps the current depths on other threads, so their indentation is
					// not reset to zero.
					m_uLevelCounterArray.CopyTo(uNewLevelCountArray, 0);
					m_uLevelCounterArray = uNewLevelCountArray;
				}

				// Use the current publish level for this instance and increment it for the next one
				m_uLevel = m_uLevelCounterArray[ Thread.CurrentThread.ManagedThreadId ]++;
				}

				// Remember the source location of the code that created this timer
				StackFrame sfMyCaller = new StackFrame(2, true);
				// Frame 2 skips StartScopeTimer and the ScopeTimer constructor. When a
				// FunctionTimer constructor is in between, that frame is the FunctionTimer
				// constructor instead. Without debug symbols the file name is null and the source
				// location stays empty.
				if ( null != sfMyCaller.GetFileName() )
				{
					SourceFile = sfMyCaller.GetFileName();
				}
				// The line number is 0 when no symbols exist, and AppendSource then leaves the
				// location out.
				SourceLine = sfMyCaller.GetFileLineNumber();

				// Start the timer
				Start();

				// Write the start message
				Publish( PublishState.Start );
			}
		}

		/// <summary>
		/// Method to stop the ScopeTimer functionality
		/// </summary>
		private void StopScopeTimer()
		{
			// Only stop timers that were started
			if ( Enabled )
			{
				// Counter back up so that the level is correct for the next ScopeTimer
				lock ( m_oLevelLock )
				{
				--m_uLevelCounterArray[ Thread.CurrentThread.ManagedThreadId ];
				}

				// Stop the timer
				Stop();

				// Write the end message
				Publish( PublishState.Stop );
			}
		}

		/// <summary>
		/// Method to write the start or stop message to the trace output
		/// </summary>
		/// <param name="eState">Phase of the publish call</param>
		private void Publish( PublishState eState )
		{
			// Create the trace message
			// Format - "SpaceArrowLetter.ID [Seconds] Description\r\nSourceFile(LineNumber)"
			// Example:
			//	1: ==> B.7 Scope Timing Pair 2
			//	2: <== B.7          [0.00 s] Scope Timing Pair 2
			//	1: <== A.1 [0.04 s] Scope Timing Pair 1
			StringBuilder sbPublish = new StringBuilder();

			// Indent the publish information for each scoping depth
			int nIndent = (int)m_uLevel;

			// Cap indentation to prevent unmanageable horizontal scrolling
			if ( nIndent > 25 )
			{
				// The cap also limits the depth letter to 'A' + 25, which is 'Z'. Depths of 26 and
				// more all print as 'Z'.
				nIndent = 25;
			}

			// Pad indentation for scope depth level
			if ( nIndent > 0 )
			{
				// Depth 0 gets no leading spaces, so top-level scopes start with " ==> ".
				sbPublish.Append( ' ', nIndent );
			}

			// Method start mssage
			if ( eState == PublishState.Start )
			{
				// Separator when starting a scope timer
				sbPublish.Append( " ==> " );
			}
			// Method end mssage
			else if ( eState == PublishState.Stop )
			{
				// Separator when stopping a scope timer
				sbPublish.Append( " <== " );
			}

			// State letter for indentation
			sbPublish.Append( (char)('A' + nIndent ) );

			// State separator character
			sbPublish.Append( '.' );

			// ID of current ScopeTimer
			sbPublish.Append( ID );

			// Method end message
			if ( eState == PublishState.Stop )
			{
				// Time Used
				sbPublish.Append( " [" );
				// "N2" uses the current culture, so the decimal and group separators follow the
				// user's locale. For example, 1234.5 s can print as "1,234.50".
				sbPublish.Append( Duration.TotalSeconds.ToString("N2") );
				sbPublish.Append( " s] " );
			}
			else
			{
				// Ten spaces stand in for the duration field on start lines, so that descriptions
				// roughly line up between start and stop lines.
				sbPublish.Append( "          " );
			}

			// Description of scope timer
			sbPublish.Append( Description );

			// Source file and line number, if available (VStudio formatted)
			if ( eState == PublishState.Start )
			{
				// The source location is printed only on the start line. The stop line is matched
				// to it by letter and ID.
				AppendSource( sbPublish );
			}

			// Write the message to the trace listeners if trace is enabled
			GaldalinTrace.WriteLine( TraceLevel, sbPublish.ToString() );
		}

		/// <summary>
		/// Append source file name and source line number to the passed StringBuilder object
		/// </summary>
		/// <param name="sbPublish">StringBuilder object to append to</param>
		private void AppendSource( StringBuilder sbPublish )
		{
			// Only append the source code file name and line number if they have been set
			if ( SourceFile.Length > 0 && SourceLine > 0 )
			{
				// Blank spaces for VStudio debug output pane double-click activation
				sbPublish.Append("  ");

				// Source File name
				sbPublish.Append( SourceFile );

				// Source Line number
				sbPublish.Append('(');
				// "File(Line)" is the form the Visual Studio output pane recognises for
				// double-click navigation.
				sbPublish.Append( SourceLine );
				sbPublish.Append(')');
			}
		}
		#endregion		//Other Private Methods
	}
}
