/*
 * Maps a Binder row of the BinderData.Binder table for LINQ to SQL, with a one-to-many link to
 * Workpaper rows joined on KCBinderGuid. Each scalar setter raises PropertyChanging before writing
 * its field and PropertyChanged after, so a change tracker can capture the old state first. Adding
 * or removing items in Workpapers runs the attach and detach callbacks, which set or clear each
 * Workpaper's Binder back-reference.
 */
namespace Galdalin.KnowledgeCoach.DAL 

{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="BinderData.Binder")]
	public class Binder : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name serves every changing event, so
		/// listeners learn only that the object is about to change, not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _KCBinderGuid;

		private System.Guid _PrimaryTitleVersionID;
		
		private System.DateTime _LastUpdatedDtTm;
		
		private EntitySet<Workpaper> _Workpapers;

		public Binder()
		{
			// Passing the callbacks here makes every add or remove on the set update the
			// Workpaper's back-reference.
			this._Workpapers = new EntitySet<Workpaper>(new Action<Workpaper>(this.attach_Workpapers), new Action<Workpaper>(this.detach_Workpapers));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KCBinderGuid", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid KCBinderGuid
		{
			get
			{
				return this._KCBinderGuid;
			}
			set
			{
				// Assigning an equal value returns early, so no events fire.
				if ((this._KCBinderGuid != value))
				{
					this.SendPropertyChanging();
					this._KCBinderGuid = value;
					this.SendPropertyChanged("KCBinderGuid");
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PrimaryTitleVersionID", DbType="UniqueIdentifier NOT NULL")]
        public System.Guid PrimaryTitleVersionID
		{
			get
			{
				return this._PrimaryTitleVersionID;
			}
			set
			{
				if ((this._PrimaryTitleVersionID != value))
				{
					this.SendPropertyChanging();
					this._PrimaryTitleVersionID = value;
					this.SendPropertyChanged("PrimaryTitleVersionID");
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

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="Binder_Workpaper", Storage="_Workpapers", ThisKey="KCBinderGuid", OtherKey="KCBinderGuid")]
		public EntitySet<Workpaper> Workpapers
		{
			get
			{
				return this._Workpapers;
			}
			set
			{
				// Assign reuses the existing set object rather than swapping it out, so the attach
				// and detach callbacks stay wired.
				this._Workpapers.Assign(value);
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

		private void attach_Workpapers(Workpaper entity)
		{
			this.SendPropertyChanging();
			// The link is set from the binder side when a workpaper joins the set.
			entity.Binder = this;
		}
		
		private void detach_Workpapers(Workpaper entity)
		{
			this.SendPropertyChanging();
			// Null clears the back-reference when the workpaper leaves the set.
			entity.Binder = null;
		}
	}
}
#pragma warning restore 1591
