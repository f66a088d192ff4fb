using System;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.TitleControlLibrary
{
	/// <summary>
	/// Just a class to pass the refreshed diagnostic data
	/// </summary>
	public class DiagnosticRefreshArgs:EventArgs
	{
		/// <summary>
		/// The list is held by reference, so changes a handler makes to its contents are seen by
		/// whoever raised the event.
		/// </summary>
		private DiagnosticDataList diagDataList;
		public DiagnosticRefreshArgs(DiagnosticDataList diagnosticDataList)
		{
			diagDataList=diagnosticDataList;
		}

		public DiagnosticDataList DiagnosticDataList
		{
			get
			{
				return diagDataList;
			}
			set
			{
				diagDataList=value;
			}
		}
	}
}
