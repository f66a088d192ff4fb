using System;
using PostSharp.Aspects;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// <para>wraps the result of an action plus potentially an exception.</para>
    /// </summary>
    /// <example>
    /// <para>A consumer of a method can use either of the three simple ways how to evaluate the result of the action:
    /// e.g.:</para>
    /// <code>
    /// var result = Login( username, password );
    /// if( result ) DoSomething();
    /// // This bool operator is defined in Result so that the client can assert the result and react as required
    /// // to a successful or failing action.
    /// </code>
    /// <code>
    /// var result = Login( username, password );
    /// if( result.Succeeded ) { // alternative silly code without using the bool operator
    ///     DoSomething();
    /// }
    /// </code>
    /// <code>
    /// var result = Login( username, password );
    /// result.Succeeded.Dump(); // Instead of bool bIsOk = ... ; or worse still, a boolean reference argument to
    /// // allow a method to "return" two different things i.e. a success / error boolean indicator plus a "value".
    /// result.Exception.Dump();
    /// </code>
    /// </example>
    [GaldalinLogAspect]
    public class Result<T> : ActionResult
    {
        public T Value { get; private set; }

        /// <summary>
        /// A success always carries a non-null value; a value that validates itself must also pass
        /// IsValid, so no invalid value is ever wrapped as a success.
        /// </summary>
        public static Result<T> Succeed( T v )
        {
            if( v == null ) throw new ArgumentNullException( nameof( v ) );
            if( v is ISelfValidate sv && !sv.IsValid() ) throw new ArgumentException( "is not valid", nameof( v ) );
            return new Result<T> { Succeeded = true, Value = v };
        }

        /// <summary>
        /// Copies only the error side of another result, so a failure can be passed on with a
        /// different value type; Succeeded is forced to false whatever the source says.
        /// </summary>
        public static Result<T> Fail(ActionResult ar)
        {
            return new Result<T> { ErrorMessage = ar.ErrorMessage, Exception = ar.Exception, Succeeded = false };
        }

        /// <summary>
        /// A failure needs a message with visible text; null, empty or whitespace-only messages are
        /// rejected.
        /// </summary>
        public static Result<T> Fail(string message)
        {
            if(string.IsNullOrWhiteSpace(message)) throw new ArgumentOutOfRangeException(nameof(message));
            return new Result<T> { Succeeded = false, ErrorMessage = message };
        }

        public static Result<T> Fail(Exception e)
        {
            if (e == null) throw new ArgumentNullException( nameof(e) );
            return new Result<T> { Succeeded = false, Exception = e };
        }

        /// <summary>
        /// Both parts are required here; use the single-argument overloads when only one is known.
        /// </summary>
        public static Result<T> Fail(string message, Exception e)
        {
            if(string.IsNullOrWhiteSpace(message)) throw new ArgumentOutOfRangeException( nameof( message ) );
            if(e == null) throw new ArgumentNullException( nameof( e ) );
            return new Result<T> { Succeeded = false, ErrorMessage = message, Exception = e };
        }

        /// <summary>
        /// Lets a result stand where a T is expected, but the conversion throws on a failed result
        /// instead of yielding a default value.
        /// </summary>
        public static implicit operator T( Result<T> r )
        {
            // A null result throws a NullReferenceException here rather than this exception.
            if( !r.Succeeded ) throw new Exception( "cannot cast to result value since result is in failure" );

            return r.Value;
        }
    }
}
