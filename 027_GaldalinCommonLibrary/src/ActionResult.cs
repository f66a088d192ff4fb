/*
 * Carries the outcome of an operation: a success flag plus an optional message and exception.
 * Instances are built only through the static factory methods, because the setters are protected.
 */
using System;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// For returning from an action with an optional message and/or exception
    /// </summary>
    public class ActionResult
    {
        public bool Succeeded { get; protected set; }

        public string ErrorMessage { get; protected set; }

        public Exception Exception { get; protected set; }

        public static ActionResult Succeed()
        {
            return new ActionResult { Succeeded = true };
        }

        public static ActionResult Fail(string message)
        {
            return new ActionResult { Succeeded = false, ErrorMessage = message };
        }

        /// <summary>
        /// This leaves ErrorMessage null, so a caller that reports failures must fall back to the
        /// exception.
        /// </summary>
        public static ActionResult Fail(Exception e)
        {
            return new ActionResult { Succeeded = false, Exception = e };
        }

        public static ActionResult Fail(string message, Exception e)
        {
            return new ActionResult { Succeeded = false, ErrorMessage = message, Exception = e };
        }
    }
}
