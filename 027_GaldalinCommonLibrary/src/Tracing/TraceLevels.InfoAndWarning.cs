// Trace level names 148's password rules and report definitions hand to GaldalinTrace (see TraceLevels.cs).
namespace Galdalin.CommonLibrary.Tracing
{
    public static partial class TraceLevels
    {
        public const uint Info = TraceLevel.Info;
    }

    public static partial class TraceEventType
    {
        // The scale has no warning level: a warning is traced with the information level.
        public const uint Warning = TraceLevel.Info;
    }
}
