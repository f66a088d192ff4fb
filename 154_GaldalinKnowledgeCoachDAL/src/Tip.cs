/*
 * Maps ContentLibrary.Tip rows for LINQ to SQL as a one-to-one companion of ContentItem. TipCID is
 * both this row's primary key and the foreign key that matches ContentItem.CID. Scalar setters
 * skip equal values, then call the hooks and raise PropertyChanging before and PropertyChanged
 * after the write. The ContentItem setter keeps the item's single Tip reference and this row's
 * TipCID consistent.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.Tip")]
	public partial class Tip : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared args with an empty property name, reused for every PropertyChanging raise.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _TipCID;
		
		private string _Name;
		
		private short _TipCategory;
		
		private string _Source;
		
		private string _ItemXML;
		
		/// <summary>
		/// A single reference rather than a set: each ContentItem points back through its own Tip
		/// property.
		/// </summary>
		private EntityRef<ContentItem> _ContentItem;
    #region Extensibility Method Definitions
    partial void OnCreated();
    partial void OnTipCIDChanging(System.Guid value);
    partial void OnTipCIDChanged();
    partial void OnNameChanging(string value);
    partial void OnNameChanged();
    partial void OnTipCategoryChanging(short value);
    partial void OnTipCategoryChanged();
    partial void OnSourceChanging(string value);
    partial void OnSourceChanged();
    partial void OnItemXMLChanging(string value);
    partial void OnItemXMLChanged();
    #endregion
		public Tip()
		{
			this._ContentItem = default(EntityRef<ContentItem>);
			OnCreated();
		}
		
		/// <summary>
		/// Primary key that doubles as the foreign key to ContentItem.CID, so at most one Tip row
		/// exists per item.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipCID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid TipCID
		{
			get
			{
				return this._TipCID;
			}
			set
			{
				if ((this._TipCID != value))
				{
					// Once ContentItem is loaded or assigned, TipCID follows that item. A direct
					// change throws ForeignKeyReferenceAlreadyHasValueException.
					if (this._ContentItem.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnTipCIDChanging(value);
					this.SendPropertyChanging();
					this._TipCID = value;
					this.SendPropertyChanged("TipCID");
					this.OnTipCIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Up to 1024 characters, NOT NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(1024) NOT NULL", CanBeNull=false)]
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
		
		/// <summary>
		/// SmallInt column, held as short.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipCategory", DbType="SmallInt NOT NULL")]
		public short TipCategory
		{
			get
			{
				return this._TipCategory;
			}
			set
			{
				if ((this._TipCategory != value))
				{
					this.OnTipCategoryChanging(value);
					this.SendPropertyChanging();
					this._TipCategory = value;
					this.SendPropertyChanged("TipCategory");
					this.OnTipCategoryChanged();
				}
			}
		}
		
		/// <summary>
		/// Up to 1024 characters, NOT NULL, like Name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Source", DbType="NVarChar(1024) NOT NULL", CanBeNull=false)]
		public string Source
		{
			get
			{
				return this._Source;
			}
			set
			{
				if ((this._Source != value))
				{
					this.OnSourceChanging(value);
					this.SendPropertyChanging();
					this._Source = value;
					this.SendPropertyChanged("Source");
					this.OnSourceChanged();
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_Tip", Storage="_ContentItem", ThisKey="TipCID", OtherKey="CID", IsForeignKey=true)]
		public ContentItem ContentItem
		{
			get
			{
				return this._ContentItem.Entity;
			}
			set
			{
				// Reading Entity can trigger the deferred load of the current item before the
				// comparison.
				ContentItem previousValue = this._ContentItem.Entity;
				if (((previousValue != value) 
							|| (this._ContentItem.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ContentItem.Entity = null;
						// The old item's Tip is cleared directly. The reference was emptied first,
						// so if that item's Tip setter assigns null back here, the nested call
						// sees null over null and returns.
						previousValue.Tip = null;
					}
					this._ContentItem.Entity = value;
					if ((value != null))
					{
						// The item's Tip now points here, and its CID becomes this row's key: an
						// item with CID C sets TipCID to C.
						value.Tip = this;
						this._TipCID = value.CID;
					}
					else
					{
						// Removing the item resets the primary key to the Guid default, so the row
						// no longer carries the old item's CID.
						this._TipCID = default(System.Guid);
					}
					this.SendPropertyChanged("ContentItem");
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
