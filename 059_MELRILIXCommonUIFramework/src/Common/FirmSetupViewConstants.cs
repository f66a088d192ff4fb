/*
 * Names the firm setup views in five groups: display names (which may contain spaces), option keys
 * without spaces, view class names, help context IDs and smart part names. Not every view is in
 * every group: Encryption Key has only a display and option name, and General, Languages and
 * Terminology have no option key. The display and option names for a view are different strings,
 * for example Email Settings and EmailSetup. All values are const, so referencing assemblies keep
 * the values they were built with.
 */
namespace MELRILIX.CommonUIFramework.Common
{
    public class FirmSetupViewConstants
    {
        public const string EMAILSETUP_VIEW_NAME = "Email Settings";
        public const string EMAILSETUP_OPTION_NAME = "EmailSetup";

        public const string GENERAL_VIEW_NAME = "General";
       
        public const string LABELS_VIEW_NAME = "Custom Addresses and Phones";
        public const string LABELS_OPTION_NAME = "Labels";

        public const string LANGUAGES_VIEW_NAME = "Languages";

        public const string TERMINOLOGY_VIEW_NAME = "Terminology";

        public const string SETUPDEFAULTS_VIEW_NAME = "Setup Defaults";
        public const string SETUPDEFAULTS_OPTION_NAME = "SetupDefaults";


        public const string ORGUNITS_VIEW_NAME = "Organizational Units";
        public const string ORGUNITS_OPTION_NAME = "OrganizationalUnits";


        public const string ENCRYPTIONKEY_VIEW_NAME = "Encryption Key";
        public const string ENCRYPTIONKEY_OPTION_NAME = "EncryptionKey";

        //Names for Different Views that belongs to firmsetup to be used for Policy settings
        public const string GENERALVIEW_CLASS_NAME = "GeneralView";
        public const string LANGUAGESVIEW_CLASS_NAME = "LanguagesView";
        public const string TERMINOLOGYVIEW_CLASS_NAME = "TerminologyView";
        /// <summary>
        /// The class name is the singular LabelView, while the display name is Custom Addresses and
        /// Phones and the smart part is FirmSetupLabelsView.
        /// </summary>
        public const string LABELSVIEW_CLASS_NAME = "LabelView";
        public const string EMAILSETUPVIEW_CLASS_NAME = "EmailServerConfigView";
        public const string SETUPDEFAULTSVIEW_CLASS_NAME = "SetupDefaultsView";
        public const string ORGUNITSVIEW_CLASS_NAME = "OrgUnitsMain";

        //Names for HelpContextID
        public const string GENERAL_HELPCONTEXT_ID = "FS_FirmSetup_General";
        public const string LANGUAGES_HELPCONTEXT_ID = "FS_FirmSetup_Languages";
        public const string TERMINOLOGY_HELPCONTEXT_ID = "FS_FirmSetup_Terminology";
        public const string LABELS_HELPCONTEXT_ID = "FS_FirmSetup_Labels";
        public const string EMAILSETUP_HELPCONTEXT_ID = "FS_FirmSetup_Email";
        /// <summary>
        /// Setup Defaults uses a help ID that ends in Options rather than in the view's own name.
        /// </summary>
        public const string SETUPDEFAULTS_HELPCONTEXT_ID = "FS_FirmSetup_Options";
        /// <summary>
        /// Unlike the FS_FirmSetup_ IDs above it, this help ID is a string of digits.
        /// </summary>
        public const string ORGUNITS_HELPCONTEXT_ID = "1009";


        //Names for SmartParts
        //Firm Setup
        public const string GENERAL_SMARTPART_NAME = "FirmSetupGeneralView";
        public const string LANGUAGES_SMARTPART_NAME = "FirmSetupLanguagesView";
        public const string TERMINOLOGY_SMARTPART_NAME = "FirmSetupTerminologyView";
        public const string LABELS_SMARTPART_NAME = "FirmSetupLabelsView";
        public const string EMAILSETUP_SMARTPART_NAME = "FirmSetupEmailServerConfigView";
        public const string SETUPDEFAULTS_SMARTPART_NAME = "FirmSetupDefaultsView";
        public const string ORGUNITS_SMARTPART_NAME = "OrgUnitsScreen";

        /// <summary>
        /// Stands apart from the firm setup groups above and has no display, help or smart part
        /// name of its own.
        /// </summary>
        public const string ADMINVIEW_CLASS_NAME = "AdminView";
    }
}
