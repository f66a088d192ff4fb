/*
 * Holds one license record tying a staffguid to a licensetypeid, with a nullable flag and change
 * date.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	public class LicenseDataModel
	{
		public Guid licenseguid { get; set; }
		public Guid staffguid { get; set; }
		public Guid licensetypeid { get; set; }
		public short? dbflag { get; set; } 
		public DateTime? lastchangeddate { get; set; }
	}
}
