/*
 * Times a method call through ScopeTimer, using a description built from the caller. Inside each
 * base call, new StackFrame(1) resolves to the method that created the FunctionTimer. That
 * method's reflected type and name give "Ns.Type.Method(parameters)", with ":comments" appended
 * when comments are passed. The timer starts in the ScopeTimer constructor and writes its end line
 * on Dispose.
 */
using System.Diagnostics;

namespace Galdalin.Tracing
{
	/// <summary>
	/// FunctionTimer measures and writes to the trace log the duration of a function call
	/// </summary>
	public class FunctionTimer : ScopeTimer
	{
		/// <summary>
		/// Without a trace level, ScopeTimer uses level 3. For a method Foo on type Ns.Bar, this
		/// gives the description "Ns.Bar.Foo()".
		/// </summary>
		public FunctionTimer()
			: base( new StackFrame(1).GetMethod().ReflectedType.FullName + "." + new StackFrame(1).GetMethod().Name + "()" )
		{
		}
		public FunctionTimer( uint uTraceLevel )
			: base( uTraceLevel, new StackFrame(1).GetMethod().ReflectedType.FullName + "." + new StackFrame(1).GetMethod().Name + "()" )
		{
		}

		public FunctionTimer( string strParameters )
			: base( new StackFrame(1).GetMethod().ReflectedType.FullName + "." + new StackFrame(1).GetMethod().Name + "(" + strParameters + ")" )
		{
		}

		public FunctionTimer( uint uTraceLevel, string strParameters )
			: base( uTraceLevel, new StackFrame(1).GetMethod().ReflectedType.FullName + "." + new StackFrame(1).GetMethod().Name + "(" + strParameters + ")" )
		{
		}

		public FunctionTimer( string strParameters, string strComments )
			: base( new StackFrame(1).GetMethod().ReflectedType.FullName + "." + new StackFrame(1).GetMethod().Name + "(" + strParameters + "):" + strComments )
		{
		}

		public FunctionTimer( uint uTraceLevel, string strParameters, string strComments )
			: base( uTraceLevel, new StackFrame(1).GetMethod().ReflectedType.FullName + "." + new StackFrame(1).GetMethod().Name + "(" + strParameters + "):" + strComments )
		{
		}
	}
}
