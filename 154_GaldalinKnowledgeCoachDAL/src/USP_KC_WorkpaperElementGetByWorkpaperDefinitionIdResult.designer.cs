namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	public class USP_KC_WorkpaperElementGetByWorkpaperDefinitionIdResult
	{
		
		private System.Guid _WorkPaperElementID;
		
		private int _WorkpaperElementTypeID;
		
		private System.Guid _WorkpaperDefinitionID;
		
		private System.Nullable<System.Guid> _TableDefinitionID;
		
		private System.Nullable<System.Guid> _TipDefinitionID;
		
		private System.Nullable<System.Guid> _ParagraphDefinitionID;
		
		private string _ElementDataSourceSP;
		
		private string _ElementSaveSP;
		public USP_KC_WorkpaperElementGetByWorkpaperDefinitionIdResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkPaperElementID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid WorkPaperElementID
		{
			get
			{
				return this._WorkPaperElementID;
			}
			set
			{
				if ((this._WorkPaperElementID != value))
				{
					this._WorkPaperElementID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperElementTypeID", DbType="Int NOT NULL")]
		public int WorkpaperElementTypeID
		{
			get
			{
				return this._WorkpaperElementTypeID;
			}
			set
			{
				if ((this._WorkpaperElementTypeID != value))
				{
					this._WorkpaperElementTypeID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperDefinitionID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid WorkpaperDefinitionID
		{
			get
			{
				return this._WorkpaperDefinitionID;
			}
			set
			{
				if ((this._WorkpaperDefinitionID != value))
				{
					this._WorkpaperDefinitionID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableDefinitionID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> TableDefinitionID
		{
			get
			{
				return this._TableDefinitionID;
			}
			set
			{
				if ((this._TableDefinitionID != value))
				{
					this._TableDefinitionID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipDefinitionID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> TipDefinitionID
		{
			get
			{
				return this._TipDefinitionID;
			}
			set
			{
				if ((this._TipDefinitionID != value))
				{
					this._TipDefinitionID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphDefinitionID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ParagraphDefinitionID
		{
			get
			{
				return this._ParagraphDefinitionID;
			}
			set
			{
				if ((this._ParagraphDefinitionID != value))
				{
					this._ParagraphDefinitionID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ElementDataSourceSP", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
		public string ElementDataSourceSP
		{
			get
			{
				return this._ElementDataSourceSP;
			}
			set
			{
				if ((this._ElementDataSourceSP != value))
				{
					this._ElementDataSourceSP = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ElementSaveSP", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
		public string ElementSaveSP
		{
			get
			{
				return this._ElementSaveSP;
			}
			set
			{
				if ((this._ElementSaveSP != value))
				{
					this._ElementSaveSP = value;
				}
			}
		}
	}
}
