// Log: the error log that 028's caches write to (Log.Instance.LogError(message, this)); declared nowhere in the
// tree. Writes through the product's trace output.
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.Infrastructure.Diagnostics.Log
{
    public sealed class Log
    {
        public static readonly Log Instance = new Log();

        private Log() { }

        /// <summary>Writes the message, with the type of the object that reports it.</summary>
        public void LogError(string message, object source)
        {
            GaldalinTrace.WriteLine(TraceLevel.Error, (source == null ? string.Empty : source.GetType().FullName + ": ") + message);
        }
    }
}
