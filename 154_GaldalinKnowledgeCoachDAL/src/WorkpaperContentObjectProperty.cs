/*
 * Maps one row of BinderData.WorkpaperContentObjectProperty to a LINQ to SQL entity whose edits
 * the DataContext can track. The primary key spans five columns, and the first four of them also
 * form a foreign key to a parent WorkpaperContentObject held in an EntityRef. Each setter raises
 * PropertyChanging before writing and PropertyChanged after, and only when the value really
 * differs. Once the parent is loaded or assigned, the four foreign-key setters refuse direct
 * edits. Assigning the parent instead copies its key values and keeps its
 * WorkpaperContentObjectProperties collection in step.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System;
	using System.ComponentModel;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="BinderData.WorkpaperContentObjectProperty")]
	public class WorkpaperContentObjectProperty : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is reused for every PropertyChanging
		/// event, so listeners learn only that some property is about to change, not which one.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _KCWorkpaperGuid;
		
		private short _ContentTypeIntID;
		
		private string _ContainerCharID;
		
		private string _ContentObjectName;
		
		private string _StrKey;
		
		private string _StrValue;
		
		private System.DateTime _LastUpdatedDtTm;
		
		private string _AnswerListInfo;

		private EntityRef<WorkpaperContentObject> _WorkpaperContentObject;

		public WorkpaperContentObjectProperty()
		{
			// Starts with nothing loaded or assigned, so the key setters can run freely until a
			// parent is attached.
			this._WorkpaperContentObject = default(EntityRef<WorkpaperContentObject>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KCWorkpaperGuid", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid KCWorkpaperGuid
		{
			get
			{
				return this._KCWorkpaperGuid;
			}
			set
			{
				if ((this._KCWorkpaperGuid != value))
				{
					// When a parent is attached, this key must follow it, so a direct change
					// throws ForeignKeyReferenceAlreadyHasValueException. To move the row, assign
					// WorkpaperContentObject instead. The ContentTypeIntID, ContainerCharID and
					// ContentObjectName setters keep the same guard.
					if (this._WorkpaperContentObject.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					// Changing is raised before the field is written and Changed after it, so a
					// listener can read the old value first; assigning an equal value raises
					// neither event.
					this.SendPropertyChanging();
					this._KCWorkpaperGuid = value;
					this.SendPropertyChanged("KCWorkpaperGuid");
				}
			}
		}
	
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContentTypeIntID", DbType="SmallInt NOT NULL", IsPrimaryKey=true)]
		public short ContentTypeIntID
		{
			get
			{
				return this._ContentTypeIntID;
			}
			set
			{
				if ((this._ContentTypeIntID != value))
				{
					if (this._WorkpaperContentObject.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ContentTypeIntID = value;
					this.SendPropertyChanged("ContentTypeIntID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContainerCharID", DbType="NVarChar(256) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
					if (this._WorkpaperContentObject.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ContainerCharID = value;
					this.SendPropertyChanged("ContainerCharID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContentObjectName", DbType="NVarChar(256) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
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
					if (this._WorkpaperContentObject.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ContentObjectName = value;
					this.SendPropertyChanged("ContentObjectName");
				}
			}
		}
		
		/// <summary>
		/// StrKey is the fifth key column but is not part of the association, so it has no parent
		/// guard and stays editable while a parent is attached.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StrKey", DbType="NVarChar(128) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string StrKey
		{
			get
			{
				return this._StrKey;
			}
			set
			{
				if ((this._StrKey != value))
				{
					this.SendPropertyChanging();
					this._StrKey = value;
					this.SendPropertyChanged("StrKey");
				}
			}
		}
		
		/// <summary>
		/// The setter does not enforce the 4000-character limit; only the column declaration
		/// carries it. AnswerListInfo works the same way.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StrValue", DbType="NVarChar(4000) NOT NULL", CanBeNull=false)]
		public string StrValue
		{
			get
			{
				return this._StrValue;
			}
			set
			{
				if ((this._StrValue != value))
				{
					this.SendPropertyChanging();
					this._StrValue = value;
					this.SendPropertyChanged("StrValue");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastUpdatedDtTm", DbType="DateTime NOT NULL")]
		public System.DateTime LastUpdatedDtTm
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AnswerListInfo", DbType="NVarChar(4000) NOT NULL", CanBeNull=false)]
		public string AnswerListInfo
		{
			get
			{
				return this._AnswerListInfo;
			}
			set
			{
				if ((this._AnswerListInfo != value))
				{
					this.SendPropertyChanging();
					this._AnswerListInfo = value;
					this.SendPropertyChanged("AnswerListInfo");
				}
			}
		}
		
		/// <summary>
		/// ThisKey and OtherKey pair the four columns by position. IsForeignKey marks this class as
		/// the child side that holds the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="WorkpaperContentObject_WorkpaperContentObjectProperty", Storage="_WorkpaperContentObject", ThisKey="KCWorkpaperGuid,ContentTypeIntID,ContainerCharID,ContentObjectName", OtherKey="KCWorkpaperGuid,ContentTypeIntID,ContainerCharID,ContentObjectName", IsForeignKey=true)]
		public WorkpaperContentObject WorkpaperContentObject
		{
			get
			{
				return this._WorkpaperContentObject.Entity;
			}
			set
			{
				WorkpaperContentObject previousValue = this._WorkpaperContentObject.Entity;
				// The second test lets the first assignment through even when it equals the
				// current null value, so the reference becomes assigned and the events fire.
				if (((previousValue != value) 
							|| (this._WorkpaperContentObject.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove, so during the removal the getter
						// no longer returns the old parent.
						this._WorkpaperContentObject.Entity = null;
						previousValue.WorkpaperContentObjectProperties.Remove(this);
					}
					this._WorkpaperContentObject.Entity = value;
					if ((value != null))
					{
						// Key fields are written directly rather than through the setters, which
						// would throw now that the reference is assigned. For example, a parent
						// with ContentTypeIntID 3 gives this row ContentTypeIntID 3.
						value.WorkpaperContentObjectProperties.Add(this);
						this._KCWorkpaperGuid = value.KCWorkpaperGuid;
						this._ContentTypeIntID = value.ContentTypeIntID;
						this._ContainerCharID = value.ContainerCharID;
						this._ContentObjectName = value.ContentObjectName;
					}
					else
					{
						// Detaching resets the four key fields to Guid.Empty, 0 and null strings,
						// which the NOT NULL string columns would not accept if the row were
						// saved.
						this._KCWorkpaperGuid = default(System.Guid);
						this._ContentTypeIntID = default(short);
						this._ContainerCharID = default(string);
						this._ContentObjectName = default(string);
					}
					this.SendPropertyChanged("WorkpaperContentObject");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// The event is raised only if something has subscribed. The method is virtual, so a
		/// subclass can change how notifications are sent.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Each call allocates new args carrying the property name, for example "StrValue", unlike
		/// the shared empty args used for PropertyChanging.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
