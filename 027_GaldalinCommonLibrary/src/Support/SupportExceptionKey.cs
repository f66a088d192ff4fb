using System;
using Galdalin.CommonLibrary.Instrumentation;
using Galdalin.CommonLibrary.Instrumentation.ErrorFormatter;


namespace Galdalin.CommonLibrary.Support
{
    /// <summary>
    /// Support key / id building utility
    /// </summary>
    public class SupportExceptionKey
    {
        /// <summary>
        /// Create a support key based on the given exception
        /// </summary>
        /// <param name="ex"></param>
        /// <param name="skipLevel"></param>
        /// <returns></returns>
        [Trace(Verbosity.Error)]
        public static string Resolve(Exception ex, int skipLevel)
        {
            // One is added to skipLevel to account for this extra call layer, so the key reflects
            // the caller's frames rather than this wrapper.
            return ErrorFormatter.Create().Resolve(ex, skipLevel + 1);
        }
    }
}
