namespace Galdalin.KnowledgeCoach.Interface {
    /// <summary>
    /// Provided name for KC custom document properties
    /// </summary>
    public class CustomDocProperties {
        /// <summary>
        /// The development team should determine all of the custom name/value properties 
        /// that would need to be stored in the workpaeprs. Also, this list should include
        /// all values that KC requires and/or creates
        /// </summary>
        public static string CDP_WorkpaperType = "CDP_WorkpaperType";
        public static string CDP_WorkpaperAuditarea = "CDP_WorkpaperAuditarea";
        public static string CDP_WorkpaperInstanceID = "CDP_WorkpaperInstanceID";
        public static string CDP_BinderID = "CDP_BinderID";
        public static string CDP_CustomizationAssembly = "CDP_CustomizationAssembly";
        public static string CDP_TitleID = "CDP_TitleID";
        /// <summary>
        /// The field name differs from the stored property name, "CDP_MergeCustomization". The
        /// string is what gets written.
        /// </summary>
        public static string CDP_PerformRF = "CDP_MergeCustomization";
        public static string CDP_ShowProgramStepPane = "CDP_ShowProgramStepPane";
        /// <summary>
        /// These names lack the "CDP_" prefix, so a filter on that prefix will not find them.
        /// </summary>
        public static string LastContentControlId = "LastContentControlId";
        public static string CDP_HasBeenSignedOff = "_HasBeenSignedOff";
        public static string CDP_IsKCDocument = "CDP_IsKCDocument";
        public static string CDP_KCRefreshContent = "_KCRefreshContent";
    }
}
