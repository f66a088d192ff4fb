using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Xml.Serialization;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement
{
    /// <summary>
    /// Wraps access to the TemplateToWorkpaperCache with locking and a clean COM interface.
    /// </summary>
    /// <remarks>
    /// This COM object should be used with early binding, inheriting the common set of ITemplateToWorkpaperCache methods.
    /// </remarks>
    [Guid("0B8F1E36-7EFE-4a36-AAD6-1E65BDAC4746")]
    public class WmTemplateToWorkpaperCache : TemplateToWorkpaperCache, ITemplateToWorkpaperCache
    {
        // =============================================================================
        /// <summary>
        /// Initializes a new instance of the <see cref="WmTemplateToWorkpaperCache"/> class.
        /// </summary>
        public WmTemplateToWorkpaperCache()
        {
            // The base cache location is set during construction, so every other member can assume
            // the cache folder and catalog are configured.
            using (FunctionTimer ft = new FunctionTimer()) // trace function
            {
                // cache lives in the local application data folder
                base.SetCacheLocation
                    (Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Galdalin.Engagement.WorkpaperCache"), DEFAULT_CATALOG_FILENAME);
            }
        }

        // =============================================================================
        /// <summary>
        /// Overrides the configuration - use with <b>extreme</b> caution!
        /// </summary>
        /// <param name="strCachePath">Path to the cache folder.</param>
        /// <param name="strCatalogFile">Name of the catalog file within the cache folder.</param>
        public void OverrideConfiguration(string strCachePath, string strCatalogFile)
        {
            // Trace function header
            FunctionTimer ft = new FunctionTimer();
            // This method always throws, so the cache location can only come from the constructor;
            // callers through the COM interface get an error.
            try
            {
                throw new NotImplementedException("WMTemplateWorkpaperCache.OverrideConfiguration() should not be called");
            }
            catch (Exception e)
            {
                // The exception is traced before it is rethrown, so the failure also shows up in
                // the trace log and not only in the COM caller's error.
                GaldalinTrace.WriteException(e);
                throw;
            }
            finally
            {
                // The timer is created before the try, so it is never null here; the check only
                // guards against the order being changed later.
                if (ft != null)
                    ft.Dispose();   // Trace function footer
            }
        }

        /// <summary>
        /// Determines whether the WorkPaper corresponding to the template is in cache.
        /// </summary>
        /// <param name="templateFileName">Name of the template file (without path).</param>
        /// <returns>
        /// True if WorkPaper is found in cache otherwise false.
        /// </returns>
        public override bool IsWorkPaperInCache(string templateFileName)
        {
            // Unlike the other overrides, this one has no FunctionTimer, so calls to it produce no
            // header or footer trace entries.
            try
            {
                return base.IsWorkPaperInCache(templateFileName);
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                throw;
            }
        }
        // ==========================================================================================
        /// <summary>
        /// Gets WorkPaper corresponding to template from cache if it exists.
        /// </summary>
        /// <param name="templateFileName">Name of the template file (without path).</param>
        /// <param name="destinationFileName">Name of the destination file (with absolute path). If null or empty,
        /// cached file is returned in-place.</param>
        /// <returns>
        /// True if WorkPaper is found in cache otherwise false.
        /// </returns>
        public override bool PickupWorkPaperFromCache(string templateFileName, string destinationFileName)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // A null or empty destination returns the cached file in place, so the caller
                    // then gets a path inside the shared cache folder.
                    return base.PickupWorkPaperFromCache(templateFileName, destinationFileName);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }

        // ==========================================================================================
        /// <summary>
        /// Puts a WorkPaper into cache corresponding to the given template.
        /// </summary>
        /// <param name="templateFileName">Name of the template file (without path).</param>
        /// <param name="sourceFileName">Name of the source file to be cached (with absolute path). If null or empty,
        /// templateFileName is used instead.</param>
        /// <returns>
        /// True if WorkPaper was successfully placed in cache otherwise false.
        /// </returns>
        public override bool PlaceWorkPaperIntoCache(string templateFileName, string sourceFileName)
        {
            using (FunctionTimer ft = new FunctionTimer())
            {
                try
                {
                    // A null or empty source makes the base class cache the template file itself.
                    return base.PlaceWorkPaperIntoCache(templateFileName, sourceFileName);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    throw;
                }
            }
        }
    }
}
