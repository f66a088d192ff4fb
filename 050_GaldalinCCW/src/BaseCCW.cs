/*
 * A COM-visible abstract base class that forwards three calls to an ICCWExecutor handed to its
 * constructor. Each public method runs inside a FunctionTimer scope. It forwards only when the
 * executor is set, and it writes any exception to GaldalinTrace instead of rethrowing it. When the
 * executor is null or throws, ExecuteXml returns an empty string, IsSelectionValidTarget returns
 * true, and OpenWPReference does nothing.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CCW
{
    [ComVisible(true)]
    [Guid("AFBF8586-FA68-4941-B81E-CB2F2A9CC91C")]
    public abstract class BaseCCW : IDisposable
    {
        protected BaseCCW(ICCWExecutor ccwExecutorObject)
        {
            // The timer is disposed when the using block ends, whether or not the body threw.
            using (new FunctionTimer())
            {
                try
                {
                    this.CCWExecutorObject = ccwExecutorObject;
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public string ExecuteXml(string sXML)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (null != this.CCWExecutorObject)
                    {
                        return this.CCWExecutorObject.ExecuteXml(sXML);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                // This is reached when the executor is null or threw, so COM callers get an empty
                // string instead of an exception.
                return String.Empty;
            }
        }

        public bool IsSelectionValidTarget(int nTargetType, bool bDisplayMessageIfInvalid)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (null != this.CCWExecutorObject)
                    {
                        return this.CCWExecutorObject.IsSelectionValidTarget(nTargetType, bDisplayMessageIfInvalid);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
                // The fallback is true, so a missing or failing executor leaves the selection
                // treated as valid.
                return true;
            }
        }

        public void OpenWPReference(string sWorkpaperReferenceTag)
        {
            using (new FunctionTimer())
            {
                try
                {
                    if (null != this.CCWExecutorObject)
                    {
                        this.CCWExecutorObject.OpenWPReference(sWorkpaperReferenceTag);
                    }
                }
                catch (Exception ex)
                {
                    GaldalinTrace.WriteException(ex);
                }
            }
        }

        public void Dispose()
        {

        }

        /// <summary>
        /// This is assigned only in the constructor and may be null, which each method checks
        /// before forwarding.
        /// </summary>
        private ICCWExecutor CCWExecutorObject;
    }
}
