/*
 * Runs a caller's delegate inside a catch-all that traces any exception and then passes it to
 * ConfigurableExceptionHandler with a show setting and a rethrow setting. The Action overloads and
 * the Func overloads each lead into one four-argument form. Settings that are left out default to
 * Show.Always and Rethrow.Never. The Func form returns the delegate's value, or valueIfError when
 * the handler returns instead of throwing.
 */
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.Infrastructure
{
    public static partial class ApplicationEntryPoint
    {
        public static void Invoke(Action actionToRun)
        {
            Invoke(actionToRun, ConfigurableExceptionHandler.Show.Always, ConfigurableExceptionHandler.Rethrow.Never);
        }

        public static void Invoke(Action actionToRun, ConfigurableExceptionHandler.Rethrow rethrow)
        {
            Invoke(actionToRun, ConfigurableExceptionHandler.Show.Always, rethrow);
        }

        public static void Invoke(Action actionToRun, ConfigurableExceptionHandler.Show show)
        {
            Invoke(actionToRun, show, ConfigurableExceptionHandler.Rethrow.Never);
        }

        public static void Invoke(Action actionToRun, ConfigurableExceptionHandler.Show show, ConfigurableExceptionHandler.Rethrow rethrow)
        {
            try
            {
                actionToRun();
            }
            catch (Exception exc)
            {
                // Tracing comes first, so the exception is recorded even if the handler then shows
                // a dialog or throws.
                GaldalinTrace.WriteException(exc);
                ConfigurableExceptionHandler.HandleException(show, rethrow, exc);
            }
        }

        /// <summary>
        /// handle exceptions and display in cool dialog
        /// </summary>
        public static T Invoke<T>(Func<T> funcToRun, T valueIfError)
        {
            // Passes Show.Always and Rethrow.Never, so Invoke(() => int.Parse("x"), -1) yields -1
            // unless the handler itself throws.
            return Invoke(funcToRun, valueIfError, ConfigurableExceptionHandler.Show.Always, ConfigurableExceptionHandler.Rethrow.Never);
        }

        public static T Invoke<T>(Func<T> funcToRun, T valueIfError, ConfigurableExceptionHandler.Rethrow rethrow)
        {
            return Invoke(funcToRun, valueIfError, ConfigurableExceptionHandler.Show.Always, rethrow);
        }

        public static T Invoke<T>(Func<T> funcToRun, T valueIfError, ConfigurableExceptionHandler.Show show)
        {
            return Invoke(funcToRun, valueIfError, show, ConfigurableExceptionHandler.Rethrow.Never);
        }

        public static T Invoke<T>(Func<T> funcToRun, T valueIfError, ConfigurableExceptionHandler.Show show, ConfigurableExceptionHandler.Rethrow rethrow)
        {
            try
            {
                return funcToRun();
            }
            catch (Exception exc)
            {
                GaldalinTrace.WriteException(exc);
                ConfigurableExceptionHandler.HandleException(show, rethrow, exc);
            }
            // Reached only after a caught exception, because the try block returns on success.
            return valueIfError;
        }
    }
}
