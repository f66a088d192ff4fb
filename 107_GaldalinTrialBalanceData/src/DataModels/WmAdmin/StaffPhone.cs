/*
 * Plain data record made only of auto-properties, with no logic or validation.
 */
using System;
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
	public class StaffPhone
	{
		public Guid phoneguid { get; set; }
		public short phonetypeid { get; set; }
		public Guid staffguid { get; set; }
		public string phonenumber { get; set; }
		/// <summary>
		/// The @ is only C# verbatim-identifier syntax, so the property's name is extension.
		/// </summary>
		public string @extension { get; set; }
		public bool defaultflag { get; set; }
		public DateTime? lastchangeddate { get; set; }
		public short? DBFlag { get; set; }
	}
}
