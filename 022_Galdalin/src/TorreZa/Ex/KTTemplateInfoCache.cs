/*
 * Exposes the shared template cache through ITemplateInfoCache. Each instance stores only a
 * template folder and forwards its build and unload calls to one static KTTemplateInfoCacheList.
 * Because that list is shared, a build started or an unload requested through any instance changes
 * what every instance sees. SetConfiguration must run before a build so that the intended folder
 * is passed on, and errors are traced rather than reported to the caller.
 */
using System;
using System.Runtime.InteropServices;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TorreZa.Ex;

namespace Galdalin.TorreZa.Ex
{
    [GuidAttribute("26A987A7-31BC-4922-8A10-B7060336AD3E")]
    [ComDefaultInterface(typeof(ITemplateInfoCache))]
    public class KTTemplateInfoCache : ITemplateInfoCache
    {
        #region Overridding Base class and Impl ITemplateInfoCache

        #region Members/Fields/properties
        private String		m_sTemplateFolder		= String.Empty;
        /// <summary>
        /// Static and created once, so every instance and every COM caller share the same cached
        /// list and its watcher.
        /// </summary>
        public static KTTemplateInfoCacheList Singleton = new KTTemplateInfoCacheList();
        #endregion

        #region Consrtuctors & Destructors

        public KTTemplateInfoCache(){}				

        #endregion

        #region Methods
        public void SetConfiguration(String sTemplateFolder)
        {
            using (FunctionTimer tracing = new FunctionTimer())
            {
                try
                {
                    m_sTemplateFolder = sTemplateFolder;
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        //---------------------------------------------

        public void BuildCacheAsynchronously()
        {
            using (FunctionTimer tracing = new FunctionTimer())
            {
                try
                {
                    // Returns as soon as the scan thread is started; the list ignores a call made
                    // while a scan is already starting or running.
                    Singleton.BuildCacheAsynchronously(m_sTemplateFolder);
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        //---------------------------------------------

        public void BuildCacheSynchronously()
        {
            using (FunctionTimer tracing = new FunctionTimer())
            {
                try
                {
                    Singleton.BuildCacheSynchronously(m_sTemplateFolder);
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }

        //---------------------------------------------

        public void UnloadCache()
        {
            using (FunctionTimer tracing = new FunctionTimer())
            {
                try
                {
                    // Empties the shared list for all instances, after first waiting for a running
                    // scan to stop.
                    Singleton.UnloadCache();
                }
                catch (Exception exp)
                {
                    GaldalinTrace.WriteException(exp);
                }
            }
        }
        #endregion
        #endregion
    }
}
