/*
 * Maps rows of the BinderData.Workpaper table to LINQ to SQL entity objects. Each row is keyed by
 * KCWorkpaperGuid and is linked to one Binder and to many WorkpaperContentType rows. Every column
 * setter does nothing when the new value equals the old one; otherwise it raises PropertyChanging,
 * writes the backing field, then raises PropertyChanged, which lets a DataContext track the edit.
 * The Binder reference and the KCBinderGuid column are kept in step: setting Binder copies the
 * binder's key into this row and moves this workpaper between the old and new binders' Workpapers
 * collections, and writing KCBinderGuid directly is refused once a Binder is loaded or assigned.
 * The WorkpaperContentTypes set calls back into each child's Workpaper setter on add and remove,
 * so both ends of that link agree.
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
	/// Only KCWorkpaperGuid is marked as the primary key, so it alone identifies a row; the two
	/// Association properties near the end are the only links to other tables.
	/// </summary>
	[Table(Name = "BinderData.Workpaper")]
	public class Workpaper : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared args object is reused for every PropertyChanging event, so no object is
		/// allocated per change. The event therefore never names the property that is about to
		/// change; only PropertyChanged carries the name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private Guid _KCWorkpaperGuid;

		private Guid _KCBinderGuid;

		private Guid _WorkpaperGuid;

		private Guid _TitleVersionID;

		private Int16 _AssociationTypeID;

		private string _AssociationName;

		private string _WorkpaperDefinitionID;

		/// <summary>
		/// Held as a single char because its column is NVarChar(1); it reads as default(char) until
		/// it is set.
		/// </summary>
		private char _NotificationDataChangeFlg;

		private char _WorkpaperState;

		private int _RollForwardSettings;

		private int _CopyPasteSettings;

		private int _UpdateWorkpaperSettings;

		private DateTime _LastUpdatedDtTm;

		private int _Version;

		private double _SyncLastUpdated;

		private string _WorkpaperReferencesInfo;

		private string _WorkpaperDiagnosticsInfo;

		private string _WorkpaperOtherInfo;

		/// <summary>
		/// Holds the child rows whose KCWorkpaperGuid equals this row's key; the constructor builds
		/// it with callbacks that rewire each child's Workpaper reference.
		/// </summary>
		private EntitySet<WorkpaperContentType> _WorkpaperContentTypes;

		/// <summary>
		/// Starts as an empty struct, neither loaded nor assigned, which is what allows
		/// KCBinderGuid to be set directly at first.
		/// </summary>
		private EntityRef<Binder> _Binder;

			/// <summary>
			/// Only the association holders are initialised here; string columns stay null and
			/// value columns keep their defaults until assigned, even though every column is
			/// declared NOT NULL.
			/// </summary>
			public Workpaper()
		{
			// The attach and detach delegates run whenever a WorkpaperContentType enters or leaves
			// this set, keeping that child's Workpaper reference in step with its membership.
			this._WorkpaperContentTypes = new EntitySet<WorkpaperContentType>(new Action<WorkpaperContentType>(this.attach_WorkpaperContentTypes), new Action<WorkpaperContentType>(this.detach_WorkpaperContentTypes));
			this._Binder = default(EntityRef<Binder>);
		}
			/// <summary>
			/// Changing this key is not guarded, and this setter does not update the copies of it
			/// held by child WorkpaperContentType rows.
			/// </summary>
			[Column(Storage="_KCWorkpaperGuid", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public Guid KCWorkpaperGuid
		{
			get
			{
				return this._KCWorkpaperGuid;
			}
			set
			{
				// When the values are equal the setter returns without raising events, so
				// reassigning the same key leaves the entity unmodified in change tracking.
				if ((this._KCWorkpaperGuid != value))
				{
					// Changing is raised before the write so listeners still see the old value,
					// and Changed is raised after it.
					this.SendPropertyChanging();
					this._KCWorkpaperGuid = value;
					this.SendPropertyChanged("KCWorkpaperGuid");
				}
			}
		}
		
			[Column(Storage="_KCBinderGuid", DbType="UniqueIdentifier NOT NULL")]
		public Guid KCBinderGuid
		{
			get
			{
				return this._KCBinderGuid;
			}
			set
			{
				if ((this._KCBinderGuid != value))
				{
					// Once a Binder has been loaded or assigned, the key must come from that
					// reference. To move the workpaper, set Binder instead; that setter writes the
					// field directly and skips this check.
					if (this._Binder.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._KCBinderGuid = value;
					this.SendPropertyChanged("KCBinderGuid");
				}
			}
		}
		
			[Column(Storage="_WorkpaperGuid", DbType="UniqueIdentifier NOT NULL")]
		public Guid WorkpaperGuid
		{
			get
			{
				return this._WorkpaperGuid;
			}
			set
			{
				if ((this._WorkpaperGuid != value))
				{
					this.SendPropertyChanging();
					this._WorkpaperGuid = value;
					this.SendPropertyChanged("WorkpaperGuid");
				}
			}
		}
		
			[Column(Storage="_TitleVersionID", DbType="UniqueIdentifier NOT NULL")]
		public Guid TitleVersionID
		{
			get
			{
				return this._TitleVersionID;
			}
			set
			{
				if ((this._TitleVersionID != value))
				{
					this.SendPropertyChanging();
					this._TitleVersionID = value;
					this.SendPropertyChanged("TitleVersionID");
				}
			}
		}
		
			[Column(Storage="_AssociationTypeID", DbType="SmallInt NOT NULL")]
		public Int16 AssociationTypeID
		{
			get
			{
				return this._AssociationTypeID;
			}
			set
			{
				if ((this._AssociationTypeID != value))
				{
					this.SendPropertyChanging();
					this._AssociationTypeID = value;
					this.SendPropertyChanged("AssociationTypeID");
				}
			}
		}
		
			/// <summary>
			/// The NVarChar lengths (4000, 256, MAX) are not enforced by these setters.
			/// </summary>
			[Column(Storage="_AssociationName", DbType="NVarChar(4000) NOT NULL", CanBeNull=false)]
		public string AssociationName
		{
			get
			{
				return this._AssociationName;
			}
			set
			{
				// String comparison is by value, so assigning an equal but distinct string
				// instance raises no events.
				if ((this._AssociationName != value))
				{
					this.SendPropertyChanging();
					this._AssociationName = value;
					this.SendPropertyChanged("AssociationName");
				}
			}
		}
		
			[Column(Storage="_WorkpaperDefinitionID", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string WorkpaperDefinitionID
		{
			get
			{
				return this._WorkpaperDefinitionID;
			}
			set
			{
				if ((this._WorkpaperDefinitionID != value))
				{
					this.SendPropertyChanging();
					this._WorkpaperDefinitionID = value;
					this.SendPropertyChanged("WorkpaperDefinitionID");
				}
			}
		}
		
			[Column(Storage="_NotificationDataChangeFlg", DbType="NVarChar(1) NOT NULL")]
		public char NotificationDataChangeFlg
		{
			get
			{
				return this._NotificationDataChangeFlg;
			}
			set
			{
				if ((this._NotificationDataChangeFlg != value))
				{
					this.SendPropertyChanging();
					this._NotificationDataChangeFlg = value;
					this.SendPropertyChanged("NotificationDataChangeFlg");
				}
			}
		}
		
			[Column(Storage="_WorkpaperState", DbType="NVarChar(1) NOT NULL")]
		public char WorkpaperState
		{
			get
			{
				return this._WorkpaperState;
			}
			set
			{
				if ((this._WorkpaperState != value))
				{
					this.SendPropertyChanging();
					this._WorkpaperState = value;
					this.SendPropertyChanged("WorkpaperState");
				}
			}
		}
		
			[Column(Storage="_RollForwardSettings", DbType="Int NOT NULL")]
		public int RollForwardSettings
		{
			get
			{
				return this._RollForwardSettings;
			}
			set
			{
				if ((this._RollForwardSettings != value))
				{
					this.SendPropertyChanging();
					this._RollForwardSettings = value;
					this.SendPropertyChanged("RollForwardSettings");
				}
			}
		}
		
			[Column(Storage="_CopyPasteSettings", DbType="Int NOT NULL")]
		public int CopyPasteSettings
		{
			get
			{
				return this._CopyPasteSettings;
			}
			set
			{
				if ((this._CopyPasteSettings != value))
				{
					this.SendPropertyChanging();
					this._CopyPasteSettings = value;
					this.SendPropertyChanged("CopyPasteSettings");
				}
			}
		}
		
			[Column(Storage="_UpdateWorkpaperSettings", DbType="Int NOT NULL")]
		public int UpdateWorkpaperSettings
		{
			get
			{
				return this._UpdateWorkpaperSettings;
			}
			set
			{
				if ((this._UpdateWorkpaperSettings != value))
				{
					this.SendPropertyChanging();
					this._UpdateWorkpaperSettings = value;
					this.SendPropertyChanged("UpdateWorkpaperSettings");
				}
			}
		}
		
			/// <summary>
			/// DateTime equality compares ticks only, so a value that differs from the old one only
			/// in Kind is treated as unchanged.
			/// </summary>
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
		
			[Column(Storage="_Version", DbType="Int NOT NULL")]
		public int Version
		{
			get
			{
				return this._Version;
			}
			set
			{
				if ((this._Version != value))
				{
					this.SendPropertyChanging();
					this._Version = value;
					this.SendPropertyChanged("Version");
				}
			}
		}
		
			[Column(Storage="_SyncLastUpdated", DbType="Float NOT NULL")]
		public double SyncLastUpdated
		{
			get
			{
				return this._SyncLastUpdated;
			}
			set
			{
				// NaN never equals itself, so assigning NaN raises both events every time, even
				// when the field already holds NaN.
				if ((this._SyncLastUpdated != value))
				{
					this.SendPropertyChanging();
					this._SyncLastUpdated = value;
					this.SendPropertyChanged("SyncLastUpdated");
				}
			}
		}
		
			[Column(Storage="_WorkpaperReferencesInfo", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string WorkpaperReferencesInfo
		{
			get
			{
				return this._WorkpaperReferencesInfo;
			}
			set
			{
				if ((this._WorkpaperReferencesInfo != value))
				{
					this.SendPropertyChanging();
					this._WorkpaperReferencesInfo = value;
					this.SendPropertyChanged("WorkpaperReferencesInfo");
				}
			}
		}
		
			[Column(Storage="_WorkpaperDiagnosticsInfo", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string WorkpaperDiagnosticsInfo
		{
			get
			{
				return this._WorkpaperDiagnosticsInfo;
			}
			set
			{
				if ((this._WorkpaperDiagnosticsInfo != value))
				{
					this.SendPropertyChanging();
					this._WorkpaperDiagnosticsInfo = value;
					this.SendPropertyChanged("WorkpaperDiagnosticsInfo");
				}
			}
		}
		
			[Column(Storage="_WorkpaperOtherInfo", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string WorkpaperOtherInfo
		{
			get
			{
				return this._WorkpaperOtherInfo;
			}
			set
			{
				if ((this._WorkpaperOtherInfo != value))
				{
					this.SendPropertyChanging();
					this._WorkpaperOtherInfo = value;
					this.SendPropertyChanged("WorkpaperOtherInfo");
				}
			}
		}
		
			/// <summary>
			/// One-to-many link in which children match on KCWorkpaperGuid; IsForeignKey is absent,
			/// so the referencing key is held by WorkpaperContentType.
			/// </summary>
			[Association(Name="Workpaper_WorkpaperContentType", Storage="_WorkpaperContentTypes", ThisKey="KCWorkpaperGuid", OtherKey="KCWorkpaperGuid")]
		public EntitySet<WorkpaperContentType> WorkpaperContentTypes
		{
			get
			{
				return this._WorkpaperContentTypes;
			}
			set
			{
				// Assign replaces the contents of the existing set rather than the set object, so
				// the attach and detach callbacks wired in the constructor keep firing.
				this._WorkpaperContentTypes.Assign(value);
			}
		}
		
			/// <summary>
			/// IsForeignKey marks this side as the one holding the key: KCBinderGuid here refers to
			/// the binder's KCBinderGuid.
			/// </summary>
			[Association(Name="Binder_Workpaper", Storage="_Binder", ThisKey="KCBinderGuid", OtherKey="KCBinderGuid", IsForeignKey=true)]
		public Binder Binder
		{
			get
			{
				return this._Binder.Entity;
			}
			set
			{
				Binder previousValue = this._Binder.Entity;
				// The second test lets the first assignment through even when both values are
				// null. That marks the reference as assigned, and from then on the KCBinderGuid
				// setter throws.
				if (((previousValue != value) 
							|| (this._Binder.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove. If the removal calls back into
						// this setter with null, previousValue and value are then both null and
						// the reference is already assigned, so the nested call does nothing.
						this._Binder.Entity = null;
						previousValue.Workpapers.Remove(this);
					}
					this._Binder.Entity = value;
					if ((value != null))
					{
						value.Workpapers.Add(this);
						// The field is written directly, bypassing the KCBinderGuid setter, which
						// would throw now that the reference has a value. For example, assigning a
						// binder whose key is G makes KCBinderGuid return G.
						this._KCBinderGuid = value.KCBinderGuid;
					}
					else
					{
						// Setting null resets the key to Guid.Empty, but the reference stays
						// marked as assigned, so KCBinderGuid still cannot be written directly.
						this._KCBinderGuid = default(Guid);
					}
					// Changed is raised once, for Binder only, even though KCBinderGuid changed as
					// well.
					this.SendPropertyChanged("Binder");
				}
			}
		}

				public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// This method is virtual, so a subclass can hook every pending change; when there are no
		/// subscribers nothing is raised.
		/// </summary>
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
		/// Runs when a child is added to WorkpaperContentTypes. It reports this workpaper as
		/// changing, then points the child's Workpaper at this row; that setter copies this row's
		/// KCWorkpaperGuid into the child.
		/// </summary>
		private void attach_WorkpaperContentTypes(WorkpaperContentType entity)
		{
			this.SendPropertyChanging();
			entity.Workpaper = this;
		}

		/// <summary>
		/// Runs when a child leaves the set; clearing the child's Workpaper makes that setter reset
		/// the child's KCWorkpaperGuid to Guid.Empty.
		/// </summary>
		private void detach_WorkpaperContentTypes(WorkpaperContentType entity)
		{
			this.SendPropertyChanging();
			entity.Workpaper = null;
		}
	}
}
#pragma warning restore 1591
