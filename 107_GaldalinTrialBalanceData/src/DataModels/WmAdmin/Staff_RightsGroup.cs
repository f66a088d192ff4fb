/*
 * Plain data record made only of auto-properties, with no validation.
 */
using System;
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
	public class Staff_RightsGroup
	{
		public Guid staffguid { get; set; }
		public short rightsgroupid { get; set; }
		public DateTime? lastchangeddate { get; set; }
		public short? dbflag { get; set; }
		/// <summary>
		/// This is a byte, so only values from 0 through 255 fit.
		/// </summary>
		public byte rights_no { get; set; }
	}
}
