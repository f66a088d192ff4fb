/*
 * Maps the dbo.DatabaseVersion table, keyed by the small-integer VersionID, to an entity that
 * reports each real change to its two columns. Each setter compares first, raises PropertyChanging
 * before storing the new value, and raises PropertyChanged with the property name after, so a
 * DataContext tracking the entity can capture the old value before it is overwritten.
 */
using System;
using System.ComponentModel;

namespace Galdalin.KnowledgeCoach.DAL
{
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.DatabaseVersion")]
	public class DatabaseVersion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging raise, so
		/// no allocation happens per change; listeners cannot tell from it which property is about
		/// to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private short _VersionID;
		private string _VersionName;
		public DatabaseVersion()
		{
		}
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VersionID", DbType="SmallInt NOT NULL", IsPrimaryKey=true)]
		public short VersionID
		{
			get
			{
				return this._VersionID;
			}
			set
			{
				if ((this._VersionID != value))
				{
					this.SendPropertyChanging();
					this._VersionID = value;
					this.SendPropertyChanged("VersionID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_VersionName", DbType="VarChar(64) NOT NULL", CanBeNull=false)]
		public string VersionName
		{
			get
			{
				return this._VersionName;
			}
			set
			{
				// String != compares by value, so assigning an equal string raises neither event.
				if ((this._VersionName != value))
				{
					this.SendPropertyChanging();
					this._VersionName = value;
					this.SendPropertyChanged("VersionName");
				}
			}
		}
		/// <summary>
		/// Notifies subscribers that the value of the specified property is about to change.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		/// <summary>
		/// Notifies subscribers that the value of the specified property has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(string propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
