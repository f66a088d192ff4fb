namespace Galdalin.TorreZa.Excel.Helper.Messages {
    /// <summary>
    /// The strongly-typed message resources of the TorreZa Excel workbook (the class ResGen builds from
    /// Galdalin.TorreZa.Excel.MessageResources.resx). Neither the class nor the .resx is in the tree: this is the
    /// class as ResGen writes it, with the messages 011 shows; their plain texts stand beside it in
    /// Galdalin.TorreZa.Excel.MessageResources.resx.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Galdalin_TorreZa_Excel_MessageResources {

        /// <summary>
        /// Built lazily on first access and reused for every message after that.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        /// <summary>
        /// Null until set, and a null culture makes ResourceManager use the thread's
        /// CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Galdalin_TorreZa_Excel_MessageResources() {
        }

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                // The check is not locked, so two threads can each build a manager. Both read the
                // same resources, and the last one assigned is kept.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // This base name must equal the manifest name of the embedded .resx. If the
                    // folder, namespace or file name changes, GetString throws
                    // MissingManifestResourceException.
                    resourceMan = new global::System.Resources.ResourceManager("Galdalin.TorreZa.Excel.Helper.Messages.Galdalin.TorreZa.Excel.MessageResources", typeof(Galdalin_TorreZa_Excel_MessageResources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Static, so setting it changes the language of every message below for the whole process.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        /// <summary>
        /// Each key must match its .resx entry character for character, because GetString returns
        /// null for an absent key.
        /// </summary>
        internal static string Msg_ManualTagging_RangeLost {
            get {
                return ResourceManager.GetString("Msg_ManualTagging_RangeLost", resourceCulture);
            }
        }

        internal static string Msg_NotKTWorkpaper {
            get {
                return ResourceManager.GetString("Msg_NotKTWorkpaper", resourceCulture);
            }
        }

        internal static string Msg_StandAlone_ClientInfoNotAvaliable {
            get {
                return ResourceManager.GetString("Msg_StandAlone_ClientInfoNotAvaliable", resourceCulture);
            }
        }

        internal static string Msg_StandAlone_FileNotFound {
            get {
                return ResourceManager.GetString("Msg_StandAlone_FileNotFound", resourceCulture);
            }
        }

        internal static string Msg_StandAlone_NotInstalled {
            get {
                return ResourceManager.GetString("Msg_StandAlone_NotInstalled", resourceCulture);
            }
        }

        internal static string Msg_TitleHelp_NotFoundInBinder {
            get {
                return ResourceManager.GetString("Msg_TitleHelp_NotFoundInBinder", resourceCulture);
            }
        }

        internal static string Msg_TitleXml_Missing {
            get {
                return ResourceManager.GetString("Msg_TitleXml_Missing", resourceCulture);
            }
        }

        internal static string Msg_WorkpaperMetaData_UnableToPopulate {
            get {
                return ResourceManager.GetString("Msg_WorkpaperMetaData_UnableToPopulate", resourceCulture);
            }
        }

        internal static string Msg_WorkpaperMetaData_UnableToSave {
            get {
                return ResourceManager.GetString("Msg_WorkpaperMetaData_UnableToSave", resourceCulture);
            }
        }

        internal static string Msg_WorkpaperProperties_CompleteAll {
            get {
                return ResourceManager.GetString("Msg_WorkpaperProperties_CompleteAll", resourceCulture);
            }
        }

        internal static string Msg_WorkpaperProperties_InvalidTitleHelp {
            get {
                return ResourceManager.GetString("Msg_WorkpaperProperties_InvalidTitleHelp", resourceCulture);
            }
        }

        internal static string Msg_WorkpaperProperties_InvalidValues {
            get {
                return ResourceManager.GetString("Msg_WorkpaperProperties_InvalidValues", resourceCulture);
            }
        }
    }
}
