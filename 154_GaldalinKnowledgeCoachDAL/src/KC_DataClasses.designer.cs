namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="Ecosystem.LU_Title")]
	public partial class LU_Title : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TitleID;
		
		private string _Name;
		
		private string _Description;
		
		private string _ItemXML;
		
		private System.DateTime _DateCreated;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _DateChanged;
		
		private System.Guid _ModifiedBy;
		
		private EntitySet<TitleVersion> _TitleVersions;
		
		private EntityRef<CurrentTitleVersion> _CurrentTitleVersion;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnTitleIDChanging(int value);
		partial void OnTitleIDChanged();
		partial void OnNameChanging(string value);
		partial void OnNameChanged();
		partial void OnDescriptionChanging(string value);
		partial void OnDescriptionChanged();
		partial void OnItemXMLChanging(string value);
		partial void OnItemXMLChanged();
		partial void OnDateCreatedChanging(System.DateTime value);
		partial void OnDateCreatedChanged();
		partial void OnCreatedByChanging(System.Guid value);
		partial void OnCreatedByChanged();
		partial void OnDateChangedChanging(System.DateTime value);
		partial void OnDateChangedChanged();
		partial void OnModifiedByChanging(System.Guid value);
		partial void OnModifiedByChanged();
		#endregion
		public LU_Title()
		{
			this._TitleVersions = new EntitySet<TitleVersion>(new Action<TitleVersion>(this.attach_TitleVersions), new Action<TitleVersion>(this.detach_TitleVersions));
			this._CurrentTitleVersion = default(EntityRef<CurrentTitleVersion>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleID", DbType="Int NOT NULL", IsPrimaryKey=true)]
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
					this.OnTitleIDChanging(value);
					this.SendPropertyChanging();
					this._TitleID = value;
					this.SendPropertyChanged("TitleID");
					this.OnTitleIDChanged();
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
					this.OnNameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.OnNameChanged();
				}
			}
		}
		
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateChanged", DbType="DateTime NOT NULL")]
		public System.DateTime DateChanged
		{
			get
			{
				return this._DateChanged;
			}
			set
			{
				if ((this._DateChanged != value))
				{
					this.OnDateChangedChanging(value);
					this.SendPropertyChanging();
					this._DateChanged = value;
					this.SendPropertyChanged("DateChanged");
					this.OnDateChangedChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_Title_TitleVersion", Storage="_TitleVersions", ThisKey="TitleID", OtherKey="TitleID")]
		public EntitySet<TitleVersion> TitleVersions
		{
			get
			{
				return this._TitleVersions;
			}
			set
			{
				this._TitleVersions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_Title_CurrentTitleVersion", Storage="_CurrentTitleVersion", ThisKey="TitleID", OtherKey="TitleID", IsUnique=true, IsForeignKey=false)]
		public CurrentTitleVersion CurrentTitleVersion
		{
			get
			{
				return this._CurrentTitleVersion.Entity;
			}
			set
			{
				CurrentTitleVersion previousValue = this._CurrentTitleVersion.Entity;
				if (((previousValue != value) 
							|| (this._CurrentTitleVersion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._CurrentTitleVersion.Entity = null;
						previousValue.LU_Title = null;
					}
					this._CurrentTitleVersion.Entity = value;
					if ((value != null))
					{
						value.LU_Title = this;
					}
					this.SendPropertyChanged("CurrentTitleVersion");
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
		
		private void attach_TitleVersions(TitleVersion entity)
		{
			this.SendPropertyChanging();
			entity.LU_Title = this;
		}
		
		private void detach_TitleVersions(TitleVersion entity)
		{
			this.SendPropertyChanging();
			entity.LU_Title = null;
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="Ecosystem.MapContentItemAncestryNode")]
	public partial class MapContentItemAncestryNode : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _NodeID;
		
		private System.Guid _CID;
		
		private EntityRef<AncestryNode> _AncestryNode;
		
		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnNodeIDChanging(System.Guid value);
		partial void OnNodeIDChanged();
		partial void OnCIDChanging(System.Guid value);
		partial void OnCIDChanged();
		#endregion
		public MapContentItemAncestryNode()
		{
			this._AncestryNode = default(EntityRef<AncestryNode>);
			OnCreated();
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
					if (this._AncestryNode.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnNodeIDChanging(value);
					this.SendPropertyChanging();
					this._NodeID = value;
					this.SendPropertyChanged("NodeID");
					this.OnNodeIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid CID
		{
			get
			{
				return this._CID;
			}
			set
			{
				if ((this._CID != value))
				{
					this.OnCIDChanging(value);
					this.SendPropertyChanging();
					this._CID = value;
					this.SendPropertyChanged("CID");
					this.OnCIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="AncestryNode_MapContentItemAncestryNode", Storage="_AncestryNode", ThisKey="NodeID", OtherKey="NodeID", IsForeignKey=true)]
		public AncestryNode AncestryNode
		{
			get
			{
				return this._AncestryNode.Entity;
			}
			set
			{
				AncestryNode previousValue = this._AncestryNode.Entity;
				if (((previousValue != value) 
							|| (this._AncestryNode.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AncestryNode.Entity = null;
						previousValue.MapContentItemAncestryNodes.Remove(this);
					}
					this._AncestryNode.Entity = value;
					if ((value != null))
					{
						value.MapContentItemAncestryNodes.Add(this);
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

	public class USP_KC_LU_AssertionSelResult
	{
		
		private short _AssertionID;

		private string _Name;
		
		private string _Description;
		
		private System.DateTime _DateCreated;

		private System.Guid _CreatedBy;
		
		private System.DateTime _DateModified;
		public USP_KC_LU_AssertionSelResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssertionID", DbType="SmallInt NOT NULL")]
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
					this._AssertionID = value;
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
	}
}
