using System;
using System.Threading;

namespace Galdalin.CommonLibrary.Threading
{
    /// <summary>
    /// Provides a static helper method for executing code within a new thread in the Singled-Threaded Apartment (STA) model.
    /// </summary>
    public static class SingleThreadedApartmentHelper
    {
        /// <summary>
        /// Joins a new single-threaded apartment thread and executes the specified callback.
        /// </summary>
        /// <param name="action">The callback to execute in the new thread</param>
        public static void JoinNewThread(System.Action action)
        {
            // Runs the action on a new thread and blocks until that thread finishes.
            JoinNewThread(new Thread(new ThreadStart(action)));
        }
        /// <summary>
        /// Joins a new single-threaded apartment thread and executes the specified callback.
        /// </summary>
        /// <param name="action">The callback to execute in the new thread</param>
        public static void JoinNewThread(System.Action<object> action)
        {
            JoinNewThread(new Thread(new ParameterizedThreadStart(action)));
        }
        /// <summary>
        /// Joins a new single-threaded apartment thread and executes the specified callback.
        /// </summary>
        /// <param name="thread">The thread to execute</param>
        public static void JoinNewThread(Thread thread)
        {
            // The apartment state must be set before Start, because it cannot be changed after the
            // thread runs.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Waits without throwing; an exception inside the callback itself is not caught here.
            thread.JoinSafely();
        }
    }
}
