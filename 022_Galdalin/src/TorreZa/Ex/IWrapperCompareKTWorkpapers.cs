using System;
using System.Runtime.InteropServices;
using System.Data.OleDb;

using Microsoft.Office.Interop;

using KTDataAccess = Galdalin.TorreZa.DataAccess;

using Word = Microsoft.Office.Interop.Word;
using System.Xml.XPath;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.TorreZa.Ex
{
    /// <summary>
    /// Defines the IWrapperCompareKTWorkpapers COM interface.
    /// </summary>
    [Guid("F286DAB9-4F7E-4712-852F-705484E4B2EB")]
    public interface IWrapperCompareKTWorkpapers
    {
        /// <summary>
        /// Creates the delta.
        /// </summary>
        /// <param name="sModifiedFile">Modified WP filepath.</param>
        void CreateDelta(string sModifiedFile);

        /// <summary>
        /// Creates the delta.
        /// </summary>
        /// <param name="sModifiedFile">Modified WP filepath.</param> 
        /// <param name="bKeepAnswer">Keep Answers.</param>
        /// <param name="bKeepComment">Keep comments.</param> 
        /// <param name="bMergeCustomization">Merge customizations.</param> 
        void CreateDelta(string sModifiedFile, bool bKeepAnswer, bool bKeepComment, bool bMergeCustomization);

        /// <summary>
        /// Applies customizations/ modifications in worksheet.
        /// </summary>
        /// <param name="sWorkpaperFile">Worksheetfilepath.</param>
        void SetDeltaRTFFromWorkpaper(string sWorkpaperFile);

        /// <summary>
        /// Discover Latest Template of WP.
        /// </summary>
        /// <param name="sWorkpaperFile">Workpaper filepath.</param>
        /// <returns>The latest template.</returns>
        string DiscoverLatestTemplate(string sWorkpaperFile);

        /// <summary>
        /// Discover Template for WP.
        /// </summary>
        /// <param name="sWorkpaperFile">Workpaper filepath.</param>
        /// <returns>The template.</returns>
        string DiscoverTemplate(string sWorkpaperFile);

        /// <summary>
        /// Like DiscoverLatestTemplate, but it also takes title and template identifiers plus a
        /// display title, and returns a string meant for display.
        /// </summary>
        string DiscoverLatestTemplateForDisplay(string sWorkpaperFile, 
                                                string sWpTitleGuid,
                                                string sWpTemplateGuid,
                                                string sWpTitleNameEx);

        /// <summary>
        /// This is the display counterpart of DiscoverTemplate and takes the same extra
        /// identifiers.
        /// </summary>
        string DiscoverTemplateForDisplay(string sWorkpaperFile,
                                          string sWpTitleGuid,
                                          string sWpTemplateGuid,
                                          string sWpTitleNameEx);

        /// <summary>
        /// The flag tells the implementation whether the workpaper comes from a prior year.
        /// </summary>
        void SetCustomizationCDP(string sWorkpaperFile,bool IsPriorYearWorkpaper);
        /// <summary>
        /// Moves the customization delta from the source workpaper into the target workpaper.
        /// </summary>
        void TransferDelta(string sSourceWorkpaperfile, string sTargetWorkpaperFile);

        // Indicate whether there are any customizations that were not merged into the latest version
        bool IsCustomizationPending(string sWorkpaperFile);

        /// <summary>
        /// Takes several workpaper file paths in one comma-delimited string and returns the
        /// validation result as a string.
        /// </summary>
        string ValidateTemplateFiles(string sCommoDilimitedWpFiles);
    }
}
