#pragma warning disable 1591

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
	// Tables

	/// <summary>
	/// Database Table: [dbo].[dtproperties]
	/// </summary>
	public class dtproperty
	{
		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[dtproperties]
		/// Primary Key
		/// Not Nullable
		/// 10 length
		/// Default: 
		/// </summary>
		public int id { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[dtproperties]
		/// Nullable
		/// 10 length
		/// Foreign Key
		/// Default: 
		/// </summary>
		public int? objectid { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[dtproperties]
		/// Nullable
		/// 64 length
		/// Default: 
		/// </summary>
		public string property { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[dtproperties]
		/// Nullable
		/// 255 length
		/// Default: 
		/// </summary>
		public string value { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[dtproperties]
		/// Nullable
		/// 255 length
		/// Default: 
		/// </summary>
		public string uvalue { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[dtproperties]
		/// Nullable
		/// 2147483647 length
		/// Default: 
		/// </summary>
		public byte[] lvalue { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[dtproperties]
		/// Nullable
		/// 10 length
		/// Default: 
		/// </summary>
		public int version { get; set; }

	} // End of Class: dtproperty

	/// <summary>
	/// Database Table: [dbo].[KnowledgeCoach]
	/// </summary>
	public class KnowledgeCoach
	{
		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[KnowledgeCoach]
		/// Not Nullable
		/// 16 length
		/// Default: 
		/// </summary>
		public System.Guid Bid { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[KnowledgeCoach]
		/// Not Nullable
		/// 16 length
		/// Default: 
		/// </summary>
		public System.Guid LfrGuid { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[KnowledgeCoach]
		/// Not Nullable
		/// 16 length
		/// Default: 
		/// </summary>
		public System.Guid KCBid { get; set; }

	} // End of Class: KnowledgeCoach

	/// <summary>
	/// Database Table: [dbo].[NoteTo]
	/// </summary>
	public class NoteTo
	{
		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[NoteTo]
		/// Not Nullable
		/// 16 length
		/// Default: 
		/// </summary>
		public System.Guid docnoteguid { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[NoteTo]
		/// Nullable
		/// 16 length
		/// Default: 
		/// </summary>
		public System.Guid staffguid { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[NoteTo]
		/// Nullable
		/// 16 length
		/// Default: 
		/// </summary>
		public System.Guid Bid { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[NoteTo]
		/// Nullable
		/// 16 length
		/// Default: 
		/// </summary>
		public System.Guid LfrGuid { get; set; }

	} // End of Class: NoteTo

	/// <summary>
	/// Database Table: [dbo].[SyncHist]
	/// </summary>
	public class SyncHist
	{
		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[SyncHist]
		/// Primary Key
		/// Not Nullable
		/// 16 length
		/// Default: (newid())
		/// </summary>
		public System.Guid SyncHistGuid { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[SyncHist]
		/// Not Nullable
		/// 16 length
		/// Default: 00000000-0000-0000-0000-000000000000
		/// </summary>
		public System.Guid Bid { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[SyncHist]
		/// Not Nullable
		/// 16 length
		/// Default: 
		/// </summary>
		public System.Guid LfrGuid { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[SyncHist]
		/// Not Nullable
		/// 16 length
		/// Default: 
		/// </summary>
		public System.Guid FileRoomGuid { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[SyncHist]
		/// Nullable
		/// 23 length
		/// Default: 
		/// </summary>
		public System.Nullable<System.DateTime> LastSyncDate { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[SyncHist]
		/// Nullable
		/// 5 length
		/// Default: (NULL)
		/// </summary>
		public System.Nullable<short> SuccessFlag { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[SyncHist]
		/// Nullable
		/// 1 length
		/// Default: ((0))
		/// </summary>
		public System.Nullable<bool> InitiateSource { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[SyncHist]
		/// Nullable
		/// 1 length
		/// Default: ((0))
		/// </summary>
		public System.Nullable<bool> FileRoomType { get; set; }

		/// <summary>
		/// Database Column:
		/// Table:    [dbo].[SyncHist]
		/// Nullable
		/// 255 length
		/// Default: 
		/// </summary>
		public string Description { get; set; }

	} // End of Class: SyncHist

} // End of Namespace
#pragma warning restore 1591
