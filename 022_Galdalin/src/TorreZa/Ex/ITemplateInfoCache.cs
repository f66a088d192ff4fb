using System;
using Galdalin.Engagement.CommonLibrary;
using Microsoft.Office.Interop.Word;
using Galdalin.Engagement.Events;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary;
using Microsoft.Office.Interop.Excel;

namespace Galdalin.TorreZa.Ex
{
    /// <summary>
    /// Defines the ITemplateInfoCache COM interface.
    /// </summary>
    [System.Runtime.InteropServices.Guid("2BC4C8E3-1814-40E8-966D-217D35C8CF39")]
    public interface ITemplateInfoCache
    {
        /// <summary>
        /// Configure Templates cache; which will be used to find latest template for workpaper
        /// </summary>
        /// <param name="sTemplatePath">Complete path of template folder;ex.\\ServerName\ShareName\StagingRoot\Templates</param>
        /// <remarks>
        /// If block count of any template is more than 15000 then that template will not be included while creating cache.
        /// It is assumed that these block will be annotation blocks.
        /// </remarks>
        void SetConfiguration(string sTemplatePath);

        /// <summary>
        /// Build templates cache asynchronously. This should be called after insert complete is called from ComWrappers library.
        /// </summary>
        void BuildCacheAsynchronously();

        /// <summary>
        /// Should be called from WordWrapperInterceptors TermFormatter.
        /// It resets the TemplateInfoCache.
        /// </summary>
        void UnloadCache();
    }
}
