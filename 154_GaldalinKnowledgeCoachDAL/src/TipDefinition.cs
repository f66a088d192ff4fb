/*
 * Maps ContentLibrary.TipDefinition rows for LINQ to SQL. Each definition points to one
 * TipTemplate through TipTemplateID and owns the WorkpaperElement rows keyed back to its
 * TipDefinitionID. Scalar setters follow the skip-if-equal, hook, PropertyChanging, write,
 * PropertyChanged, hook order. The TipTemplate setter updates that template's TipDefinitions set
 * and this row's TipTemplateID together, mirroring how TableDefinition relates to TableTemplate.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.TipDefinition")]
	public partial class TipDefinition : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared empty-name args reused on each PropertyChanging raise.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _TipDefinitionID;
		
		private string _RefTag;
		
		private System.Guid _TipTemplateID;
		
		private XElement _MetaDataXML;

		private string _ItemXML;
		
		/// <summary>
		/// Child rows whose TipDefinitionID points here, wired to the attach and detach callbacks
		/// below.
		/// </summary>
		private EntitySet<WorkpaperElement> _WorkpaperElements;
		
		private EntityRef<TipTemplate> _TipTemplate;
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnTipDefinitionIDChanging(System.Guid value);
    partial void OnTipDefinitionIDChanged();
    partial void OnRefTagChanging(string value);
    partial void OnRefTagChanged();
    partial void OnTipTemplateIDChanging(System.Guid value);
    partial void OnTipTemplateIDChanged();
    partial void OnMetaDataXMLChanging(XElement value);
    partial void OnMetaDataXMLChanged();
    partial void OnItemXMLChanging(string value);
    partial void OnItemXMLChanged();
    #endregion
		public TipDefinition()
		{
			// With these callbacks, adding or removing a WorkpaperElement through the set also
			// sets or clears that element's TipDefinition reference.
			this._WorkpaperElements = new EntitySet<WorkpaperElement>(new Action<WorkpaperElement>(this.attach_WorkpaperElements), new Action<WorkpaperElement>(this.detach_WorkpaperElements));
			this._TipTemplate = default(EntityRef<TipTemplate>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipDefinitionID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid TipDefinitionID
		{
			get
			{
				return this._TipDefinitionID;
			}
			set
			{
				if ((this._TipDefinitionID != value))
				{
					this.OnTipDefinitionIDChanging(value);
					this.SendPropertyChanging();
					this._TipDefinitionID = value;
					this.SendPropertyChanged("TipDefinitionID");
					this.OnTipDefinitionIDChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipTemplateID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid TipTemplateID
		{
			get
			{
				return this._TipTemplateID;
			}
			set
			{
				if ((this._TipTemplateID != value))
				{
					// While the TipTemplate reference is loaded or assigned, a direct change
					// throws ForeignKeyReferenceAlreadyHasValueException; the ID follows the
					// reference instead.
					if (this._TipTemplate.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnTipTemplateIDChanging(value);
					this.SendPropertyChanging();
					this._TipTemplateID = value;
					this.SendPropertyChanged("TipTemplateID");
					this.OnTipTemplateIDChanged();
				}
			}
		}

		/// <summary>
		/// Required xml, unlike the nullable MetaDataXML of TableDefinition. UpdateCheck.Never
		/// keeps it out of concurrency checks, because SQL Server cannot compare xml values.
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
				// XElement compares by reference, so in-place edits to the held element raise no
				// events.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipDefinition_WorkpaperElement", Storage="_WorkpaperElements", ThisKey="TipDefinitionID", OtherKey="TipDefinitionID")]
		public EntitySet<WorkpaperElement> WorkpaperElements
		{
			get
			{
				return this._WorkpaperElements;
			}
			set
			{
				// Assign replaces the set's contents and keeps the same set, so its callbacks
				// remain wired.
				this._WorkpaperElements.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipTemplate_TipDefinition", Storage="_TipTemplate", ThisKey="TipTemplateID", OtherKey="TipTemplateID", IsForeignKey=true)]
		public TipTemplate TipTemplate
		{
			get
			{
				return this._TipTemplate.Entity;
			}
			set
			{
				TipTemplate previousValue = this._TipTemplate.Entity;
				if (((previousValue != value) 
							|| (this._TipTemplate.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference before Remove means a callback from the old
						// template that assigns null back here finds nothing to change.
						this._TipTemplate.Entity = null;
						previousValue.TipDefinitions.Remove(this);
					}
					this._TipTemplate.Entity = value;
					if ((value != null))
					{
						// The reference already holds the new template, so an Add callback
						// assigning it back stops at once. The template's key is then copied into
						// _TipTemplateID.
						value.TipDefinitions.Add(this);
						this._TipTemplateID = value.TipTemplateID;
					}
					else
					{
						// Without a template, TipTemplateID falls back to the Guid default.
						this._TipTemplateID = default(System.Guid);
					}
					this.SendPropertyChanged("TipTemplate");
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
			// Raised on this definition before the child is re-pointed.
			this.SendPropertyChanging();
			entity.TipDefinition = this;
		}
		
		private void detach_WorkpaperElements(WorkpaperElement entity)
		{
			this.SendPropertyChanging();
			// Passes the unlink to the element's TipDefinition property, which clears its side of
			// the link.
			entity.TipDefinition = null;
		}
	}
}
