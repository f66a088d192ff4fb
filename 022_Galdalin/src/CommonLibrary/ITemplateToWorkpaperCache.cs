/*
 * Declares the COM contract for a workpaper cache keyed by template file name: copying a cached
 * workpaper out, storing one in, and redirecting the cache folder and catalog.
 */
using System;
using System.Runtime.InteropServices;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// Defines the ITemplateToWorkpaperCache COM interface.
    /// </summary>
    [Guid("0537230A-2511-4dd3-B3DF-47B3FB17870E")]
    public interface ITemplateToWorkpaperCache
    {
        bool PickupWorkPaperFromCache(string templateFileName, string destinationFileName);
        bool PlaceWorkPaperIntoCache(string templateFileName, string sourceFileName);
        void OverrideConfiguration(string strCachePath, string strCatalogFile);
    }
}
