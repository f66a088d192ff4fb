#pragma warning disable 1591

namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	public class USP_KC_WorkpaperElementTemplateSelByTitleVersionRefTagResult
	{
		
		private System.Guid _WorkPaperElementID;
		
		private int _WorkpaperElementTypeID;
		
		private System.Guid _WorkpaperDefinitionID;
		
		private System.Nullable<System.Guid> _TableDefinitionID;
		
		private string _TableDefinition_RefTag;
		
		private string _TableDefinition_MetaDataXML;
		
		private string _TableTemplate_RefTag;
		
		private string _TableTemplate_Name;
		
		private string _TableTemplate_Description;
		
		private System.Nullable<int> _TableTemplate_TableTemplateTypeID;
		
		private string _TableTemplate_TableTemplateOpenXML;
		
		private string _TableTemplate_HideConditionalExpression;
		
		private string _TableTemplate_TipExpression;
		
		private string _TableTemplate_MetaDataXML;
		
		private System.Nullable<int> _TableTemplate_TemplateNumber;
		
		private string _TableTemplate_ItemXML;
		
		private System.Nullable<System.Guid> _TipDefinitionID;
		
		private string _TipDefinition_RefTag;
		
		private string _TipDefinition_MetaDataXML;
		
		private string _TipTemplate_RefTag;
		
		private string _TipTemplate_Name;
		
		private string _TipTemplate_Description;
		
		private string _TipTemplate_DataReferenceExpression;
		
		private string _TipTemplate_HideConditionalExpression;
		
		private string _TipTemplate_TipExpression;
		
		private string _TipTemplate_MetaDataXML;
		
		private string _TipTemplate_ItemXML;
		
		private System.Nullable<System.Guid> _ParagraphDefinitionID;
		
		private string _ParagraphDefinition_RefTag;
		
		private string _ParagraphDefinition_MetaDataXML;
		
		private string _ParagraphTemplate_RefTag;
		
		private string _ParagraphTemplate_Name;
		
		private string _ParagraphTemplate_Description;
		
		private string _ParagraphTemplate_DataReferenceExpression;
		
		private string _ParagraphTemplate_HideConditionalExpression;
		
		private string _ParagraphTemplate_TipExpression;
		
		private string _ParagraphTemplate_MetaDataXML;
		
		private string _ParagraphTemplate_ParagraphTemplateOpenXML;
		
		private string _ParagraphTemplate_ItemXML;
		
		private string _ElementDataSourceSP;
		
		private string _ElementSaveSP;
		
		private string _ItemXML;
		
		public USP_KC_WorkpaperElementTemplateSelByTitleVersionRefTagResult()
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableDefinition_RefTag", DbType="NVarChar(256)")]
		public string TableDefinition_RefTag
		{
			get
			{
				return this._TableDefinition_RefTag;
			}
			set
			{
				if ((this._TableDefinition_RefTag != value))
				{
					this._TableDefinition_RefTag = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableDefinition_MetaDataXML", DbType="NVarChar(MAX)")]
		public string TableDefinition_MetaDataXML
		{
			get
			{
				return this._TableDefinition_MetaDataXML;
			}
			set
			{
				if ((this._TableDefinition_MetaDataXML != value))
				{
					this._TableDefinition_MetaDataXML = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplate_RefTag", DbType="NVarChar(256)")]
		public string TableTemplate_RefTag
		{
			get
			{
				return this._TableTemplate_RefTag;
			}
			set
			{
				if ((this._TableTemplate_RefTag != value))
				{
					this._TableTemplate_RefTag = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplate_Name", DbType="NVarChar(128)")]
		public string TableTemplate_Name
		{
			get
			{
				return this._TableTemplate_Name;
			}
			set
			{
				if ((this._TableTemplate_Name != value))
				{
					this._TableTemplate_Name = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplate_Description", DbType="NVarChar(256)")]
		public string TableTemplate_Description
		{
			get
			{
				return this._TableTemplate_Description;
			}
			set
			{
				if ((this._TableTemplate_Description != value))
				{
					this._TableTemplate_Description = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplate_TableTemplateTypeID", DbType="Int")]
		public System.Nullable<int> TableTemplate_TableTemplateTypeID
		{
			get
			{
				return this._TableTemplate_TableTemplateTypeID;
			}
			set
			{
				if ((this._TableTemplate_TableTemplateTypeID != value))
				{
					this._TableTemplate_TableTemplateTypeID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplate_TableTemplateOpenXML", DbType="NVarChar(MAX)")]
		public string TableTemplate_TableTemplateOpenXML
		{
			get
			{
				return this._TableTemplate_TableTemplateOpenXML;
			}
			set
			{
				if ((this._TableTemplate_TableTemplateOpenXML != value))
				{
					this._TableTemplate_TableTemplateOpenXML = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplate_HideConditionalExpression", DbType="NVarChar(MAX)")]
		public string TableTemplate_HideConditionalExpression
		{
			get
			{
				return this._TableTemplate_HideConditionalExpression;
			}
			set
			{
				if ((this._TableTemplate_HideConditionalExpression != value))
				{
					this._TableTemplate_HideConditionalExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplate_TipExpression", DbType="NVarChar(MAX)")]
		public string TableTemplate_TipExpression
		{
			get
			{
				return this._TableTemplate_TipExpression;
			}
			set
			{
				if ((this._TableTemplate_TipExpression != value))
				{
					this._TableTemplate_TipExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplate_MetaDataXML", DbType="NVarChar(MAX)")]
		public string TableTemplate_MetaDataXML
		{
			get
			{
				return this._TableTemplate_MetaDataXML;
			}
			set
			{
				if ((this._TableTemplate_MetaDataXML != value))
				{
					this._TableTemplate_MetaDataXML = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplate_TemplateNumber", DbType="Int")]
		public System.Nullable<int> TableTemplate_TemplateNumber
		{
			get
			{
				return this._TableTemplate_TemplateNumber;
			}
			set
			{
				if ((this._TableTemplate_TemplateNumber != value))
				{
					this._TableTemplate_TemplateNumber = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplate_ItemXML", DbType="NVarChar(MAX)")]
		public string TableTemplate_ItemXML
		{
			get
			{
				return this._TableTemplate_ItemXML;
			}
			set
			{
				if ((this._TableTemplate_ItemXML != value))
				{
					this._TableTemplate_ItemXML = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipDefinition_RefTag", DbType="NVarChar(256)")]
		public string TipDefinition_RefTag
		{
			get
			{
				return this._TipDefinition_RefTag;
			}
			set
			{
				if ((this._TipDefinition_RefTag != value))
				{
					this._TipDefinition_RefTag = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipDefinition_MetaDataXML", DbType="NVarChar(MAX)")]
		public string TipDefinition_MetaDataXML
		{
			get
			{
				return this._TipDefinition_MetaDataXML;
			}
			set
			{
				if ((this._TipDefinition_MetaDataXML != value))
				{
					this._TipDefinition_MetaDataXML = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipTemplate_RefTag", DbType="NVarChar(256)")]
		public string TipTemplate_RefTag
		{
			get
			{
				return this._TipTemplate_RefTag;
			}
			set
			{
				if ((this._TipTemplate_RefTag != value))
				{
					this._TipTemplate_RefTag = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipTemplate_Name", DbType="NVarChar(64)")]
		public string TipTemplate_Name
		{
			get
			{
				return this._TipTemplate_Name;
			}
			set
			{
				if ((this._TipTemplate_Name != value))
				{
					this._TipTemplate_Name = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipTemplate_Description", DbType="NVarChar(128)")]
		public string TipTemplate_Description
		{
			get
			{
				return this._TipTemplate_Description;
			}
			set
			{
				if ((this._TipTemplate_Description != value))
				{
					this._TipTemplate_Description = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipTemplate_DataReferenceExpression", DbType="NVarChar(MAX)")]
		public string TipTemplate_DataReferenceExpression
		{
			get
			{
				return this._TipTemplate_DataReferenceExpression;
			}
			set
			{
				if ((this._TipTemplate_DataReferenceExpression != value))
				{
					this._TipTemplate_DataReferenceExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipTemplate_HideConditionalExpression", DbType="NVarChar(MAX)")]
		public string TipTemplate_HideConditionalExpression
		{
			get
			{
				return this._TipTemplate_HideConditionalExpression;
			}
			set
			{
				if ((this._TipTemplate_HideConditionalExpression != value))
				{
					this._TipTemplate_HideConditionalExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipTemplate_TipExpression", DbType="NVarChar(MAX)")]
		public string TipTemplate_TipExpression
		{
			get
			{
				return this._TipTemplate_TipExpression;
			}
			set
			{
				if ((this._TipTemplate_TipExpression != value))
				{
					this._TipTemplate_TipExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipTemplate_MetaDataXML", DbType="NVarChar(MAX)")]
		public string TipTemplate_MetaDataXML
		{
			get
			{
				return this._TipTemplate_MetaDataXML;
			}
			set
			{
				if ((this._TipTemplate_MetaDataXML != value))
				{
					this._TipTemplate_MetaDataXML = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipTemplate_ItemXML", DbType="NVarChar(MAX)")]
		public string TipTemplate_ItemXML
		{
			get
			{
				return this._TipTemplate_ItemXML;
			}
			set
			{
				if ((this._TipTemplate_ItemXML != value))
				{
					this._TipTemplate_ItemXML = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphDefinition_RefTag", DbType="NVarChar(256)")]
		public string ParagraphDefinition_RefTag
		{
			get
			{
				return this._ParagraphDefinition_RefTag;
			}
			set
			{
				if ((this._ParagraphDefinition_RefTag != value))
				{
					this._ParagraphDefinition_RefTag = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphDefinition_MetaDataXML", DbType="NVarChar(MAX)")]
		public string ParagraphDefinition_MetaDataXML
		{
			get
			{
				return this._ParagraphDefinition_MetaDataXML;
			}
			set
			{
				if ((this._ParagraphDefinition_MetaDataXML != value))
				{
					this._ParagraphDefinition_MetaDataXML = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphTemplate_RefTag", DbType="NVarChar(256)")]
		public string ParagraphTemplate_RefTag
		{
			get
			{
				return this._ParagraphTemplate_RefTag;
			}
			set
			{
				if ((this._ParagraphTemplate_RefTag != value))
				{
					this._ParagraphTemplate_RefTag = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphTemplate_Name", DbType="NVarChar(64)")]
		public string ParagraphTemplate_Name
		{
			get
			{
				return this._ParagraphTemplate_Name;
			}
			set
			{
				if ((this._ParagraphTemplate_Name != value))
				{
					this._ParagraphTemplate_Name = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphTemplate_Description", DbType="NVarChar(128)")]
		public string ParagraphTemplate_Description
		{
			get
			{
				return this._ParagraphTemplate_Description;
			}
			set
			{
				if ((this._ParagraphTemplate_Description != value))
				{
					this._ParagraphTemplate_Description = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphTemplate_DataReferenceExpression", DbType="NVarChar(MAX)")]
		public string ParagraphTemplate_DataReferenceExpression
		{
			get
			{
				return this._ParagraphTemplate_DataReferenceExpression;
			}
			set
			{
				if ((this._ParagraphTemplate_DataReferenceExpression != value))
				{
					this._ParagraphTemplate_DataReferenceExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphTemplate_HideConditionalExpression", DbType="NVarChar(MAX)")]
		public string ParagraphTemplate_HideConditionalExpression
		{
			get
			{
				return this._ParagraphTemplate_HideConditionalExpression;
			}
			set
			{
				if ((this._ParagraphTemplate_HideConditionalExpression != value))
				{
					this._ParagraphTemplate_HideConditionalExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphTemplate_TipExpression", DbType="NVarChar(MAX)")]
		public string ParagraphTemplate_TipExpression
		{
			get
			{
				return this._ParagraphTemplate_TipExpression;
			}
			set
			{
				if ((this._ParagraphTemplate_TipExpression != value))
				{
					this._ParagraphTemplate_TipExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphTemplate_MetaDataXML", DbType="NVarChar(MAX)")]
		public string ParagraphTemplate_MetaDataXML
		{
			get
			{
				return this._ParagraphTemplate_MetaDataXML;
			}
			set
			{
				if ((this._ParagraphTemplate_MetaDataXML != value))
				{
					this._ParagraphTemplate_MetaDataXML = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphTemplate_ParagraphTemplateOpenXML", DbType="NVarChar(MAX)")]
		public string ParagraphTemplate_ParagraphTemplateOpenXML
		{
			get
			{
				return this._ParagraphTemplate_ParagraphTemplateOpenXML;
			}
			set
			{
				if ((this._ParagraphTemplate_ParagraphTemplateOpenXML != value))
				{
					this._ParagraphTemplate_ParagraphTemplateOpenXML = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphTemplate_ItemXML", DbType="NVarChar(MAX)")]
		public string ParagraphTemplate_ItemXML
		{
			get
			{
				return this._ParagraphTemplate_ItemXML;
			}
			set
			{
				if ((this._ParagraphTemplate_ItemXML != value))
				{
					this._ParagraphTemplate_ItemXML = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemXML", DbType="NVarChar(MAX)")]
		public string ItemXML
		{
			get
			{
				return this._ItemXML;
			}
			set
			{
				if ((this._ItemXML != value))
				{
					this._ItemXML = value;
				}
			}
		}
	}
	
	public class USP_KC_WorkpaperSkeletonGetByTitleVersionRefTagResult
	{
		
		private int _SkeletonId;
		
		private System.Data.Linq.Binary _SkeletonFile;
		
		private int _Type;
		
		private System.Guid _workpaperdefinitionCID;
		
		public USP_KC_WorkpaperSkeletonGetByTitleVersionRefTagResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SkeletonId", DbType="Int NOT NULL")]
		public int SkeletonId
		{
			get
			{
				return this._SkeletonId;
			}
			set
			{
				if ((this._SkeletonId != value))
				{
					this._SkeletonId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SkeletonFile", DbType="VarBinary(MAX) NOT NULL", CanBeNull=false)]
		public System.Data.Linq.Binary SkeletonFile
		{
			get
			{
				return this._SkeletonFile;
			}
			set
			{
				if ((this._SkeletonFile != value))
				{
					this._SkeletonFile = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type", DbType="Int NOT NULL")]
		public int Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				if ((this._Type != value))
				{
					this._Type = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_workpaperdefinitionCID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid workpaperdefinitionCID
		{
			get
			{
				return this._workpaperdefinitionCID;
			}
			set
			{
				if ((this._workpaperdefinitionCID != value))
				{
					this._workpaperdefinitionCID = value;
				}
			}
		}
	}
	
	public class USP_KC_WorkpaperSkeletonGetByWorkpaperDefinitionIdResult
	{
		
		private int _SkeletonId;
		
		private System.Data.Linq.Binary _SkeletonFile;
		
		private int _Type;
		
		public USP_KC_WorkpaperSkeletonGetByWorkpaperDefinitionIdResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SkeletonId", DbType="Int NOT NULL")]
		public int SkeletonId
		{
			get
			{
				return this._SkeletonId;
			}
			set
			{
				if ((this._SkeletonId != value))
				{
					this._SkeletonId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SkeletonFile", DbType="VarBinary(MAX) NOT NULL", CanBeNull=false)]
		public System.Data.Linq.Binary SkeletonFile
		{
			get
			{
				return this._SkeletonFile;
			}
			set
			{
				if ((this._SkeletonFile != value))
				{
					this._SkeletonFile = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Type", DbType="Int NOT NULL")]
		public int Type
		{
			get
			{
				return this._Type;
			}
			set
			{
				if ((this._Type != value))
				{
					this._Type = value;
				}
			}
		}
	}
	
	public class USP_KC_SubStepSelChildrenInListResult
	{
		
		private System.Guid _SSID;
		
		private string _RefTag;
		
		private string _Description;
		
		private decimal _Sequence;
		
		private int _recommended;
		
		private string _RuleInfoExpression;
		
		private string _TipExpression;
		
		private string _ItemXML;
		
		public USP_KC_SubStepSelChildrenInListResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SSID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid SSID
		{
			get
			{
				return this._SSID;
			}
			set
			{
				if ((this._SSID != value))
				{
					this._SSID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RefTag", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string RefTag
		{
			get
			{
				return this._RefTag;
			}
			set
			{
				if ((this._RefTag != value))
				{
					this._RefTag = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sequence", DbType="Decimal(0,0) NOT NULL")]
		public decimal Sequence
		{
			get
			{
				return this._Sequence;
			}
			set
			{
				if ((this._Sequence != value))
				{
					this._Sequence = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_recommended", DbType="Int NOT NULL")]
		public int recommended
		{
			get
			{
				return this._recommended;
			}
			set
			{
				if ((this._recommended != value))
				{
					this._recommended = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RuleInfoExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string RuleInfoExpression
		{
			get
			{
				return this._RuleInfoExpression;
			}
			set
			{
				if ((this._RuleInfoExpression != value))
				{
					this._RuleInfoExpression = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemXML", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string ItemXML
		{
			get
			{
				return this._ItemXML;
			}
			set
			{
				if ((this._ItemXML != value))
				{
					this._ItemXML = value;
				}
			}
		}
	}
	
	public class USP_KC_TableDefinitionSelResult
	{
		
		private System.Guid _TableDefinitionID;
		
		private string _MetaDataXML;
		
		private System.Guid _TableTemplateID;
		
		public USP_KC_TableDefinitionSelResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableDefinitionID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid TableDefinitionID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplateID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid TableTemplateID
		{
			get
			{
				return this._TableTemplateID;
			}
			set
			{
				if ((this._TableTemplateID != value))
				{
					this._TableTemplateID = value;
				}
			}
		}
	}
	
	public class USP_KC_TableTemplateGetByTableDefinitionIdResult
	{
		
		private System.Guid _TableTemplateId;
		
		private int _TableTemplateTypeId;
		
		private System.Xml.Linq.XElement _TableTemplateOpenXML;
		
		private string _HideConditionalExpression;
		
		private string _DataRefBindingExp;
		
		private string _TipExpression;
		
		private System.Xml.Linq.XElement _MetaDataXML;
		
		private int _TemplateNumber;
		
		private string _Reftag;
		
		public USP_KC_TableTemplateGetByTableDefinitionIdResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplateId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid TableTemplateId
		{
			get
			{
				return this._TableTemplateId;
			}
			set
			{
				if ((this._TableTemplateId != value))
				{
					this._TableTemplateId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplateTypeId", DbType="Int NOT NULL")]
		public int TableTemplateTypeId
		{
			get
			{
				return this._TableTemplateTypeId;
			}
			set
			{
				if ((this._TableTemplateTypeId != value))
				{
					this._TableTemplateTypeId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplateOpenXML", DbType="Xml NOT NULL", CanBeNull=false)]
		public System.Xml.Linq.XElement TableTemplateOpenXML
		{
			get
			{
				return this._TableTemplateOpenXML;
			}
			set
			{
				if ((this._TableTemplateOpenXML != value))
				{
					this._TableTemplateOpenXML = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataRefBindingExp", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string DataRefBindingExp
		{
			get
			{
				return this._DataRefBindingExp;
			}
			set
			{
				if ((this._DataRefBindingExp != value))
				{
					this._DataRefBindingExp = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataXML", DbType="Xml NOT NULL", CanBeNull=false)]
		public System.Xml.Linq.XElement MetaDataXML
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TemplateNumber", DbType="Int NOT NULL")]
		public int TemplateNumber
		{
			get
			{
				return this._TemplateNumber;
			}
			set
			{
				if ((this._TemplateNumber != value))
				{
					this._TemplateNumber = value;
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
	}
}
#pragma warning restore 1591
