/*
 * Maps five database tables (ContentServer.LU_Assertion, dbo.DatabaseInfo, Ecosystem.AncestryNode,
 * Ecosystem.AncestryTree and Ecosystem.AncestryTreeRootNode) to LINQ to SQL entity classes whose
 * properties read and write private backing fields named in each ColumnAttribute. Every column
 * setter does nothing when the value is unchanged; otherwise it raises PropertyChanging before
 * writing the field and PropertyChanged after, which lets a DataContext record original values for
 * updates. Parent classes hold EntitySet collections whose attach and detach callbacks set or
 * clear the child's reference back to the parent. Child classes hold EntityRef fields whose
 * setters move the child between parents' sets and copy the parent's key into the foreign key
 * field. Because the two sides call each other, the order of steps inside those setters is what
 * stops the calls from looping.
 */
namespace Galdalin.KnowledgeCoach.DAL {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	/// <summary>
	/// Entity for ContentServer.LU_Assertion, keyed by a SmallInt AssertionID and parent of three
	/// child collections that point back to it through their own AssertionID column.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentServer.LU_Assertion")]
	public class LU_Assertion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging event, so
		/// raising it allocates nothing; handlers therefore cannot learn which property is about to
		/// change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private short _AssertionID;
		
		private string _Name;
		
		private string _Description;
		
		private System.DateTime _DateCreated;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _DateModified;
		
		private EntitySet<AuditObjectiveAssertion> _AuditObjectiveAssertions;
		
		private EntitySet<ProgramStepAssertion> _ProgramStepAssertions;
		
		private EntitySet<SubStepAssertion> _SubStepAssertions;
		
    public LU_Assertion()
		{
			// Each set gets this object's attach and detach methods as callbacks, so adding a
			// child to a collection sets the child's LU_Assertion to this and removing it clears
			// that reference.
			this._AuditObjectiveAssertions = new EntitySet<AuditObjectiveAssertion>(new Action<AuditObjectiveAssertion>(this.attach_AuditObjectiveAssertions), new Action<AuditObjectiveAssertion>(this.detach_AuditObjectiveAssertions));
			this._ProgramStepAssertions = new EntitySet<ProgramStepAssertion>(new Action<ProgramStepAssertion>(this.attach_ProgramStepAssertions), new Action<ProgramStepAssertion>(this.detach_ProgramStepAssertions));
			this._SubStepAssertions = new EntitySet<SubStepAssertion>(new Action<SubStepAssertion>(this.attach_SubStepAssertions), new Action<SubStepAssertion>(this.detach_SubStepAssertions));
		}
		
		/// <summary>
		/// The key maps to SmallInt, so it is limited to -32768..32767. Changing it here touches
		/// only this field; child rows already in the three sets keep their old AssertionID values.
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
					this.SendPropertyChanging();
					this._AssertionID = value;
					this.SendPropertyChanged("AssertionID");
				}
			}
		}
		
		/// <summary>
		/// The NVarChar(64) length is not checked in the setter, so a longer string is only caught
		/// by the column when changes reach the database. String comparison is by value, so
		/// assigning equal text raises no events.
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
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		/// <summary>
		/// The length limit here is 128 characters and, like Name, it is left to the column rather
		/// than checked in code.
		/// </summary>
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
					this.SendPropertyChanging();
					this._DateCreated = value;
					this.SendPropertyChanged("DateCreated");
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
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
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
					this.SendPropertyChanging();
					this._DateModified = value;
					this.SendPropertyChanged("DateModified");
				}
			}
		}
		
		/// <summary>
		/// Assign replaces the set's contents rather than the set object, so the field keeps its
		/// callbacks and each added or removed child still passes through attach_ or
		/// detach_AuditObjectiveAssertions.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_Assertion_AuditObjectiveAssertion", Storage="_AuditObjectiveAssertions", ThisKey="AssertionID", OtherKey="AssertionID")]
		public EntitySet<AuditObjectiveAssertion> AuditObjectiveAssertions
		{
			get
			{
				return this._AuditObjectiveAssertions;
			}
			set
			{
				this._AuditObjectiveAssertions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_Assertion_ProgramStepAssertion", Storage="_ProgramStepAssertions", ThisKey="AssertionID", OtherKey="AssertionID")]
		public EntitySet<ProgramStepAssertion> ProgramStepAssertions
		{
			get
			{
				return this._ProgramStepAssertions;
			}
			set
			{
				this._ProgramStepAssertions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_Assertion_SubStepAssertion", Storage="_SubStepAssertions", ThisKey="AssertionID", OtherKey="AssertionID")]
		public EntitySet<SubStepAssertion> SubStepAssertions
		{
			get
			{
				return this._SubStepAssertions;
			}
			set
			{
				this._SubStepAssertions.Assign(value);
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Called before a field is written, never after, so a subscribed change tracker can copy
		/// the old values first. When nobody is subscribed it does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, this one allocates new arguments carrying the property name,
		/// so listeners know which value changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Raising PropertyChanging on this parent marks it as changed before the child's reference
		/// is pointed here; the child's setter then handles its own key and notifications.
		/// </summary>
		private void attach_AuditObjectiveAssertions(AuditObjectiveAssertion entity)
		{
			this.SendPropertyChanging();
			entity.LU_Assertion = this;
		}
		
		/// <summary>
		/// Clearing the child's reference is how a removal from the set is mirrored on the child
		/// side.
		/// </summary>
		private void detach_AuditObjectiveAssertions(AuditObjectiveAssertion entity)
		{
			this.SendPropertyChanging();
			entity.LU_Assertion = null;
		}
		
		private void attach_ProgramStepAssertions(ProgramStepAssertion entity)
		{
			this.SendPropertyChanging();
			entity.LU_Assertion = this;
		}
		
		private void detach_ProgramStepAssertions(ProgramStepAssertion entity)
		{
			this.SendPropertyChanging();
			entity.LU_Assertion = null;
		}
		
		private void attach_SubStepAssertions(SubStepAssertion entity)
		{
			this.SendPropertyChanging();
			entity.LU_Assertion = this;
		}
		
		private void detach_SubStepAssertions(SubStepAssertion entity)
		{
			this.SendPropertyChanging();
			entity.LU_Assertion = null;
		}
	}
	
	/// <summary>
	/// Entity for dbo.DatabaseInfo with a SmallInt key, a version string of up to 32 characters and
	/// an XML text column. It has no associations, so its constructor has nothing to set up.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.DatabaseInfo")]
	public class DatabaseInfo : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private short _DatabaseInfoID;
		
		private string _DatabaseVersion;
		
		private string _ItemXML;
		
    public DatabaseInfo()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DatabaseInfoID", DbType="SmallInt NOT NULL", IsPrimaryKey=true)]
		public short DatabaseInfoID
		{
			get
			{
				return this._DatabaseInfoID;
			}
			set
			{
				if ((this._DatabaseInfoID != value))
				{
					this.SendPropertyChanging();
					this._DatabaseInfoID = value;
					this.SendPropertyChanged("DatabaseInfoID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DatabaseVersion", DbType="NVarChar(32) NOT NULL", CanBeNull=false)]
		public string DatabaseVersion
		{
			get
			{
				return this._DatabaseVersion;
			}
			set
			{
				if ((this._DatabaseVersion != value))
				{
					this.SendPropertyChanging();
					this._DatabaseVersion = value;
					this.SendPropertyChanged("DatabaseVersion");
				}
			}
		}
		
		/// <summary>
		/// NVarChar(MAX) has no practical length limit, and CanBeNull=false marks the column as one
		/// that must not hold null.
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
					this.SendPropertyChanging();
					this._ItemXML = value;
					this.SendPropertyChanged("ItemXML");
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
	}
	
	/// <summary>
	/// Entity for Ecosystem.AncestryNode. Each node belongs to exactly one AncestryTree through
	/// TreeID, and it can be the parent of root-node link rows and content map rows, both keyed by
	/// NodeID.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Ecosystem.AncestryNode")]
	public class AncestryNode : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _NodeID;
		
		private System.Guid _TreeID;
		
		/// <summary>
		/// Nullable and mapped with no association, so a parent node is only a stored value;
		/// setting it raises events but links no objects and throws no exception.
		/// </summary>
		private System.Nullable<System.Guid> _ParentNodeID;
		
		private string _ItemXML;
		
		private EntitySet<AncestryTreeRootNode> _AncestryTreeRootNodes;
		
		private EntitySet<MapContentItemAncestryNode> _MapContentItemAncestryNodes;
		
		private EntityRef<AncestryTree> _AncestryTree;
		
    public AncestryNode()
		{
			this._AncestryTreeRootNodes = new EntitySet<AncestryTreeRootNode>(new Action<AncestryTreeRootNode>(this.attach_AncestryTreeRootNodes), new Action<AncestryTreeRootNode>(this.detach_AncestryTreeRootNodes));
			this._MapContentItemAncestryNodes = new EntitySet<MapContentItemAncestryNode>(new Action<MapContentItemAncestryNode>(this.attach_MapContentItemAncestryNodes), new Action<MapContentItemAncestryNode>(this.detach_MapContentItemAncestryNodes));
			// A default EntityRef has neither loaded nor assigned a value, so
			// HasLoadedOrAssignedValue stays false until AncestryTree is set or loaded.
			this._AncestryTree = default(EntityRef<AncestryTree>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NodeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid NodeID
		{
			get
			{
				return this._NodeID;
			}
			set
			{
				if ((this._NodeID != value))
				{
					this.SendPropertyChanging();
					this._NodeID = value;
					this.SendPropertyChanged("NodeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TreeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid TreeID
		{
			get
			{
				return this._TreeID;
			}
			set
			{
				if ((this._TreeID != value))
				{
					// Once a tree object is loaded or assigned, the key may only change through
					// the AncestryTree property. Writing TreeID directly would leave the key and
					// the object disagreeing, so it throws
					// ForeignKeyReferenceAlreadyHasValueException.
					if (this._AncestryTree.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TreeID = value;
					this.SendPropertyChanged("TreeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentNodeID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> ParentNodeID
		{
			get
			{
				return this._ParentNodeID;
			}
			set
			{
				if ((this._ParentNodeID != value))
				{
					this.SendPropertyChanging();
					this._ParentNodeID = value;
					this.SendPropertyChanged("ParentNodeID");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AncestryNode_AncestryTreeRootNode", Storage="_AncestryTreeRootNodes", ThisKey="NodeID", OtherKey="NodeID")]
		public EntitySet<AncestryTreeRootNode> AncestryTreeRootNodes
		{
			get
			{
				return this._AncestryTreeRootNodes;
			}
			set
			{
				this._AncestryTreeRootNodes.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AncestryNode_MapContentItemAncestryNode", Storage="_MapContentItemAncestryNodes", ThisKey="NodeID", OtherKey="NodeID")]
		public EntitySet<MapContentItemAncestryNode> MapContentItemAncestryNodes
		{
			get
			{
				return this._MapContentItemAncestryNodes;
			}
			set
			{
				this._MapContentItemAncestryNodes.Assign(value);
			}
		}
		
		/// <summary>
		/// ThisKey and OtherKey both name TreeID, and IsForeignKey marks this node as the side that
		/// stores the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AncestryTree_AncestryNode", Storage="_AncestryTree", ThisKey="TreeID", OtherKey="TreeID", IsForeignKey=true)]
		public AncestryTree AncestryTree
		{
			get
			{
				return this._AncestryTree.Entity;
			}
			set
			{
				AncestryTree previousValue = this._AncestryTree.Entity;
				// The second condition lets the first assignment proceed even when the value
				// equals the default null entity, so assigning null to a never-loaded reference
				// still marks it as assigned.
				if (((previousValue != value) 
							|| (this._AncestryTree.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so the detach callback's
						// `AncestryTree = null` finds previousValue null with a value already
						// assigned and returns at once instead of looping.
						this._AncestryTree.Entity = null;
						previousValue.AncestryNodes.Remove(this);
					}
					// Set before Add for the same reason: attach_AncestryNodes assigns this tree
					// back, sees it equal to the current entity and does nothing.
					this._AncestryTree.Entity = value;
					if ((value != null))
					{
						value.AncestryNodes.Add(this);
						// The key is copied into the field directly, skipping the TreeID setter's
						// exception check and its separate change events; only "AncestryTree" is
						// reported as changed.
						this._TreeID = value.TreeID;
					}
					else
					{
						// A cleared reference leaves TreeID as Guid.Empty, not a null key, because
						// the column is NOT NULL.
						this._TreeID = default(System.Guid);
					}
					this.SendPropertyChanged("AncestryTree");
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
		/// The root-node link row gets this node as its AncestryNode, and that setter copies NodeID
		/// into the row.
		/// </summary>
		private void attach_AncestryTreeRootNodes(AncestryTreeRootNode entity)
		{
			this.SendPropertyChanging();
			entity.AncestryNode = this;
		}
		
		private void detach_AncestryTreeRootNodes(AncestryTreeRootNode entity)
		{
			this.SendPropertyChanging();
			entity.AncestryNode = null;
		}
		
		private void attach_MapContentItemAncestryNodes(MapContentItemAncestryNode entity)
		{
			this.SendPropertyChanging();
			entity.AncestryNode = this;
		}
		
		private void detach_MapContentItemAncestryNodes(MapContentItemAncestryNode entity)
		{
			this.SendPropertyChanging();
			entity.AncestryNode = null;
		}
	}
	
	/// <summary>
	/// Entity for Ecosystem.AncestryTree, parent of all its AncestryNode rows and of at most one
	/// AncestryTreeRootNode row.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Ecosystem.AncestryTree")]
	public class AncestryTree : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _TreeID;
		
		private string _ItemXML;
		
		private EntitySet<AncestryNode> _AncestryNodes;
		
		private EntityRef<AncestryTreeRootNode> _AncestryTreeRootNode;
		
		public AncestryTree()
		{
			// The attach and detach callbacks keep each node's AncestryTree pointing at the tree
			// whose set it is in.
			this._AncestryNodes = new EntitySet<AncestryNode>(new Action<AncestryNode>(this.attach_AncestryNodes), new Action<AncestryNode>(this.detach_AncestryNodes));
			// Starts unloaded and unassigned, so the first assignment always runs even if it is
			// null.
			this._AncestryTreeRootNode = default(EntityRef<AncestryTreeRootNode>);
		}

    [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TreeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid TreeID
		{
			get
			{
				return this._TreeID;
			}
			set
			{
				// Changing the key here does not update TreeID in nodes or the root row already
				// linked; each of them copies the key only when its own reference is set.
				if ((this._TreeID != value))
				{
					this.SendPropertyChanging();
					this._TreeID = value;
					this.SendPropertyChanged("TreeID");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AncestryTree_AncestryNode", Storage="_AncestryNodes", ThisKey="TreeID", OtherKey="TreeID")]
		public EntitySet<AncestryNode> AncestryNodes
		{
			get
			{
				return this._AncestryNodes;
			}
			set
			{
				this._AncestryNodes.Assign(value);
			}
		}
		
		/// <summary>
		/// IsUnique with IsForeignKey=false makes this the one-to-one side that holds no key;
		/// AncestryTreeRootNode stores TreeID and owns the link.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AncestryTree_AncestryTreeRootNode", Storage="_AncestryTreeRootNode", ThisKey="TreeID", OtherKey="TreeID", IsUnique=true, IsForeignKey=false)]
		public AncestryTreeRootNode AncestryTreeRootNode
		{
			get
			{
				return this._AncestryTreeRootNode.Entity;
			}
			set
			{
				// The two ends call each other. Trace `tree.AncestryTreeRootNode = r`: this setter
				// stores r, then `r.AncestryTree = tree` runs; r stores tree and calls back
				// `tree.AncestryTreeRootNode = r`. That call finds r already current and assigned,
				// so it returns, and r then copies tree.TreeID.
				AncestryTreeRootNode previousValue = this._AncestryTreeRootNode.Entity;
				if (((previousValue != value) 
							|| (this._AncestryTreeRootNode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before the old root is told, so its call back with null finds
						// nothing to do.
						this._AncestryTreeRootNode.Entity = null;
						previousValue.AncestryTree = null;
					}
					this._AncestryTreeRootNode.Entity = value;
					if ((value != null))
					{
						value.AncestryTree = this;
					}
					this.SendPropertyChanged("AncestryTreeRootNode");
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
		
		private void attach_AncestryNodes(AncestryNode entity)
		{
			this.SendPropertyChanging();
			entity.AncestryTree = this;
		}
		
		private void detach_AncestryNodes(AncestryNode entity)
		{
			this.SendPropertyChanging();
			entity.AncestryTree = null;
		}
	}
	
	/// <summary>
	/// Entity for Ecosystem.AncestryTreeRootNode, a link row naming which AncestryNode is the root
	/// of an AncestryTree. It carries both keys and a reference to each parent.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Ecosystem.AncestryTreeRootNode")]
	public class AncestryTreeRootNode : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _TreeID;
		
		private System.Guid _NodeID;
		
		private EntityRef<AncestryNode> _AncestryNode;
		
		private EntityRef<AncestryTree> _AncestryTree;
		
    public AncestryTreeRootNode()
		{
			this._AncestryNode = default(EntityRef<AncestryNode>);
			this._AncestryTree = default(EntityRef<AncestryTree>);
		}
		
		/// <summary>
		/// TreeID is both the primary key and the foreign key to the tree, so a tree can have at
		/// most one root row. NodeID is not a key, so one node may be the root named by several
		/// rows.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TreeID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid TreeID
		{
			get
			{
				return this._TreeID;
			}
			set
			{
				if ((this._TreeID != value))
				{
					// Once a tree is loaded or assigned, TreeID must change through AncestryTree,
					// which keeps the key and the object in step.
					if (this._AncestryTree.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TreeID = value;
					this.SendPropertyChanged("TreeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NodeID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid NodeID
		{
			get
			{
				return this._NodeID;
			}
			set
			{
				if ((this._NodeID != value))
				{
					// The same rule holds for NodeID against the AncestryNode reference.
					if (this._AncestryNode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._NodeID = value;
					this.SendPropertyChanged("NodeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AncestryNode_AncestryTreeRootNode", Storage="_AncestryNode", ThisKey="NodeID", OtherKey="NodeID", IsForeignKey=true)]
		public AncestryNode AncestryNode
		{
			get
			{
				return this._AncestryNode.Entity;
			}
			set
			{
				// Mirrors AncestryNode.AncestryTree: remove from the old node's set after clearing
				// the reference, store the new node before adding to its set so the attach
				// callback sees no change, then copy its NodeID or reset to Guid.Empty for null.
				AncestryNode previousValue = this._AncestryNode.Entity;
				if (((previousValue != value) 
							|| (this._AncestryNode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AncestryNode.Entity = null;
						previousValue.AncestryTreeRootNodes.Remove(this);
					}
					this._AncestryNode.Entity = value;
					if ((value != null))
					{
						value.AncestryTreeRootNodes.Add(this);
						this._NodeID = value.NodeID;
					}
					else
					{
						this._NodeID = default(System.Guid);
					}
					this.SendPropertyChanged("AncestryNode");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AncestryTree_AncestryTreeRootNode", Storage="_AncestryTree", ThisKey="TreeID", OtherKey="TreeID", IsForeignKey=true)]
		public AncestryTree AncestryTree
		{
			get
			{
				return this._AncestryTree.Entity;
			}
			set
			{
				// Calls the tree's single AncestryTreeRootNode setter instead of a collection. The
				// reference is stored before that call so the tree's callback finds this row
				// already current, which ends the mutual calls after one round.
				AncestryTree previousValue = this._AncestryTree.Entity;
				if (((previousValue != value) 
							|| (this._AncestryTree.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AncestryTree.Entity = null;
						previousValue.AncestryTreeRootNode = null;
					}
					this._AncestryTree.Entity = value;
					if ((value != null))
					{
						value.AncestryTreeRootNode = this;
						this._TreeID = value.TreeID;
					}
					else
					{
						// Clearing the tree leaves TreeID as Guid.Empty, which is also this row's
						// primary key value.
						this._TreeID = default(System.Guid);
					}
					this.SendPropertyChanged("AncestryTree");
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
	}
}
