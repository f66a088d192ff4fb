/*
 * Maps ContentLibrary.TableTemplate rows for LINQ to SQL. A template carries name and description
 * text, three unbounded text columns, two xml columns held as XElement, a template number and an
 * XML text payload. It belongs to one LU_TableTemplateType through TableTemplateTypeID and owns
 * the TableDefinition rows whose TableTemplateID matches its key. Scalar setters skip equal
 * values, then call the Changing hook, raise PropertyChanging, write, raise PropertyChanged and
 * call the Changed hook. The TableDefinitions set and TableDefinition.TableTemplate call each
 * other, so each definition's reference, key copy and this set stay consistent. The
 * LU_TableTemplateType setter keeps that type's TableTemplates set in step the same way.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
    using System.Xml.Linq;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.TableTemplate")]
	public partial class TableTemplate : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared args instance with an empty name serves every PropertyChanging raise, so
		/// listeners cannot tell which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _TableTemplateID;
		
		private string _RefTag;
		
		private string _Name;
		
		private string _Description;
		
		/// <summary>
		/// Key of the type lookup. While LU_TableTemplateType is loaded or assigned, this key can
		/// change only through that reference.
		/// </summary>
		private int _TableTemplateTypeID;
		
		private string _DataReferenceBindingExpression;
		
		private XElement _TableTemplateOpenXML;
		
		private string _HideConditionalExpression;
		
		private string _TipExpression;

		private XElement _MetaDataXML;
		
		private int _TemplateNumber;
		
		private string _ItemXML;
		
		/// <summary>
		/// Definitions built on this template, kept in step with their TableTemplate reference
		/// through attach_TableDefinitions and detach_TableDefinitions.
		/// </summary>
		private EntitySet<TableDefinition> _TableDefinitions;
		
		private EntityRef<LU_TableTemplateType> _LU_TableTemplateType;
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnTableTemplateIDChanging(System.Guid value);
    partial void OnTableTemplateIDChanged();
    partial void OnRefTagChanging(string value);
    partial void OnRefTagChanged();
    partial void OnNameChanging(string value);
    partial void OnNameChanged();
    partial void OnDescriptionChanging(string value);
    partial void OnDescriptionChanged();
    partial void OnTableTemplateTypeIDChanging(int value);
    partial void OnTableTemplateTypeIDChanged();
    partial void OnDataReferenceBindingExpressionChanging(string value);
    partial void OnDataReferenceBindingExpressionChanged();
    partial void OnTableTemplateOpenXMLChanging(XElement value);
    partial void OnTableTemplateOpenXMLChanged();
    partial void OnHideConditionalExpressionChanging(string value);
    partial void OnHideConditionalExpressionChanged();
    partial void OnTipExpressionChanging(string value);
    partial void OnTipExpressionChanged();
    partial void OnMetaDataXMLChanging(XElement value);
    partial void OnMetaDataXMLChanged();
    partial void OnTemplateNumberChanging(int value);
    partial void OnTemplateNumberChanged();
    partial void OnItemXMLChanging(string value);
    partial void OnItemXMLChanged();
    #endregion
		public TableTemplate()
		{
			// Because the callbacks are wired here, every Add or Remove on the set re-points the
			// affected TableDefinition and its TableTemplateID.
			this._TableDefinitions = new EntitySet<TableDefinition>(new Action<TableDefinition>(this.attach_TableDefinitions), new Action<TableDefinition>(this.detach_TableDefinitions));
			this._LU_TableTemplateType = default(EntityRef<LU_TableTemplateType>);
			OnCreated();
		}
		
		/// <summary>
		/// TableDefinition copies this value into its own TableTemplateID when it is linked. This
		/// setter does not revisit definitions that are already linked.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid TableTemplateID
		{
			get
			{
				return this._TableTemplateID;
			}
			// Storage lets LINQ to SQL set the field directly when loading, so hooks and events
			// fire only for changes made in code.
			set
			{
				if ((this._TableTemplateID != value))
				{
					this.OnTableTemplateIDChanging(value);
					this.SendPropertyChanging();
					this._TableTemplateID = value;
					this.SendPropertyChanged("TableTemplateID");
					this.OnTableTemplateIDChanged();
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
					this.OnRefTagChanging(value);
					this.SendPropertyChanging();
					this._RefTag = value;
					this.SendPropertyChanged("RefTag");
					this.OnRefTagChanged();
				}
			}
		}
		
		/// <summary>
		/// Up to 128 characters, NOT NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(128) NOT NULL", CanBeNull=false)]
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
					this.OnNameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.OnNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Up to 256 characters, NOT NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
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
					this.OnDescriptionChanging(value);
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
					this.OnDescriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplateTypeID", DbType="Int NOT NULL")]
		public int TableTemplateTypeID
		{
			get
			{
				return this._TableTemplateTypeID;
			}
			set
			{
				if ((this._TableTemplateTypeID != value))
				{
					// Once the type reference is loaded or assigned, a direct change here throws
					// ForeignKeyReferenceAlreadyHasValueException, so the ID and the reference
					// cannot disagree.
					if (this._LU_TableTemplateType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnTableTemplateTypeIDChanging(value);
					this.SendPropertyChanging();
					this._TableTemplateTypeID = value;
					this.SendPropertyChanged("TableTemplateTypeID");
					this.OnTableTemplateTypeIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Text of any length, NOT NULL; CanBeNull=false marks it as required for LINQ to SQL as
		/// well.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DataReferenceBindingExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string DataReferenceBindingExpression
		{
			get
			{
				return this._DataReferenceBindingExpression;
			}
			set
			{
				if ((this._DataReferenceBindingExpression != value))
				{
					this.OnDataReferenceBindingExpressionChanging(value);
					this.SendPropertyChanging();
					this._DataReferenceBindingExpression = value;
					this.SendPropertyChanged("DataReferenceBindingExpression");
					this.OnDataReferenceBindingExpressionChanged();
				}
			}
		}
		
		/// <summary>
		/// Required xml held as XElement. UpdateCheck.Never keeps it out of the
		/// optimistic-concurrency check, because SQL Server cannot compare xml values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableTemplateOpenXML", DbType="Xml NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public XElement TableTemplateOpenXML
		{
			get
			{
				return this._TableTemplateOpenXML;
			}
			set
			{
				// Reference comparison: mutating the held element in place bypasses this setter
				// and raises no events.
				if ((this._TableTemplateOpenXML != value))
				{
					this.OnTableTemplateOpenXMLChanging(value);
					this.SendPropertyChanging();
					this._TableTemplateOpenXML = value;
					this.SendPropertyChanged("TableTemplateOpenXML");
					this.OnTableTemplateOpenXMLChanged();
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
					this.OnHideConditionalExpressionChanging(value);
					this.SendPropertyChanging();
					this._HideConditionalExpression = value;
					this.SendPropertyChanged("HideConditionalExpression");
					this.OnHideConditionalExpressionChanged();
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
					this.OnTipExpressionChanging(value);
					this.SendPropertyChanging();
					this._TipExpression = value;
					this.SendPropertyChanged("TipExpression");
					this.OnTipExpressionChanged();
				}
			}
		}
		
		/// <summary>
		/// Same settings as TableTemplateOpenXML: required xml, excluded from concurrency checks.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataXML", DbType="Xml NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public XElement MetaDataXML
		{
			get
			{
				return this._MetaDataXML;
			}
			set
			{
				// As with TableTemplateOpenXML, only assigning a different XElement instance
				// counts as a change here.
				if ((this._MetaDataXML != value))
				{
					this.OnMetaDataXMLChanging(value);
					this.SendPropertyChanging();
					this._MetaDataXML = value;
					this.SendPropertyChanged("MetaDataXML");
					this.OnMetaDataXMLChanged();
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
				// Plain int column with no key or association in this mapping.
				if ((this._TemplateNumber != value))
				{
					this.OnTemplateNumberChanging(value);
					this.SendPropertyChanging();
					this._TemplateNumber = value;
					this.SendPropertyChanged("TemplateNumber");
					this.OnTemplateNumberChanged();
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
					this.OnItemXMLChanging(value);
					this.SendPropertyChanging();
					this._ItemXML = value;
					this.SendPropertyChanged("ItemXML");
					this.OnItemXMLChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TableTemplate_TableDefinition", Storage="_TableDefinitions", ThisKey="TableTemplateID", OtherKey="TableTemplateID")]
		public EntitySet<TableDefinition> TableDefinitions
		{
			get
			{
				return this._TableDefinitions;
			}
			set
			{
				// Assign swaps the contents of the existing set, so the attach and detach
				// callbacks stay in force.
				this._TableDefinitions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_TableTemplateType_TableTemplate", Storage="_LU_TableTemplateType", ThisKey="TableTemplateTypeID", OtherKey="TableTemplateTypeID", IsForeignKey=true)]
		public LU_TableTemplateType LU_TableTemplateType
		{
			get
			{
				return this._LU_TableTemplateType.Entity;
			}
			set
			{
				// Reading Entity can trigger the deferred load of the current type before it is
				// replaced.
				LU_TableTemplateType previousValue = this._LU_TableTemplateType.Entity;
				if (((previousValue != value) 
							|| (this._LU_TableTemplateType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old type's set drops this template.
						// A callback that assigns null back then finds nothing to change.
						this._LU_TableTemplateType.Entity = null;
						previousValue.TableTemplates.Remove(this);
					}
					this._LU_TableTemplateType.Entity = value;
					if ((value != null))
					{
						// Worked case: assigning a type whose TableTemplateTypeID is 4 adds this
						// template to its set and sets _TableTemplateTypeID to 4.
						value.TableTemplates.Add(this);
						this._TableTemplateTypeID = value.TableTemplateTypeID;
					}
					else
					{
						// Clearing the type resets the key to 0, the int default.
						this._TableTemplateTypeID = default(int);
					}
					this.SendPropertyChanged("LU_TableTemplateType");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void attach_TableDefinitions(TableDefinition entity)
		{
			// Raises PropertyChanging on this template so a tracker sees the parent touched, then
			// links the child.
			this.SendPropertyChanging();
			// Runs TableDefinition.TableTemplate's setter. That removes the definition from any
			// earlier template's set and copies this template's key, so with key T the
			// definition's TableTemplateID becomes T.
			entity.TableTemplate = this;
		}
		
		private void detach_TableDefinitions(TableDefinition entity)
		{
			this.SendPropertyChanging();
			// The definition's setter drops its reference and resets its TableTemplateID to the
			// Guid default.
			entity.TableTemplate = null;
		}
	}
}
