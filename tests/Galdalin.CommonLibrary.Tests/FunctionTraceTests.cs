using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Galdalin.CommonLibrary.Tracing;
using PostSharp.Aspects;
using Xunit;

namespace Galdalin.CommonLibrary.Tests
{
    // [FunctionTrace] as the weaver runs it: one aspect instance for its method, whose OnEntry and OnExit bracket each
    // call; here a call that makes a nested (recursive) call of the same method.
    public class FunctionTraceTests
    {
        sealed class Lines : TraceListener
        {
            public readonly List<string> All = new List<string>();
            public override void Write(string message) { lock (All) All.Add(message); }
            public override void WriteLine(string message) { lock (All) All.Add(message); }
        }

        static List<string> TraceNestedCalls(FunctionTraceAttribute trace)
        {
            var level = typeof(GaldalinTrace).Assembly.GetType("Galdalin.CommonLibrary.Tracing.GaldalinTraceLevel");
            level.GetField("_currentTraceLevel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, uint.MaxValue);
            level.GetField("_cacheExpires", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.MaxValue);
            var lines = new Lines();
            Trace.Listeners.Add(lines);
            try
            {
                var outer = new MethodExecutionArgs(null, new Arguments("outer"));
                var inner = new MethodExecutionArgs(null, new Arguments("inner"));
                trace.OnEntry(outer);
                trace.OnEntry(inner);
                trace.OnExit(inner);
                trace.OnExit(outer);
            }
            finally
            {
                Trace.Listeners.Remove(lines);
                level.GetField("_currentTraceLevel", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0u);
                level.GetField("_cacheExpires", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.MinValue);
            }
            return lines.All;
        }

        [Fact]
        public void EachNestedCallEndsWithItsOwnTimerAndParameters()
        {
            var timed = TraceNestedCalls(new FunctionTraceAttribute { Params = true }).Where(l => l.Contains(" <== ")).ToList();
            Assert.Equal(2, timed.Count);
            Assert.EndsWith("(inner)", timed[0]);
            Assert.EndsWith("(outer)", timed[1]);

            var exits = TraceNestedCalls(new FunctionTraceAttribute { Params = true, Exit = true }).Where(l => l.EndsWith("exiting...")).ToList();
            Assert.Equal(2, exits.Count);
            Assert.EndsWith("(inner): exiting...", exits[0]);
            Assert.EndsWith("(outer): exiting...", exits[1]);
        }
    }
}
