/*
 * Holds shared numeric settings and option codes for the DorraVia code, plus one shared output
 * string. All members are public static fields that are not readonly, so any code can change them
 * at run time.
 */
using System;
using System.Windows.Forms;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.CommonLibrary.Helper;
using Galdalin.Engagement.DataAccess;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DorraVia.Helper.Resources;
using DorraVia.Helper;

namespace DorraVia
{
    #region ConstValues
    [System.Runtime.InteropServices.Guid("50A2A1E3-D2A7-4c12-B1F7-60640DF74349")]
    public partial class ConstValues
    {
        /// <summary>
        /// Length limits for the WP index and the WP name.
        /// </summary>
        public static int MAX_WP_INDEX_LENGTH = 8;
        public static int MAX_WP_NAME_LENGTH = 64;

        /// <summary>
        /// One group of distinct option codes, 0 through 5.
        /// </summary>
        public static int RF_INCLUDE_IN_RF = 0;
        public static int RF_DO_NOT_RF = 1;
        public static int RF_REPLACE_IN_RF = 2;
        public static int RF_REPLACE_WITH_PLACEHOLDER = 3;
        public static int RF_REPLACE_WITH_KT = 4;
        public static int RF_REPLACE_WITH_LKCC = 5;

        public static int RSP_USE_RFS = 0;
        public static int RSP_KP_ARSP = 1;
        public static int RSP_RST_ARSP = 2;

        /// <summary>
        /// RSP_NA has the same value, 0, as RSP_USE_RFS, so the two cannot be told apart by value
        /// alone.
        /// </summary>
        public static int RSP_NA = 0;

        /// <summary>
        /// A process-wide mutable string that starts empty.
        /// </summary>
        public static string m_strXMLOutput = string.Empty;
    }
    #endregion
}
