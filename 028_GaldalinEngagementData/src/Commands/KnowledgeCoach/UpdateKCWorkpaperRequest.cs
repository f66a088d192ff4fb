/*
 * Holds the values of one workpaper update request as plain get/set properties, each backed by its
 * own private field, with no logic between them. Most data values sit next to a char property
 * whose name ends in ChgFlg, _Flag or ChangeFlg. The class stores each value and its flag
 * independently and never links them, so whatever reads the object decides what a flag value
 * means. Nothing here validates input: null strings, null Guids, any int and any char are stored
 * and returned unchanged.
 */
namespace Galdalin.Engagement.Data.Commands.KnowledgeCoach {
    using System;

    /// <summary>
    /// No constructor is declared, so a new instance starts with defaults: null for the Guid and
    /// string properties, 0 for the ints, false for the bool, and '\0' for every flag char. A
    /// caller that changes a value but not its flag leaves that flag at '\0'.
    /// </summary>
    public class UpdateKCWorkpaperRequest {
        /// <summary>
        /// Nullable, so an unset binder or workpaper identifier reads as null rather than
        /// Guid.Empty. Neither of the two identifiers has a companion flag.
        /// </summary>
        private Nullable<Guid> binderGuidField;
        private Nullable<Guid> workpaperGuidField;
        /// <summary>
        /// A nullable Guid whose flag is titleVersionIDChgFlgField. The flag's name says ID while
        /// the value's does not, so the two are matched only by their position in the class.
        /// </summary>
        private Nullable<Guid> titleVersionField;
        private char titleVersionIDChgFlgField;
        /// <summary>
        /// Any int is accepted here, including 0 and negative values, because no range is checked.
        /// </summary>
        private int associationTypeIDField;
        private char associationTypeIDChgFlgField;
        private string associationNameField;
        private char associationNameChgFlgField;
        private string kCDefinitionField;
        private char kCDefinitionChgFlgField;
        /// <summary>
        /// This is itself a char flag, and it has its own companion,
        /// notificationDataChangeFlg_FlagField. The two are separate fields, so setting one leaves
        /// the other unchanged.
        /// </summary>
        private char notificationDataChangeFlgField;
        private char notificationDataChangeFlg_FlagField;
        /// <summary>
        /// The state is held as a single char, not an enum, so the setter accepts any character.
        /// </summary>
        private char workpaperStateField;
        private char workpaperStateChgFlgField;
        /// <summary>
        /// The three settings values below are plain ints, and each has its own change flag. None
        /// of them is combined with or checked against the others.
        /// </summary>
        private int rollForwardSettingsField;
        private char rollForwardSettingsChgFlgField;
        private int copyPasteSettingsField;
        private char copyPasteSettingsChgFlgField;
        private int updateWorkpaperSettingsField;
        private char updateWorkpaperSettingsChgFlgField;
        /// <summary>
        /// The info strings may be null or empty, and any length is stored as given.
        /// </summary>
        private string workpaperReferencesInfoField;
        private char workpaperReferencesInfoChgFlgField;
        private string workpaperDiagnosticsInfoField;
        private char workpaperDiagnosticsInfoChgFlgField;
        private string kCWPOtherInfoField;
        /// <summary>
        /// This flag ends in ChangeFlg rather than ChgFlg. Code that pairs values with flags by
        /// name suffix has to handle this spelling as well.
        /// </summary>
        private char kCWPOtherInfoChangeFlgField;
        /// <summary>
        /// A bool with no change flag, so false is indistinguishable from "not set".
        /// </summary>
        private bool kCWPHasCERightsField;

        public Nullable<Guid> BinderGuid {
            get {
                return this.binderGuidField;
            }
            set {
                this.binderGuidField = value;
            }
        }

        public Nullable<Guid> WorkpaperGuid {
            get {
                return this.workpaperGuidField;
            }
            set {
                this.workpaperGuidField = value;
            }
        }

        public Nullable<Guid> TitleVersion {
            get {
                return this.titleVersionField;
            }
            set {
                this.titleVersionField = value;
            }
        }

        /// <summary>
        /// Returns the flag for TitleVersion, even though the two property names differ.
        /// </summary>
        public char TitleVersionID_ChgFlg {
            get {
                return this.titleVersionIDChgFlgField;
            }
            set {
                this.titleVersionIDChgFlgField = value;
            }
        }

        public int AssociationTypeID {
            get {
                return this.associationTypeIDField;
            }
            set {
                this.associationTypeIDField = value;
            }
        }

        public char AssociationTypeID_ChgFlg {
            get {
                return this.associationTypeIDChgFlgField;
            }
            set {
                this.associationTypeIDChgFlgField = value;
            }
        }

        public string AssociationName {
            get {
                return this.associationNameField;
            }
            set {
                this.associationNameField = value;
            }
        }

        public char AssociationName_ChgFlg {
            get {
                return this.associationNameChgFlgField;
            }
            set {
                this.associationNameChgFlgField = value;
            }
        }

        public string KCDefinition {
            get {
                return this.kCDefinitionField;
            }
            set {
                this.kCDefinitionField = value;
            }
        }

        public char KCDefinition_ChgFlg {
            get {
                return this.kCDefinitionChgFlgField;
            }
            set {
                this.kCDefinitionChgFlgField = value;
            }
        }

        /// <summary>
        /// Like every property here, the getter returns the backing field and the setter overwrites
        /// it, with no side effects or notifications.
        /// </summary>
        public char NotificationDataChangeFlg {
            get {
                return this.notificationDataChangeFlgField;
            }
            set {
                this.notificationDataChangeFlgField = value;
            }
        }

        /// <summary>
        /// The companion of NotificationDataChangeFlg. It starts at '\0' until it is set
        /// explicitly.
        /// </summary>
        public char NotificationDataChangeFlg_Flag {
            get {
                return this.notificationDataChangeFlg_FlagField;
            }
            set {
                this.notificationDataChangeFlg_FlagField = value;
            }
        }

        public char WorkpaperState {
            get {
                return this.workpaperStateField;
            }
            set {
                this.workpaperStateField = value;
            }
        }

        public char WorkpaperState_ChgFlg {
            get {
                return this.workpaperStateChgFlgField;
            }
            set {
                this.workpaperStateChgFlgField = value;
            }
        }

        public int RollForwardSettings {
            get {
                return this.rollForwardSettingsField;
            }
            set {
                this.rollForwardSettingsField = value;
            }
        }

        public char RollForwardSettings_ChgFlg {
            get {
                return this.rollForwardSettingsChgFlgField;
            }
            set {
                this.rollForwardSettingsChgFlgField = value;
            }
        }

        public int CopyPasteSettings {
            get {
                return this.copyPasteSettingsField;
            }
            set {
                this.copyPasteSettingsField = value;
            }
        }

        public char CopyPasteSettings_ChgFlg {
            get {
                return this.copyPasteSettingsChgFlgField;
            }
            set {
                this.copyPasteSettingsChgFlgField = value;
            }
        }

        public int UpdateWorkpaperSettings {
            get {
                return this.updateWorkpaperSettingsField;
            }
            set {
                this.updateWorkpaperSettingsField = value;
            }
        }

        public char UpdateWorkpaperSettings_ChgFlg {
            get {
                return this.updateWorkpaperSettingsChgFlgField;
            }
            set {
                this.updateWorkpaperSettingsChgFlgField = value;
            }
        }

        public string WorkpaperReferencesInfo {
            get {
                return this.workpaperReferencesInfoField;
            }
            set {
                this.workpaperReferencesInfoField = value;
            }
        }

        public char WorkpaperReferencesInfo_ChgFlg {
            get {
                return this.workpaperReferencesInfoChgFlgField;
            }
            set {
                this.workpaperReferencesInfoChgFlgField = value;
            }
        }

        public string WorkpaperDiagnosticsInfo {
            get {
                return this.workpaperDiagnosticsInfoField;
            }
            set {
                this.workpaperDiagnosticsInfoField = value;
            }
        }

        public char WorkpaperDiagnosticsInfo_ChgFlg {
            get {
                return this.workpaperDiagnosticsInfoChgFlgField;
            }
            set {
                this.workpaperDiagnosticsInfoChgFlgField = value;
            }
        }

        public string KCWPOtherInfo {
            get {
                return this.kCWPOtherInfoField;
            }
            set {
                this.kCWPOtherInfoField = value;
            }
        }

        /// <summary>
        /// The flag for KCWPOtherInfo, spelled with ChangeFlg.
        /// </summary>
        public char KCWPOtherInfoChangeFlg {
            get {
                return this.kCWPOtherInfoChangeFlgField;
            }
            set {
                this.kCWPOtherInfoChangeFlgField = value;
            }
        }

        /// <summary>
        /// The only bool property, and the only value besides BinderGuid and WorkpaperGuid that has
        /// no flag beside it.
        /// </summary>
        public bool KCWPHasCERights {
            get {
                return this.kCWPHasCERightsField;
            }
            set {
                this.kCWPHasCERightsField = value;
            }
        }
    }
}
