// The log engine of the common library (Galdalin.CommonLibrary.Infrastructure.LogEngine) that 019's journal entry
// handlers write their exceptions to; declared nowhere in the tree. Writes through the product's trace output.
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary.Infrastructure.LogEngine
{
    public static class Log
    {
        /// <summary>Logs an exception with the message that says where it happened.</summary>
        public static void ExceptionError(string message, Exception exception)
        {
            GaldalinTrace.WriteLine(TraceLevel.Error, message);
            GaldalinTrace.WriteException(exception);
        }
    }
}
