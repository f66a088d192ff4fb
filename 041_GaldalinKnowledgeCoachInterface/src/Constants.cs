/*
 * Gathers the strings these modules share: delimiters and object placeholders for expressions,
 * lower-case setting keys, expression suffixes, Word XML names, diagnostic IDs and types, registry
 * paths and locale codes. Most members are const, so their values are copied into each calling
 * assembly at build time, and a change reaches a caller only when that caller is rebuilt. The
 * static fields are instead read when used.
 */
using System;
using System.Xml.Linq;

namespace Galdalin.KnowledgeCoach.Interface {
    ///<summary>
    /// To maintain all constants used in all modules.
    /// 
    /// Developers must determine a default values, if any, carefully. The default 
    /// values are used, to handle situations of missing configuration i.e. for all the 
    /// optional configurations.
    ///</summary>
    public partial class Constants {
        #region Constants
        public const string SharedServiceProcessName = "Galdalin.KnowledgeCoach.SharedServices";
        public const string BinderID = @"BINDERID";
        public const string DataDelimiter = "~";
        /// <summary>
        /// Every string that starts with this reference marker also starts with KeyWordStart, so a
        /// test for KeyWordStart alone matches references as well.
        /// </summary>
        public const string WPRefDelimeterStart = "[[KC.";
        public const string KeyWordStart = "[[";
        public const string WPRefDelimeterEnd = @"]]";
        /// <summary>
        /// This is a static char field rather than a const string, so its value is read at run time
        /// and fits APIs that take a char.
        /// </summary>
        public static char FloatieSeparator = ';';
        public const string TipExpressionDelimeter = "|";

        /// <summary>
        /// No placeholder is a substring of another, because each opens with a bracket:
        /// "[PARENTOBJECT]" does not contain "[OBJECT]", so replacing one token leaves the others
        /// intact. The dotted forms below are the same tokens followed by a member dot.
        /// </summary>
        public const string ObjectTemplate = "[OBJECT]";
        public const string ParentObjectTemplate = "[PARENTOBJECT]";
        public const string ParentParentObjectTemplate = "[PARENTPARENTOBJECT]";
        public const string ParentParentParentObjectTemplate = "[PARENTPARENTPARENTOBJECT]";

        public const string ObjectTemplate_ = "[OBJECT].";
        public const string ParentObjectTemplate_ = "[PARENTOBJECT].";
        public const string ParentParentObjectTemplate_ = "[PARENTPARENTOBJECT].";
        public const string ParentParentParentObjectTemplate_ = "[PARENTPARENTPARENTOBJECT].";

        public const string TitleNotInstalledSuffix = " * not installed";
        public const string LOGGEDINUSERID = "loggedinuserid";
        public const string COMPUTERNAME = "logoncomputername";
        public const string ISSHAREDFILEROOM = "issharedfileroom";
        public const string USECFR = "usecfr";
        public const string BINDERPATH = "binderpath";
        public const string BINDERNAME = "bindername";
        /// <summary>
        /// It has the same letters as BinderID in lower case, so the two match only under a
        /// case-insensitive comparison.
        /// </summary>
        public const string WMBINDERID = "binderid";
        public const string FILEROOMGUID = "fileroomguid";
        public const string ENGAGEMENTINFORMATIONXML = @"engagementinformationxml";
        public const string INFOKEY_SYNC = @"infokeysync";

        /// <summary>
        /// These suffixes overlap: .DEFAULTVALUE is the start of .DEFAULTVALUERESET and
        /// .DEFAULTVALUEKEY, so a Contains test for it matches those too. EndsWith(".DEFAULTVALUE")
        /// matches none of the longer forms, .ANYDEFAULTVALUE included, since a letter rather than
        /// a dot comes before DEFAULTVALUE there.
        /// </summary>
        public const string DefaultValueExpression = @".DEFAULTVALUE";
        public const string DefaultValueResetExpression = @".DEFAULTVALUERESET";
        public const string AnyDefaultValueExpression = @".ANYDEFAULTVALUE";
        // DefaultValueKey expressions
        public const string DefaultValueKeyExpression = @".DEFAULTVALUEKEY";
        public const string DefaultValueResetKeyExpression = @".DEFAULTVALUERESETKEY";
        public const string AnyDefaultValueKeyExpression = @".ANYDEFAULTVALUEKEY";
        public const string RecommendedAnswerExpression = @".RECOMMENDEDANSWER";

        public const string OtherInfomration = @"OtherInformation";
        public const string CustomValueDisplayText = @"Add custom value";

        public const string ARMKeyWord = @"ARM";
        public const string ActualTextKeyWord = @"ACTUALTEXT#";
        public const string CreateDefaultObjectTaskName = @"CreateDefaultObjects";
        public const string PRIMARYMAJORCONTAINERLIST = @"PRIMARYMAJORCONTAINERLIST";
        public const string OpenXMLTextKeyWord = @"OPENXML#";

        public const string US_Locale = "EN-US";
        public const string AU_Locale = "EN-AU";
        #endregion

        #region WordML/OpenXML constants

        /// <summary>
        /// Adding a local name to this XNamespace yields an XName in the WordprocessingML
        /// namespace, so t, name and id match w:t, w:name and w:id in Word XML.
        /// </summary>
        public static XNamespace w = @"http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        public static XName t = w + @"t";
        public static string UserCustomization = @"#CU";
        public static string SystemCustomization = @"#CS";
        public static XName name = w + @"name";
        public static XName id = w + @"id";

        /// <summary>
        /// A const enum value, so every reader gets the recreate-table mode fixed at build time.
        /// </summary>
        public const TableCreationMode TableCreationModeValue = TableCreationMode.RecreateTable;

        public static class BookmarkStart {
            public static XName bookmarkStart = Constants.w + @"bookmarkStart";
        }


        public static class BookmarkEnd {
            public static XName bookmarkEnd = Constants.w + @"bookmarkEnd";
        }
        #endregion
        /// <summary>
        /// Each diagnostic pairs an angle-bracketed ID with a display type string; the title case
        /// uses the bare word Missing, unlike the Workpaper Missing type.
        /// </summary>
        public const string ObsoleteWpWithDataDiagnosticsID = @"<ObsoleteWpDDiagnostics>";
        public const string ObsoleteWpWithNoDataDiagnosticsID = @"<ObsoleteWpNDDiagnostics>";
        public const string RefreshWorkpaperDiagnosticsID = @"<RefreshWpDiagnostics>";
        public const string UnnecesaryWpDiagnosticsID = @"<UnnecessaryWpDiagnostics>";
        public const string MissignWpDiagnosticsID = @"<MissingWpNDDiagnostics>";
        public const string ObsoleteWpDiagnosticsType = @"Obsolete Workpaper";
        public const string UnnecessaryWpDiagnosticsType = @"Workpaper Unnecessary";
        public const string MissingWpDiagnosticsType = @"Workpaper Missing";
        public const string DuplicateWpDiagnosticsID = @"<DuplicateWpDiagnostics>";
        public const string IncompatibleWpDiagnosticsID = @"<IncompatibleWpDiagnostics>";
        public const string MissingTitleDiagnosticsID = @"<MissingTitleDiagnostics>";
        public const string DuplicateWpDiagnosticsType = @"Duplicate Workpaper";
        public const string IncompatibleWpDiagnosticsType = @"Incompatible";
        public const string MissingTitleDiagnosticsType = @"Missing";
        public const string RefreshWpDiagnosticsType = @"Refresh Diagnostics";


        /// <summary>
        /// These are registry key paths and names without a hive, so they must be opened under a
        /// root key such as the current user or the local machine.
        /// </summary>
        public const string OfficeCurrentUserWordOptionsRegistryPath = @"Word\Options";
        public const string OfficeCurrentUserWordOptionsAlternateStyleCopyPasteNoOverwriteRegistryPath = @"AlternateStyleCopyPasteNoOverwrite";

        public const string OfficeCurrentUserRegistryPath = @"Software\Microsoft\Office";
        public const string OfficeLocalMachineRegistryPath = @"Software\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe";


        public const string NoLibrarySelectedForAuditArea = "N/A";

        /// <summary>
        /// These are checked as suffixes: ".NOTDELETEDCOUNT" does not end with ".COUNT", since a D
        /// rather than a dot comes before COUNT, so EndsWith tells the two apart.
        /// </summary>
        public const string CountExpressionEnd = ".COUNT";
        public const string NotDeletedCountExpressionEnd = ".NOTDELETEDCOUNT";
        public const string GlobalExpressionStart = "GLOBAL.";
        public const string EngagementExpressionStart = "ENGAGEMENT.";
        public const string HideCondition = "HIDECONDITION";
        public const string OtherRelevantAssertion = "Other Relevant Assertion";
    }
}
