/*
 * Holds the outcome of an authorization check, and only its own code can set the properties.
 * Factories give an authorized result, a failure with a reason, or a general failure that carries
 * an exception's message. The constructor's default is not authorized, with empty texts. And
 * combines two results into a new one and leaves both inputs unchanged.
 */
using PostSharp.Patterns.Diagnostics;
using System;

namespace Galdalin.Engagement.BL.Features.Authorization
{
    public class AuthorizationResult
    {
        public bool IsAuthorized { get; private set; }
        public string Message { get; private set; }
        public string ExceptionText { get; private set; }
        public bool GeneralFailure { get; private set; }

        public AuthorizationResult()
        {
            Message = string.Empty;
            IsAuthorized = false;
            GeneralFailure = false;
            ExceptionText = string.Empty;
        }

        public static AuthorizationResult CreateFailed(string reason)
        {
            return new AuthorizationResult()
            {
                IsAuthorized = false,
                Message = reason,
            };
        }

        public static AuthorizationResult CreateIsAuthorized()
        {
            return new AuthorizationResult()
            {
                IsAuthorized = true
            };
        }

        /// <summary>
        /// Authorized and GeneralFailure are each true only when both inputs have them true.
        /// Message and ExceptionText are joined with a space, so two empty messages give a single
        /// space. A null argument produces a failure instead of an exception.
        /// </summary>
        public AuthorizationResult And(AuthorizationResult otherResult)
        {
            if (otherResult == null) { return CreateFailed("merge result is missing"); }
            return new AuthorizationResult()
            {
                IsAuthorized = IsAuthorized && otherResult.IsAuthorized,
                Message = Message + " " + otherResult.Message,
                GeneralFailure = GeneralFailure && otherResult.GeneralFailure,
                ExceptionText = ExceptionText + " " + otherResult.ExceptionText
            };
        }


        public static AuthorizationResult CreateFailed(Exception exception)
        {
            return new AuthorizationResult()
            {
                IsAuthorized = false,
                Message = "General Failure",
                GeneralFailure = true,
                ExceptionText = exception.Message
            };
        }
    }
}
