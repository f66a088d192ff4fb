/*
 * Mutable holder for a report view's name, grid XML and pre-filter values, each exposed through a
 * traced getter and setter with no checks.
 */
namespace Galdalin.Engagement.BL.Features.Reports
{
	using System.Collections.Generic;

	using Galdalin.CommonLibrary.Tracing.Injections;

	public class ReportViewDefinition : IReportViewDefinition
	{
		private string name;

		private string gridXml;

		private Dictionary<string, string> preFilters;

		public string Name
		{
			[TraceAlways]
			get
			{
				return this.name;
			}

			[TraceAlways]
			set
			{
				this.name = value;
			}
		}

		public string GridXml
		{
			[TraceAlways]
			get
			{
				return this.gridXml;
			}

			[TraceAlways]
			set
			{
				this.gridXml = value;
			}
		}

		/// <summary>
		/// Null until set; nothing here creates the dictionary.
		/// </summary>
		public Dictionary<string, string> PreFilters
		{
			[TraceAlways]
			get
			{
				return this.preFilters;
			}

			[TraceAlways]
			set
			{
				this.preFilters = value;
			}
		}
	}
}
