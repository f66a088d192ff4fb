// Trace level names the TorreZa Word document (118) hands to FunctionTimer and GaldalinTrace (see TraceLevels.cs
// and Level.cs); declared nowhere in the tree. Values on the scale of TraceLevel: a function's own timing is the
// method level; the numbered levels are the level itself; the developer's deep-dive trace (TomSawyer) is verbose.
namespace Galdalin.CommonLibrary.Tracing
{
    public static partial class Level
    {
        public const uint function = TraceLevel.Method;
    }

    public static partial class TraceLevels
    {
        public const uint Level3 = 3;
        public const uint Level5 = 5;
        public const uint TomSawyer = TraceLevel.Verbose;
    }

    /// <summary>How closely a hot path is profiled: High traces it at the information level, so it shows in a normal trace.</summary>
    public static class TraceProfile
    {
        public const uint High = TraceLevel.Info;
    }

    public partial class FunctionTimer
    {
        /// <summary>The trace levels of the product's areas: the Word document's dialogs trace at the method level.</summary>
        public static class TraceCategories
        {
            public const uint Word_UI = Tracing.TraceLevel.Method;
        }
    }
}

namespace Galdalin.CommonLibrary.Tracing
{
    /// <summary>Trace levels by area that 118 hands to FunctionTimer: loading a document traces at the method level.</summary>
    public static class GaldalinTraceCategory
    {
        public const uint DocLoad = TraceLevel.Method;

        /// <summary>The import wizard (009) traces its components' steps at the method level.</summary>
        public const uint Component = TraceLevel.Method;
    }
}
