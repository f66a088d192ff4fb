/*
 * Declares settable workbook properties: workpaper type, version, grouping, display flags, two
 * identifiers and a settings object.
 */
using System;
using System.Xml.Serialization;

namespace Galdalin.TrialBalance.LegacyReports.Reports.Properties
{
	public interface IExcelDocumentProperties
	{
		string WorkpaperType { get; set; }
		/// <summary>
		/// The flags and numbers are nullable, so each can hold no value as distinct from false or
		/// zero.
		/// </summary>
		bool? HideAccountGroups { get; set; }
		int? Version { get; set; }
		bool? Refresh { get; set; }
        bool? Refresh97 { get; set; }
		bool? ShowJEDetails { get; set; }
		string ColumnName { get; set; }
		int? GroupingList { get; set; }
		string GroupingName { get; set; }
		bool? TBEditMode { get; set; }
		/// <summary>
		/// Unlike the flags, the Guid identifiers are not nullable and can never be null.
		/// </summary>
		Guid WorkpaperGuid { get; set; }
		Settings Settings { get; set; }
		bool? HideHeader { get; set; }
		bool? HideNI { get; set; }
		bool? IncludeAll { get; set; }
		Guid TbGuid { get; set; }
		bool? EnhancedReport { get; set; }
	}
}
