using System;
using System.Diagnostics;
using System.Linq;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary
{
	/// <summary>
	/// Attribute for function tracing; specifies level in addition to other trace parameters.
	/// </summary>
	[Serializable]
	[DebuggerStepThrough]
	public sealed class FunctionTraceAttribute : OnMethodBoundaryAspect, IDisposable
	{
		/// <summary>
		/// Bitmask flags for the trace options.  These are parsed into the flag fields on entry of the function.
		/// </summary>
		public FunctionTrace Option;
		/// <summary>
		/// True to trace on entry and exit of the function
		/// </summary>
		public bool Timer = true;
		/// <summary>
		/// ParamCount specifies a number of function parameters to display in the trace.
		/// </summary>
		public int ParamCount;
		/// <summary>
		/// Params = Show starting parameters (all params except return values).
		/// </summary>
		public bool Params;
		/// <summary>
		/// Trace level at which the function is traced.
		/// </summary>
		public uint Level = 3;
		/// <summary>
		/// ShowParams = Show the parameters of the function
		/// </summary>
		public bool ShowParams;
		/// <summary>
		/// Show the return value on exit of the function.
		/// </summary>
		public bool ReturnValue;
		/// <summary>
		/// Trace when the function is entered.
		/// </summary>
		public bool Enter;
		/// <summary>
		/// Trace when the function exits.
		/// </summary>
		public bool Exit;

		/// <summary>
		/// Constructor; Timer = True
		/// </summary>
		[DebuggerHidden]
		public FunctionTraceAttribute() 
		{
			// Priority 1 orders this aspect relative to other PostSharp aspects applied to the
			// same method.
			AspectPriority = 1;
		}


		/// <inheritdoc />
		[DebuggerHidden]
		public override void OnEntry(MethodExecutionArgs args) 
		{
			try
			{
				// One aspect instance serves every call of its method, recursive or on other
				// threads, so the call's parameters and timer are kept in its MethodExecutionTag.
				// The tag is set only when tracing is on at entry, so that exit tracing matches
				// entry even if the trace level changes while the method runs.
				if (GaldalinTrace.IsActive(Level) == false) return;

				// Configure runs on every traced call and writes back into the public flag fields,
				// so the flags after the first call already hold the derived values.
				string parameters = Configure(args);
				FunctionTimer functionTimer = null;
				if (Timer)
				{
					// The timer is handed the formatted argument list so the timing line can show
					// parameters; the numeric argument is passed the same way as in the entering
					// trace.
					functionTimer = new FunctionTimer(Level, 1, parameters, null);
				}
				else if (Enter)
				{
					GaldalinTrace.WriteFunctionCall(Level, parameters, "entering...", 1);
				}
				args.MethodExecutionTag = Tuple.Create(parameters, functionTimer);
			}
			catch (Exception ex)
			{
				// Tracing failures are swallowed so they never change the behavior of the traced
				// method.
				GaldalinTrace.WriteException(ex);
			}
		}


		/// <inheritdoc />
		[DebuggerHidden]
		public override void OnExit(MethodExecutionArgs args) 
		{
			// make sure tracing was on when we started.  We don't want to turn tracing
			// on in the middle of the method.
			var call = args.MethodExecutionTag as Tuple<string, FunctionTimer>;
			if (call == null) return;

			// A null return value is shown as "(null)" rather than an empty string.
			string returnStr = ReturnValue ? string.Format("ret={0}", args.ReturnValue != null ? args.ReturnValue.ToString() : "(null)") : string.Empty;

			if (Exit) GaldalinTrace.WriteFunctionCall(Level, call.Item1, ReturnValue ? returnStr : "exiting...", 1);

			// A null timer means the exit was already traced explicitly, or the timer was never
			// created.
			if (call.Item2 == null) return;

			if (ReturnValue) call.Item2.ReturnValue = returnStr;
			DisposeFunctionTimer(call.Item2);
		}


		/// <summary>
		/// Configure the trace settings for the method call
		/// </summary>
		/// <param name="args">method execution args</param>
		/// <returns>the call's parameters, formatted for the trace</returns>
		[DebuggerHidden]
		private string Configure(MethodExecutionArgs args) 
		{
			ParseOptions();

			// if ParamCount is not set but Params or ShowParams is set then set the
			// ParamCount to the full number of method arguments
			if ((Params || ShowParams) && ParamCount == 0)
			{
				ParamCount = args.Arguments != null ? args.Arguments.Count : 0;
			}

			// Return values need an exit line; with the timer on, the timer reports the value
			// instead.
			Exit |= ReturnValue && !Timer;
			// Arguments need somewhere to appear; with no timer and no exit line, an entry line is
			// forced. Example: ParamCount 2, Timer false, Exit false gives Enter true.
			Enter |= ParamCount > 0 && !Timer && !Exit;
			// Timer stays on only when neither entry nor exit lines are traced, so a method is not
			// reported twice.
			Timer &= !Enter && !Exit;

			// Arguments are joined with their ToString text; Take caps the list at ParamCount even
			// when fewer arguments exist.
			return ParamCount > 0 && args.Arguments != null ? string.Join(", ", args.Arguments.Take(ParamCount)) : string.Empty;
		}


		/// <summary>
		/// Parse option attribute parameter to determine flags
		/// </summary>
		[DebuggerHidden]
		private void ParseOptions()
		{
			// Each option group occupies its own four-bit field; a zero field leaves the
			// field-initializer or named-argument value unchanged.
			int when = ((int)Option) & OptionFlags.When.Mask;
			if (when != OptionFlags.When.Unspecified)
			{
				Enter = (when & OptionFlags.When.Enter) != 0;
				Exit = (when & OptionFlags.When.Exit) != 0;
				Timer = (when & OptionFlags.When.Timer) != 0;
			}

			int paramsFlag = ((int)Option) & OptionFlags.Params.Mask;
			if (paramsFlag != OptionFlags.Params.Unspecified)
			{
				Params = (paramsFlag & OptionFlags.Params.On) != 0;
			}

			int returnValue = ((int)Option) & OptionFlags.ReturnValue.Mask;
			if (returnValue != OptionFlags.ReturnValue.Unspecified)
			{
				ReturnValue = (returnValue & OptionFlags.ReturnValue.On) != 0;
			}
		}


		/// <summary>
		/// Dispose the function timer
		/// </summary>
		[DebuggerHidden]
		private void DisposeFunctionTimer(FunctionTimer functionTimer)
		{
			try
			{
				if (functionTimer == null) return;

				functionTimer.Dispose();
			}
			catch (Exception ex)
			{
				GaldalinTrace.WriteException(ex);
			}
		}


		/// <summary>
		/// Public dispose method. Each call's timer is disposed at that call's exit, so the
		/// aspect itself holds none.
		/// </summary>
		[DebuggerHidden]
		public void Dispose()
		{
		}


		/// <summary>
		/// Bit layout of Option: bits 0-3 return value, bits 4-7 params, bits 8-11 when. For
		/// example, 1 &lt;&lt; 9 | 1 &lt;&lt; 1 means exit only and show the return value.
		/// </summary>
		internal class OptionFlags
		{
			internal class When
			{
				internal const int Mask = 15 << 8;
				internal const int Enter = 1 << 8;
				internal const int Exit = 1 << 9;
				internal const int Timer = 1 << 10;
				internal const int Unspecified = 0;
			}

			internal class Params
			{
				internal const int Mask = 15 << 4;
				internal const int Off = 1 << 4;
				internal const int On = 1 << 5;
				internal const int Unspecified = 0;
			}

			internal class ReturnValue
			{
				internal const int Mask = 15 << 0;
				internal const int Off = 1 << 0;
				internal const int On = 1 << 1;
				internal const int Unspecified = 0;
			}

		}

	}
}
