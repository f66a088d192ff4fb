/*
 * Holds the single TitleVersionID column of a stored-procedure result, which LINQ to SQL writes
 * into the private field named by Storage as it materializes each row.
 */
namespace Galdalin.KnowledgeCoach.DAL {
	
	
	public class USP_KC_Bin_WorkpaperSelTitleResult
	{
		
		private System.Guid _TitleVersionID;
		
		public USP_KC_Bin_WorkpaperSelTitleResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleVersionID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid TitleVersionID
		{
			get
			{
				return this._TitleVersionID;
			}
			set
			{
				if ((this._TitleVersionID != value))
				{
					this._TitleVersionID = value;
				}
			}
		}
	}
}
