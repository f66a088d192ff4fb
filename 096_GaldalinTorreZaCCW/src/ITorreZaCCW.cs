using System;
using System.Runtime.InteropServices;

namespace Galdalin.TorreZa.CCW
{
    /// <summary>
    /// Interface to support COM Callable Wrapper
    /// This object is called by both Excel add-ins or Word add-ins. 
    /// And then access the default TorreZa object library (KTSFUnmanagedHelper), which can no longer run in a .Net AppDomain
    /// </summary>
    [Guid("EC4CF996-462E-422f-AA4E-573C99D4334F")]
    public interface ITorreZaCCW
    {
        /// <summary>
        /// Handles the command specified
        /// </summary>
        /// <param name="strWordCommand"></param>
        /// <returns></returns>        
        bool HandleWordCommand(string strWordCommand);
        /// <summary>
        /// Handles the command specified
        /// </summary>
        /// <param name="strExcelCommand"></param>
        /// <returns></returns>        
        bool HandleExcelCommand(string strExcelCommand);
        /// <summary>
        /// Close a workpaper
        /// is called by Galdalin.TorreZa.BX and .CCW
        /// </summary>
        void SignOff();
        /// <summary>
        /// CCW.InsertWorkpaperReference forwards its two strings here unchanged.
        /// </summary>
        void InsertWPReference(string strIndex, string strName);
        /// <summary>
        /// is called by Galdalin.TorreZa.CCW
        /// </summary>
        /// <param name="guidWorkpaper"></param>
        /// <param name="bRelated"></param>
        /// <param name="bRequired"></param>
        void OpenWPReference(Guid guidWorkpaper, bool bRelated, bool bRequired);
        /// <summary>
        /// is called by Galdalin.TorreZa.BX and .CCW
        /// </summary>
        void RefreshWorkpaperReferences();
        /// <summary>
        /// Format the active document in 132 column format.  
        /// If the active document window is hidden, we call it a print pre-processing function 
        /// </summary>
        void FormatDocumentToPrint();
        /// <summary>
        /// templateGuidDictionary is typed object; CCW.PrepareTemplate passes a Dictionary&lt;Guid,
        /// Guid&gt; or null. strErrors is ref so the implementation can hand error text back.
        /// </summary>
        void PrepareTemplate(int nKTApp, string strWorkpaperFilename, string strTemplateFilename, string strTitleName, int nTitleVersion, Guid guidNewCHM, object templateGuidDictionary, DateTime dtReleaseDate, Guid guidTitleLicense, ref string strErrors, bool bClearParentTitleGuid, bool bClearParentTemplateGuid);

        /// <summary>
        /// CCW.ExecuteXml returns this result as is. When this throws, CCW returns an error string
        /// instead.
        /// </summary>
        string ExecuteXml(string strXml);
        string HandleCustomCommand(string commandName);
        void InsertTickMark(int Index, string Label);
        void ShowTickMarkDefination();
		/// <summary>
		/// CCW does not catch exceptions from these two checks or from HideFromAddInsTab, so they
		/// reach whoever called CCW.
		/// </summary>
		bool IsUserHasValidWorkPaperLicense();
		bool IsWorkPaperHasCustomization();
        void HideFromAddInsTab(bool bHideUnhideOption);
        /// <summary>
        /// When this throws, CCW answers false.
        /// </summary>
        bool IsSelectionValidTarget(int nTargetType, bool bDisplayMessageIfInvalid);
    }
}
