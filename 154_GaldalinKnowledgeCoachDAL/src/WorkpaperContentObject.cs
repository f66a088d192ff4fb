/*
 * Maps rows of BinderData.WorkpaperContentObject to LINQ to SQL entities identified by a four-part
 * key: KCWorkpaperGuid, ContentTypeIntID, ContainerCharID and ContentObjectName. The first three
 * parts also form the foreign key to the owning WorkpaperContentType, so their setters refuse
 * direct writes once that reference is loaded or assigned, and setting WorkpaperContentType copies
 * all three from the parent. All four parts link the object to its WorkpaperContentObjectProperty
 * rows, and that set calls back into each row's WorkpaperContentObject reference on add and
 * remove. Column setters raise PropertyChanging and PropertyChanged only when the value actually
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
namespace Galdalin.KnowledgeCoach.DAL
{
	/// <summary>
	/// ParentContentObjectName and PreceedingContentObjectName are plain text columns; no
	/// association here resolves them to entities.
	/// </summary>
	[Table(Name = "BinderData.WorkpaperContentObject")]
	public class WorkpaperContentObject : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// The shared args object means PropertyChanging never names the property; only
		/// PropertyChanged does.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private Guid _KCWorkpaperGuid;

		private Int16 _ContentTypeIntID;

		private string _ContainerCharID;

		private string _ContentObjectName;

		private string _ParentContentObjectName;

		private string _PreceedingContentObjectName;

		private DateTime _LastUpdatedDtTm;

		/// <summary>
		/// Holds the property rows that match this object on all four key columns.
		/// </summary>
		private EntitySet<WorkpaperContentObjectProperty> _WorkpaperContentObjectProperties;

		/// <summary>
		/// Until this reference is loaded or assigned, the three key columns it shares with the
		/// parent may be set directly.
		/// </summary>
		private EntityRef<WorkpaperContentType> _WorkpaperContentType;

			public WorkpaperContentObject()
		{
			this._WorkpaperContentObjectProperties = new EntitySet<WorkpaperContentObjectProperty>(new Action<WorkpaperContentObjectProperty>(this.attach_WorkpaperContentObjectProperties), new Action<WorkpaperContentObjectProperty>(this.detach_WorkpaperContentObjectProperties));
			this._WorkpaperContentType = default(EntityRef<WorkpaperContentType>);
		}
			[Column(Storage="_KCWorkpaperGuid", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public Guid KCWorkpaperGuid
		{
			get
			{
				return this._KCWorkpaperGuid;
			}
			set
			{
				if ((this._KCWorkpaperGuid != value))
				{
					// The same guard protects all three foreign-key parts. Once
					// WorkpaperContentType has a value, these parts must come from it, so move the
					// object by assigning a different WorkpaperContentType.
					if (this._WorkpaperContentType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._KCWorkpaperGuid = value;
					this.SendPropertyChanged("KCWorkpaperGuid");
				}
			}
		}
		
			[Column(Storage="_ContentTypeIntID", DbType="SmallInt NOT NULL", IsPrimaryKey=true)]
		public Int16 ContentTypeIntID
		{
			get
			{
				return this._ContentTypeIntID;
			}
			set
			{
				if ((this._ContentTypeIntID != value))
				{
					if (this._WorkpaperContentType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ContentTypeIntID = value;
					this.SendPropertyChanged("ContentTypeIntID");
				}
			}
		}
		
			[Column(Storage="_ContainerCharID", DbType="NVarChar(256) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string ContainerCharID
		{
			get
			{
				return this._ContainerCharID;
			}
			set
			{
				if ((this._ContainerCharID != value))
				{
					if (this._WorkpaperContentType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ContainerCharID = value;
					this.SendPropertyChanged("ContainerCharID");
				}
			}
		}
		
			/// <summary>
			/// This is the only key part not shared with the parent type, so it stays writable
			/// after WorkpaperContentType is set; the property rows' copies of it are not updated
			/// here.
			/// </summary>
			[Column(Storage="_ContentObjectName", DbType="NVarChar(256) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string ContentObjectName
		{
			get
			{
				return this._ContentObjectName;
			}
			set
			{
				if ((this._ContentObjectName != value))
				{
					this.SendPropertyChanging();
					this._ContentObjectName = value;
					this.SendPropertyChanged("ContentObjectName");
				}
			}
		}
		
			[Column(Storage="_ParentContentObjectName", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string ParentContentObjectName
		{
			get
			{
				return this._ParentContentObjectName;
			}
			set
			{
				if ((this._ParentContentObjectName != value))
				{
					this.SendPropertyChanging();
					this._ParentContentObjectName = value;
					this.SendPropertyChanged("ParentContentObjectName");
				}
			}
		}
		
			[Column(Storage="_PreceedingContentObjectName", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string PreceedingContentObjectName
		{
			get
			{
				return this._PreceedingContentObjectName;
			}
			set
			{
				if ((this._PreceedingContentObjectName != value))
				{
					this.SendPropertyChanging();
					this._PreceedingContentObjectName = value;
					this.SendPropertyChanged("PreceedingContentObjectName");
				}
			}
		}
		
			[Column(Storage="_LastUpdatedDtTm", DbType="DateTime NOT NULL")]
		public DateTime LastUpdatedDtTm
		{
			get
			{
				return this._LastUpdatedDtTm;
			}
			set
			{
				if ((this._LastUpdatedDtTm != value))
				{
					this.SendPropertyChanging();
					this._LastUpdatedDtTm = value;
					this.SendPropertyChanged("LastUpdatedDtTm");
				}
			}
		}
		
			/// <summary>
			/// ThisKey and OtherKey list the same four columns in the same order, and that order
			/// pairs them column by column.
			/// </summary>
			[Association(Name="WorkpaperContentObject_WorkpaperContentObjectProperty", Storage="_WorkpaperContentObjectProperties", ThisKey="KCWorkpaperGuid,ContentTypeIntID,ContainerCharID,ContentObjectName", OtherKey="KCWorkpaperGuid,ContentTypeIntID,ContainerCharID,ContentObjectName")]
		public EntitySet<WorkpaperContentObjectProperty> WorkpaperContentObjectProperties
		{
			get
			{
				return this._WorkpaperContentObjectProperties;
			}
			set
			{
				this._WorkpaperContentObjectProperties.Assign(value);
			}
		}
		
			/// <summary>
			/// The foreign key spans three columns; ContentObjectName is left out because it tells
			/// apart objects within one type and container.
			/// </summary>
			[Association(Name="WorkpaperContentType_WorkpaperContentObject", Storage="_WorkpaperContentType", ThisKey="KCWorkpaperGuid,ContentTypeIntID,ContainerCharID", OtherKey="KCWorkpaperGuid,ContentTypeIntID,ContainerCharID", IsForeignKey=true)]
		public WorkpaperContentType WorkpaperContentType
		{
			get
			{
				return this._WorkpaperContentType.Entity;
			}
			set
			{
				WorkpaperContentType previousValue = this._WorkpaperContentType.Entity;
				// Proceeds on a real change, or on the first assignment even if that is null; this
				// marks the reference as assigned and locks the three guarded key setters.
				if (((previousValue != value) 
							|| (this._WorkpaperContentType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared first. Removal from the old parent's set runs
						// WorkpaperContentType.detach_WorkpaperContentObjects, which sets this
						// property to null again, and that nested call then sees null equal to
						// null and does nothing.
						this._WorkpaperContentType.Entity = null;
						previousValue.WorkpaperContentObjects.Remove(this);
					}
					this._WorkpaperContentType.Entity = value;
					if ((value != null))
					{
						// The Add runs the parent's attach callback, which assigns this property
						// to the same parent; since Entity was already set above, that nested call
						// finds no change.
						value.WorkpaperContentObjects.Add(this);
						// All three parts are copied straight into the fields, bypassing the
						// guarded setters. For example, a parent with key (G, 3, "A") gives this
						// object the same three values, while ContentObjectName stays as it was.
						this._KCWorkpaperGuid = value.KCWorkpaperGuid;
						this._ContentTypeIntID = value.ContentTypeIntID;
						this._ContainerCharID = value.ContainerCharID;
					}
					else
					{
						// Clearing the parent resets the parts to Guid.Empty, 0 and null; a null
						// ContainerCharID cannot be stored in its NOT NULL column.
						this._KCWorkpaperGuid = default(Guid);
						this._ContentTypeIntID = default(Int16);
						this._ContainerCharID = default(string);
					}
					this.SendPropertyChanged("WorkpaperContentType");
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
		/// Called by the EntitySet as a property row joins it; the row is pointed back at this
		/// object so both ends agree.
		/// </summary>
		private void attach_WorkpaperContentObjectProperties(WorkpaperContentObjectProperty entity)
		{
			this.SendPropertyChanging();
			entity.WorkpaperContentObject = this;
		}

		/// <summary>
		/// Called as a property row leaves the set; this object is reported as changing before the
		/// row's reference is cleared.
		/// </summary>
		private void detach_WorkpaperContentObjectProperties(WorkpaperContentObjectProperty entity)
		{
			this.SendPropertyChanging();
			entity.WorkpaperContentObject = null;
		}
	}
}
#pragma warning restore 1591
