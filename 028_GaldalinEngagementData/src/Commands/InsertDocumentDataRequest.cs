/*
 * Holds the values for inserting one document record (staff, file room, binder, tab and workpaper
 * ids, name, extension, timestamp and flags) and renders most of them as text, one "Label: value"
 * line each.
 */
using System;
using System.Text;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.Data.Commands
{
	public class InsertDocumentDataRequest
	{
		/// <summary>
		/// Gives each id Guid.Empty through the wrapper types' conversion from Guid and each string
		/// an empty value; only AlternateWorkpaperId starts null, while IsCentral, RollForward and
		/// DocType keep their defaults of false and 0.
		/// </summary>
		public InsertDocumentDataRequest()
		{
			StaffId = Guid.Empty;
			FileRoomId = Guid.Empty;
			FileRoomStaffId = Guid.Empty;
			BinderId = Guid.Empty;
			TabId = Guid.Empty;
			WorkpaperId = Guid.Empty;
			AlternateWorkpaperId = null;
			Index = String.Empty;
			Name = String.Empty;
			FileExtension = String.Empty;
			When = DateTime.MinValue;
			ReplaceWithInRollforward = String.Empty;
			UserLfrId = Guid.Empty;
			Locked = false;
			IsFrozen = false;
		}

		public bool IsCentral { get; set; }
		public StaffGuid StaffId { get; set; }
		public FileRoomGuid FileRoomId { get; set; }
		public StaffGuid FileRoomStaffId { get; set; }
		public BinderGuid BinderId { get; set; }
		public TabGuid TabId { get; set; }
		public WorkpaperGuid WorkpaperId { get; set; }
		public AlternateWorkpaperGuid AlternateWorkpaperId { get; set; }
		public String Index { get; set; }
		public String Name { get; set; }
		public String FileExtension { get; set; }
		public DateTime When { get; set; }
		public Int16 RollForward { get; set; }
		public Boolean Locked { get; set; }
		public bool IsFrozen { get; set; }
		public String ReplaceWithInRollforward { get; set; }
		public Int16 DocType { get; set; }
		public FileRoomGuid UserLfrId { get; set; }

		/// <summary>
		/// Reads the Guid of each id wrapper. It leaves out Locked, IsFrozen and
		/// AlternateWorkpaperId, so the null alternate id is never touched here. When is printed in
		/// the current culture's date format.
		/// </summary>
		public override string ToString()
		{
			var sb = new System.Text.StringBuilder(5000);
			sb.AppendLine("IsCentral: " + IsCentral);
			sb.AppendLine("StaffId: " + StaffId.Guid);
			sb.AppendLine("FileRoomId: " + FileRoomId.Guid);
			sb.AppendLine("FileRoomStaffId: " + FileRoomStaffId.Guid);
			sb.AppendLine("BinderId: " + BinderId.Guid);
			sb.AppendLine("TabId: " + TabId.Guid);
			sb.AppendLine("WorkpaperId: " + WorkpaperId.Guid);
			sb.AppendLine("Index: " + Index);
			sb.AppendLine("Name: " + Name);
			sb.AppendLine("FileExtension: " + FileExtension);
			sb.AppendLine("When: " + When);
			sb.AppendLine("RollForward: " + RollForward);
			sb.AppendLine("ReplaceWithInRollforward: " + ReplaceWithInRollforward);
			sb.AppendLine("DocType: " + DocType);
			sb.AppendLine("UserLfrId: " + UserLfrId.Guid);
			var result = sb.ToString();
			sb.Clear();
			sb.Length = 0;

			return result;
		}
	}
}
