/*
 * Runs a caller's action or function behind one catch that traces any exception and passes it to
 * ConfigurableExceptionHandler with the chosen Show and Rethrow settings. Each public Invoke
 * overload only fills in defaults and adds one to skipFrames before calling the matching private
 * InvokePrivately, which adds one more when it calls the handler. In Using mode the call runs
 * inside the disposable returned by DelegateInstances.ContextContainerInstanceGetter, so that
 * getter must be set before any such call; NotUsing skips it. The function variants return
 * valueIfError when the handler does not rethrow.
 */
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TrialBalance.Infrastructure
{
    /// <summary>
    /// Runs UI entry actions so that exceptions are traced and handed to
    /// ConfigurableExceptionHandler, which rethrows them only as its Rethrow policy asks. By
    /// default the action runs inside a context container scope.
    /// </summary>
    public static partial class ApplicationEntryPoint
    {
        /// <summary>
        /// Yes has the same value as Using, so the switches below treat the two names identically.
        /// </summary>
        public enum UsingContextContainer { Using, NotUsing, Yes = Using /* alias named by 057 and 078 */ }

        /// <summary>
        /// Each layer adds one: with the default, InvokePrivately receives 3 and HandleException
        /// receives 4.
        /// </summary>
        private const int SkipFramesDefault = 2;

        /// <summary>
        /// Shows every exception and never rethrows, so a failed action returns normally to the
        /// caller once it has been reported.
        /// </summary>
        public static void Invoke(Action actionToRun, int skipFrames = SkipFramesDefault)
            => InvokePrivately(actionToRun, ConfigurableExceptionHandler.Show.Always, ConfigurableExceptionHandler.Rethrow.Never, UsingContextContainer.Using, skipFrames + 1);

        public static void Invoke(Action actionToRun, ConfigurableExceptionHandler.Rethrow rethrow, int skipFrames = SkipFramesDefault)
            => InvokePrivately(actionToRun, ConfigurableExceptionHandler.Show.Always, rethrow, UsingContextContainer.Using, skipFrames + 1);

        public static void Invoke(Action actionToRun, ConfigurableExceptionHandler.Show show, int skipFrames = SkipFramesDefault)
            => InvokePrivately(actionToRun, show, ConfigurableExceptionHandler.Rethrow.Never, UsingContextContainer.Using, skipFrames + 1);

        public static void Invoke(Action actionToRun, ConfigurableExceptionHandler.Show show, ConfigurableExceptionHandler.Rethrow rethrow, int skipFrames = SkipFramesDefault)
            => InvokePrivately(actionToRun, show, rethrow, UsingContextContainer.Using, skipFrames + 1);

        public static void Invoke(Action actionToRun, ConfigurableExceptionHandler.Show show,
            ConfigurableExceptionHandler.Rethrow rethrow, UsingContextContainer usingContextContainer, int skipFrames = SkipFramesDefault)
            => InvokePrivately(actionToRun, show, rethrow, usingContextContainer, skipFrames + 1);

        /// <summary>
        /// Every exception raised inside the try is traced and handled in the catch, including one
        /// from creating or disposing the scope.
        /// </summary>
        private static void InvokePrivately(Action actionToRun,
            ConfigurableExceptionHandler.Show show, ConfigurableExceptionHandler.Rethrow rethrow,
            UsingContextContainer usingContextContainer, int skipFrames)
        {
            try
            {
                // There is no default branch, so a value outside the enum's members runs nothing
                // and raises nothing.
                switch (usingContextContainer)
                {
                    case UsingContextContainer.Using:
                        // With Using, an unset getter raises an exception inside the try. The
                        // catch below then reports it like any other failure.
                        if (DelegateInstances.ContextContainerInstanceGetter == null)
                            throw new ApplicationException(
                                "Infrastructure.ApplicationEntryPoint.Invoke() called before setting Infrastructure.DelegateInstances.GetContextContainerInstance");
                        // The scope is disposed after the action returns or throws, before the
                        // catch runs.
                        using (DelegateInstances.ContextContainerInstanceGetter())
                            actionToRun();
                        break;
                    case UsingContextContainer.NotUsing:
                        // There is no getter check here, so NotUsing works before
                        // DelegateInstances has been set up.
                        actionToRun();
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // HandleException rethrows as its Rethrow policy asks, so the exception can leave
                // this method.
                ConfigurableExceptionHandler.HandleException(show, rethrow, ex, skipFrames + 1);
            }
        }

        #region Func style

        /// <summary>
        /// These overloads mirror the action ones, adding valueIfError as the fallback result.
        /// </summary>
        public static T Invoke<T>(Func<T> funcToRun, T valueIfError, int skipFrames = SkipFramesDefault)
            => InvokePrivately(funcToRun, valueIfError, ConfigurableExceptionHandler.Show.Always, ConfigurableExceptionHandler.Rethrow.Never, UsingContextContainer.Using, skipFrames + 1);

        public static T Invoke<T>(Func<T> funcToRun, T valueIfError, ConfigurableExceptionHandler.Rethrow rethrow, int skipFrames = SkipFramesDefault)
            => InvokePrivately(funcToRun, valueIfError, ConfigurableExceptionHandler.Show.Always, rethrow, UsingContextContainer.Using, skipFrames + 1);

        public static T Invoke<T>(Func<T> funcToRun, T valueIfError, ConfigurableExceptionHandler.Show show, int skipFrames = SkipFramesDefault)
            => InvokePrivately(funcToRun, valueIfError, show, ConfigurableExceptionHandler.Rethrow.Never, UsingContextContainer.Using, skipFrames + 1);

        public static T Invoke<T>(Func<T> funcToRun, T valueIfError, ConfigurableExceptionHandler.Show show, ConfigurableExceptionHandler.Rethrow rethrow, int skipFrames = SkipFramesDefault)
            => InvokePrivately(funcToRun, valueIfError, show, rethrow, UsingContextContainer.Using, skipFrames + 1);

        public static T Invoke<T>(Func<T> funcToRun, T valueIfError, ConfigurableExceptionHandler.Show show,
            ConfigurableExceptionHandler.Rethrow rethrow, UsingContextContainer usingContextContainer, int skipFrames = SkipFramesDefault)
            => InvokePrivately(funcToRun, valueIfError, show, rethrow, usingContextContainer, skipFrames + 1);

        private static T InvokePrivately<T>(Func<T> funcToRun, T valueIfError,
            ConfigurableExceptionHandler.Show show, ConfigurableExceptionHandler.Rethrow rethrow,
            UsingContextContainer usingContextContainer, int skipFrames)
        {
            // Assigned on every path, including the default branch and the catch, as C# requires
            // before the return.
            T result;
            try
            {
                switch (usingContextContainer)
                {
                    case UsingContextContainer.Using:
                        if (DelegateInstances.ContextContainerInstanceGetter == null)
                            throw new ApplicationException(
                                "Infrastructure.ApplicationEntryPoint.Invoke() cannot be called before Infrastructure.DelegateInstances.ContextContainerInstanceGetter is initialized");
                        using (DelegateInstances.ContextContainerInstanceGetter())
                            result = funcToRun();
                        break;
                    case UsingContextContainer.NotUsing:
                        result = funcToRun();
                        break;
                    // An undefined enum value returns valueIfError without calling funcToRun,
                    // whereas the action version does nothing at all.
                    default:
                        result = valueIfError;
                        break;
                }
            }
            catch (Exception ex)
            {
                GaldalinTrace.WriteException(ex);
                // If the handler rethrows, for example under Rethrow.Always, the exception leaves
                // this method and the assignment below is never reached.
                ConfigurableExceptionHandler.HandleException(show, rethrow, ex, skipFrames + 1);
                // Returned when the func throws and the handler does not rethrow, including when
                // the context getter is missing.
                result = valueIfError;
            }

            return result;
        }
        #endregion
    }
}
