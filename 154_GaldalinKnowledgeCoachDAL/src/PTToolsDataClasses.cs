/*
 * Maps four tables of the ContentLibrary schema to LINQ to SQL entity classes: tip templates,
 * workpaper definitions, workpaper elements and workpaper skeletons. Each scalar setter raises
 * PropertyChanging before it stores a new value and PropertyChanged after, and stays silent when
 * the value is unchanged, so a DataContext change tracker records only real edits. Each parent
 * side holds an EntitySet whose attach and detach callbacks set the child's back reference. Each
 * child side holds an EntityRef whose setter moves the child between parent collections and copies
 * the parent's key into its own foreign key field. Warning CS1591 (missing XML comment) is
 * switched off here and restored at the end.
 */
#pragma warning disable 1591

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

	/// <summary>
	/// Entity for one ContentLibrary.TipTemplate row. It is the parent side of the
	/// TipTemplate_TipDefinition link, which joins on TipTemplateID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.TipTemplate")]
	public class TipTemplate : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance, reused for every PropertyChanging raise in this class, so listeners
		/// are not told which property is about to change and no new args object is allocated per
		/// edit.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _TipTemplateID;
		
		private string _RefTag;
		
		private string _Name;
		
		private string _Description;
		
		private string _DataReferenceExpression;
		
		private string _HideConditionalExpression;
		
		private string _TipExpression;
		
		private System.Xml.Linq.XElement _MetaDataXML;
		
		private string _ItemXML;

		/// <summary>
		/// Child TipDefinition rows. Built once in the constructor with callbacks; the
		/// TipDefinitions setter replaces its contents, never the set object itself.
		/// </summary>
		private EntitySet<TipDefinition> _TipDefinitions;
		
		public TipTemplate()
		{
			// The callbacks run as items enter or leave the set and point each child's TipTemplate
			// reference at this object or at null, so both sides of the link stay in step.
			this._TipDefinitions = new EntitySet<TipDefinition>(new Action<TipDefinition>(this.attach_TipDefinitions), new Action<TipDefinition>(this.detach_TipDefinitions));
		}
		
		/// <summary>
		/// Primary key. The mapping does not mark it as database-generated, so the caller must
		/// assign a Guid before insert. It has no foreign key guard because this class is the
		/// principal side.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipTemplateID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid TipTemplateID
		{
			get
			{
				return this._TipTemplateID;
			}
			set
			{
				// The pattern used by every scalar setter in this file: compare, raise changing,
				// store, raise changed. Assigning an equal value does nothing, so the row is not
				// marked dirty.
				if ((this._TipTemplateID != value))
				{
					this.SendPropertyChanging();
					this._TipTemplateID = value;
					this.SendPropertyChanged("TipTemplateID");
				}
			}
		}
		
		/// <summary>
		/// The setter checks no lengths; the 256-character limit exists only in the DbType mapping.
		/// </summary>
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
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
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
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._DataReferenceExpression = value;
					this.SendPropertyChanged("DataReferenceExpression");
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
					this.SendPropertyChanging();
					this._HideConditionalExpression = value;
					this.SendPropertyChanged("HideConditionalExpression");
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
					this.SendPropertyChanging();
					this._TipExpression = value;
					this.SendPropertyChanged("TipExpression");
				}
			}
		}
		
		/// <summary>
		/// Mapped with UpdateCheck.Never, so this column is left out of the optimistic concurrency
		/// comparison when LINQ to SQL builds the UPDATE.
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
				// XElement does not overload !=, so this compares references. A new element with
				// identical content still counts as a change, while editing the held element in
				// place raises no event.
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
		
		/// <summary>
		/// Holds the TipDefinition rows whose TipTemplateID equals this TipTemplateID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipTemplate_TipDefinition", Storage="_TipDefinitions", ThisKey="TipTemplateID", OtherKey="TipTemplateID")]
		public EntitySet<TipDefinition> TipDefinitions
		{
			get
			{
				return this._TipDefinitions;
			}
			set
			{
				// Assign copies the given items into the existing set, so the attach and detach
				// callbacks wired in the constructor stay in force.
				this._TipDefinitions.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Must run before a field is overwritten, so a tracker listening on PropertyChanging can
		/// still read the original values. The association callbacks call it too.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, this one names the property and allocates fresh args on each
		/// call.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a TipDefinition is added to TipDefinitions. It raises changing on this parent,
		/// then sets the child's TipTemplate to this.
		/// </summary>
		private void attach_TipDefinitions(TipDefinition entity)
		{
			this.SendPropertyChanging();
			entity.TipTemplate = this;
		}
		
		/// <summary>
		/// Runs when a TipDefinition leaves the set and clears the child's TipTemplate reference.
		/// </summary>
		private void detach_TipDefinitions(TipDefinition entity)
		{
			this.SendPropertyChanging();
			entity.TipTemplate = null;
		}
	}

	/// <summary>
	/// Entity for one ContentLibrary.WorkpaperDefinition row. It is a child of WorkpaperSkeleton
	/// through SkeletonID, shares its primary key with ContentItem.CID in a one-to-one link, and is
	/// the parent of WorkpaperElement rows.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.WorkpaperDefinition")]
	public class WorkpaperDefinition : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Serves as both this table's primary key and the foreign key to ContentItem.CID, so it is
		/// written directly by the ContentItem setter.
		/// </summary>
		private System.Guid _WorkpaperDefinitionCID;
		
		private string _Name;
		
		private int _SkeletonID;

		private int _WorkpaperBindingType;
		
		private string _WorkpaperBindingID;
		
		private System.Xml.Linq.XElement _MetaDataXML;
		
		private string _ItemXML;
		
		/// <summary>
		/// Child WorkpaperElement rows joined on WorkpaperDefinitionCID, kept in step through the
		/// attach and detach callbacks.
		/// </summary>
		private EntitySet<WorkpaperElement> _WorkpaperElements;

		private EntityRef<WorkpaperSkeleton> _WorkpaperSkeleton;

		private EntityRef<ContentItem> _ContentItem;
		
		public WorkpaperDefinition()
		{
			this._WorkpaperElements = new EntitySet<WorkpaperElement>(new Action<WorkpaperElement>(this.attach_WorkpaperElements), new Action<WorkpaperElement>(this.detach_WorkpaperElements));
			// A default EntityRef is neither loaded nor assigned. Until a reference is set or
			// loaded, the scalar key setters SkeletonID and WorkpaperDefinitionCID may still write
			// their keys.
			this._WorkpaperSkeleton = default(EntityRef<WorkpaperSkeleton>);
			this._ContentItem = default(EntityRef<ContentItem>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperDefinitionCID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid WorkpaperDefinitionCID
		{
			get
			{
				return this._WorkpaperDefinitionCID;
			}
			set
			{
				if ((this._WorkpaperDefinitionCID != value))
				{
					// After the ContentItem reference has been loaded or assigned, the key may
					// change only through the ContentItem property. Writing the scalar key throws
					// instead, so the key and the referenced object cannot disagree.
					if (this._ContentItem.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._WorkpaperDefinitionCID = value;
					this.SendPropertyChanged("WorkpaperDefinitionCID");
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
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SkeletonID", DbType="Int NOT NULL")]
		public int SkeletonID
		{
			get
			{
				return this._SkeletonID;
			}
			set
			{
				if ((this._SkeletonID != value))
				{
					// The same guard applies to SkeletonID once the WorkpaperSkeleton reference is
					// loaded or assigned.
					if (this._WorkpaperSkeleton.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._SkeletonID = value;
					this.SendPropertyChanged("SkeletonID");
				}
			}
		}

		/// <summary>
		/// Stored as a plain int with no lookup association here, so the setter accepts any value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperBindingType", DbType="Int NOT NULL")]
		public int WorkpaperBindingType
		{
			get
			{
				return this._WorkpaperBindingType;
			}
			set
			{
				if ((this._WorkpaperBindingType != value))
				{
					this.SendPropertyChanging();
					this._WorkpaperBindingType = value;
					this.SendPropertyChanged("WorkpaperBindingType");
				}
			}
		}
		
		/// <summary>
		/// The setter does not check the 256-character limit from the mapping.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperBindingID", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string WorkpaperBindingID
		{
			get
			{
				return this._WorkpaperBindingID;
			}
			set
			{
				if ((this._WorkpaperBindingID != value))
				{
					this.SendPropertyChanging();
					this._WorkpaperBindingID = value;
					this.SendPropertyChanged("WorkpaperBindingID");
				}
			}
		}
		
		/// <summary>
		/// Same reference-equality and UpdateCheck.Never behaviour as TipTemplate.MetaDataXML.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="WorkpaperDefinition_WorkpaperElement", Storage="_WorkpaperElements", ThisKey="WorkpaperDefinitionCID", OtherKey="WorkpaperDefinitionCID")]
		public EntitySet<WorkpaperElement> WorkpaperElements
		{
			get
			{
				return this._WorkpaperElements;
			}
			set
			{
				this._WorkpaperElements.Assign(value);
			}
		}

		/// <summary>
		/// Foreign key side of WorkpaperSkeleton_WorkpaperDefinition. Setting it moves this
		/// definition from the old skeleton's WorkpaperDefinitions to the new one and rewrites
		/// SkeletonID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="WorkpaperSkeleton_WorkpaperDefinition", Storage="_WorkpaperSkeleton", ThisKey="SkeletonID", OtherKey="SkeletonID", IsForeignKey=true)]
		public WorkpaperSkeleton WorkpaperSkeleton
		{
			get
			{
				return this._WorkpaperSkeleton.Entity;
			}
			set
			{
				WorkpaperSkeleton previousValue = this._WorkpaperSkeleton.Entity;
				// The second test lets an assignment of null run when nothing was ever loaded. For
				// example, a new definition set to null has previous == value, but the body still
				// runs: SkeletonID becomes 0 and the reference becomes assigned, after which the
				// SkeletonID setter throws.
				if (((previousValue != value) 
							|| (this._WorkpaperSkeleton.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove. The skeleton's detach callback
						// then sets this property to null, finds previous null and the reference
						// already assigned, and returns without recursing.
						this._WorkpaperSkeleton.Entity = null;
						previousValue.WorkpaperDefinitions.Remove(this);
					}
					// The reference is set before Add. The skeleton's attach callback assigns this
					// same value back, so the comparison above makes that nested call a no-op.
					this._WorkpaperSkeleton.Entity = value;
					if ((value != null))
					{
						value.WorkpaperDefinitions.Add(this);
						// This writes the backing field, not the property, because the SkeletonID
						// setter would throw now that the reference is assigned. For example, a
						// skeleton with SkeletonID 7 leaves _SkeletonID at 7.
						this._SkeletonID = value.SkeletonID;
					}
					else
					{
						// Clearing the reference resets the key to 0, not to null, because the
						// column is NOT NULL int.
						this._SkeletonID = default(int);
					}
					this.SendPropertyChanged("WorkpaperSkeleton");
				}
			}
		}

		/// <summary>
		/// One-to-one link whose ThisKey is this table's own primary key, so assigning a
		/// ContentItem changes the identity of this row.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_WorkpaperDefinition", Storage="_ContentItem", ThisKey="WorkpaperDefinitionCID", OtherKey="CID", IsForeignKey=true)]
		public ContentItem ContentItem
		{
			get
			{
				return this._ContentItem.Entity;
			}
			set
			{
				ContentItem previousValue = this._ContentItem.Entity;
				if (((previousValue != value) 
							|| (this._ContentItem.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ContentItem.Entity = null;
						// Breaks the old ContentItem's back reference before the new one is
						// attached.
						previousValue.WorkpaperDefinition = null;
					}
					this._ContentItem.Entity = value;
					if ((value != null))
					{
						// Sets the ContentItem's back reference through its own property.
						value.WorkpaperDefinition = this;
						// Copies CID into the primary key field directly, bypassing the guard in
						// the WorkpaperDefinitionCID setter.
						this._WorkpaperDefinitionCID = value.CID;
					}
					else
					{
						// A null ContentItem resets the primary key to the default Guid.
						this._WorkpaperDefinitionCID = default(System.Guid);
					}
					this.SendPropertyChanged("ContentItem");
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
		
		/// <summary>
		/// Sets the element's WorkpaperDefinition. That setter, shown below, copies this
		/// WorkpaperDefinitionCID into the element's key.
		/// </summary>
		private void attach_WorkpaperElements(WorkpaperElement entity)
		{
			this.SendPropertyChanging();
			entity.WorkpaperDefinition = this;
		}
		
		/// <summary>
		/// Clears the element's WorkpaperDefinition, which resets the element's
		/// WorkpaperDefinitionCID to the default Guid.
		/// </summary>
		private void detach_WorkpaperElements(WorkpaperElement entity)
		{
			this.SendPropertyChanging();
			entity.WorkpaperDefinition = null;
		}
	}

	/// <summary>
	/// Entity for one ContentLibrary.WorkpaperElement row, with a composite primary key of
	/// WorkpaperDefinitionCID and WorkPaperElementID. It refers to five parents and has no child
	/// collections, so it has no attach or detach callbacks.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.WorkpaperElement")]
	public class WorkpaperElement : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _WorkpaperDefinitionCID;
		
		private System.Guid _WorkPaperElementID;
		
		private int _WorkpaperElementTypeID;
		
		/// <summary>
		/// The three nullable Guids are optional links. Null means the element has no table, tip or
		/// paragraph definition of that kind.
		/// </summary>
		private System.Nullable<System.Guid> _TableDefinitionID;
		
		private System.Nullable<System.Guid> _TipDefinitionID;
		
		private System.Nullable<System.Guid> _ParagraphDefinitionID;
		
		private string _ElementDataSourceSP;
		
		private string _ElementSaveSP;
		
		private string _ItemXML;

		private EntityRef<ParagraphDefinition> _ParagraphDefinition;

		private EntityRef<TipDefinition> _TipDefinition;

		private EntityRef<LU_WorkpaperElementType> _LU_WorkpaperElementType;

		private EntityRef<TableDefinition> _TableDefinition;

		private EntityRef<WorkpaperDefinition> _WorkpaperDefinition;
		
		public WorkpaperElement()
		{
			this._ParagraphDefinition = default(EntityRef<ParagraphDefinition>);
			this._TipDefinition = default(EntityRef<TipDefinition>);
			this._LU_WorkpaperElementType = default(EntityRef<LU_WorkpaperElementType>);
			this._TableDefinition = default(EntityRef<TableDefinition>);
			this._WorkpaperDefinition = default(EntityRef<WorkpaperDefinition>);
		}
		
		/// <summary>
		/// First half of the composite key. It is also the foreign key to WorkpaperDefinition, so
		/// it is guarded once that reference is loaded or assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkpaperDefinitionCID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid WorkpaperDefinitionCID
		{
			get
			{
				return this._WorkpaperDefinitionCID;
			}
			set
			{
				if ((this._WorkpaperDefinitionCID != value))
				{
					if (this._WorkpaperDefinition.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._WorkpaperDefinitionCID = value;
					this.SendPropertyChanged("WorkpaperDefinitionCID");
				}
			}
		}
		
		/// <summary>
		/// Second half of the composite key. It is not a foreign key, so it has no guard.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WorkPaperElementID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
					this.SendPropertyChanging();
					this._WorkPaperElementID = value;
					this.SendPropertyChanged("WorkPaperElementID");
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
					if (this._LU_WorkpaperElementType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._WorkpaperElementTypeID = value;
					this.SendPropertyChanged("WorkpaperElementTypeID");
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
				// Lifted comparison on Guid?: null against null counts as equal and stays silent,
				// while null against a value counts as a change.
				if ((this._TableDefinitionID != value))
				{
					if (this._TableDefinition.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TableDefinitionID = value;
					this.SendPropertyChanged("TableDefinitionID");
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
					if (this._TipDefinition.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TipDefinitionID = value;
					this.SendPropertyChanged("TipDefinitionID");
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
					if (this._ParagraphDefinition.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ParagraphDefinitionID = value;
					this.SendPropertyChanged("ParagraphDefinitionID");
				}
			}
		}
		
		/// <summary>
		/// The names in ElementDataSourceSP and ElementSaveSP are stored as plain text, and neither
		/// is length-checked here against NVarChar(128).
		/// </summary>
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
					this.SendPropertyChanging();
					this._ElementDataSourceSP = value;
					this.SendPropertyChanged("ElementDataSourceSP");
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
					this.SendPropertyChanging();
					this._ElementSaveSP = value;
					this.SendPropertyChanged("ElementSaveSP");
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

		/// <summary>
		/// The same move-between-parents pattern as the other reference setters. Because
		/// ParagraphDefinitionID is nullable, clearing this reference writes null rather than a
		/// default value.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ParagraphDefinition_WorkpaperElement", Storage="_ParagraphDefinition", ThisKey="ParagraphDefinitionID", OtherKey="ParagraphDefinitionID", IsForeignKey=true)]
		public ParagraphDefinition ParagraphDefinition
		{
			get
			{
				return this._ParagraphDefinition.Entity;
			}
			set
			{
				ParagraphDefinition previousValue = this._ParagraphDefinition.Entity;
				if (((previousValue != value) 
							|| (this._ParagraphDefinition.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ParagraphDefinition.Entity = null;
						previousValue.WorkpaperElements.Remove(this);
					}
					this._ParagraphDefinition.Entity = value;
					if ((value != null))
					{
						value.WorkpaperElements.Add(this);
						this._ParagraphDefinitionID = value.ParagraphDefinitionID;
					}
					else
					{
						// default(Nullable<Guid>) is null, so the row's link to a paragraph
						// definition is removed on save.
						this._ParagraphDefinitionID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("ParagraphDefinition");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TipDefinition_WorkpaperElement", Storage="_TipDefinition", ThisKey="TipDefinitionID", OtherKey="TipDefinitionID", IsForeignKey=true)]
		public TipDefinition TipDefinition
		{
			get
			{
				return this._TipDefinition.Entity;
			}
			set
			{
				TipDefinition previousValue = this._TipDefinition.Entity;
				if (((previousValue != value) 
							|| (this._TipDefinition.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TipDefinition.Entity = null;
						previousValue.WorkpaperElements.Remove(this);
					}
					this._TipDefinition.Entity = value;
					if ((value != null))
					{
						value.WorkpaperElements.Add(this);
						this._TipDefinitionID = value.TipDefinitionID;
					}
					else
					{
						// As with paragraphs, clearing the tip reference nulls TipDefinitionID.
						this._TipDefinitionID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("TipDefinition");
				}
			}
		}
		
		/// <summary>
		/// Required link to the element-type lookup row. Unlike the three optional links, clearing
		/// it writes 0 into the NOT NULL WorkpaperElementTypeID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_WorkpaperElementType_WorkpaperElement", Storage="_LU_WorkpaperElementType", ThisKey="WorkpaperElementTypeID", OtherKey="WorkpaperElementTypeID", IsForeignKey=true)]
		public LU_WorkpaperElementType LU_WorkpaperElementType
		{
			get
			{
				return this._LU_WorkpaperElementType.Entity;
			}
			set
			{
				LU_WorkpaperElementType previousValue = this._LU_WorkpaperElementType.Entity;
				if (((previousValue != value) 
							|| (this._LU_WorkpaperElementType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._LU_WorkpaperElementType.Entity = null;
						previousValue.WorkpaperElements.Remove(this);
					}
					this._LU_WorkpaperElementType.Entity = value;
					if ((value != null))
					{
						value.WorkpaperElements.Add(this);
						this._WorkpaperElementTypeID = value.WorkpaperElementTypeID;
					}
					else
					{
						this._WorkpaperElementTypeID = default(int);
					}
					this.SendPropertyChanged("LU_WorkpaperElementType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TableDefinition_WorkpaperElement", Storage="_TableDefinition", ThisKey="TableDefinitionID", OtherKey="TableDefinitionID", IsForeignKey=true)]
		public TableDefinition TableDefinition
		{
			get
			{
				return this._TableDefinition.Entity;
			}
			set
			{
				TableDefinition previousValue = this._TableDefinition.Entity;
				if (((previousValue != value) 
							|| (this._TableDefinition.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TableDefinition.Entity = null;
						previousValue.WorkpaperElements.Remove(this);
					}
					this._TableDefinition.Entity = value;
					if ((value != null))
					{
						value.WorkpaperElements.Add(this);
						this._TableDefinitionID = value.TableDefinitionID;
					}
					else
					{
						// Clearing the table reference nulls TableDefinitionID.
						this._TableDefinitionID = default(Nullable<System.Guid>);
					}
					this.SendPropertyChanged("TableDefinition");
				}
			}
		}
		
		/// <summary>
		/// Setting this reference rewrites the first half of this element's primary key. For
		/// example, assigning a definition whose CID is X adds this element to its
		/// WorkpaperElements and then sets _WorkpaperDefinitionCID to X.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="WorkpaperDefinition_WorkpaperElement", Storage="_WorkpaperDefinition", ThisKey="WorkpaperDefinitionCID", OtherKey="WorkpaperDefinitionCID", IsForeignKey=true)]
		public WorkpaperDefinition WorkpaperDefinition
		{
			get
			{
				return this._WorkpaperDefinition.Entity;
			}
			set
			{
				WorkpaperDefinition previousValue = this._WorkpaperDefinition.Entity;
				if (((previousValue != value) 
							|| (this._WorkpaperDefinition.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._WorkpaperDefinition.Entity = null;
						// The reference is cleared before Remove, so the definition's detach
						// callback, which assigns null back here, finds nothing left to do.
						previousValue.WorkpaperElements.Remove(this);
					}
					this._WorkpaperDefinition.Entity = value;
					if ((value != null))
					{
						value.WorkpaperElements.Add(this);
						this._WorkpaperDefinitionCID = value.WorkpaperDefinitionCID;
					}
					else
					{
						this._WorkpaperDefinitionCID = default(System.Guid);
					}
					this.SendPropertyChanged("WorkpaperDefinition");
				}
			}
		}
		
		/// <summary>
		/// The element carries the same change-notification events as the other entities but has no
		/// collection callbacks, since it is only ever on the child side.
		/// </summary>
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
	}

	/// <summary>
	/// Entity for one ContentLibrary.WorkpaperSkeleton row. It is the parent of WorkpaperDefinition
	/// rows through SkeletonID and holds a binary file.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.WorkpaperSkeleton")]
	public class WorkpaperSkeleton : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _SkeletonID;
		
		private string _Name;
		
		/// <summary>
		/// Mapped to VarBinary(MAX) with UpdateCheck.Never, so the file content is left out of the
		/// concurrency comparison on update.
		/// </summary>
		private System.Data.Linq.Binary _SkeletonFile;
		
		private string _ItemXML;

		/// <summary>
		/// A plain int column with no lookup association, so the setter stores any value.
		/// </summary>
		private int _Type;

		private EntitySet<WorkpaperDefinition> _WorkpaperDefinitions;
		
		public WorkpaperSkeleton()
		{
			this._WorkpaperDefinitions = new EntitySet<WorkpaperDefinition>(new Action<WorkpaperDefinition>(this.attach_WorkpaperDefinitions), new Action<WorkpaperDefinition>(this.detach_WorkpaperDefinitions));
		}
		
		/// <summary>
		/// Int primary key that the mapping does not mark as database-generated, so callers supply
		/// the value before insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SkeletonID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int SkeletonID
		{
			get
			{
				return this._SkeletonID;
			}
			set
			{
				if ((this._SkeletonID != value))
				{
					this.SendPropertyChanging();
					this._SkeletonID = value;
					this.SendPropertyChanged("SkeletonID");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SkeletonFile", DbType="VarBinary(MAX) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
					this.SendPropertyChanging();
					this._SkeletonFile = value;
					this.SendPropertyChanged("SkeletonFile");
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
					this.SendPropertyChanging();
					this._Type = value;
					this.SendPropertyChanged("Type");
				}
			}
		}
		
		/// <summary>
		/// Holds the WorkpaperDefinition rows whose SkeletonID equals this SkeletonID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="WorkpaperSkeleton_WorkpaperDefinition", Storage="_WorkpaperDefinitions", ThisKey="SkeletonID", OtherKey="SkeletonID")]
		public EntitySet<WorkpaperDefinition> WorkpaperDefinitions
		{
			get
			{
				return this._WorkpaperDefinitions;
			}
			set
			{
				// Replaces the contents in place; each item added or removed passes through the
				// callbacks below.
				this._WorkpaperDefinitions.Assign(value);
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
		
		/// <summary>
		/// Sets the definition's WorkpaperSkeleton to this. That setter removes the definition from
		/// any earlier skeleton's set and copies this SkeletonID into its key.
		/// </summary>
		private void attach_WorkpaperDefinitions(WorkpaperDefinition entity)
		{
			this.SendPropertyChanging();
			entity.WorkpaperSkeleton = this;
		}
		
		/// <summary>
		/// Sets the definition's WorkpaperSkeleton to null, which resets its SkeletonID to 0.
		/// </summary>
		private void detach_WorkpaperDefinitions(WorkpaperDefinition entity)
		{
			this.SendPropertyChanging();
			entity.WorkpaperSkeleton = null;
		}
	}
}
#pragma warning restore 1591
