/*
 * Groups a report, a view id, two binder dates kept as strings, a period sequence and the selected
 * columns for one report.
 */
using System;
using System.Collections.Generic;
using PostSharp.Aspects.Advices;


namespace Galdalin.TrialBalance.Reports.UI
{
	public class FormatColumnsInfo
	{
		public FormatColumnsInfo()
		{
			try
			{
			    // The list starts empty rather than null, so callers can add columns straight
			    // away.
			    ListSelectedColumns = new List<SelectedColumnInfo>();
			}
			catch (Exception)
			{
				
				throw;
			}
		}

		public ReportInfo ReportInfo { get; set; }
		public Int16 ViewIntID { get; set; }
		public String BinderYEdate { get; set; }
		public String BinderSTdate { get; set; }
		public Int16 PeriodSeq { get; set; }
		public List<SelectedColumnInfo> ListSelectedColumns { get; set; }

	}
}
