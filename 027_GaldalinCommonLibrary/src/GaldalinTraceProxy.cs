/*
 * Gives callers one shared IGaldalinTrace object whose methods each pass their arguments on to the
 * static GaldalinTrace. The object lives in a static field, is created on the first read of
 * Instance, and can be replaced through SetTestInstance, which ignores null. Each method that
 * takes skipFrames adds one before forwarding. Whatever GaldalinTrace throws is rethrown
 * unchanged.
 */
using Galdalin.CommonLibrary.Tracing;
using System;
using System.Reflection;

namespace Galdalin.CommonLibrary
{
    // Singleton proxy for GaldalinTrace static class

    public class GaldalinTraceProxy : IGaldalinTrace
    {
        /// <summary>
        /// The private constructor means proxies can only come from Instance.
        /// </summary>
        private GaldalinTraceProxy() { }
        /// <summary>
        /// Holds either the lazily built proxy or the object passed to SetTestInstance; once set,
        /// nothing here resets it to null.
        /// </summary>
        private static IGaldalinTrace _instance = null;
        /// <summary>
        /// The ?? assignment builds the proxy on the first read and returns the stored object on
        /// every later read.
        /// </summary>
        public static IGaldalinTrace Instance => _instance ?? (_instance = new GaldalinTraceProxy());
        /// <summary>
        /// Every member forwards to the static GaldalinTrace. This lets callers depend on
        /// IGaldalinTrace and swap in another implementation.
        /// </summary>
        public void WriteLine(string strText)
        {
            try
            {
                GaldalinTrace.WriteLine(strText);
            }
            catch
            {
                throw;
            }
        }

        public void WriteLine(uint uTraceLevel, string strText)
        {
            try
            {
                GaldalinTrace.WriteLine(uTraceLevel, strText);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Adding one counts this forwarding method as an extra frame between the caller and
        /// GaldalinTrace, so a caller passing 0 reaches GaldalinTrace as 1.
        /// </summary>
        public void WriteLineWithContext(string strText, int skipFrames)
        {
            try
            {
                GaldalinTrace.WriteLineWithContext(strText, skipFrames + 1);
            }
            catch
            {
                throw;
            }
        }

        public void WriteLineWithContext(uint uTraceLevel, string strText, int skipFrames)
        {
            try
            {
                GaldalinTrace.WriteLineWithContext(uTraceLevel, strText, skipFrames + 1);
            }
            catch
            {
                throw;
            }
        }

        public void WriteFunctionCall()
        {
            try
            {
                GaldalinTrace.WriteFunctionCall();
            }
            catch
            {
                throw;
            }
        }

        public void WriteFunctionCall(uint uTraceLevel)
        {
            try
            {
                GaldalinTrace.WriteFunctionCall(uTraceLevel);
            }
            catch
            {
                throw;
            }
        }

        public void WriteFunctionCall(string parameters)
        {
            try
            {
                GaldalinTrace.WriteFunctionCall(parameters, 0);
            }
            catch
            {
                throw;
            }
        }

        public void WriteFunctionCall(uint uTraceLevel, string parameters, int skipFrames)
        {
            try
            {
                GaldalinTrace.WriteFunctionCall(uTraceLevel, parameters, skipFrames + 1);
            }
            catch
            {
                throw;
            }
        }

        public void WriteFunctionCall(string parameters, string comment, int skipFrames)
        {
            try
            {
                GaldalinTrace.WriteFunctionCall(parameters, comment, skipFrames + 1);
            }
            catch
            {
                throw;
            }
        }

        public void WriteFunctionCall(uint uTraceLevel, string parameters, string comment, int skipFrames = 0)
        {
            try
            {
                GaldalinTrace.WriteFunctionCall(uTraceLevel, parameters, comment, skipFrames + 1);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the fixed trace level 1u. Being virtual, this single overload can be overridden by
        /// a subclass without touching the level-taking overload.
        /// </summary>
        public virtual void WriteException(Exception ex, int skipFrames = 0)
        {
            try
            {
                GaldalinTrace.WriteException(1u, ex, skipFrames + 1);
            }
            catch
            {
                throw;
            }
        }

        public void WriteException(uint uTraceLevel, Exception ex, int skipFrames = 0)
        {
            try
            {
                GaldalinTrace.WriteException(uTraceLevel, ex, skipFrames + 1);
            }
            catch
            {
                throw;
            }
        }

        public void WriteAssemblyInfo(Assembly assy)
        {
            try
            {
                GaldalinTrace.WriteAssemblyInfo(assy);
            }
            catch
            {
                throw;
            }
        }

        public void WriteAssemblyInfo(uint uTraceLevel, Assembly assy)
        {
            try
            {
                GaldalinTrace.WriteAssemblyInfo(uTraceLevel, assy);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Later reads of Instance return testInstance, but references already taken from Instance
        /// keep the old object. A null argument leaves the current instance unchanged.
        /// </summary>
        public static void SetTestInstance(IGaldalinTrace testInstance)
        {
            try
            {
                if (testInstance != null)
                {
                    _instance = testInstance;
                }
            }
            catch
            {
                throw;
            }
        }
    }
}
