/*
 * Maps one row of the ContentLibrary.OtherContent table for LINQ to SQL and tracks edits to it.
 * Each mapped property writes its private field only when the new value differs. It raises
 * PropertyChanging before the write and PropertyChanged with the property name after it, so a
 * change tracker sees the old state first. OtherContentCID is both the primary key and the foreign
 * key to a ContentItem's CID, which makes a one-to-one link. The ContentItem property keeps that
 * link consistent on both objects, and once the link is loaded or assigned, the key can only
 * change through it.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System;
	using System.ComponentModel;
	using System.Linq.Expressions;
	using Galdalin.KnowledgeCoach.Interface;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.OtherContent")]
	public class OtherContent : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared by all instances: every PropertyChanging is raised with this one empty-name
		/// argument, so listeners learn the object is about to change but not which property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _OtherContentCID;
		
		private string _RefTag;
		
		private string _ParentRefTag;
		
		private short _ContentTypeID;
		
		private string _Description;
		
		private string _HideConditionExpression;
		
		private string _ListExpression;
		
		private int _ListType;
		
		private int _InternalID;
		
		private string _TipExpression;
		
		private string _KeepAnswer;
		
		private string _KeepComment;
		
		private string _RuleInfoExpression;
		
		private string _ShowAnsChangeNotification;
		
		private string _ItemXML;

		private System.Char _CustomizeAnswer;
		
		private EntityRef<ContentItem> _ContentItem;

		public OtherContent()
		{
			// Starts with nothing loaded or assigned, so OtherContentCID can still be set directly
			// until a ContentItem is attached.
			this._ContentItem = default(EntityRef<ContentItem>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OtherContentCID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid OtherContentCID
		{
			get
			{
				return this._OtherContentCID;
			}
			set
			{
				// An equal key skips the whole body, so re-setting the current value neither
				// throws nor raises events.
				if ((this._OtherContentCID != value))
				{
					// With a ContentItem loaded or assigned, the key is copied from that item's
					// CID, so a direct change would let the two disagree; it throws instead, and
					// the caller must reassign ContentItem.
					if (this._ContentItem.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					// The changing notification must come before the write so a listener can still
					// read the old value.
					this.SendPropertyChanging();
					this._OtherContentCID = value;
					this.SendPropertyChanged("OtherContentCID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RefTag", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string RefTag
		{
			get
			{
				return this._RefTag;
			}
			set
			{
				// String != compares text, so assigning an equal string raises no events; no
				// length or null check happens here, since the DbType only records the column's
				// limits.
				if ((this._RefTag != value))
				{
					this.SendPropertyChanging();
					this._RefTag = value;
					this.SendPropertyChanged("RefTag");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentRefTag", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string ParentRefTag
		{
			get
			{
				return this._ParentRefTag;
			}
			set
			{
				if ((this._ParentRefTag != value))
				{
					this.SendPropertyChanging();
					this._ParentRefTag = value;
					this.SendPropertyChanged("ParentRefTag");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContentTypeID", DbType="SmallInt NOT NULL")]
		public short ContentTypeID
		{
			get
			{
				return this._ContentTypeID;
			}
			set
			{
				if ((this._ContentTypeID != value))
				{
					this.SendPropertyChanging();
					this._ContentTypeID = value;
					this.SendPropertyChanged("ContentTypeID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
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
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HideConditionExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string HideConditionExpression
		{
			get
			{
				return this._HideConditionExpression;
			}
			set
			{
				if ((this._HideConditionExpression != value))
				{
					this.SendPropertyChanging();
					this._HideConditionExpression = value;
					this.SendPropertyChanged("HideConditionExpression");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ListExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string ListExpression
		{
			get
			{
				return this._ListExpression;
			}
			set
			{
				if ((this._ListExpression != value))
				{
					this.SendPropertyChanging();
					this._ListExpression = value;
					this.SendPropertyChanged("ListExpression");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ListType", DbType="Int NOT NULL")]
		public int ListType
		{
			get
			{
				return this._ListType;
			}
			set
			{
				if ((this._ListType != value))
				{
					this.SendPropertyChanging();
					this._ListType = value;
					this.SendPropertyChanged("ListType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InternalID", DbType="Int NOT NULL")]
		public int InternalID
		{
			get
			{
				return this._InternalID;
			}
			set
			{
				if ((this._InternalID != value))
				{
					this.SendPropertyChanging();
					this._InternalID = value;
					this.SendPropertyChanged("InternalID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TipExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string TipExpression
		{
			get
			{
				return this._TipExpression;
			}
			set
			{
				if ((this._TipExpression != value))
				{
					this.SendPropertyChanging();
					this._TipExpression = value;
					this.SendPropertyChanged("TipExpression");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KeepAnswer", DbType="NVarChar(16) NOT NULL", CanBeNull=false)]
		public string KeepAnswer
		{
			get
			{
				return this._KeepAnswer;
			}
			set
			{
				if ((this._KeepAnswer != value))
				{
					this.SendPropertyChanging();
					this._KeepAnswer = value;
					this.SendPropertyChanged("KeepAnswer");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_KeepComment", DbType="NVarChar(16) NOT NULL", CanBeNull=false)]
		public string KeepComment
		{
			get
			{
				return this._KeepComment;
			}
			set
			{
				if ((this._KeepComment != value))
				{
					this.SendPropertyChanging();
					this._KeepComment = value;
					this.SendPropertyChanged("KeepComment");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RuleInfoExpression", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string RuleInfoExpression
		{
			get
			{
				return this._RuleInfoExpression;
			}
			set
			{
				if ((this._RuleInfoExpression != value))
				{
					this.SendPropertyChanging();
					this._RuleInfoExpression = value;
					this.SendPropertyChanged("RuleInfoExpression");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ShowAnsChangeNotification", DbType="NVarChar(16) NOT NULL", CanBeNull=false)]
		public string ShowAnsChangeNotification
		{
			get
			{
				return this._ShowAnsChangeNotification;
			}
			set
			{
				if ((this._ShowAnsChangeNotification != value))
				{
					this.SendPropertyChanging();
					this._ShowAnsChangeNotification = value;
					this.SendPropertyChanged("ShowAnsChangeNotification");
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
					this.SendPropertyChanging();
					this._ItemXML = value;
					this.SendPropertyChanged("ItemXML");
				}
			}
		}
		
		/// <summary>
		/// A single char stored in an NVarChar(1) column; comparison is by character code, so 'y'
		/// and 'Y' count as different values.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CustomizeAnswer", DbType="NVarChar(1) NOT NULL")]
		public System.Char CustomizeAnswer
		{
			get
			{
				return this._CustomizeAnswer;
			}
			set
			{
				if ((this._CustomizeAnswer != value))
				{
					this.SendPropertyChanging();
					this._CustomizeAnswer = value;
					this.SendPropertyChanged("CustomizeAnswer");
				}
			}
		}
		
		/// <summary>
		/// Links this row to its ContentItem by matching OtherContentCID to CID; IsForeignKey marks
		/// this side as the one holding the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_OtherContent", Storage="_ContentItem", ThisKey="OtherContentCID", OtherKey="CID", IsForeignKey=true)]
		public ContentItem ContentItem
		{
			get
			{
				return this._ContentItem.Entity;
			}
			set
			{
				ContentItem previousValue = this._ContentItem.Entity;
				// The body also runs when the values match but nothing was ever loaded or
				// assigned: assigning null to a new object, whose reference reads as null, still
				// marks the reference assigned and resets the key to Guid.Empty.
				if (((previousValue != value) 
							|| (this._ContentItem.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old ContentItem drops its
						// OtherContent, so this side is already detached when that object updates
						// its own side.
						this._ContentItem.Entity = null;
						previousValue.OtherContent = null;
					}
					this._ContentItem.Entity = value;
					if ((value != null))
					{
						value.OtherContent = this;
						// Written to the field, not the property, because the reference now holds
						// an assigned value and the property setter would throw.
						this._OtherContentCID = value.CID;
					}
					else
					{
						// Unlinking leaves the key as Guid.Empty rather than the old CID.
						this._OtherContentCID = default(System.Guid);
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
		
		/// <summary>
		/// Allocates fresh arguments each call because, unlike the changing event, each
		/// notification names the property that changed.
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
