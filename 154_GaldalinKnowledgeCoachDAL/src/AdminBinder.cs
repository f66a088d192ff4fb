/*
 * Maps rows of dbo.Binder for LINQ to SQL. Each instance holds one binder's Guid key, the integer
 * id of its owning bin, two timestamps and a link to the matching Bin entity. Every column setter
 * follows the same order: it skips an unchanged value, runs the partial Changing hook, raises
 * PropertyChanging, stores the field, raises PropertyChanged and then runs the Changed hook. That
 * order lets a tracking DataContext copy original values before they are overwritten. The Bin
 * property and BinIntID share state: once a Bin is loaded or assigned, the key can only move
 * through Bin, which also updates that Bin's Binder collection.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Binder")]
	public partial class AdminBinder : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance serves every changing notice, because the changing event here never
		/// names the property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _KCBinderGuid;
		
		private int _BinIntID;
		
		private System.DateTime _CreatedDtTm;
		
		private System.DateTime _LastUpdatedDtTm;
		
		/// <summary>
		/// Holds the loaded or assigned Bin; its HasLoadedOrAssignedValue flag is what locks
		/// BinIntID against direct writes.
		/// </summary>
		private EntityRef<Bin> _Bin;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnKCBinderGuidChanging(System.Guid value);
		partial void OnKCBinderGuidChanged();
		partial void OnBinIntIDChanging(int value);
		partial void OnBinIntIDChanged();
		partial void OnCreatedDtTmChanging(System.DateTime value);
		partial void OnCreatedDtTmChanged();
		partial void OnLastUpdatedDtTmChanging(System.DateTime value);
		partial void OnLastUpdatedDtTmChanged();
		#endregion

		public AdminBinder()
		{
			this._Bin = default(EntityRef<Bin>);
			OnCreated();
		}
		
		/// <summary>
		/// Primary key of dbo.Binder, used by the DataContext as this entity's identity.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KCBinderGuid", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid KCBinderGuid
		{
			get
			{
				return this._KCBinderGuid;
			}
			set
			{
				if ((this._KCBinderGuid != value))
				{
					this.OnKCBinderGuidChanging(value);
					this.SendPropertyChanging();
					this._KCBinderGuid = value;
					this.SendPropertyChanged("KCBinderGuid");
					this.OnKCBinderGuidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BinIntID", DbType="Int NOT NULL")]
		public int BinIntID
		{
			get
			{
				return this._BinIntID;
			}
			set
			{
				if ((this._BinIntID != value))
				{
					// Once Bin has been loaded or set, writing the id directly could make the two
					// disagree, so the write throws instead; change Bin instead.
					if (this._Bin.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnBinIntIDChanging(value);
					this.SendPropertyChanging();
					this._BinIntID = value;
					this.SendPropertyChanged("BinIntID");
					this.OnBinIntIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedDtTm", DbType="DateTime NOT NULL")]
		public System.DateTime CreatedDtTm
		{
			get
			{
				return this._CreatedDtTm;
			}
			set
			{
				if ((this._CreatedDtTm != value))
				{
					this.OnCreatedDtTmChanging(value);
					this.SendPropertyChanging();
					this._CreatedDtTm = value;
					this.SendPropertyChanged("CreatedDtTm");
					this.OnCreatedDtTmChanged();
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
					this.OnLastUpdatedDtTmChanging(value);
					this.SendPropertyChanging();
					this._LastUpdatedDtTm = value;
					this.SendPropertyChanged("LastUpdatedDtTm");
					this.OnLastUpdatedDtTmChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Bin_AdminBinder", Storage="_Bin", ThisKey="BinIntID", OtherKey="BinIntID", IsForeignKey=true)]
		public Bin Bin
		{
			get
			{
				return this._Bin.Entity;
			}
			set
			{
				Bin previousValue = this._Bin.Entity;
				if (((previousValue != value) 
							|| (this._Bin.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The old link is cleared before the old Bin's Binder collection drops
						// this entity, so during that call this object no longer points at it.
						this._Bin.Entity = null;
						previousValue.Binder.Remove(this);
					}
					this._Bin.Entity = value;
					if ((value != null))
					{
						value.Binder.Add(this);
						// Written to the field, not the BinIntID property, because the reference
						// now counts as assigned and the property would throw; a Bin whose
						// BinIntID is 7 leaves this at 7.
						this._BinIntID = value.BinIntID;
					}
					else
					{
						// Clearing Bin resets the key to 0, and no BinIntID notice is raised, only
						// the one for Bin.
						this._BinIntID = default(int);
					}
					this.SendPropertyChanged("Bin");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raised before any field is overwritten, so a listener such as a tracking DataContext can
		/// copy the old value first.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event this one carries the property name, so new args are built on
		/// each call.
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
