/*
 * Holds shared public static settings: two length limits, five RF codes numbered 0 to 4, and a
 * string that starts empty.
 */
using System.Windows.Forms;

using Microsoft.Office.Interop.Excel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Galdalin.CommonLibrary;
using Excel = Microsoft.Office.Interop.Excel;
using System.Runtime.InteropServices;

namespace Galdalin.Engagement.WM.InsertMultipleWPsLib
{
    [ComVisible(false)]
    public class InsertMultipleWPs
    {
        #region Constructors

        public InsertMultipleWPs()
        {
        }

        #endregion
        /// <summary>
        /// These fields are static but neither const nor readonly, so any code can reassign them at
        /// run time.
        /// </summary>
        public static int MAX_WP_INDEX_LENGTH = 8;
        public static int MAX_WP_NAME_LENGTH = 64;
        public static int RF_INCLUDE_IN_RF = 0;
        public static int RF_DO_NOT_RF = 1;
        public static int RF_REPLACE_IN_RF = 2;
        public static int RF_REPLACE_WITH_PLACEHOLDER = 3;
        public static int RF_REPLACE_WITH_KT = 4;

        public static string m_strXMLOutput = string.Empty;
    }
}
