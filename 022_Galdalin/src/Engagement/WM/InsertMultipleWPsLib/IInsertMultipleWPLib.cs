/*
 * Declares the COM surface for inserting several workpapers at once. It has an interface that
 * opens the selection wizard or dialog, a property bag describing one workpaper in a selection,
 * and an enum choosing which workpaper columns a grid shows. The interface passes data as strings
 * and, for SelectNewWorkpaper, through a by-reference object the implementation can replace.
 * WorkpaperProperties does no validation: every property reads and writes its backing field
 * directly.
 */
using System;
using System.Runtime.InteropServices;


namespace Galdalin.Engagement.WM.InsertMultipleWPsLib
{
    /// <summary>
    /// Defines the IInsertMultipleWPsLib COM interface.
    /// </summary>
    [Guid("6037951D-0987-3EE2-A1E8-F7311FA964B9")]
    public interface IInsertMultipleWPsLib
    {
        /// <summary>
        /// Loads Insert Multiple WPsWizard.
        /// </summary>
        /// <param name="strWPTemplatePath">Workpaper Template Path.</param>
        /// <param name="strBinderGUID">Binder GUID.</param>
        /// <param name="strLFRGUID">Lead Sheet Format GUID.</param>
        /// <param name="strTabGUID">Tab GUID.</param>
        /// <param name="strTab">Tab Name.</param>
        /// <param name="vXMLOutput">XMLOutput.</param>
        void SelectNewWorkpaper(string strWPTemplatePath, string strBinderGUID, 
                                string strLFRGUID, string strTabGUID, 
                                string strTab, ref Object vXMLOutput );
        /// <summary>
        /// Takes the prior selection and the binder, format and template context as strings, and
        /// returns its result as a string instead of through a by-reference argument as
        /// SelectNewWorkpaper does.
        /// </summary>
        string ShowInsertMultipleWPDialog(string sXmlDocSelectedWPs,
                                          string sBinderGUID, string sLFRGUID, string sWpTemplatePath);
    }


    //class used as a temporary holder of properties for all the workpapers to be selected
    [Guid("EC33CAA5-9E19-3911-B4EA-DDBD97910B3F")]
    public class WorkpaperProperties
    {
        /// <summary>
        /// String fields start as string.Empty rather than null, so a new instance never returns
        /// null from its string properties; only an explicit null assignment can make them null.
        /// </summary>
        private string m_strWPIndex = string.Empty;
        private string m_strWPName = string.Empty;
        private string m_strWPDotExt = string.Empty;
        private string m_strSrcWPFullPath = string.Empty;
        private string m_strTabLocation = string.Empty;
        /// <summary>
        /// Defaults to the InsertMultipleWPs.RF_INCLUDE_IN_RF constant and keeps that value until a
        /// caller assigns another int; no range check applies.
        /// </summary>
        private int m_nRollForward = InsertMultipleWPs.RF_INCLUDE_IN_RF;
        private string m_strReplaceFileWith = string.Empty;
        /// <summary>
        /// These option flags all start false, so overwrite, keep comment, keep answer and merge
        /// customization are opt-in for each workpaper.
        /// </summary>
        private bool m_bOverwrite = false;
        private bool m_bKeepComment = false;
        private bool m_bKeepAnswer = false;
        private bool m_bMergeCustomization = false;
        /// <summary>
        /// Callers that never set WorkPaperType get WorkpaperType.UnTapped.
        /// </summary>
        private Galdalin.Engagement.DataAccess.DBAccessMgr.WorkpaperType m_WorkPaperType = Galdalin.Engagement.DataAccess.DBAccessMgr.WorkpaperType.UnTapped;

        public string WPIndex
        {
            get { return m_strWPIndex; }
            set { m_strWPIndex = value; }
        }

        public string WPName
        {
            get { return m_strWPName; }
            set { m_strWPName = value; }
        }

        public string WPDotExt
        {
            get { return m_strWPDotExt; }
            set { m_strWPDotExt = value; }
        }
        public string SrcWPFullPath
        {
            get { return m_strSrcWPFullPath; }
            set { m_strSrcWPFullPath = value; }
        }

        public string TabLocation
        {
            get { return m_strTabLocation; }
            set { m_strTabLocation = value; }
        }

        public int RollForward
        {
            get { return m_nRollForward; }
            set { m_nRollForward = value; }
        }

        public string ReplaceFileWith
        {
            get { return m_strReplaceFileWith; }
            set { m_strReplaceFileWith = value; }
        }

        public bool KeepAnswer
        {
            get { return m_bKeepAnswer; }
            set { m_bKeepAnswer = value; }
        }

        public bool Overwrite
        {
            get { return m_bOverwrite; }
            set { m_bOverwrite = value; }
        }

        public bool KeepComment
        {
            get { return m_bKeepComment; }
            set { m_bKeepComment = value; }
        }

        public bool MergeCustomization
        {
            get { return m_bMergeCustomization; }
            set { m_bMergeCustomization = value; }
        }

        public Galdalin.Engagement.DataAccess.DBAccessMgr.WorkpaperType WorkPaperType
        {
            get { return m_WorkPaperType; }
            set { m_WorkPaperType = value; }
        }
    }

    /// <summary>
    /// Used to set the columns to display in the datagridview 
    /// which contains Workpapers
    /// </summary>
    [Guid("BD4A6270-8291-40ce-95C3-55956511B678")]
    public enum DisplayColumnMode
    {
        /// <summary>
        /// The values are pinned explicitly so the numbers COM callers pass stay stable if members
        /// are reordered; NONE is 3, after the three display combinations.
        /// </summary>
        ONLYKT = 0,
        ONLYNONKT = 1,
        KTANDNONKT = 2,
        NONE = 3

    };
}
