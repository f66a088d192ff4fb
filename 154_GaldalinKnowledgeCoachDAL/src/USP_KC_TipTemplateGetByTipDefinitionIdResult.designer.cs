namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public class USP_KC_TipTemplateGetByTipDefinitionIdResult
	{
		
		private System.Guid _TipTemplateId;
		
		private string _Name;
		
		private string _Description;
		
		private string _DatareferenceExpression;
		
		private string _HideConditionalExpression;
		
		private string _TipExpression;
		
		private string _Reftag;
		
		private string _MetaDataXML;
		public USP_KC_TipTemplateGetByTipDefinitionIdResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipTemplateId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid TipTemplateId
		{
			get
			{
				return this._TipTemplateId;
			}
			set
			{
				if ((this._TipTemplateId != value))
				{
					this._TipTemplateId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(64) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this._Description = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DatareferenceExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string DatareferenceExpression
		{
			get
			{
				return this._DatareferenceExpression;
			}
			set
			{
				if ((this._DatareferenceExpression != value))
				{
					this._DatareferenceExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HideConditionalExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string HideConditionalExpression
		{
			get
			{
				return this._HideConditionalExpression;
			}
			set
			{
				if ((this._HideConditionalExpression != value))
				{
					this._HideConditionalExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string TipExpression
		{
			get
			{
				return this._TipExpression;
			}
			set
			{
				if ((this._TipExpression != value))
				{
					this._TipExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Reftag", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string Reftag
		{
			get
			{
				return this._Reftag;
			}
			set
			{
				if ((this._Reftag != value))
				{
					this._Reftag = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataXML", DbType="NVarChar(MAX)")]
		public string MetaDataXML
		{
			get
			{
				return this._MetaDataXML;
			}
			set
			{
				if ((this._MetaDataXML != value))
				{
					this._MetaDataXML = value;
				}
			}
		}
	}
}
