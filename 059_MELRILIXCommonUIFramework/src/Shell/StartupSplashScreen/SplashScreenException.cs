/*
 * An Exception subtype with no members of its own, so callers can catch it apart from other
 * exceptions; the protected constructor rebuilds an instance from SerializationInfo, which lets
 * the Serializable type round-trip.
 */
using System;
using System.Runtime.Serialization;

namespace MELRILIX.CommonUIFramework.Shell.StartupSplashScreen
{
    [Serializable]
    public class SplashScreenException : Exception
    {
        public SplashScreenException()
        {
        }

        public SplashScreenException(string message)
            : base(message)
        {
        }

        public SplashScreenException(string message, Exception inner)
            : base(message, inner)
        {
        }

        protected SplashScreenException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
