using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace Galdalin.Tracing
{
	/// <summary>
	/// GaldalinTrace manages the debug log output
	/// </summary>
	public class GaldalinTrace
	{
		#region Constants
		/// <summary>
		/// The number of stack method frames to search for the exception source.
		/// </summary>
		const int ExceptionStackFrameDepth = 3;
		#endregion	//Constants

		#region Private Methods
		/// <summary>
		/// Private constructor prevents accidental native construction
		/// </summary>
		private GaldalinTrace()
		{
		}
		#endregion	//Private Methods

		#region Public Methods
		/// <summary>
		/// Write a message to the debug output (current trace level)
		/// </summary>
		/// <param name="strText">Text to be written to the debug listener</param>
		public static void WriteLine( string strText )
		{
			// Write debug with trace detail level of Warning
			WriteLine( 3, strText );
		}
		
		/// <summary>
		/// Write a message to the debug output (passed trace level)
		/// </summary>
		/// <param name="uTraceLevel">Level of trace output</param>
		/// <param name="strText">Text to be written to the debug listener</param>
		public static void WriteLine( uint uTraceLevel, string strText )
		{
			// Get trace level setting
			uint uTraceLevelSetting = GaldalinTraceLevel.GetTraceLevel();

			// Write debug only when tracing is turned on
			if ( uTraceLevelSetting == 0 || uTraceLevel <= 0 || uTraceLevel > uTraceLevelSetting )
			{
				// Level 0 is never written. The check also skips building the message when tracing
				// is off.
				return;	// Trace disabled
			}

			// Create message to write in debug output pane
			// Prefix with Thread Identifier
			StringBuilder sbTemp = new StringBuilder();

			// Prefix with Thread Identifier
			sbTemp.Append("[");
			// The thread ID prefix matches the per-thread ScopeTimer counters, so nested lines can
			// be grouped by thread.
			sbTemp.Append( Thread.CurrentThread.ManagedThreadId );
			sbTemp.Append("] ");

			// Whole message
			sbTemp.Append( strText );

			// Write trace message
			Trace.WriteLine( sbTemp.ToString() );
		}


		/// <summary>
		/// Write exception information to the debug output
		/// </summary>
		/// <param name="ex">Exception to be written to the debug listener</param>
		public static void WriteException( Exception ex )
		{
			// Write debug with trace detail level of Error
			WriteException( 1, ex );
		}
		
		/// <summary>
		/// Write exception information to the debug output
		/// </summary>
		/// <param name="uTraceLevel">Level of trace output</param>
		/// <param name="ex">Exception to be written to the debug listener</param>
		public static void WriteException( uint uTraceLevel, Exception ex )
		{
			// Write exceptions - collapsing inner exceptions into one message
			try
			{
				while ( ex != null )
				{
					// Create message to write in debug output pane
					StringBuilder sbTemp = new StringBuilder();
					sbTemp.Append( ex.GetType().Name );
					sbTemp.Append(" occurred in ");
					sbTemp.Append( ex.Source );
					sbTemp.Append(": ");
					// The match is on the short type name, so subclasses of these exceptions fall
					// through to the default branch.
					switch ( ex.GetType().Name )
					{
						case "GaldalinApplicationException":
						{
							// Get the GaldalinApplicationException
							GaldalinApplicationException pae = (GaldalinApplicationException)ex;

							// Treat GaldalinApplicationException specially
							sbTemp.Append("Error ");
							// Convert.ToInt16 throws OverflowException for codes outside the Int16
							// range. The outer catch then swallows it and nothing more is written
							// for this exception.
							sbTemp.Append( Convert.ToInt16( pae.ExceptionCode ).ToString() );
							sbTemp.Append("(0x");
							// Short values are formatted as 16-bit in hex. For example, -1 becomes
							// "0000FFFF".
							sbTemp.Append( Convert.ToInt16( pae.ExceptionCode ).ToString("X8") ); // Hex
							sbTemp.Append(") ");
							sbTemp.Append( ex.Message );
						}
						break;

						case "COMException":
						{
							// Get the COMException
							COMException ce = (COMException)ex;

							// Treat COM Exception specially
							sbTemp.Append("Error ");
							sbTemp.Append( ce.ErrorCode.ToString() );
							sbTemp.Append("(0x");
							// HRESULTs are negative ints. "X8" prints their two's complement form,
							// for example -2147467259 becomes "80004005".
							sbTemp.Append( ce.ErrorCode.ToString("X8") ); // Hex
							sbTemp.Append(") ");
							sbTemp.Append( ex.Message );
						}
						break;

						default:
						{
							// Default exception handling
							sbTemp.Append( ex.Message );
						}
						break;
					}

					// Write the message to the trace
					GaldalinTrace.WriteLine( uTraceLevel, sbTemp.ToString() );

					// Move to next inner exception, if any
					ex = ex.InnerException;
					if ( ex != null )
					{
						// A marker line goes between each exception and its inner exception, so
						// the chain reads outer-first.
						GaldalinTrace.WriteLine( uTraceLevel, "Inner Exception:" );
					}

				} // end while there are exceptions to process

				// Write the call stack frame up to the exception depth
				GaldalinTrace.WriteLine( uTraceLevel, "CallStack:" );

				// Start one level up to avoid noise from WriteException()
				int nFrameLevel = 1;
				// The WriteException(Exception) overload adds a frame of its own, and one extra
				// frame is skipped when the caller is that overload.
				StackFrame sfTest = new StackFrame( 1 );
				if ( sfTest.GetMethod().Name == "WriteException" )
				{
					++nFrameLevel;
				}

				// At most ExceptionStackFrameDepth (3) caller frames are written.
				for ( int nWriteExceptionLevel = 0, nMaxExceptionLevel = ExceptionStackFrameDepth;
					nWriteExceptionLevel < nMaxExceptionLevel;
					++nWriteExceptionLevel, ++nFrameLevel )
				{
					// If the stack is shorter than the requested depth, GetMethod returns null and
					// throws, and the catch ends the frame loop early.
					try
					{
						// Get this method's StackFrame
						StackFrame sfMyCaller = new StackFrame( nFrameLevel, true );

						// Get this method's name and class
						StringBuilder sbTemp = new StringBuilder();
						sbTemp.Append("   ");

						// Class name
						sbTemp.Append( sfMyCaller.GetMethod().ReflectedType.FullName );

						// Method name
						sbTemp.Append(".");
						sbTemp.Append( sfMyCaller.GetMethod().Name );
						sbTemp.Append("()");

						// Try to get the source code file line number (if available)
						// 
						// Note that this information is not available for release builds of managed code
						// 
						// Empty file name indicates end of stack calls
						if ( null != sfMyCaller.GetFileName() &&
							sfMyCaller.GetFileLineNumber() > 0 )
						{
							sbTemp.Append("   ");
							sbTemp.Append( sfMyCaller.GetFileName() );
							sbTemp.Append('(');
							sbTemp.Append( sfMyCaller.GetFileLineNumber() );
							sbTemp.Append(')');
						}

						// Write the name
						GaldalinTrace.WriteLine( uTraceLevel, sbTemp.ToString() );
					}
					catch
					{
						// Exit the loop if an exception occurs
						break;
					}

				} // end for each stack frame

			}
			catch( Exception )
			{
				// Trace logging should not throw exceptions, 
				// so ignore exceptions during exception logging
			}
		}
		#endregion		//Public Methods

	} // end class GaldalinTrace

} // end namespace Galdalin.Tracing
