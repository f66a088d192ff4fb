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
            Edit_Multiple_Options_KT = 654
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
