/*
 * Holds shared compile-time values for the trial balance code: worksheet row and column positions,
 * Excel number-format strings, document property names, template and help file names, COM ProgIDs
 * and type names, journal entry type codes and a default SQL instance name. Only constants and
 * nested classes of constants are declared, so nothing here holds state or needs initialising. C#
 * inlines const values into calling code when it compiles, so a changed value reaches other
 * assemblies only after they are rebuilt.
 */
using System;
using System.Linq;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static class GlobalConstants
    {
        #region Constants from modTBGlobal.bas

        public const int con_Consolidate = 1;
        public const int con_WU = 2;
        public const string PasswordNoSystem = "NoSystem";
        #endregion
        #region Constants from XlArrays.bas
        public const int con_ErrNumFormUnloaded = 364;
        public const int con_M3_PLACEHOLDER_JENUM = 9876;
        public const int con_ColAccountNumber = 5;

        // used by ConsolRng and TB (added this constant to make them consistent)
        public const int con_BaseRowAccounts = 13;
        /// <summary>
        /// The LS base row is one row below the accounts base row (14 against 13).
        /// </summary>
        public const int con_BaseRowLS = 14;
        public const int con_RowHeader = 10;

        //Column defaults - better defnition of column widths
        public const int con_DefaultTBColumnWidth = 15;
        /// <summary>
        /// Excel format with a positive section and a negative section. Negatives show red in
        /// parentheses, and the "_)" in the positive section pads by the width of a closing
        /// parenthesis so positive and negative digits line up.
        /// </summary>
        public const string con_DefaultTBNumberFormat = "#,##0.00_);[Red](#,##0.00)";
        /// <summary>
        /// This matches con_DefaultTBNumberFormat except for an empty third section after the final
        /// semicolon, which makes zero values display blank.
        /// </summary>
        public const string con_DefaultTBNumberFormatBlank = "#,##0.00_);[Red](#,##0.00);";
        public const string con_TICK_Tmp = "aotick.xlt";
        #endregion
        #region Constants from TBGlobal.bas

        /// <summary>
        /// This has the same value as con_RowHeader (10), while the account rows start lower at 13.
        /// </summary>
        public const int con_BaseRow = 10;
        public const int con_GrpLevelColumn = 3;
        /// <summary>
        /// Column type codes run from 2 to 6; no code 1 is defined here.
        /// </summary>
        public const int con_COLTYPE_BALANCE = 2;
        public const int con_COLTYPE_JE = 3;

        public const int con_COLTYPE_VARIANCE = 4;
        public const int con_COLTYPE_WPREF = 5;
        public const int con_COLTYPE_PP = 6;
        #endregion

        #region Constants from TB Suite's app\include\DataConstants.bas

        public const string CUSTOMDOCPROP_REFRESH = "Refresh";
        public const string CUSTOMDOCPROP_WPTYPE = "Workpaper Type";
        public const string CUSTOMDOCPROP_ISCARBON = "IsCarbon";
        public const string CUSTOMDOCPROP_REFRESH_XCEL97 = "Refresh97";
        #endregion
        #region Constants from eDealer/SelvaRenEngagement/Include/SharedPSData.bas

        public const int con_iCCHVENDORTYPE = 1;
        public const string EEMainChm = "eemain.htm";
        public const string EEAdminChm = "eeadmin.htm";
        #endregion
        #region Constants from PaceXL/modPaceXL.bas
        public const string fensaTiaXLA = "fensatia.xla";
        public const string fensaTiaDOT = "fensatia.dot";
        #endregion
        #region Constants from PaceXL/PingImage_Wizard.bas
        /// <summary>
        /// A GUID string in braces has 32 hex digits, 4 hyphens and 2 braces, which makes 38
        /// characters, the same length as NullGuidStringWithBrackets.
        /// </summary>
        public const int con_GUIDLEN = 38;
        #endregion

        #region  Constants from TB Suite's all libraries TBGlobalConstantsGeneral.bas
        /// <summary>
        /// This has exactly the same value as con_DefaultTBNumberFormat.
        /// </summary>
        public const string con_NO_FORMAT = "#,##0.00_);[Red](#,##0.00)";
        /// <summary>
        /// There are four sections: positive, red negative in parentheses, zero shown as 0.00, and
        /// text via "@". The "* " fills the cell with spaces so the digits align right. The value
        /// is identical to con_FrenchTBNumberFormat.
        /// </summary>
        public const string con_French_NO_FORMAT = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
        /// <summary>
        /// This rounds to whole numbers and shows negatives with a leading minus sign instead of
        /// parentheses.
        /// </summary>
        public const string con_Alt_Round_NO_FORMAT = "#,##0;[Red]-#,##0";
        public const string con_Round_NO_FORMAT = "#,##0_);[Red](#,##0)";
        public const string con_French_Round_NO_FORMAT = "_(* #,##0_);[Red]_(* (#,##0);_(0_);@";
        public const string con_French_Alt_Round_NO_FORMAT = "_(* #,##0_);[Red]_(* -#,##0;_(0_);@";
        public const string con_FrenchTBNumberFormat = "_(* #,##0.00_);[Red]_(* (#,##0.00);_(0.00_);@";
        /// <summary>
        /// This has the same value as con_DefaultTBNumberFormatBlank.
        /// </summary>
        public const string con_FrenchTBNumberFormatBlank = "#,##0.00_);[Red](#,##0.00);";
        /// <summary>
        /// A space is the thousands separator and a comma the decimal mark, so 1234.5 is laid out
        /// as "1 234,50".
        /// </summary>
        public const string con_FrenchDefaultTBNumberFormat = "# ##0,00_);[Red](# ##0,00)";
        public const string con_FrenchDefaultTBNumberFormatBlank = "# ##0,00_);[Red](# ##0,00);";
        public const string con_InvalidTBLinkFormulaMsg = "#Invalid TB Link formula!";
        /// <summary>
        /// 32767 is the largest signed 16-bit value (Int16.MaxValue).
        /// </summary>
        public const int con_MAX_JENUM = 32767;

        public const string conMillerCanInstalled = "MillerCanInstalled";
        public const int con_iAUSVENDORTYPE = 5;

        #endregion

        /// <summary>
        /// COM ProgID strings, kept as plain string constants.
        /// </summary>
        public class ProgId
        {
            public const string ComCsaImport = "Galdalin.TrialBalance.ComServer32.CSImport";
            public const string ComSyvofenImport = "Galdalin.TrialBalance.ComServer32.CWImport";
            public const string ComTickmarkData = "Galdalin.TrialBalance.ComServer32.TickmarkData";
            public const string ComAoptxQueries = "Galdalin.TrialBalance.ComServer32.AoptxQueries";
        }

        /// <summary>
        /// Fully qualified .NET type names, namespace plus class name.
        /// </summary>
        public class TypeName
        {
            public const string CsaImport = "Galdalin.TrialBalance.BL.ImportExternal.Csa.CsaImport";
            public const string SyvofenImport = "Galdalin.TrialBalance.BL.ImportExternal.Syvofen.SyvofenImport";
        }

        /// <summary>
        /// The regular journal types are even numbers from 2 to 16, leaving the odd values in
        /// between unused.
        /// </summary>
        public class JournalEntryType
        {
            public const int Client = 2;
            public const int Adjusting = 4;
            public const int Reclass = 6;
            public const int FedTax = 8;
            public const int StateTax = 10;
            public const int Other1 = 12;
            public const int Other2 = 14;
            public const int Other3 = 16;
            public const int Proposed = 9998; //In the database, this is a valid JournalType for system-generated files
            public const int Deleted = 9999;  //In the database, this is a valid JournalType for system-generated files
        }

        //For comparing GUIDs as strings, using equal braces
        public const string NullGuidStringWithBrackets = "{00000000-0000-0000-0000-000000000000}";


        /// <summary>
        /// 160 is the code point of the non-breaking space (U+00A0), which is a different character
        /// from the ordinary space (32).
        /// </summary>
        public const int NonBreakingSpace160 = 160;

        public const string DefaultSqlInstanceName = "PROFXENGAGEMENT";


        #region Constants From TBAuditCoding.bas
        public const string TOOLBAR_COLUMNVIEW_UID = "ColumnName";
        //Frame 1, "Columns" GroupingFList has hWnd where we stuff the UID when we populate.
        public const string TOOLBAR_GROUPINGFLIST_UID = "GroupingName";
        public const int con_ViewList = 2;
        public const int con_GroupingList = 4;
        /// <summary>
        /// The not-found marker is the string "-1" rather than an integer, so it matches only
        /// string comparisons.
        /// </summary>
        public const string con_sGROUPNOTFOUND = "-1";
        #endregion

        /// <summary>
        /// The largest period count handled is 36.
        /// </summary>
        public const int MaxPeriods = 36;
    }
}
