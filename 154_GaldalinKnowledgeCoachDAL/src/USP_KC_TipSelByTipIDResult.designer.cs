namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	public class USP_KC_TipSelByTipIDResult
	{
		
		private System.Guid _TipID;
		
		private string _TipName;
		
		private short _TipCategory;
		
		private string _Source;
		public USP_KC_TipSelByTipIDResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid TipID
		{
			get
			{
				return this._TipID;
			}
			set
			{
				if ((this._TipID != value))
				{
					this._TipID = value;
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
