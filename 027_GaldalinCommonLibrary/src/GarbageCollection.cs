/*
 * Runs two collect-and-wait rounds so that objects released by finalizers in the first round are
 * reclaimed by the second.
 */
using System;

using Galdalin.LoggingAspects;

namespace Galdalin.CommonLibrary
{
    public static class GarbageCollection
    {
        [LogException(FlowBehavior.Continue)]
        [LogTrace]
        public static void RunGC()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }
}
