/*
 * Holds one binder record as a mutable bag of public auto-properties with no logic of its own, and
 * is marked obsolete so any code that uses it is flagged.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
	/// <summary>
	/// No message or error flag is given, so code that uses the class still builds and only gets a
	/// warning.
	/// </summary>
	[Obsolete]
	public class BinderDataModel
	{
		#region Properties
		/// <summary>
		/// A Guid not declared nullable defaults to Guid.Empty when unset, so a missing value looks
		/// like Empty. Only leadpartner, Location and destCFR can hold null.
		/// </summary>
		public Guid BindingId { get; set; }
		public Guid lfrguid { get; set; }
		public Guid pybid { get; set; }
		public Guid ClientId { get; set; }
		public Guid ReferenceBinderGuid { get; set; }
		public Guid bndtemplateguid { get; set; }
		public Guid cfrid { get; set; }
		public String bndindex { get; set; }
		public String Name { get; set; }
		public String title { get; set; }
		public Int16 bndtype { get; set; }
		public Int16 periodseqtypeid { get; set; }
		/// <summary>
		/// A nullable DateTime here and below records a missing date as null.
		/// </summary>
		public DateTime? yedate { get; set; }
		public DateTime? begdate { get; set; }
		public DateTime? enddate { get; set; }
		public Int32 periodnum { get; set; }
		public String chrgcode { get; set; }
		public Int16 status { get; set; }
		public String Password { get; set; }
		public Boolean consolid { get; set; }
		public Boolean writeup { get; set; }
		public Boolean permbinder { get; set; }
		public Guid? leadpartner { get; set; }
		public DateTime? dtcreated { get; set; }
		public Guid createdby { get; set; }
		public DateTime? dtdeliv { get; set; }
		public DateTime? dtarchived { get; set; }
		public Guid archivedby { get; set; }
		public String archivedlocation { get; set; }
		public String archivedfilename { get; set; }
		public DateTime? dtfinalized { get; set; }
		public Guid finalizedby { get; set; }
		public Int16 dbflag { get; set; }
		/// <summary>
		/// A non-nullable DateTime like this one, DateOfReport or DCD defaults to DateTime.MinValue
		/// when never set.
		/// </summary>
		public DateTime lastchangeddate { get; set; }
		public Guid firmguid { get; set; }
		public Guid? Location { get; set; }
		public Guid? destCFR { get; set; }
		/// <summary>
		/// Being a nullable Double, an absent version is null rather than 0.
		/// </summary>
		public Double? finalizeversion { get; set; }
		public DateTime? converteddate { get; set; }
		public DateTime? lastchangeddateNewCFR { get; set; }
		public DateTime? lastchangeddateDestCFR { get; set; }
		public Int32 dbflagex { get; set; }
		public DateTime FinancialStatmtsSubmitDate { get; set; }
		public Int16 DCDPeriodStartDateTypeID { get; set; }
		public Int16 DCDPeriodDays { get; set; }
		public Int16 RetentionPeriodStartDateTypeID { get; set; }
		public Int16 RetentionPeriodYears { get; set; }
		public DateTime DateOfReport { get; set; }
		public DateTime ReportReleaseDate { get; set; }
		public DateTime DCD { get; set; }
		public Boolean DCDOverridden { get; set; }
		public DateTime RetentionPeriodEndDate { get; set; }
		public Boolean RetentionOverridden { get; set; }
		public DateTime DCDRLastChangedDate { get; set; }
		public Int16 CustomStatus { get; set; }
		#endregion

		/// <summary>
		/// Leaves every property at its type default (null strings, false booleans, 0 numbers), so
		/// callers must assign what they need.
		/// </summary>
		public BinderDataModel() { }
	}
}
