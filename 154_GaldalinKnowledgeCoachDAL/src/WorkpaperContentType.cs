/*
 * Maps rows of BinderData.WorkpaperContentType to LINQ to SQL entities keyed by KCWorkpaperGuid,
 * ContentTypeIntID and ContainerCharID; each row sits between a Workpaper and its
 * WorkpaperContentObject rows. Only KCWorkpaperGuid is a foreign key to Workpaper, so only its
 * setter is locked once the Workpaper reference is loaded or assigned, and setting Workpaper
 * copies just that one value. The WorkpaperContentObjects set matches on all three key columns.
 * Its attach and detach callbacks drive each child's WorkpaperContentType setter, which copies or
 * clears those three values in the child.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Linq.Expressions;
namespace Galdalin.KnowledgeCoach.DAL
{
	[Table(Name = "BinderData.WorkpaperContentType")]
	public class WorkpaperContentType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private Guid _KCWorkpaperGuid;

		private Int16 _ContentTypeIntID;

		private string _ContainerCharID;

		private string _ContentTypeInfomation;

		private DateTime _LastUpdatedDtTm;

		/// <summary>
		/// Holds the children that share all three key values; the constructor builds it with
		/// callbacks.
		/// </summary>
		private EntitySet<WorkpaperContentObject> _WorkpaperContentObjects;

		private EntityRef<Workpaper> _Workpaper;

			public WorkpaperContentType()
		{
			this._WorkpaperContentObjects = new EntitySet<WorkpaperContentObject>(new Action<WorkpaperContentObject>(this.attach_WorkpaperContentObjects), new Action<WorkpaperContentObject>(this.detach_WorkpaperContentObjects));
			this._Workpaper = default(EntityRef<Workpaper>);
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
					// Locked once Workpaper is loaded or assigned; assign Workpaper to change this
					// key.
					if (this._Workpaper.HasLoadedOrAssignedValue)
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
				// ContentTypeIntID and ContainerCharID are not part of the Workpaper link, so they
				// stay writable, but children already attached keep their old copies of these
				// values.
				if ((this._ContentTypeIntID != value))
				{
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
					this.SendPropertyChanging();
					this._ContainerCharID = value;
					this.SendPropertyChanged("ContainerCharID");
				}
			}
		}
		
			[Column(Storage="_ContentTypeInfomation", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string ContentTypeInfomation
		{
			get
			{
				return this._ContentTypeInfomation;
			}
			set
			{
				if ((this._ContentTypeInfomation != value))
				{
					this.SendPropertyChanging();
					this._ContentTypeInfomation = value;
					this.SendPropertyChanged("ContentTypeInfomation");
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
		
			[Association(Name="WorkpaperContentType_WorkpaperContentObject", Storage="_WorkpaperContentObjects", ThisKey="KCWorkpaperGuid,ContentTypeIntID,ContainerCharID", OtherKey="KCWorkpaperGuid,ContentTypeIntID,ContainerCharID")]
		public EntitySet<WorkpaperContentObject> WorkpaperContentObjects
		{
			get
			{
				return this._WorkpaperContentObjects;
			}
			set
			{
				this._WorkpaperContentObjects.Assign(value);
			}
		}
		
			/// <summary>
			/// This is the foreign-key side of the link whose other end is
			/// Workpaper.WorkpaperContentTypes.
			/// </summary>
			[Association(Name="Workpaper_WorkpaperContentType", Storage="_Workpaper", ThisKey="KCWorkpaperGuid", OtherKey="KCWorkpaperGuid", IsForeignKey=true)]
		public Workpaper Workpaper
		{
			get
			{
				return this._Workpaper.Entity;
			}
			set
			{
				Workpaper previousValue = this._Workpaper.Entity;
				// Also runs on a first null assignment, which marks the reference as assigned and
				// locks KCWorkpaperGuid.
				if (((previousValue != value) 
							|| (this._Workpaper.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before Remove because Workpaper.detach_WorkpaperContentTypes
						// sets this property to null; with the reference already null, that nested
						// call changes nothing.
						this._Workpaper.Entity = null;
						previousValue.WorkpaperContentTypes.Remove(this);
					}
					this._Workpaper.Entity = value;
					if ((value != null))
					{
						// Add runs Workpaper.attach_WorkpaperContentTypes, which assigns this
						// property to the same workpaper; because Entity was set on the line
						// above, that nested call finds no change.
						value.WorkpaperContentTypes.Add(this);
						// A direct field write avoids the guarded KCWorkpaperGuid setter; attached
						// WorkpaperContentObject children keep their own copy of the old value.
						this._KCWorkpaperGuid = value.KCWorkpaperGuid;
					}
					else
					{
						this._KCWorkpaperGuid = default(Guid);
					}
					this.SendPropertyChanged("Workpaper");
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
		/// Runs as an object joins the set; the object's setter then copies all three key values
		/// from this type.
		/// </summary>
		private void attach_WorkpaperContentObjects(WorkpaperContentObject entity)
		{
			this.SendPropertyChanging();
			entity.WorkpaperContentType = this;
		}

		/// <summary>
		/// Runs as an object leaves the set; its setter resets its three copied key values to their
		/// defaults.
		/// </summary>
		private void detach_WorkpaperContentObjects(WorkpaperContentObject entity)
		{
			this.SendPropertyChanging();
			entity.WorkpaperContentType = null;
		}
	}
}
#pragma warning restore 1591
