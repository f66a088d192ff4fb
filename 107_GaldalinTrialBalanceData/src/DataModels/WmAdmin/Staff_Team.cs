/*
 * Plain data record pairing two Guids, with a nullable flag and a nullable change date.
 */
using System;
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
	public class Staff_Team
	{
		public Guid teamguid { get; set; }
		public Guid staffguid { get; set; }
		public short? dbflag { get; set; }
		public DateTime? lastchangeddate { get; set; }
	}
}
