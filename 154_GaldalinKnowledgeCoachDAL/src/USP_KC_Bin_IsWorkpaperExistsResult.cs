/*
 * Holds one LINQ to SQL result row with a single non-null workpaper GUID. The setter stores a
 * value only when it differs.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq.Mapping;

	public class USP_KC_Bin_IsWorkpaperExistsResult
	{
		private System.Guid _WorkpaperGuid;
		public USP_KC_Bin_IsWorkpaperExistsResult()
		{
		}
		[Column(Storage="_WorkpaperGuid", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid WorkpaperGuid
		{
			get
			{
				return this._WorkpaperGuid;
			}
			set
			{
				if ((this._WorkpaperGuid != value))
				{
					this._WorkpaperGuid = value;
				}
			}
		}
	}
}
