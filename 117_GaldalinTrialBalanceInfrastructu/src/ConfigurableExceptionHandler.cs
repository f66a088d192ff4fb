using System;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static class ConfigurableExceptionHandler
    {
        public enum Show
        {
            /// <summary>
            /// Matches when the exception itself or its direct InnerException is an
            /// ErrorMessageException. Deeper nesting does not match.
            /// </summary>
            IfErrorMessageException,    // Show only if the exception back traces to an ErrorMessageException
            Never, // Show no exceptions
            Always, // Always show the exception
            Yes = Always, // alias named by 057 and 078
            No = Never, // alias named by 057
        }

        public enum Rethrow
        {
            /// <summary>
            /// This is true whenever no display happened. That includes Show.Never, a filtered-out
            /// exception, and a display that threw.
            /// </summary>
            IfNotShown, // If the resulting ShowAnyException returns false
            /// <summary>
            /// Rethrows when IsErrorMessageException reports false for the exception.
            /// </summary>
            IfNotErrorMessageException, // If the exception does not back trace to an error message exception
            Never, // Never rethrow the exception
            Always, // Always rethrow the exception
            Yes = Always, // aliases named by 057 and 078
            No = Never,
            OnException = Always, // alias named by 057's legacy COM facades
        }

        public delegate bool DelegateShowException(Exception ex);

        #region Helper functions

        private static bool IsErrorMessageException(Exception ex)
        {
            // Only one level of nesting is checked. An ErrorMessageException wrapped twice is
            // treated as a plain exception.
            return (ex is ErrorMessageException || ex.InnerException is ErrorMessageException);
        }

        private static ErrorMessageException GetErrorMessageException(Exception ex)
        {
            // When the outer exception is an ErrorMessageException, it wins over the inner one.
            return (ex is ErrorMessageException)
                ? ex as ErrorMessageException
                : ex.InnerException as ErrorMessageException;
        }
        #endregion

        public static bool ShowAnyException(Exception ex, int skipFrames)
        {
            return ShowException(ex, skipFrames + 1, false);
        }

        public static bool ShowIfErrorMessageException(Exception ex, int skipFrames)
        {
            return ShowException(ex, skipFrames + 1, true);
        }

        private static bool ShowException(Exception ex, int skipFrames, bool showOnlyErrorMessageException)
        {
            bool result = false;

            try
            {
                // With the filter off, every exception gets displayed. An ErrorMessageException
                // uses its own message display, and anything else goes to the generic displayer.
                if (showOnlyErrorMessageException == false || IsErrorMessageException(ex))
                {
                    var messageException = GetErrorMessageException(ex);
                    if (messageException != null)
                    {
                        messageException.DisplayErrorMessage();
                    }
                    else
                    {
                        ExceptionDisplayer.DisplayException(ex, skipFrames + 1);
                    }
                    // This is set only after the display call returns. If the display throws, the
                    // method reports false.
                    result = true;
                }
            }
            catch (Exception)
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// With Show.Never neither case matches, so wasAnyError stays false.
        /// </summary>
        public static void HandleException(Show show, Rethrow rethrow, Exception ex, int skipFrames)
        {
            GaldalinTrace.WriteFunctionCall($"{show},{rethrow},{ex.Message}");

            try
            {
                bool wasAnyError = false;
                switch (show)
                {
                    case Show.Always:
                        wasAnyError = ConfigurableExceptionHandler.ShowAnyException(ex, skipFrames + 1);
                        break;
                    case Show.IfErrorMessageException:
                        wasAnyError = ConfigurableExceptionHandler.ShowIfErrorMessageException(ex, skipFrames + 1);
                        break;
                }

                switch (rethrow)
                {
                    case Rethrow.Always:
                        // The catch below lets this throw pass, so it propagates past this method.
                        throw ex;
                    case Rethrow.IfNotErrorMessageException:
                        if (IsErrorMessageException(ex) == false)
                            throw ex;
                        break;
                    case Rethrow.IfNotShown:
                        if (wasAnyError == false)
                            throw ex;
                        break;
                }
            }
            catch (Exception handlingException) when (!ReferenceEquals(handlingException, ex))
            {
                GaldalinTrace.WriteException(handlingException);
            }
        }
    }
}
