namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;

	public class USP_KC_TipSelByNameResult
	{
		
		private string _Name;
		
		private string _TipName;
		
		private short _TipCategory;
		
		private string _Source;
		public USP_KC_TipSelByNameResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(1024) NOT NULL", CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this._Name = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipName", DbType="NVarChar(1024) NOT NULL", CanBeNull=false)]
		public string TipName
		{
			get
			{
				return this._TipName;
			}
			set
			{
				if ((this._TipName != value))
				{
					this._TipName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipCategory", DbType="SmallInt NOT NULL")]
		public short TipCategory
		{
			get
			{
				return this._TipCategory;
			}
			set
			{
				if ((this._TipCategory != value))
				{
					this._TipCategory = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Source", DbType="NVarChar(1024) NOT NULL", CanBeNull=false)]
		public string Source
		{
			get
			{
				return this._Source;
			}
			set
			{
				if ((this._Source != value))
				{
					this._Source = value;
				}
			}
		}
	}
}
