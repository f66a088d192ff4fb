/*
 * Plain data record made only of auto-properties, with no logic.
 */
using System;
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
	public class SyncHist
	{
		public Guid SyncHistGuid { get; set; }
		public Guid FileRoomGuid { get; set; }
		public DateTime? LastSyncDate { get; set; }
		public short? SuccessFlag { get; set; }
		/// <summary>
		/// Being a nullable bool, this and FileRoomType each hold three states: true, false or
		/// unset.
		/// </summary>
		public bool? InitiateSource { get; set; }
		public bool? FileRoomType { get; set; }
		public string Description { get; set; }
	}
}
