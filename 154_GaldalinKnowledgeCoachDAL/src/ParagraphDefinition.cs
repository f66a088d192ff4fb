/*
 * Maps a row of ContentLibrary.ParagraphDefinition for LINQ to SQL, sitting between one
 * ParagraphTemplate above it and any number of WorkpaperElement rows below it. Scalar properties
 * raise PropertyChanging before a write and PropertyChanged after it, and skip both when the value
 * is unchanged. The ParagraphTemplate setter and the WorkpaperElements callbacks keep both ends of
 * each link in step. They work with ParagraphTemplate's own collection callbacks, so an edit on
 * either side updates the other.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq.Expressions;
	using Galdalin.KnowledgeCoach.Interface;
	using System.Xml.Linq;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.ParagraphDefinition")]
	public class ParagraphDefinition : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ParagraphDefinitionID;
		
		private string _RefTag;
		
		private System.Guid _ParagraphTemplateID;
		
		private System.Xml.Linq.XElement _MetaDataXML;
		
		private string _ItemXML;
		
		private EntitySet<WorkpaperElement> _WorkpaperElements;
		
		private EntityRef<ParagraphTemplate> _ParagraphTemplate;

		public ParagraphDefinition()
		{
			// The callbacks run when an element is added to or removed from the set, pointing that
			// element at this definition or clearing its link.
			this._WorkpaperElements = new EntitySet<WorkpaperElement>(new Action<WorkpaperElement>(this.attach_WorkpaperElements), new Action<WorkpaperElement>(this.detach_WorkpaperElements));
			this._ParagraphTemplate = default(EntityRef<ParagraphTemplate>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParagraphDefinitionID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ParagraphDefinitionID
		{
			get
			{
				return this._ParagraphDefinitionID;
			}
			set
			{
				if ((this._ParagraphDefinitionID != value))
				{
					this.SendPropertyChanging();
					this._ParagraphDefinitionID = value;
					this.SendPropertyChanged("ParagraphDefinitionID");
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
					this.SendPropertyChanging();
					this._RefTag = value;
					this.SendPropertyChanged("RefTag");
				}
			}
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
					// Once a ParagraphTemplate is loaded or assigned, this key follows it, so a
					// direct change throws; reassign ParagraphTemplate instead.
					if (this._ParagraphTemplate.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParagraphTemplateID = value;
					this.SendPropertyChanged("ParagraphTemplateID");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this column out of the concurrency check on update; XElement
		/// compares by reference, so editing the same element in place raises no events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MetaDataXML", DbType="Xml NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
					this.SendPropertyChanging();
					this._MetaDataXML = value;
					this.SendPropertyChanged("MetaDataXML");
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
					this.SendPropertyChanging();
					this._ItemXML = value;
					this.SendPropertyChanged("ItemXML");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ParagraphDefinition_WorkpaperElement", Storage="_WorkpaperElements", ThisKey="ParagraphDefinitionID", OtherKey="ParagraphDefinitionID")]
		public EntitySet<WorkpaperElement> WorkpaperElements
		{
			get
			{
				return this._WorkpaperElements;
			}
			set
			{
				// Assign replaces the set's contents instead of swapping in the given set, so the
				// callbacks wired in the constructor stay in force.
				this._WorkpaperElements.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ParagraphTemplate_ParagraphDefinition", Storage="_ParagraphTemplate", ThisKey="ParagraphTemplateID", OtherKey="ParagraphTemplateID", IsForeignKey=true)]
		public ParagraphTemplate ParagraphTemplate
		{
			get
			{
				return this._ParagraphTemplate.Entity;
			}
			set
			{
				ParagraphTemplate previousValue = this._ParagraphTemplate.Entity;
				if (((previousValue != value) 
							|| (this._ParagraphTemplate.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ParagraphTemplate.Entity = null;
						// Removal runs the old template's detach callback, which sets this
						// property to null; since the reference was cleared just before, that
						// nested call finds null equal to null on an assigned reference and does
						// nothing.
						previousValue.ParagraphDefinitions.Remove(this);
					}
					// Set before the Add below for the same reason: the template's attach callback
					// assigns this property back to value, which then finds nothing changed and
					// returns at once.
					this._ParagraphTemplate.Entity = value;
					if ((value != null))
					{
						value.ParagraphDefinitions.Add(this);
						// Copied to the field because the property setter would now throw, the
						// reference being assigned.
						this._ParagraphTemplateID = value.ParagraphTemplateID;
					}
					else
					{
						this._ParagraphTemplateID = default(System.Guid);
					}
					this.SendPropertyChanged("ParagraphTemplate");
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
			this.SendPropertyChanging();
			// The definition is marked as changing before the element's reference is redirected to
			// it.
			entity.ParagraphDefinition = this;
		}
		
		private void detach_WorkpaperElements(WorkpaperElement entity)
		{
			this.SendPropertyChanging();
			// Detaching only clears the element's link; the element itself stays tracked.
			entity.ParagraphDefinition = null;
		}
	}
}
