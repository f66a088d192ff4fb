/*
 * Holds one address type record keyed by a short addresstypeid, with no behaviour of its own.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	public class LU_AddressTypeDataModel
	{
		public short addresstypeid { get; set; }
		public string accams_acctnum { get; set; }
		public string name { get; set; }
		public string description { get; set; }
		/// <summary>
		/// Nullable, so an unset flag reads as null rather than zero.
		/// </summary>
		public short? dbflag { get; set; } 
		public DateTime? lastchangeddate { get; set; }
	}
}
