/*
 * Holds one record tying a workpaper to a binder as settable properties, with no validation or
 * behavior, so callers must fill and check every value.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.KCBin
{
    public class KCBinderData_WorkpaperDataModel
    {   
        /// <summary>
        /// Without a constructor, unset Guids stay Guid.Empty and unset strings stay null.
        /// </summary>
        public System.Guid KCWorkpaperGuid { get; set; }
        public System.Guid KCBinderGuid { get; set; }
        public System.Guid WorkpaperGuid { get; set; }
        public System.Guid TitleVersionID { get; set; }
        public System.Int16 AssociationTypeID { get; set; }
        public string AssociationName { get; set; }
        public string WorkpaperDefinitionID { get; set; }
        /// <summary>
        /// Both Char properties default to '\0' when never assigned.
        /// </summary>
        public System.Char NotificationDataChangeFlg { get; set; }
        public System.Char WorkpaperState { get; set; }
        public System.Int32 RollForwardSettings { get; set; }
        public System.Int32 CopyPasteSettings { get; set; }
        public System.Int32 UpdateWorkpaperSettings { get; set; }
        public System.DateTime LastUpdatedDtTm { get; set; }
        public System.Int32 Version { get; set; }
        /// <summary>
        /// Kept as a single-precision float, unlike the DateTime in LastUpdatedDtTm.
        /// </summary>
        public System.Single SyncLastUpdated { get; set; }
        public string WorkpaperReferencesInfo { get; set; }
        public string WorkpaperDiagnosticsInfo { get; set; }
        public string WorkpaperOtherInfo { get; set; }
    }

}
