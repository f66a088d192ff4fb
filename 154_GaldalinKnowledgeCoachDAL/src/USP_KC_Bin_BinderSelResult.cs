/*
 * Holds one row of a query result as mapped by LINQ to SQL: a title version GUID and a
 * last-updated time. Both columns are declared NOT NULL, so each field is a non-nullable value
 * type.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq.Mapping;

	public class USP_KC_Bin_BinderSelResult
	{
		private System.Guid _PrimaryTitleVersionID;
		
		private System.DateTime _LastUpdatedDtTm;
		public USP_KC_Bin_BinderSelResult()
		{
		}
		
		/// <summary>
		/// Storage names the backing field, so LINQ to SQL fills _PrimaryTitleVersionID directly
		/// when it builds a row and does not call the setter.
		/// </summary>
		[Column(Storage="_PrimaryTitleVersionID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid PrimaryTitleVersionID
		{
			get
			{
				return this._PrimaryTitleVersionID;
			}
			set
			{
				if ((this._PrimaryTitleVersionID != value))
				{
					this._PrimaryTitleVersionID = value;
				}
			}
		}

		[Column(Storage="_LastUpdatedDtTm", DbType="DateTime NOT NULL")]
		public System.DateTime LastUpdatedDtTm
		{
			get
			{
				return this._LastUpdatedDtTm;
			}
			set
			{
				if ((this._LastUpdatedDtTm != value))
				{
					this._LastUpdatedDtTm = value;
				}
			}
		}
	}

}
