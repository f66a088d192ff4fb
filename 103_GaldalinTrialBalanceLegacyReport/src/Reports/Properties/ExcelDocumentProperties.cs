/*
 * Holds the values behind IExcelDocumentProperties as plain settable properties with no logic of
 * their own; nullable flags and numbers let a caller tell an unset value apart from false or zero.
 */
using System;
using System.Xml.Serialization;

namespace Galdalin.TrialBalance.LegacyReports.Reports.Properties
{
    public class ExcelDocumentProperties : IExcelDocumentProperties
    {
        public string WorkpaperType { get; set; }
        public bool? HideAccountGroups { get; set; }
        public int? Version { get; set; }
        public bool? Refresh { get; set; }
        public bool? Refresh97 { get; set; }
        public bool? ShowJEDetails { get; set; }
        public string ColumnName { get; set; }
        public int? GroupingList { get; set; }
        public string GroupingName { get; set; }
        public bool? TBEditMode { get; set; }

        /// <summary>
        /// Being non-nullable, this and TbGuid read as Guid.Empty until assigned.
        /// </summary>
        public Guid WorkpaperGuid { get; set; }

        /// <summary>
        /// Null until assigned, since no default instance is created.
        /// </summary>
        public Settings Settings { get; set; }
        public bool? HideHeader { get; set; }
        public bool? HideNI { get; set; }
        public bool? IncludeAll { get; set; }
        public Guid TbGuid { get; set; }
        public bool? EnhancedReport { get; set; }
        public bool? EmptyReport { get; set; }
    }
}
