/*
 * Maps ContentLibrary.TableDefinition rows for LINQ to SQL. Each definition points to one
 * TableTemplate through TableTemplateID and owns the WorkpaperElement rows keyed back to its
 * TableDefinitionID. Scalar setters use the usual order: skip if equal, hook, PropertyChanging,
 * write, PropertyChanged, hook. The TableTemplate setter and TableTemplate's attach and detach
 * callbacks call each other. Linking from either side therefore updates both the template's
 * TableDefinitions set and this row's TableTemplateID.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.TableDefinition")]
	public partial class TableDefinition : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _TableDefinitionID;
		
		private string _RefTag;
		
		private XElement _MetaDataXML;
		
		private System.Guid _TableTemplateID;
		
		private string _ItemXML;
		
		/// <summary>
		/// Child rows whose TableDefinitionID points here; the constructor wires their callbacks.
		/// </summary>
		private EntitySet<WorkpaperElement> _WorkpaperElements;
		
		private EntityRef<TableTemplate> _TableTemplate;
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnTableDefinitionIDChanging(System.Guid value);
    partial void OnTableDefinitionIDChanged();
    partial void OnRefTagChanging(string value);
    partial void OnRefTagChanged();
    partial void OnMetaDataXMLChanging(XElement value);
    partial void OnMetaDataXMLChanged();
    partial void OnTableTemplateIDChanging(System.Guid value);
    partial void OnTableTemplateIDChanged();
    partial void OnItemXMLChanging(string value);
    partial void OnItemXMLChanged();
    #endregion
		public TableDefinition()
		{
			// The set receives this object's attach and detach methods. Each WorkpaperElement
			// added or removed through it has its TableDefinition reference updated.
			this._WorkpaperElements = new EntitySet<WorkpaperElement>(new Action<WorkpaperElement>(this.attach_WorkpaperElements), new Action<WorkpaperElement>(this.detach_WorkpaperElements));
			this._TableTemplate = default(EntityRef<TableTemplate>);
			OnCreated();
		}
		
		/// <summary>
		/// Primary key. No EntityRef guards it here, so the setter has no
		/// ForeignKeyReferenceAlreadyHasValueException check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableDefinitionID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
					this.OnTableDefinitionIDChanging(value);
					this.SendPropertyChanging();
					this._TableDefinitionID = value;
					this.SendPropertyChanged("TableDefinitionID");
					this.OnTableDefinitionIDChanged();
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
		/// UpdateCheck.Never leaves this xml column out of the optimistic-concurrency check on
		/// update, because SQL Server cannot compare xml values. The DbType lacks NOT NULL, so a
		/// null element is accepted, unlike the MetaDataXML of TableTemplate and TipDefinition.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataXML", DbType="Xml", UpdateCheck=UpdateCheck.Never)]
		public XElement MetaDataXML
		{
			get
			{
				return this._MetaDataXML;
			}
			set
			{
				// XElement is compared by reference. Editing the held element in place never
				// reaches this setter and raises no change events.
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
					// While the TableTemplate reference is loaded or assigned, the ID must change
					// through it. A direct change throws
					// ForeignKeyReferenceAlreadyHasValueException.
					if (this._TableTemplate.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnTableTemplateIDChanging(value);
					this.SendPropertyChanging();
					this._TableTemplateID = value;
					this.SendPropertyChanged("TableTemplateID");
					this.OnTableTemplateIDChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TableDefinition_WorkpaperElement", Storage="_WorkpaperElements", ThisKey="TableDefinitionID", OtherKey="TableDefinitionID")]
		public EntitySet<WorkpaperElement> WorkpaperElements
		{
			get
			{
				return this._WorkpaperElements;
			}
			set
			{
				// Assign replaces the contents of the existing set, not the set itself, so the
				// attach and detach callbacks stay wired.
				this._WorkpaperElements.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TableTemplate_TableDefinition", Storage="_TableTemplate", ThisKey="TableTemplateID", OtherKey="TableTemplateID", IsForeignKey=true)]
		public TableTemplate TableTemplate
		{
			get
			{
				return this._TableTemplate.Entity;
			}
			set
			{
				TableTemplate previousValue = this._TableTemplate.Entity;
				if (((previousValue != value) 
							|| (this._TableTemplate.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TableTemplate.Entity = null;
						// Remove runs TableTemplate.detach_TableDefinitions, which assigns null
						// back to this property. The reference was just cleared, so that nested
						// call sees null over null and returns.
						previousValue.TableDefinitions.Remove(this);
					}
					this._TableTemplate.Entity = value;
					if ((value != null))
					{
						// Add runs TableTemplate.attach_TableDefinitions, which assigns the
						// template back here. The reference already holds it, so the nested call
						// does nothing.
						value.TableDefinitions.Add(this);
						this._TableTemplateID = value.TableTemplateID;
					}
					else
					{
						// Without a template, TableTemplateID falls back to the Guid default.
						this._TableTemplateID = default(System.Guid);
					}
					this.SendPropertyChanged("TableTemplate");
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
		
		private void attach_WorkpaperElements(WorkpaperElement entity)
		{
			// Raised on this parent before the child's reference changes.
			this.SendPropertyChanging();
			entity.TableDefinition = this;
		}
		
		private void detach_WorkpaperElements(WorkpaperElement entity)
		{
			this.SendPropertyChanging();
			// Passes the unlink to the child's TableDefinition property, which updates the child's
			// side.
			entity.TableDefinition = null;
		}
	}
}
