using System;

using Galdalin.CommonLibrary.HTML5Help;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.LoggingAspects;

namespace Galdalin.CommonLibrary
{
    public class HelpFileManager
    {
        /// <summary>
        /// Values are help topic numbers, so they must not change; they are not in numeric order.
        /// </summary>
        public enum KT_HH_HelpTopic
        {
            Audit_Alerts = 600,
            Configure_Sign_Off = 601,
            Examples = 602,
            Insert_Row = 603,
            New_KT_Workpaper = 604,
            Optional_Workpapers = 605,
            Practice_Points = 606,
            Resources = 607,
            Selected_Workpaper_Properties = 608,
            Edit_Multiple_Options = 635,
            Using_Tips = 609,
            Workpaper_Properties_Excel = 610,
            Workpaper_Properties_Word = 611,

            StandAlone_Open = 1002,
            /// <summary>
            /// Implicit members count up from the one before: this is 1003, and the run from 1005
            /// ends with StandAlone_Tickmarks at 1014.
            /// </summary>
            StandAlone_Options,
            StandAlone_Shared_ClientData = 1005,
            StandAlone_Configure_SignOff,
            StandAlone_Examples,
            StandAlone_Optional_Workpapers,
            StandAlone_Practice_Points,
            StandAlone_Audit_Alerts,
            StandAlone_Resources,
            StandAlone_Workpaper_Properties_Excel,
            StandAlone_Workpaper_Properties_Word,
            StandAlone_Tickmarks,

            MergeSummary_Dialog = 642,

            Edit_Multiple_Options_KC = 653,
            Edit_Multiple_Options_KT = 654,

            // Names by which the TorreZa Excel workbook (011) opens topics above: its workpaper properties (Excel;
            // stand-alone), and the stand-alone shared client data.
            KT_HH_PAGE_TITLEWPProperties = Workpaper_Properties_Excel,
            kxlKTWorkpaperPropertiesDialog = Workpaper_Properties_Excel,
            ksEFTWorkpaperPropertiesDialog = StandAlone_Workpaper_Properties_Excel,
            KT_HH_HELP_STANDALONE = StandAlone_Shared_ClientData,
            // And by which 022's insert-workpaper dialogs open theirs: new KT workpapers, editing several workpapers'
            // options, the selected workpapers' properties.
            KT_HH_InsertMultiWorkpaper = New_KT_Workpaper,
            KT_IMCreateNewWP = Edit_Multiple_Options_KT,
            wm_dlg_insert_multiple_wps = Selected_Workpaper_Properties,
            // And by which the TorreZa Word document (118) opens its topics: the smart tips and their kinds, inserting
            // a row, configuring sign-off, the workpaper properties (Word; stand-alone).
            KT_WORD_SMART_TIPS_INTRO_TOPIC = Using_Tips,
            KT_WORD_SMARTTIPS_USING_AUDIT_ALERTS_TOPIC = Audit_Alerts,
            KT_WORD_WHAT_ARE_AUDIT_ALERTS_TOPIC = Audit_Alerts,
            KT_WORD_SMARTTIPS_USING_EXAMPLES_TOPIC = Examples,
            KT_WORD_USING_EXAMPLES_TOPIC = Examples,
            KT_WORD_SMARTTIPS_USING_OPT_WPS_TOPIC = Optional_Workpapers,
            KT_WORD_WHAT_ARE_OPTIONAL_WPS_TOPIC = Optional_Workpapers,
            KT_WORD_SMARTTIPS_USING_PRACTICE_POINT_TOPIC = Practice_Points,
            KT_WORD_USING_PRACTICE_POINTS_TOPIC = Practice_Points,
            KT_WORD_SMARTTIPS_USING_RESOURCE_TOPIC = Resources,
            KT_WORD_USING_RESOURCES_TOPIC = Resources,
            KT_Topic_InsertNewRow = Insert_Row,
            SignOffSettings = Configure_Sign_Off,
            KT_HH_WP_PROPERTIES_TAB = Workpaper_Properties_Word,
            StandAloneDocumentInfo = StandAlone_Workpaper_Properties_Word,
            // Topics 118 opens that the tree never numbers: each takes a number that collides with no other (KT_NONE,
            // no topic, takes 0).
            KT_NONE = 0,
            KT_HH_STANDALONE_ADD_BOOKMARK_INSERT = 1015,
            TOC_StandAlone_KT_for_Word = 1016,
            TorreZa_Binder_How_Tos_Sign_off_and_unsign_off_a_workpaper_or_section = 1017
        }

        /// <summary>
        /// Shared names carry the same numbers as in KT_HH_HelpTopic, so both enums open the same
        /// topic.
        /// </summary>
        public enum WM_HH_HelpTopic
        {
            Open_Workpaper_Reference = 222,
            Selected_Workpaper_Properties = 608,
            Edit_Multiple_Options = 635,
            Edit_Multiple_Options_KC = 653,
            Edit_Multiple_Options_KT = 654
        }

        string m_strHelpFilePath;

        /// <summary>
        /// The engagement program's help file in the program folder (011's workpaper properties open it). Its name
        /// is not in the tree: "WM.chm", after the program's WM key (HKLM\SOFTWARE\SelvaRenENGAGEMENT30\WM).
        /// </summary>
        public static readonly string m_strWMHelpFile = "WM.chm";


        /// <summary>
        /// The ANSI entry point, so the file name is marshalled as ANSI.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(
                "HHCtrl.ocx", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern int HtmlHelpA(
                IntPtr hwndCaller,
                string pszFile,
                int uCommand,
                int dwData);

        public HelpFileManager(string strHelpFilePath)
        {
            m_strHelpFilePath = string.Empty;
            try
            {
                using (FunctionTimer ft = new FunctionTimer(strHelpFilePath))
                {
                    // A null path or one that cannot form a URI throws here, so no instance is
                    // created.
                    Uri helpFile = new Uri(strHelpFilePath);
                    m_strHelpFilePath = helpFile.ToString();

                }
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// With Continue, the aspect logs the rethrown exception and the method returns normally,
        /// so callers do not see help failures.
        /// </summary>
        [LogException(FlowBehavior.Continue)]
        [LogTrace]
        public void ShowHTMLHelp(int nHelpTopic, int nCommand)
        {
            try
            {
                Html5Help.GetHelpTopic(m_strHelpFilePath, nHelpTopic);
            }
            catch (Exception ex)
            {
                throw;
            }
        }




    }//end class
}//namespace
