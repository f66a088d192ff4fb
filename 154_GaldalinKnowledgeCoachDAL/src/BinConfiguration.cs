/*
 * Maps rows of dbo.BinConfiguration, keyed by ServerID, for LINQ to SQL. Every mapped column is
 * declared NOT NULL, and each property follows one setter pattern: an unchanged value is ignored;
 * otherwise the partial Changing hook runs, PropertyChanging fires, the field is stored,
 * PropertyChanged fires with the property's name and the Changed hook runs. These two events let a
 * DataContext learn of edits and keep the pre-change values for its update statement. No
 * association is declared here, so ActiveBinIntID is a plain integer with no entity reference kept
 * in step with it.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.BinConfiguration")]
	public partial class BinConfiguration : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// Reused for every changing notice, because the changing event is raised without a
		/// property name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backs the primary key column; as an int it starts at 0 until set or loaded.
		/// </summary>
		private int _ServerID;
		
		/// <summary>
		/// The mapping declares this non-nullable (CanBeNull=false), yet the field itself starts as
		/// null until a value is assigned.
		/// </summary>
		private string _ServerName;
		
		/// <summary>
		/// Kept as a string for a Char(1) column; nothing in this class limits it to one character,
		/// and only the declared DbType states the width.
		/// </summary>
		private string _SingleBinFlg;
		
		private string _DatabaseSizeIsLimitedFlg;
		
		private int _MaxDBSizeInMB;
		
		/// <summary>
		/// DateTime fields start at DateTime.MinValue, which lies below the range a SQL Server
		/// DateTime column accepts, so each must be set before a new row is submitted.
		/// </summary>
		private System.DateTime _LastUpdatedDtTm;
		
		/// <summary>
		/// Held as a bare id: no Bin reference or foreign key check is tied to it, unlike
		/// AdminBinder.BinIntID.
		/// </summary>
		private int _ActiveBinIntID;
		
		/// <summary>
		/// TinyInt maps to byte, giving a range of 0 to 255.
		/// </summary>
		private byte _BinCreationStatus;
		
		private System.DateTime _BinCreationStartTime;
		
		/// <summary>
		/// Plain int column; nothing in this class relates it to AlertThreshold or to
		/// MaxDBSizeInMB.
		/// </summary>
		private int _WarnThreshold;
		
		private int _AlertThreshold;
		
		/// <summary>
		/// Both timeout fields are bare ints, and the mapping gives them no unit.
		/// </summary>
		private int _BinCreationTimeOut;
		
		private int _BinderCreationTimeOut;
		
		private System.DateTime _LastReportedDate;

		#region Extensibility Method Definitions
		/// <summary>
		/// Partial hooks: any left without a body in another part of the class are removed along
		/// with their calls, so the setters pay nothing for them.
		/// </summary>
		partial void OnCreated();
		partial void OnServerIDChanging(int value);
		partial void OnServerIDChanged();
		partial void OnServerNameChanging(string value);
		partial void OnServerNameChanged();
		partial void OnSingleBinFlgChanging(string value);
		partial void OnSingleBinFlgChanged();
		partial void OnDatabaseSizeIsLimitedFlgChanging(string value);
		partial void OnDatabaseSizeIsLimitedFlgChanged();
		partial void OnMaxDBSizeInMBChanging(int value);
		partial void OnMaxDBSizeInMBChanged();
		partial void OnLastUpdatedDtTmChanging(System.DateTime value);
		partial void OnLastUpdatedDtTmChanged();
		partial void OnActiveBinIntIDChanging(int value);
		partial void OnActiveBinIntIDChanged();
		partial void OnBinCreationStatusChanging(byte value);
		partial void OnBinCreationStatusChanged();
		partial void OnBinCreationStartTimeChanging(System.DateTime value);
		partial void OnBinCreationStartTimeChanged();
		partial void OnWarnThresholdChanging(int value);
		partial void OnWarnThresholdChanged();
		partial void OnAlertThresholdChanging(int value);
		partial void OnAlertThresholdChanged();
		partial void OnBinCreationTimeOutChanging(int value);
		partial void OnBinCreationTimeOutChanged();
		partial void OnBinderCreationTimeOutChanging(int value);
		partial void OnBinderCreationTimeOutChanged();
		partial void OnLastReportedDateChanging(System.DateTime value);
		partial void OnLastReportedDateChanged();
		#endregion

		/// <summary>
		/// Only runs the OnCreated hook; every field keeps its type default (0, null or
		/// DateTime.MinValue) until it is set or loaded.
		/// </summary>
		public BinConfiguration()
		{
			OnCreated();
		}
		
		/// <summary>
		/// IsPrimaryKey makes this the row identity the DataContext tracks and puts in the WHERE
		/// clause of its updates and deletes.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ServerID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int ServerID
		{
			get
			{
				return this._ServerID;
			}
			set
			{
				if ((this._ServerID != value))
				{
					this.OnServerIDChanging(value);
					this.SendPropertyChanging();
					this._ServerID = value;
					this.SendPropertyChanged("ServerID");
					this.OnServerIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ServerName", DbType="VarChar(255) NOT NULL", CanBeNull=false)]
		public string ServerName
		{
			get
			{
				return this._ServerName;
			}
			set
			{
				// String != compares contents, so assigning an equal but separate string raises no
				// events and does not mark the row changed.
				if ((this._ServerName != value))
				{
					this.OnServerNameChanging(value);
					this.SendPropertyChanging();
					this._ServerName = value;
					this.SendPropertyChanged("ServerName");
					this.OnServerNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SingleBinFlg", DbType="Char(1) NOT NULL", CanBeNull=false)]
		public string SingleBinFlg
		{
			get
			{
				return this._SingleBinFlg;
			}
			set
			{
				if ((this._SingleBinFlg != value))
				{
					this.OnSingleBinFlgChanging(value);
					this.SendPropertyChanging();
					this._SingleBinFlg = value;
					this.SendPropertyChanged("SingleBinFlg");
					this.OnSingleBinFlgChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DatabaseSizeIsLimitedFlg", DbType="Char(1) NOT NULL", CanBeNull=false)]
		public string DatabaseSizeIsLimitedFlg
		{
			get
			{
				return this._DatabaseSizeIsLimitedFlg;
			}
			set
			{
				if ((this._DatabaseSizeIsLimitedFlg != value))
				{
					this.OnDatabaseSizeIsLimitedFlgChanging(value);
					this.SendPropertyChanging();
					this._DatabaseSizeIsLimitedFlg = value;
					this.SendPropertyChanged("DatabaseSizeIsLimitedFlg");
					this.OnDatabaseSizeIsLimitedFlgChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MaxDBSizeInMB", DbType="Int NOT NULL")]
		public int MaxDBSizeInMB
		{
			get
			{
				return this._MaxDBSizeInMB;
			}
			set
			{
				if ((this._MaxDBSizeInMB != value))
				{
					this.OnMaxDBSizeInMBChanging(value);
					this.SendPropertyChanging();
					this._MaxDBSizeInMB = value;
					this.SendPropertyChanged("MaxDBSizeInMB");
					this.OnMaxDBSizeInMBChanged();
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
		
		/// <summary>
		/// Setting this raises the usual events but touches no entity reference and runs no foreign
		/// key check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActiveBinIntID", DbType="Int NOT NULL")]
		public int ActiveBinIntID
		{
			get
			{
				return this._ActiveBinIntID;
			}
			set
			{
				if ((this._ActiveBinIntID != value))
				{
					this.OnActiveBinIntIDChanging(value);
					this.SendPropertyChanging();
					this._ActiveBinIntID = value;
					this.SendPropertyChanged("ActiveBinIntID");
					this.OnActiveBinIntIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BinCreationStatus", DbType="TinyInt NOT NULL")]
		public byte BinCreationStatus
		{
			get
			{
				return this._BinCreationStatus;
			}
			set
			{
				// Any byte from 0 to 255 is accepted; the setter does no range or meaning check.
				if ((this._BinCreationStatus != value))
				{
					this.OnBinCreationStatusChanging(value);
					this.SendPropertyChanging();
					this._BinCreationStatus = value;
					this.SendPropertyChanged("BinCreationStatus");
					this.OnBinCreationStatusChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BinCreationStartTime", DbType="DateTime NOT NULL")]
		public System.DateTime BinCreationStartTime
		{
			get
			{
				return this._BinCreationStartTime;
			}
			set
			{
				// DateTime != compares ticks only, so a value that differs just in Kind counts as
				// equal and is ignored.
				if ((this._BinCreationStartTime != value))
				{
					this.OnBinCreationStartTimeChanging(value);
					this.SendPropertyChanging();
					this._BinCreationStartTime = value;
					this.SendPropertyChanged("BinCreationStartTime");
					this.OnBinCreationStartTimeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WarnThreshold", DbType="Int NOT NULL")]
		public int WarnThreshold
		{
			get
			{
				return this._WarnThreshold;
			}
			set
			{
				if ((this._WarnThreshold != value))
				{
					this.OnWarnThresholdChanging(value);
					this.SendPropertyChanging();
					this._WarnThreshold = value;
					this.SendPropertyChanged("WarnThreshold");
					this.OnWarnThresholdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AlertThreshold", DbType="Int NOT NULL")]
		public int AlertThreshold
		{
			get
			{
				return this._AlertThreshold;
			}
			set
			{
				if ((this._AlertThreshold != value))
				{
					this.OnAlertThresholdChanging(value);
					this.SendPropertyChanging();
					this._AlertThreshold = value;
					this.SendPropertyChanged("AlertThreshold");
					this.OnAlertThresholdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BinCreationTimeOut", DbType="Int NOT NULL")]
		public int BinCreationTimeOut
		{
			get
			{
				return this._BinCreationTimeOut;
			}
			set
			{
				if ((this._BinCreationTimeOut != value))
				{
					this.OnBinCreationTimeOutChanging(value);
					this.SendPropertyChanging();
					this._BinCreationTimeOut = value;
					this.SendPropertyChanged("BinCreationTimeOut");
					this.OnBinCreationTimeOutChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BinderCreationTimeOut", DbType="Int NOT NULL")]
		public int BinderCreationTimeOut
		{
			get
			{
				return this._BinderCreationTimeOut;
			}
			set
			{
				if ((this._BinderCreationTimeOut != value))
				{
					this.OnBinderCreationTimeOutChanging(value);
					this.SendPropertyChanging();
					this._BinderCreationTimeOut = value;
					this.SendPropertyChanged("BinderCreationTimeOut");
					this.OnBinderCreationTimeOutChanged();
				}
			}
		}
		
		/// <summary>
		/// The same DateTime.MinValue rule as for LastUpdatedDtTm applies before a new row is
		/// submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastReportedDate", DbType="DateTime NOT NULL")]
		public System.DateTime LastReportedDate
		{
			get
			{
				return this._LastReportedDate;
			}
			set
			{
				if ((this._LastReportedDate != value))
				{
					this.OnLastReportedDateChanging(value);
					this.SendPropertyChanging();
					this._LastReportedDate = value;
					this.SendPropertyChanged("LastReportedDate");
					this.OnLastReportedDateChanged();
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Fires only when a setter sees a different value, so repeated writes of the same value
		/// never reach the tracker.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Handlers receive the names exactly as the setters pass them, such as "MaxDBSizeInMB", so
		/// renaming a property means changing its string too.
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
