#pragma warning disable 1591

namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Xml.Linq;

	/// <summary>
	/// Get questions by TitleID and AuditAreaID(the Reftag part ahead of '.') and questions relates with this question
	/// </summary>
	public partial class USP_KC_ProgramStepSelByTitleIDAuditAreaIDResult
	{
		
		/// <summary>
		/// LINQ to SQL writes each column into the private field named by Storage rather than
		/// calling the property setter, so a row read from the database never passes through the
		/// setter code below.
		/// </summary>
		private int _PSListID;
		
		private System.Guid _PSID;
		
		private string _Name;
		
		private string _Description;
		
		private string _RefTag;
		
		private decimal _Sequence;
		
		/// <summary>
		/// An int cannot hold null, so this column can only be read from a row where it has a
		/// value; a NULL here would fail while the row is being read rather than leave a default in
		/// the object.
		/// </summary>
		private int _Recomended;
		
		private string _IsRecommendedCondition;
		
		private string _IsApplicableCondition;
		
		private string _RuleInfoExpression;
		
		private string _TipExpression;
		
		/// <summary>
		/// Item data arrives as plain text typed NVarChar(MAX), not as an XElement, so code that
		/// needs its elements must parse the string itself.
		/// </summary>
		private string _ItemXML;
		
		/// <summary>
		/// LINQ to SQL needs a parameterless constructor to create the object before it fills the
		/// fields, so this must stay public and take no arguments.
		/// </summary>
		public USP_KC_ProgramStepSelByTitleIDAuditAreaIDResult()
		{
		}
		
		/// <summary>
		/// The ColumnAttribute has no Name, so the result column is matched to this member by the
		/// member's own name; renaming the property changes which column it expects.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PSListID", DbType="Int NOT NULL")]
		public int PSListID
		{
			get
			{
				return this._PSListID;
			}
			set
			{
				// The setter stores the value only when it differs; no change event is raised, so
				// the comparison just skips a redundant write. Every setter in this file follows
				// this pattern.
				if ((this._PSListID != value))
				{
					this._PSListID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PSID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid PSID
		{
			get
			{
				return this._PSID;
			}
			set
			{
				if ((this._PSID != value))
				{
					this._PSID = value;
				}
			}
		}
		
		/// <summary>
		/// The 512 in DbType describes the database column; the setter does not check length, so a
		/// longer name assigned in code is kept unchanged in memory.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(512) NOT NULL", CanBeNull=false)]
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
		
		/// <summary>
		/// The column maps to a CLR decimal whatever precision DbType lists, so code reading
		/// Sequence gets a decimal value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sequence", DbType="Decimal(0,0) NOT NULL")]
		public decimal Sequence
		{
			get
			{
				return this._Sequence;
			}
			set
			{
				// Decimal inequality compares numeric value, not scale: with 2.0 stored, assigning
				// 2.00 counts as equal, the write is skipped and the stored value keeps its single
				// decimal place.
				if ((this._Sequence != value))
				{
					this._Sequence = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Recomended", DbType="Int NOT NULL")]
		public int Recomended
		{
			get
			{
				return this._Recomended;
			}
			set
			{
				if ((this._Recomended != value))
				{
					this._Recomended = value;
				}
			}
		}
		
		/// <summary>
		/// The condition and expression columns that follow are carried as raw strings; nothing in
		/// this type parses or evaluates them.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsRecommendedCondition", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string IsRecommendedCondition
		{
			get
			{
				return this._IsRecommendedCondition;
			}
			set
			{
				if ((this._IsRecommendedCondition != value))
				{
					this._IsRecommendedCondition = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsApplicableCondition", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string IsApplicableCondition
		{
			get
			{
				return this._IsApplicableCondition;
			}
			set
			{
				if ((this._IsApplicableCondition != value))
				{
					this._IsApplicableCondition = value;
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
		
		/// <summary>
		/// Same NVarChar(MAX) text typing as the other expression columns, with no XML check on
		/// assignment.
		/// </summary>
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
	
	/// <summary>
	/// Get questions by PSID and TitleID and AuditAreaID(the Reftag part ahead of '.') and questions relates with this question
	/// </summary>
	public partial class USP_KC_ProgramStepSelByPSIDTitleIDAuditAreaIDResult
	{
		
		/// <summary>
		/// This type has the same twelve columns, with the same CLR types and DbTypes, as the
		/// result type above; they are separate classes, so moving a row from one to the other
		/// means copying each property.
		/// </summary>
		private int _PSListID;
		
		private System.Guid _PSID;
		
		private string _Name;
		
		private string _Description;
		
		private string _RefTag;
		
		private decimal _Sequence;
		
		private int _Recomended;
		
		private string _IsRecommendedCondition;
		
		private string _IsApplicableCondition;
		
		private string _RuleInfoExpression;
		
		private string _TipExpression;
		
		private string _ItemXML;
		
		/// <summary>
		/// Needed by LINQ to SQL to build an instance per row before filling the fields.
		/// </summary>
		public USP_KC_ProgramStepSelByPSIDTitleIDAuditAreaIDResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PSListID", DbType="Int NOT NULL")]
		public int PSListID
		{
			get
			{
				return this._PSListID;
			}
			set
			{
				if ((this._PSListID != value))
				{
					this._PSListID = value;
				}
			}
		}
		
		/// <summary>
		/// Guid inequality compares all sixteen bytes, so assigning an equal Guid from another
		/// source is skipped.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PSID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid PSID
		{
			get
			{
				return this._PSID;
			}
			set
			{
				// Comparing before storing changes nothing observable here, since no notification
				// follows the write.
				if ((this._PSID != value))
				{
					this._PSID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(512) NOT NULL", CanBeNull=false)]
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
		
		/// <summary>
		/// As in the type above, 3.0 and 3.00 compare equal, so setting one over the other keeps
		/// the earlier scale.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Recomended", DbType="Int NOT NULL")]
		public int Recomended
		{
			get
			{
				return this._Recomended;
			}
			set
			{
				if ((this._Recomended != value))
				{
					this._Recomended = value;
				}
			}
		}
		
		/// <summary>
		/// Stored as text exactly as the procedure returned it; nothing here interprets the
		/// condition.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsRecommendedCondition", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string IsRecommendedCondition
		{
			get
			{
				return this._IsRecommendedCondition;
			}
			set
			{
				if ((this._IsRecommendedCondition != value))
				{
					this._IsRecommendedCondition = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsApplicableCondition", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string IsApplicableCondition
		{
			get
			{
				return this._IsApplicableCondition;
			}
			set
			{
				if ((this._IsApplicableCondition != value))
				{
					this._IsApplicableCondition = value;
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
		
		/// <summary>
		/// ItemXML stays a string here too, so both program step result types need the same parsing
		/// by their callers.
		/// </summary>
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
	
	/// <summary>
	/// Get Other Content List by other content typeid which are different with Attribute, Tick, Reference, Custom Feedback
	/// </summary>
	public partial class USP_KC_OtherContentSelByContentTypeIDResult
	{
		
		/// <summary>
		/// Maps one row of other content; compared with the name-based search result further down,
		/// it has ContentTypeID but lacks CustomizeAnswer, ItemXML and InternalID.
		/// </summary>
		private System.Guid _ContentID;
		
		private string _ParentRefTag;
		
		private string _Name;
		
		/// <summary>
		/// A SmallInt column maps to short, so comparisons against int constants widen it;
		/// assigning an int needs a cast.
		/// </summary>
		private short _ContentTypeID;
		
		private string _Description;
		
		private string _HideConditionExpression;
		
		private string _ListExpression;
		
		/// <summary>
		/// ListType is a plain int; nothing in this type restricts which values it may hold.
		/// </summary>
		private int _ListType;
		
		private string _TipExpression;
		
		/// <summary>
		/// KeepAnswer, KeepComment and ShowAnsChangeNotification are NVarChar(16) text columns, not
		/// booleans; no conversion happens in this type, so callers compare the strings themselves.
		/// </summary>
		private string _KeepAnswer;
		
		private string _KeepComment;
		
		private string _RuleInfoExpression;
		
		private string _ShowAnsChangeNotification;
		
		public USP_KC_OtherContentSelByContentTypeIDResult()
		{
		}
		
		/// <summary>
		/// Member name ContentID is the column name the row must supply, since no Name is set on
		/// the attribute.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContentID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ContentID
		{
			get
			{
				return this._ContentID;
			}
			set
			{
				if ((this._ContentID != value))
				{
					this._ContentID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentRefTag", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string ParentRefTag
		{
			get
			{
				return this._ParentRefTag;
			}
			set
			{
				if ((this._ParentRefTag != value))
				{
					this._ParentRefTag = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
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
		
		/// <summary>
		/// The setter compares short values directly, so 3 replacing 3 is skipped.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContentTypeID", DbType="SmallInt NOT NULL")]
		public short ContentTypeID
		{
			get
			{
				return this._ContentTypeID;
			}
			set
			{
				if ((this._ContentTypeID != value))
				{
					this._ContentTypeID = value;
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
		
		/// <summary>
		/// Spelled HideConditionExpression here, while the paragraph template types use
		/// HideConditionalExpression; each name must match its own procedure's column.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HideConditionExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string HideConditionExpression
		{
			get
			{
				return this._HideConditionExpression;
			}
			set
			{
				if ((this._HideConditionExpression != value))
				{
					this._HideConditionExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ListExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string ListExpression
		{
			get
			{
				return this._ListExpression;
			}
			set
			{
				if ((this._ListExpression != value))
				{
					this._ListExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ListType", DbType="Int NOT NULL")]
		public int ListType
		{
			get
			{
				return this._ListType;
			}
			set
			{
				if ((this._ListType != value))
				{
					this._ListType = value;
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
		
		/// <summary>
		/// Sixteen characters is the database width only; the setter accepts a string of any
		/// length.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KeepAnswer", DbType="NVarChar(16) NOT NULL", CanBeNull=false)]
		public string KeepAnswer
		{
			get
			{
				return this._KeepAnswer;
			}
			set
			{
				if ((this._KeepAnswer != value))
				{
					this._KeepAnswer = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KeepComment", DbType="NVarChar(16) NOT NULL", CanBeNull=false)]
		public string KeepComment
		{
			get
			{
				return this._KeepComment;
			}
			set
			{
				if ((this._KeepComment != value))
				{
					this._KeepComment = value;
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
		
		/// <summary>
		/// Kept as text like the other flag columns; no parsing to bool happens here.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShowAnsChangeNotification", DbType="NVarChar(16) NOT NULL", CanBeNull=false)]
		public string ShowAnsChangeNotification
		{
			get
			{
				return this._ShowAnsChangeNotification;
			}
			set
			{
				if ((this._ShowAnsChangeNotification != value))
				{
					this._ShowAnsChangeNotification = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Select specify a paragraph template of a certain paragraph definition
	///
	/// </summary>
	public partial class USP_KC_ParagraphTemplateGetByParagraphDefinitionIdResult
	{
		
		/// <summary>
		/// Holds one paragraph template row; its first seven columns match the template-id result
		/// type below, and it adds Reftag and TDMetaDataXML.
		/// </summary>
		private System.Guid _ParagraphTemplateId;
		
		private string _Name;
		
		private string _Description;
		
		private string _DatareferenceExpression;
		
		private string _HideConditionalExpression;
		
		private string _TipExpression;
		
		/// <summary>
		/// An Xml column maps to XElement, so the metadata arrives already parsed into an element
		/// tree instead of as text.
		/// </summary>
		private System.Xml.Linq.XElement _MetaDataXML;
		
		private string _Reftag;
		
		/// <summary>
		/// TDMetaDataXML is the only column in this file mapped without NOT NULL, so callers must
		/// expect null here.
		/// </summary>
		private string _TDMetaDataXML;
		
		public USP_KC_ParagraphTemplateGetByParagraphDefinitionIdResult()
		{
		}
		
		/// <summary>
		/// Member name spelled ParagraphTemplateId with lowercase d; the workpaper result type uses
		/// ParagraphTemplateID, and each must match the column its procedure returns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphTemplateId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ParagraphTemplateId
		{
			get
			{
				return this._ParagraphTemplateId;
			}
			set
			{
				if ((this._ParagraphTemplateId != value))
				{
					this._ParagraphTemplateId = value;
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
		
		/// <summary>
		/// The expression columns are NVarChar(MAX) strings carried unchanged from the database.
		/// </summary>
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
		
		/// <summary>
		/// DbType Xml NOT NULL marks the column as required XML; the CLR side holds it as an
		/// XElement reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataXML", DbType="Xml NOT NULL", CanBeNull=false)]
		public System.Xml.Linq.XElement MetaDataXML
		{
			get
			{
				return this._MetaDataXML;
			}
			set
			{
				// XElement does not overload inequality, so this compares references: a different
				// element with identical content is still assigned.
				if ((this._MetaDataXML != value))
				{
					this._MetaDataXML = value;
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
		
		/// <summary>
		/// Unlike MetaDataXML above, this XML-named column is plain NVarChar(MAX) text, so it is
		/// not parsed into an element.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TDMetaDataXML", DbType="NVarChar(MAX)")]
		public string TDMetaDataXML
		{
			get
			{
				return this._TDMetaDataXML;
			}
			set
			{
				// String inequality compares by value, so null and an empty string count as
				// different and both are stored.
				if ((this._TDMetaDataXML != value))
				{
					this._TDMetaDataXML = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Select specify a paragraph template of a certain paragraph template
	///
	/// </summary>
	public partial class USP_KC_ParagraphTemplateGetByParagraphTemplateIDResult
	{
		
		/// <summary>
		/// Carries seven columns, the same as the first seven of the paragraph definition result
		/// type, without Reftag or TDMetaDataXML.
		/// </summary>
		private System.Guid _ParagraphTemplateId;
		
		private string _Name;
		
		private string _Description;
		
		private string _DatareferenceExpression;
		
		private string _HideConditionalExpression;
		
		private string _TipExpression;
		
		private System.Xml.Linq.XElement _MetaDataXML;
		
		/// <summary>
		/// Needed by LINQ to SQL to create the row object before filling it.
		/// </summary>
		public USP_KC_ParagraphTemplateGetByParagraphTemplateIDResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphTemplateId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ParagraphTemplateId
		{
			get
			{
				return this._ParagraphTemplateId;
			}
			set
			{
				if ((this._ParagraphTemplateId != value))
				{
					this._ParagraphTemplateId = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataXML", DbType="Xml NOT NULL", CanBeNull=false)]
		public System.Xml.Linq.XElement MetaDataXML
		{
			get
			{
				return this._MetaDataXML;
			}
			set
			{
				// Reference comparison on XElement again: only the same element instance is
				// treated as unchanged.
				if ((this._MetaDataXML != value))
				{
					this._MetaDataXML = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Select a paragraph template of a certain paragraph definition
	///
	/// </summary>
	public partial class USP_KC_ParagraphTemplateGetByWorkpaperDefinitionIdResult
	{
		
		/// <summary>
		/// Holds the same seven columns as the type above, listed in another order and with
		/// different casing on two names; columns are matched by name, so the order of members has
		/// no effect.
		/// </summary>
		private System.Guid _ParagraphTemplateID;
		
		private string _Name;
		
		private string _Description;
		
		private string _HideConditionalExpression;
		
		private string _DataReferenceExpression;
		
		private string _TipExpression;
		
		private System.Xml.Linq.XElement _MetaDataXML;
		
		public USP_KC_ParagraphTemplateGetByWorkpaperDefinitionIdResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphTemplateID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ParagraphTemplateID
		{
			get
			{
				return this._ParagraphTemplateID;
			}
			set
			{
				if ((this._ParagraphTemplateID != value))
				{
					this._ParagraphTemplateID = value;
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
		
		/// <summary>
		/// Spelled DataReferenceExpression here against DatareferenceExpression in the two types
		/// above; each spelling is the column name its own procedure must return.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataReferenceExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string DataReferenceExpression
		{
			get
			{
				return this._DataReferenceExpression;
			}
			set
			{
				if ((this._DataReferenceExpression != value))
				{
					this._DataReferenceExpression = value;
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
		
		/// <summary>
		/// Same Xml-to-XElement mapping as in the other paragraph template types.
		/// </summary>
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
	}
	
	/// <summary>
	/// Get about the info of a certain generic content item (titeversion should be got from select result in USP_KC_OtherContentSelByContentTypeID)
	/// </summary>
	public partial class USP_KC_GenericContentSelByTitleVersionRefTagResult
	{
		
		/// <summary>
		/// The whole item arrives as one VarBinary(MAX) value wrapped in System.Data.Linq.Binary;
		/// this type keeps no other column, so any decoding of the bytes happens in calling code.
		/// </summary>
		private System.Data.Linq.Binary _ItemData;
		
		public USP_KC_GenericContentSelByTitleVersionRefTagResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemData", DbType="VarBinary(MAX) NOT NULL", CanBeNull=false)]
		public System.Data.Linq.Binary ItemData
		{
			get
			{
				return this._ItemData;
			}
			set
			{
				// System.Data.Linq.Binary overloads inequality to compare the byte contents, so
				// assigning a copy with the same bytes is skipped.
				if ((this._ItemData != value))
				{
					this._ItemData = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Select KC_LU_Assertion by PSID(reftag)
	/// 
	/// </summary>
	public partial class USP_KC_LU_AssertionSelByPSIDResult
	{
		
		/// <summary>
		/// Only one column is returned, so a procedure yielding several assertion names produces
		/// one instance per name.
		/// </summary>
		private string _Name;
		
		public USP_KC_LU_AssertionSelByPSIDResult()
		{
		}
		
		/// <summary>
		/// Sixty-four characters is the database width; nothing here enforces it on assignment.
		/// </summary>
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
	}
	
	public partial class USP_KC_CurrentTitleVersionSelResult
	{
		
		/// <summary>
		/// Describes one title version row with its audit columns; all six columns are NOT NULL
		/// value types or Guids.
		/// </summary>
		private int _TitleID;
		
		private System.Guid _TitleVersionID;
		
		/// <summary>
		/// DateTime inequality compares ticks only and ignores Kind, so a UTC and a local value
		/// with the same ticks count as equal and the setter keeps the old Kind.
		/// </summary>
		private System.DateTime _DateCreated;
		
		/// <summary>
		/// CreatedBy and ModifiedBy are Guids; this type holds no other user details.
		/// </summary>
		private System.Guid _CreatedBy;
		
		private System.DateTime _DateModified;
		
		private System.Guid _ModifiedBy;
		
		public USP_KC_CurrentTitleVersionSelResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleID", DbType="Int NOT NULL")]
		public int TitleID
		{
			get
			{
				return this._TitleID;
			}
			set
			{
				if ((this._TitleID != value))
				{
					this._TitleID = value;
				}
			}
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateCreated", DbType="DateTime NOT NULL")]
		public System.DateTime DateCreated
		{
			get
			{
				return this._DateCreated;
			}
			set
			{
				// A value with equal ticks but a different Kind is not written, per the DateTime
				// comparison noted on the field.
				if ((this._DateCreated != value))
				{
					this._DateCreated = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CreatedBy
		{
			get
			{
				return this._CreatedBy;
			}
			set
			{
				if ((this._CreatedBy != value))
				{
					this._CreatedBy = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateModified", DbType="DateTime NOT NULL")]
		public System.DateTime DateModified
		{
			get
			{
				return this._DateModified;
			}
			set
			{
				if ((this._DateModified != value))
				{
					this._DateModified = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ModifiedBy
		{
			get
			{
				return this._ModifiedBy;
			}
			set
			{
				if ((this._ModifiedBy != value))
				{
					this._ModifiedBy = value;
				}
			}
		}
	}
	
	public partial class USP_KC_AuditAreaListGetByTitleResult
	{
		
		/// <summary>
		/// One audit area row: its id, name and metadata text.
		/// </summary>
		private System.Guid _AuditAreaID;
		
		private string _Name;
		
		/// <summary>
		/// Here the metadata is a string typed NVarChar(MAX), not the XElement used by the
		/// paragraph template types, so callers parse it themselves.
		/// </summary>
		private string _MetaDataXML;
		
		public USP_KC_AuditAreaListGetByTitleResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuditAreaID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid AuditAreaID
		{
			get
			{
				return this._AuditAreaID;
			}
			set
			{
				if ((this._AuditAreaID != value))
				{
					this._AuditAreaID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(512) NOT NULL", CanBeNull=false)]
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
		
		/// <summary>
		/// Because the column is declared NVarChar rather than Xml, LINQ to SQL hands back raw
		/// text, not an element tree.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataXML", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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
	
	/// <summary>
	/// Get Other Content List by other content name like any in a list
	///
	/// </summary>
	public partial class USP_KC_OtherContentSelByNameLikeResult
	{
		
		/// <summary>
		/// Other content row from the name-based search; it has the other-content columns except
		/// ContentTypeID and adds CustomizeAnswer, ItemXML and InternalID at the end.
		/// </summary>
		private System.Guid _ContentID;
		
		private string _ParentRefTag;
		
		private string _Name;
		
		private string _Description;
		
		private string _HideConditionExpression;
		
		private string _ListExpression;
		
		/// <summary>
		/// ListType is an int as in the content-type result, so the two types can share code that
		/// reads it.
		/// </summary>
		private int _ListType;
		
		private string _TipExpression;
		
		private string _KeepAnswer;
		
		private string _KeepComment;
		
		private string _RuleInfoExpression;
		
		private string _ShowAnsChangeNotification;
		
		/// <summary>
		/// CustomizeAnswer is a one-character NVarChar column carried as a string, not a char;
		/// callers compare the text.
		/// </summary>
		private string _CustomizeAnswer;
		
		/// <summary>
		/// Item data is again plain text typed NVarChar(MAX) with no parsing on assignment.
		/// </summary>
		private string _ItemXML;
		
		/// <summary>
		/// InternalID is a NOT NULL int, separate from the Guid ContentID; this type gives no link
		/// between the two.
		/// </summary>
		private int _InternalID;
		
		public USP_KC_OtherContentSelByNameLikeResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContentID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ContentID
		{
			get
			{
				return this._ContentID;
			}
			set
			{
				if ((this._ContentID != value))
				{
					this._ContentID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentRefTag", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string ParentRefTag
		{
			get
			{
				return this._ParentRefTag;
			}
			set
			{
				if ((this._ParentRefTag != value))
				{
					this._ParentRefTag = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HideConditionExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string HideConditionExpression
		{
			get
			{
				return this._HideConditionExpression;
			}
			set
			{
				if ((this._HideConditionExpression != value))
				{
					this._HideConditionExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ListExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string ListExpression
		{
			get
			{
				return this._ListExpression;
			}
			set
			{
				if ((this._ListExpression != value))
				{
					this._ListExpression = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ListType", DbType="Int NOT NULL")]
		public int ListType
		{
			get
			{
				return this._ListType;
			}
			set
			{
				if ((this._ListType != value))
				{
					this._ListType = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KeepAnswer", DbType="NVarChar(16) NOT NULL", CanBeNull=false)]
		public string KeepAnswer
		{
			get
			{
				return this._KeepAnswer;
			}
			set
			{
				if ((this._KeepAnswer != value))
				{
					this._KeepAnswer = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KeepComment", DbType="NVarChar(16) NOT NULL", CanBeNull=false)]
		public string KeepComment
		{
			get
			{
				return this._KeepComment;
			}
			set
			{
				if ((this._KeepComment != value))
				{
					this._KeepComment = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShowAnsChangeNotification", DbType="NVarChar(16) NOT NULL", CanBeNull=false)]
		public string ShowAnsChangeNotification
		{
			get
			{
				return this._ShowAnsChangeNotification;
			}
			set
			{
				if ((this._ShowAnsChangeNotification != value))
				{
					this._ShowAnsChangeNotification = value;
				}
			}
		}
		
		/// <summary>
		/// NVarChar(1) limits the database value to one character; the setter accepts longer
		/// strings without checking.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomizeAnswer", DbType="NVarChar(1) NOT NULL", CanBeNull=false)]
		public string CustomizeAnswer
		{
			get
			{
				return this._CustomizeAnswer;
			}
			set
			{
				if ((this._CustomizeAnswer != value))
				{
					this._CustomizeAnswer = value;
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InternalID", DbType="Int NOT NULL")]
		public int InternalID
		{
			get
			{
				return this._InternalID;
			}
			set
			{
				// An int comparison: assigning the same number again leaves the field untouched.
				if ((this._InternalID != value))
				{
					this._InternalID = value;
				}
			}
		}
	}
}
#pragma warning restore 1591
