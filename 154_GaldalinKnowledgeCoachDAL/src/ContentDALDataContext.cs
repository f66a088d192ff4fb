/*
 * Maps rows of several ContentLibrary schema tables to LINQ to SQL entity classes. Each class
 * raises PropertyChanging before and PropertyChanged after every real field change, so a
 * DataContext can track edits. Scalar setters follow the same order: compare, optionally refuse a
 * key change, run the partial Changing hook, notify, store, notify, run the Changed hook.
 * Relationship properties keep both ends in step. An EntityRef setter updates the other side's
 * EntitySet and copies the foreign key. An EntitySet's attach and detach callbacks route back
 * through that EntityRef setter. AuditObjective, GenericContent and LU_AuditArea share their
 * primary key with a ContentItem's CID through a one-to-one reference.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using global::System.Data.Linq;
	using global::System.Data.Linq.Mapping;
	using global::System.Data;
	using global::System.Collections.Generic;
	using global::System.Reflection;
	using global::System.Linq;
	using global::System.Linq.Expressions;
	using global::System.ComponentModel;
	using global::System;


	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.AuditObjective")]
	public partial class AuditObjective : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One instance is shared by every AuditObjective and reused for every changing
		/// notification, so the event carries no property name and costs no allocation per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key, and also the foreign key to ContentItem.CID through the ContentItem
		/// association, so the ContentItem setter overwrites it directly.
		/// </summary>
		private System.Guid _AuditObjectiveCID;
		
		/// <summary>
		/// Foreign key to LU_AuditArea; it is kept equal to the referenced area's key whenever
		/// LU_AuditArea is assigned a non-null value.
		/// </summary>
		private System.Guid _AuditAreaCID;
		
		private string _RefTag;
		
		private string _Description;
		
		private string _ItemXML;
		
		/// <summary>
		/// Child assertions whose AuditObjectiveCID matches this key; the callbacks passed in the
		/// constructor keep each child's back-reference in step.
		/// </summary>
		private EntitySet<AuditObjectiveAssertion> _AuditObjectiveAssertions;
		
		/// <summary>
		/// Holds the parent audit area; reading Entity on an unloaded reference can trigger
		/// deferred loading when the object is attached to a DataContext.
		/// </summary>
		private EntityRef<LU_AuditArea> _LU_AuditArea;
		
		private EntityRef<ContentItem> _ContentItem;
		
		public AuditObjective()
		{
			// EntitySet invokes attach_AuditObjectiveAssertions on each Add and
			// detach_AuditObjectiveAssertions on each Remove, which is how changes made from the
			// collection side reach the child's AuditObjective property.
			this._AuditObjectiveAssertions = new EntitySet<AuditObjectiveAssertion>(new Action<AuditObjectiveAssertion>(this.attach_AuditObjectiveAssertions), new Action<AuditObjectiveAssertion>(this.detach_AuditObjectiveAssertions));
			this._LU_AuditArea = default(EntityRef<LU_AuditArea>);
			this._ContentItem = default(EntityRef<ContentItem>);
		}
		
		/// <summary>
		/// Assigning the same value does nothing and raises no events, because the body runs only
		/// when the value differs.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuditObjectiveCID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AuditObjectiveCID
		{
			get
			{
				return this._AuditObjectiveCID;
			}
			set
			{
				if ((this._AuditObjectiveCID != value))
				{
					// Once the ContentItem reference is loaded or assigned, the key must be
					// changed by assigning a different ContentItem, because a direct change would
					// leave the key and the referenced row out of step.
					if (this._ContentItem.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					// The Changing hook runs before SendPropertyChanging so it sees the old field
					// value; the Changed hook runs last, after listeners have been told.
					this.OnAuditObjectiveCIDChanging(value);
					this.SendPropertyChanging();
					this._AuditObjectiveCID = value;
					this.SendPropertyChanged("AuditObjectiveCID");
					this.OnAuditObjectiveCIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuditAreaCID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid AuditAreaCID
		{
			get
			{
				return this._AuditAreaCID;
			}
			set
			{
				if ((this._AuditAreaCID != value))
				{
					if (this._LU_AuditArea.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAuditAreaCIDChanging(value);
					this.SendPropertyChanging();
					this._AuditAreaCID = value;
					this.SendPropertyChanged("AuditAreaCID");
					this.OnAuditAreaCIDChanged();
				}
			}
		}
		
		/// <summary>
		/// The setter does not check length; the 256-character limit and NOT NULL exist only in the
		/// column mapping.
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
					this.OnRefTagChanging(value);
					this.SendPropertyChanging();
					this._RefTag = value;
					this.SendPropertyChanged("RefTag");
					this.OnRefTagChanged();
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
					this.OnDescriptionChanging(value);
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
					this.OnDescriptionChanged();
				}
			}
		}
		
		/// <summary>
		/// Stored as text in an NVarChar(MAX) column; the setter does not parse or check that the
		/// string is well-formed XML.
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
					this.OnItemXMLChanging(value);
					this.SendPropertyChanging();
					this._ItemXML = value;
					this.SendPropertyChanged("ItemXML");
					this.OnItemXMLChanged();
				}
			}
		}
		
		/// <summary>
		/// One-to-many: rows of AuditObjectiveAssertion whose AuditObjectiveCID equals this
		/// AuditObjectiveCID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AuditObjective_AuditObjectiveAssertion", Storage="_AuditObjectiveAssertions", ThisKey="AuditObjectiveCID", OtherKey="AuditObjectiveCID")]
		public EntitySet<AuditObjectiveAssertion> AuditObjectiveAssertions
		{
			get
			{
				return this._AuditObjectiveAssertions;
			}
			set
			{
				// Assign replaces the collection's contents with the given items rather than
				// replacing the EntitySet instance, so the attach and detach callbacks still run
				// for the items it adds and removes.
				this._AuditObjectiveAssertions.Assign(value);
			}
		}
		
		/// <summary>
		/// Many-to-one reference to the audit area. The setter also runs when the value is
		/// unchanged but the reference was never loaded or assigned, so assigning null to a fresh
		/// object still marks it assigned and resets the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_AuditArea_AuditObjective", Storage="_LU_AuditArea", ThisKey="AuditAreaCID", OtherKey="AuditAreaCID", IsForeignKey=true)]
		public LU_AuditArea LU_AuditArea
		{
			get
			{
				return this._LU_AuditArea.Entity;
			}
			set
			{
				// Trace of moving objective o from area A to area B. Entity is cleared, then
				// A.AuditObjectives.Remove(o) calls A's detach callback, which sets o.LU_AuditArea
				// = null; that nested call sees null == null on an assigned reference and returns
				// at once. Then Entity becomes B, and B.AuditObjectives.Add(o) calls attach, which
				// sets o.LU_AuditArea = B. That nested call sees B == B and returns. Finally the
				// key is copied from B.
				LU_AuditArea previousValue = this._LU_AuditArea.Entity;
				if (((previousValue != value) 
							|| (this._LU_AuditArea.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing Entity before Remove is what lets the detach callback's nested
						// call to this setter find nothing left to do, instead of recursing.
						this._LU_AuditArea.Entity = null;
						previousValue.AuditObjectives.Remove(this);
					}
					this._LU_AuditArea.Entity = value;
					if ((value != null))
					{
						value.AuditObjectives.Add(this);
						// The private field is written directly, so the AuditAreaCID setter's
						// exception check and its own change events are skipped; only the
						// LU_AuditArea change is announced.
						this._AuditAreaCID = value.AuditAreaCID;
					}
					else
					{
						// Clearing the reference resets the foreign key to the Guid default value.
						this._AuditAreaCID = default(System.Guid);
					}
					this.SendPropertyChanged("LU_AuditArea");
				}
			}
		}
		
		/// <summary>
		/// One-to-one reference that shares this object's primary key: ThisKey is AuditObjectiveCID
		/// and OtherKey is ContentItem.CID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_AuditObjective", Storage="_ContentItem", ThisKey="AuditObjectiveCID", OtherKey="CID", IsForeignKey=true)]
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
						// Assigns null to the old ContentItem's AuditObjective property before
						// this reference moves, so the old item stops pointing at this objective.
						previousValue.AuditObjective = null;
					}
					this._ContentItem.Entity = value;
					if ((value != null))
					{
						// Sets the back-reference on the new ContentItem after Entity already
						// holds it, then copies its CID into this object's primary key field.
						value.AuditObjective = this;
						this._AuditObjectiveCID = value.CID;
					}
					else
					{
						this._AuditObjectiveCID = default(System.Guid);
					}
					this.SendPropertyChanged("ContentItem");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// A DataContext that tracks this entity listens for this event to record original values,
		/// which is why every setter calls it before storing the new value.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new PropertyChangedEventArgs is created on each call because, unlike the changing
		/// event, this one names the property.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

        /// <summary>
        /// Partial extension points: calls to them do nothing unless another part of this partial
        /// class supplies a body. A Changing hook receives the incoming value before it is stored.
        /// </summary>
        partial void OnAuditObjectiveCIDChanging(System.Guid value);

        partial void OnAuditObjectiveCIDChanged();

        partial void OnAuditAreaCIDChanging(System.Guid value);

        partial void OnAuditAreaCIDChanged();

        partial void OnRefTagChanging(string value);

        partial void OnRefTagChanged();

        partial void OnDescriptionChanging(string value);

        partial void OnDescriptionChanged();

        partial void OnItemXMLChanging(string value);

        partial void OnItemXMLChanged();

		/// <summary>
		/// Runs when an assertion is added to AuditObjectiveAssertions. It sets the child's
		/// AuditObjective, whose setter adds the child to this set again and copies this key into
		/// the child's AuditObjectiveCID.
		/// </summary>
		private void attach_AuditObjectiveAssertions(AuditObjectiveAssertion entity)
		{
			this.SendPropertyChanging();
			entity.AuditObjective = this;
		}
		
		/// <summary>
		/// Runs when an assertion is removed from the set. It clears the child's AuditObjective,
		/// which also resets the child's AuditObjectiveCID.
		/// </summary>
		private void detach_AuditObjectiveAssertions(AuditObjectiveAssertion entity)
		{
			this.SendPropertyChanging();
			entity.AuditObjective = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.AuditObjectiveAssertion")]
	public partial class AuditObjectiveAssertion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared, name-less changing arguments, as in AuditObjective.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Part of a two-column primary key with _AuditObjectiveCID, and also the foreign key to
		/// LU_Assertion.
		/// </summary>
		private short _AssertionID;
		
		private System.Guid _AuditObjectiveCID;
		
		private string _RefTag;
		
		private string _ItemXML;
		
		/// <summary>
		/// Many-to-one reference to the parent objective; its setter keeps _AuditObjectiveCID and
		/// the parent's AuditObjectiveAssertions set in step.
		/// </summary>
		private EntityRef<AuditObjective> _AuditObjective;
		
		private EntityRef<LU_Assertion> _LU_Assertion;
		
		/// <summary>
		/// No EntitySet is created here because this class has no child collections; both
		/// references start unloaded.
		/// </summary>
		public AuditObjectiveAssertion()
		{
			this._AuditObjective = default(EntityRef<AuditObjective>);
			this._LU_Assertion = default(EntityRef<LU_Assertion>);
		}
		
		/// <summary>
		/// One half of the composite key. It cannot be changed directly once LU_Assertion is loaded
		/// or assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssertionID", DbType="SmallInt NOT NULL", IsPrimaryKey=true)]
		public short AssertionID
		{
			get
			{
				return this._AssertionID;
			}
			set
			{
				if ((this._AssertionID != value))
				{
					if (this._LU_Assertion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAssertionIDChanging(value);
					this.SendPropertyChanging();
					this._AssertionID = value;
					this.SendPropertyChanged("AssertionID");
					this.OnAssertionIDChanged();
				}
			}
		}
		
		/// <summary>
		/// The other half of the composite key. It is locked in the same way once the
		/// AuditObjective reference is loaded or assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuditObjectiveCID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AuditObjectiveCID
		{
			get
			{
				return this._AuditObjectiveCID;
			}
			set
			{
				if ((this._AuditObjectiveCID != value))
				{
					if (this._AuditObjective.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAuditObjectiveCIDChanging(value);
					this.SendPropertyChanging();
					this._AuditObjectiveCID = value;
					this.SendPropertyChanged("AuditObjectiveCID");
					this.OnAuditObjectiveCIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Unlike AuditObjective.RefTag, this column is mapped as NVarChar(MAX) rather than
		/// NVarChar(256).
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RefTag", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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
		
		/// <summary>
		/// The setter follows the same order as AuditObjective.LU_AuditArea. Entity is cleared
		/// before the old parent's Remove and set before the new parent's Add, so the callbacks'
		/// nested calls back into this setter find nothing to change.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AuditObjective_AuditObjectiveAssertion", Storage="_AuditObjective", ThisKey="AuditObjectiveCID", OtherKey="AuditObjectiveCID", IsForeignKey=true)]
		public AuditObjective AuditObjective
		{
			get
			{
				return this._AuditObjective.Entity;
			}
			set
			{
				AuditObjective previousValue = this._AuditObjective.Entity;
				if (((previousValue != value) 
							|| (this._AuditObjective.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AuditObjective.Entity = null;
						// Remove calls the old parent's detach_AuditObjectiveAssertions, which
						// assigns null back into this property; the earlier Entity = null makes
						// that nested call a no-op.
						previousValue.AuditObjectiveAssertions.Remove(this);
					}
					this._AuditObjective.Entity = value;
					if ((value != null))
					{
						value.AuditObjectiveAssertions.Add(this);
						// Copies the parent's current key into this row's key half, bypassing the
						// AuditObjectiveCID setter and its exception check.
						this._AuditObjectiveCID = value.AuditObjectiveCID;
					}
					else
					{
						this._AuditObjectiveCID = default(System.Guid);
					}
					this.SendPropertyChanged("AuditObjective");
				}
			}
		}
		
		/// <summary>
		/// Many-to-one reference to LU_Assertion, matched on AssertionID. Setting it also adds this
		/// row to that lookup's AuditObjectiveAssertions set.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_Assertion_AuditObjectiveAssertion", Storage="_LU_Assertion", ThisKey="AssertionID", OtherKey="AssertionID", IsForeignKey=true)]
		public LU_Assertion LU_Assertion
		{
			get
			{
				return this._LU_Assertion.Entity;
			}
			set
			{
				LU_Assertion previousValue = this._LU_Assertion.Entity;
				if (((previousValue != value) 
							|| (this._LU_Assertion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._LU_Assertion.Entity = null;
						previousValue.AuditObjectiveAssertions.Remove(this);
					}
					this._LU_Assertion.Entity = value;
					if ((value != null))
					{
						value.AuditObjectiveAssertions.Add(this);
						// The lookup's key is copied into this row's key half. Clearing the
						// reference resets it to the short default of 0.
						this._AssertionID = value.AssertionID;
					}
					else
					{
						this._AssertionID = default(short);
					}
					this.SendPropertyChanged("LU_Assertion");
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

        partial void OnAssertionIDChanging(short value);

        partial void OnAssertionIDChanged();

        partial void OnAuditObjectiveCIDChanging(System.Guid value);

        partial void OnAuditObjectiveCIDChanged();

        partial void OnRefTagChanging(string value);

        partial void OnRefTagChanged();

        partial void OnItemXMLChanging(string value);

        partial void OnItemXMLChanged();
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.ContentLibraryTable")]
	public partial class ContentLibraryTable : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// A standalone table mapping: it has no associations, so its setters never throw
		/// ForeignKeyReferenceAlreadyHasValueException.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private short _TableIntID;
		
		private string _TableName;
		
		private short _HierarchyLevel;
		
		/// <summary>
		/// Nothing to initialise, because there are no EntitySet or EntityRef fields.
		/// </summary>
		public ContentLibraryTable()
		{
		}
		
		/// <summary>
		/// Primary key with no foreign-key guard, so the setter only skips the work when the value
		/// is equal.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableIntID", DbType="SmallInt NOT NULL", IsPrimaryKey=true)]
		public short TableIntID
		{
			get
			{
				return this._TableIntID;
			}
			set
			{
				if ((this._TableIntID != value))
				{
					this.OnTableIntIDChanging(value);
					this.SendPropertyChanging();
					this._TableIntID = value;
					this.SendPropertyChanged("TableIntID");
					this.OnTableIntIDChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TableName", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string TableName
		{
			get
			{
				return this._TableName;
			}
			set
			{
				if ((this._TableName != value))
				{
					this.OnTableNameChanging(value);
					this.SendPropertyChanging();
					this._TableName = value;
					this.SendPropertyChanged("TableName");
					this.OnTableNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Plain SmallInt value; the setter applies no range check beyond what a short can hold.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HierarchyLevel", DbType="SmallInt NOT NULL")]
		public short HierarchyLevel
		{
			get
			{
				return this._HierarchyLevel;
			}
			set
			{
				if ((this._HierarchyLevel != value))
				{
					this.OnHierarchyLevelChanging(value);
					this.SendPropertyChanging();
					this._HierarchyLevel = value;
					this.SendPropertyChanged("HierarchyLevel");
					this.OnHierarchyLevelChanged();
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

        partial void OnTableIntIDChanging(short value);

        partial void OnTableIntIDChanged();

        partial void OnTableNameChanging(string value);

        partial void OnTableNameChanged();

        partial void OnHierarchyLevelChanging(short value);

        partial void OnHierarchyLevelChanged();
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.GenericContent")]
	public partial class GenericContent : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Primary key, and also the foreign key to ContentItem.CID through the one-to-one
		/// ContentItem reference.
		/// </summary>
		private System.Guid _GenericContentCID;
		
		private string _RefTag;
		
		/// <summary>
		/// Stored as a plain SmallInt; no association is declared for it in this class.
		/// </summary>
		private short _ContentTypeID;
		
		private string _ItemXML;
		
		/// <summary>
		/// Binary column data held as System.Data.Linq.Binary, read and written as a whole value.
		/// </summary>
		private System.Data.Linq.Binary _ItemData;
		
		private EntityRef<ContentItem> _ContentItem;
		
		public GenericContent()
		{
			this._ContentItem = default(EntityRef<ContentItem>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GenericContentCID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid GenericContentCID
		{
			get
			{
				return this._GenericContentCID;
			}
			set
			{
				if ((this._GenericContentCID != value))
				{
					if (this._ContentItem.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnGenericContentCIDChanging(value);
					this.SendPropertyChanging();
					this._GenericContentCID = value;
					this.SendPropertyChanged("GenericContentCID");
					this.OnGenericContentCIDChanged();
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
					this.OnContentTypeIDChanging(value);
					this.SendPropertyChanging();
					this._ContentTypeID = value;
					this.SendPropertyChanged("ContentTypeID");
					this.OnContentTypeIDChanged();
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
		
		/// <summary>
		/// UpdateCheck.Never keeps this possibly large column out of the optimistic-concurrency
		/// comparison that LINQ to SQL adds to UPDATE and DELETE statements.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ItemData", DbType="VarBinary(MAX) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public System.Data.Linq.Binary ItemData
		{
			get
			{
				return this._ItemData;
			}
			set
			{
				// Binary overloads the inequality operator to compare contents, so assigning an
				// equal byte sequence raises no events.
				if ((this._ItemData != value))
				{
					this.OnItemDataChanging(value);
					this.SendPropertyChanging();
					this._ItemData = value;
					this.SendPropertyChanged("ItemData");
					this.OnItemDataChanged();
				}
			}
		}
		
		/// <summary>
		/// One-to-one link that shares the primary key. Changing it moves this object's
		/// GenericContentCID to the new item's CID and assigns null to the old item's
		/// GenericContent.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_GenericContent", Storage="_ContentItem", ThisKey="GenericContentCID", OtherKey="CID", IsForeignKey=true)]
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
						previousValue.GenericContent = null;
					}
					this._ContentItem.Entity = value;
					if ((value != null))
					{
						// The new item's GenericContent is set only after Entity already holds it,
						// so a nested call back into this setter finds the same value and returns.
						value.GenericContent = this;
						this._GenericContentCID = value.CID;
					}
					else
					{
						this._GenericContentCID = default(System.Guid);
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

        partial void OnGenericContentCIDChanging(System.Guid value);

        partial void OnGenericContentCIDChanged();

        partial void OnRefTagChanging(string value);

        partial void OnRefTagChanged();

        partial void OnContentTypeIDChanging(short value);

        partial void OnContentTypeIDChanged();

        partial void OnItemXMLChanging(string value);

        partial void OnItemXMLChanged();

        partial void OnItemDataChanging(System.Data.Linq.Binary value);

        partial void OnItemDataChanged();
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.LU_AuditArea")]
	public partial class LU_AuditArea : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Shared, name-less changing arguments, as in the other entity classes.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _AuditAreaCID;
		
		private string _RefTag;
		
		private string _Name;
		
		/// <summary>
		/// Mapped to Decimal(28,22), so the column holds 28 - 22 = 6 digits before the decimal
		/// point and 22 after it.
		/// </summary>
		private decimal _Sequence;
		
		private string _MetaDataXML;
		
		private System.DateTime _DateCreated;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _DateModified;
		
		private System.Guid _ModifiedBy;
		
		/// <summary>
		/// Three child collections are keyed on AuditAreaCID. AuditAreaProgramStep and
		/// AuditAreaProgramSubStep each expose an LU_AuditArea property that the callbacks below
		/// assign.
		/// </summary>
		private EntitySet<AuditAreaProgramStep> _AuditAreaProgramSteps;
		
		private EntitySet<AuditAreaProgramSubStep> _AuditAreaProgramSubSteps;
		
		private EntitySet<AuditObjective> _AuditObjectives;
		
		private EntityRef<ContentItem> _ContentItem;
		
		/// <summary>
		/// Each EntitySet gets its own attach and detach pair, so a child added to any of the three
		/// sets has its LU_AuditArea reference pointed back at this area.
		/// </summary>
		public LU_AuditArea()
		{
			this._AuditAreaProgramSteps = new EntitySet<AuditAreaProgramStep>(new Action<AuditAreaProgramStep>(this.attach_AuditAreaProgramSteps), new Action<AuditAreaProgramStep>(this.detach_AuditAreaProgramSteps));
			this._AuditAreaProgramSubSteps = new EntitySet<AuditAreaProgramSubStep>(new Action<AuditAreaProgramSubStep>(this.attach_AuditAreaProgramSubSteps), new Action<AuditAreaProgramSubStep>(this.detach_AuditAreaProgramSubSteps));
			this._AuditObjectives = new EntitySet<AuditObjective>(new Action<AuditObjective>(this.attach_AuditObjectives), new Action<AuditObjective>(this.detach_AuditObjectives));
			this._ContentItem = default(EntityRef<ContentItem>);
		}
		
		/// <summary>
		/// The primary key doubles as the foreign key to ContentItem.CID and is locked once that
		/// reference is loaded or assigned.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuditAreaCID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid AuditAreaCID
		{
			get
			{
				return this._AuditAreaCID;
			}
			set
			{
				if ((this._AuditAreaCID != value))
				{
					if (this._ContentItem.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAuditAreaCIDChanging(value);
					this.SendPropertyChanging();
					this._AuditAreaCID = value;
					this.SendPropertyChanged("AuditAreaCID");
					this.OnAuditAreaCIDChanged();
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
					this.OnNameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.OnNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Example: 123456.5 fits the column, while 1000000 needs seven integer digits and exceeds
		/// the six that Decimal(28,22) allows. The setter itself does not check this.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sequence", DbType="Decimal(28,22) NOT NULL")]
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
					this.OnSequenceChanging(value);
					this.SendPropertyChanging();
					this._Sequence = value;
					this.SendPropertyChanged("Sequence");
					this.OnSequenceChanged();
				}
			}
		}
		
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
					this.OnMetaDataXMLChanging(value);
					this.SendPropertyChanging();
					this._MetaDataXML = value;
					this.SendPropertyChanged("MetaDataXML");
					this.OnMetaDataXMLChanged();
				}
			}
		}
		
		/// <summary>
		/// The audit fields below are ordinary settable columns; no code here stamps dates or user
		/// keys automatically.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateCreated", DbType="DateTime NOT NULL")]
		public System.DateTime DateCreated
		{
			get
			{
				return this._DateCreated;
			}
			set
			{
				if ((this._DateCreated != value))
				{
					this.OnDateCreatedChanging(value);
					this.SendPropertyChanging();
					this._DateCreated = value;
					this.SendPropertyChanged("DateCreated");
					this.OnDateCreatedChanged();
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
					this.OnCreatedByChanging(value);
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
					this.OnCreatedByChanged();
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
					this.OnDateModifiedChanging(value);
					this.SendPropertyChanging();
					this._DateModified = value;
					this.SendPropertyChanged("DateModified");
					this.OnDateModifiedChanged();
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
					this.OnModifiedByChanging(value);
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
					this.OnModifiedByChanged();
				}
			}
		}
		
		/// <summary>
		/// One-to-many: AuditAreaProgramStep rows whose AuditAreaCID matches this area's key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_AuditArea_AuditAreaProgramStep", Storage="_AuditAreaProgramSteps", ThisKey="AuditAreaCID", OtherKey="AuditAreaCID")]
		public EntitySet<AuditAreaProgramStep> AuditAreaProgramSteps
		{
			get
			{
				return this._AuditAreaProgramSteps;
			}
			set
			{
				this._AuditAreaProgramSteps.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_AuditArea_AuditAreaProgramSubStep", Storage="_AuditAreaProgramSubSteps", ThisKey="AuditAreaCID", OtherKey="AuditAreaCID")]
		public EntitySet<AuditAreaProgramSubStep> AuditAreaProgramSubSteps
		{
			get
			{
				return this._AuditAreaProgramSubSteps;
			}
			set
			{
				this._AuditAreaProgramSubSteps.Assign(value);
			}
		}
		
		/// <summary>
		/// This set is the other end of AuditObjective.LU_AuditArea, and the two stay consistent
		/// through attach_AuditObjectives and detach_AuditObjectives.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_AuditArea_AuditObjective", Storage="_AuditObjectives", ThisKey="AuditAreaCID", OtherKey="AuditAreaCID")]
		public EntitySet<AuditObjective> AuditObjectives
		{
			get
			{
				return this._AuditObjectives;
			}
			set
			{
				this._AuditObjectives.Assign(value);
			}
		}
		
		/// <summary>
		/// One-to-one reference sharing this area's primary key with ContentItem.CID. The old
		/// item's LU_AuditArea is assigned null, and the new item's is set to this area.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_LU_AuditArea", Storage="_ContentItem", ThisKey="AuditAreaCID", OtherKey="CID", IsForeignKey=true)]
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
						previousValue.LU_AuditArea = null;
					}
					this._ContentItem.Entity = value;
					if ((value != null))
					{
						value.LU_AuditArea = this;
						// The key is copied straight into the field, so only the ContentItem
						// change is announced, not an AuditAreaCID change.
						this._AuditAreaCID = value.CID;
					}
					else
					{
						this._AuditAreaCID = default(System.Guid);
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

        partial void OnAuditAreaCIDChanging(System.Guid value);

        partial void OnAuditAreaCIDChanged();

        partial void OnRefTagChanging(string value);

        partial void OnRefTagChanged();

        partial void OnNameChanging(string value);

        partial void OnNameChanged();

        partial void OnSequenceChanging(decimal value);

        partial void OnSequenceChanged();

        partial void OnMetaDataXMLChanging(string value);

        partial void OnMetaDataXMLChanged();

        partial void OnDateCreatedChanging(System.DateTime value);

        partial void OnDateCreatedChanged();

        partial void OnCreatedByChanging(System.Guid value);

        partial void OnCreatedByChanged();

        partial void OnDateModifiedChanging(System.DateTime value);

        partial void OnDateModifiedChanged();

        partial void OnModifiedByChanging(System.Guid value);

        partial void OnModifiedByChanged();

		/// <summary>
		/// Raises this area's changing event, then hands the work to the step's LU_AuditArea
		/// setter, which copies the area key into the step.
		/// </summary>
		private void attach_AuditAreaProgramSteps(AuditAreaProgramStep entity)
		{
			this.SendPropertyChanging();
			entity.LU_AuditArea = this;
		}
		
		/// <summary>
		/// Clearing the step's LU_AuditArea also resets its foreign key, as
		/// AuditObjective.LU_AuditArea does.
		/// </summary>
		private void detach_AuditAreaProgramSteps(AuditAreaProgramStep entity)
		{
			this.SendPropertyChanging();
			entity.LU_AuditArea = null;
		}
		
		/// <summary>
		/// Same pattern as the program-step callbacks, applied to sub-steps.
		/// </summary>
		private void attach_AuditAreaProgramSubSteps(AuditAreaProgramSubStep entity)
		{
			this.SendPropertyChanging();
			entity.LU_AuditArea = this;
		}
		
		private void detach_AuditAreaProgramSubSteps(AuditAreaProgramSubStep entity)
		{
			this.SendPropertyChanging();
			entity.LU_AuditArea = null;
		}
		
		/// <summary>
		/// Reached when an objective is added to AuditObjectives. The objective's setter then adds
		/// it to this set again, where the nested call finds nothing to change.
		/// </summary>
		private void attach_AuditObjectives(AuditObjective entity)
		{
			this.SendPropertyChanging();
			entity.LU_AuditArea = this;
		}
		
		/// <summary>
		/// Reached when an objective is removed. Assigning null resets the objective's AuditAreaCID
		/// to the Guid default value.
		/// </summary>
		private void detach_AuditObjectives(AuditObjective entity)
		{
			this.SendPropertyChanging();
			entity.LU_AuditArea = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.LU_CellType")]
	public partial class LU_CellType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Standalone table mapping with no associations; all three properties are plain columns.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _CellTypeID;
		
		private string _Name;
		
		private bool _RequireBinding;
		
		public LU_CellType()
		{
		}
		
		/// <summary>
		/// Int primary key with no foreign-key guard, unlike the short keys elsewhere in this
		/// namespace.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CellTypeID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int CellTypeID
		{
			get
			{
				return this._CellTypeID;
			}
			set
			{
				if ((this._CellTypeID != value))
				{
					this.OnCellTypeIDChanging(value);
					this.SendPropertyChanging();
					this._CellTypeID = value;
					this.SendPropertyChanged("CellTypeID");
					this.OnCellTypeIDChanged();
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
					this.OnNameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.OnNameChanged();
				}
			}
		}
		
		/// <summary>
		/// Maps a SQL Bit column to bool. An assignment that does not change the flag raises no
		/// events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RequireBinding", DbType="Bit NOT NULL")]
		public bool RequireBinding
		{
			get
			{
				return this._RequireBinding;
			}
			set
			{
				if ((this._RequireBinding != value))
				{
					this.OnRequireBindingChanging(value);
					this.SendPropertyChanging();
					this._RequireBinding = value;
					this.SendPropertyChanged("RequireBinding");
					this.OnRequireBindingChanged();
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
        /// Partial hooks as in the other classes; they receive the incoming value before the field
        /// changes.
        /// </summary>
        partial void OnCellTypeIDChanging(int value);

        partial void OnCellTypeIDChanged();

        partial void OnNameChanging(string value);

        partial void OnNameChanged();

        partial void OnRequireBindingChanging(bool value);

        partial void OnRequireBindingChanged();
	}
}
#pragma warning restore 1591
