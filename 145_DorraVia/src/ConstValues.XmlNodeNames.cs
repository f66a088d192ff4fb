// The names of ConstValues that MultipleGrid and EditMutipleOptions read but that src/ConstValues.cs does not
// declare. Each is the name of a node of the selected-workpapers XML, which becomes a column of the grid's
// data table: the values are the grid columns' FieldNames (MultipleGrid.Designer.cs) and the node names the
// caller of the dialog writes (022's FormNewWorkpaper/EditMutipleOptions, 118's WPReference).
using Galdalin.Engagement.DataAccess;

namespace DorraVia
{
    public partial class ConstValues
    {
        public static string XML_TRUE = "True";
        public static string XML_FALSE = "False";

        public static string xmlAttrNameWPType = "workpaperType";
        public static string XML_ATTR_WORKPAPERTYPE = "workpaperType";
        public static string xmlAttrNameWPDotExt = "wpDotExt";
        public static string xmlAttrNameWPRollForward = "rollForward";
        public static string xmlAttrNameWPOverwrite = "overwrite";
        public static string xmlAttrNameWPGenerateOption = "responses";
        public static string xmlAttrNameResponsesDisable = "disableResponses";
        public static string xmlAttrNameCanSetRFOptions = "canSetRFOptions";
        public static string xmlAttrNameCanSetKeepAnswerCommentOptions = "canSetKeepAnswerCommentOptions";
        public static string xmlAttrNameDisableOverwrite = "disableOverwrite";
        public static string xmlAttrNameDisableTab = "disableTabSelection";
        public static string xmlAttrNameDisableRFNotRF = "disableDoNotIncludeInRF";
        public static string xmlAttrNameKeepAnswers = "keepAnswers";
        public static string xmlAttrNameKeepComments = "keepComments";
        public static string xmlAttrNameMergePriorRowCustomization = "mergePriorRowCustomization";
        public static string xmlAttrNameMergeRowCust = "MergeRowCustomizations";
        public static string xmlAttrNameKeepProgSteps = "KeepProgramSteps";
        public static string xmlAttrNameKeepCustProgSteps = "KeepCustomProgramSteps";
        public static string xmlAttrNameKeepModProgSteps = "KeepModifiedProgramSteps";

        public static string FIELD_NACOLNAME_TABLOCATION = "tabLocation";
        public static string FIELD_NACOLNAME_REPLACEFILE = "replaceFileWith";
        public static string FIELD_NACOLNAME_RESPONSES = "responses";
        public static string FIELD_NACOLNAME_WPOVERWRITE = "overwrite";
        public static string FIELD_NACOLNAME_KEEPMERGEROWCUST = "MergeRowCustomizations";
        public static string FIELD_NACOLNAME_KEEPPROGRAMSTEPS = "KeepProgramSteps";
        public static string FIELD_NACOLNAME_KEEPCUSTOMPROGRAMSTEPS = "KeepCustomProgramSteps";
        public static string FIELD_NACOLNAME_KEEPMODIFIEDPROGRAMSTEPS = "KeepModifiedProgramSteps";
        public static string FIELD_NACOLNAME_KEEPANSWERS = "keepAnswers";
        public static string FIELD_NACOLNAME_KEEPCOMMENTS = "keepComments";
        public static string FIELD_NACOLNAME_MERGEROWCUSTKT = "mergePriorRowCustomization";

        /// <summary>The workpaperType text of a KC workpaper: the number of its WorkpaperType.</summary>
        public static string KCWP_WPTYPE = ((int)DBAccessMgr.WorkpaperType.KC_WP).ToString();
    }
}
