/*
 * Maps a row of ContentLibrary.ProgramSubStep, a child of ProgramStep whose own key is shared with
 * a ContentItem. ProgramSubStepCID is both the primary key and the foreign key to ContentItem.CID,
 * while ProgramStepCID is an ordinary foreign key to the parent step. Scalar setters use the same
 * sequence (skip if equal, hook, PropertyChanging, store, PropertyChanged, hook), and each key can
 * be set directly only while its matching reference is empty. The two child EntitySets point their
 * members back at this substep through attach and detach callbacks, and the two reference setters
 * copy the referenced key into this row.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.ProgramSubStep")]
	public partial class ProgramSubStep : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared arguments with no property name, used for every PropertyChanging raise on this
		/// type.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Foreign key to ProgramStep.ProgramStepCID. It is not part of this row's primary key, so
		/// many substeps can carry the same value.
		/// </summary>
		private System.Guid _ProgramStepCID;
		
		/// <summary>
		/// Primary key, also matched against ContentItem.CID in the ContentItem association.
		/// </summary>
		private System.Guid _ProgramSubStepCID;
		
		private string _RefTag;
		
		private string _ParentStepRefTag;
		
		private string _Description;
		
		private decimal _Sequence;
		
		private System.DateTime _DateCreated;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _DateModified;
		
		private System.Guid _ModifiedBy;
		
		private bool _Deleted;
		
		private string _ItemXML;
		
		private string _RuleInfoExpression;
		
		private string _TipExpression;
		
		/// <summary>
		/// Children matched on ProgramSubStepCID. Both sets are created in the constructor with
		/// callbacks that set each child's ProgramSubStep reference.
		/// </summary>
		private EntitySet<AuditAreaProgramSubStep> _AuditAreaProgramSubSteps;
		
		private EntitySet<SubStepAssertion> _SubStepAssertions;
		
		private EntityRef<ProgramStep> _ProgramStep;
		
		/// <summary>
		/// The ContentItem sharing this row's key. It is filled by loading or by the ContentItem
		/// setter.
		/// </summary>
		private EntityRef<ContentItem> _ContentItem;
		
		#region Extensibility Method Declarations
		/// <summary>
		/// Optional hooks. When no other part of this partial class implements one, the calls to it
		/// in the setters do nothing.
		/// </summary>
		partial void OnCreated();
		partial void OnProgramStepCIDChanging(System.Guid value);
		partial void OnProgramStepCIDChanged();
		partial void OnProgramSubStepCIDChanging(System.Guid value);
		partial void OnProgramSubStepCIDChanged();
		partial void OnRefTagChanging(string value);
		partial void OnRefTagChanged();
		partial void OnParentStepRefTagChanging(string value);
		partial void OnParentStepRefTagChanged();
		partial void OnDescriptionChanging(string value);
		partial void OnDescriptionChanged();
		partial void OnSequenceChanging(decimal value);
		partial void OnSequenceChanged();
		partial void OnDateCreatedChanging(System.DateTime value);
		partial void OnDateCreatedChanged();
		partial void OnCreatedByChanging(System.Guid value);
		partial void OnCreatedByChanged();
		partial void OnDateModifiedChanging(System.DateTime value);
		partial void OnDateModifiedChanged();
		partial void OnModifiedByChanging(System.Guid value);
		partial void OnModifiedByChanged();
		partial void OnDeletedChanging(bool value);
		partial void OnDeletedChanged();
		partial void OnItemXMLChanging(string value);
		partial void OnItemXMLChanged();
		partial void OnRuleInfoExpressionChanging(string value);
		partial void OnRuleInfoExpressionChanged();
		partial void OnTipExpressionChanging(string value);
		partial void OnTipExpressionChanged();
		#endregion
				
		/// <summary>
		/// Sets up both child sets with their callbacks and leaves both references empty. Until a
		/// reference is loaded or assigned, ProgramStepCID and ProgramSubStepCID may still be set
		/// directly.
		/// </summary>
		public ProgramSubStep()
		{
			this._AuditAreaProgramSubSteps = new EntitySet<AuditAreaProgramSubStep>(new Action<AuditAreaProgramSubStep>(this.attach_AuditAreaProgramSubSteps), new Action<AuditAreaProgramSubStep>(this.detach_AuditAreaProgramSubSteps));
			this._SubStepAssertions = new EntitySet<SubStepAssertion>(new Action<SubStepAssertion>(this.attach_SubStepAssertions), new Action<SubStepAssertion>(this.detach_SubStepAssertions));
			this._ProgramStep = default(EntityRef<ProgramStep>);
			this._ContentItem = default(EntityRef<ContentItem>);
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramStepCID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ProgramStepCID
		{
			get
			{
				return this._ProgramStepCID;
			}
			set
			{
				if ((this._ProgramStepCID != value))
				{
					// Once the parent step is loaded or assigned, the key must change through the
					// ProgramStep property. Setting it here throws
					// ForeignKeyReferenceAlreadyHasValueException.
					if (this._ProgramStep.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnProgramStepCIDChanging(value);
					this.SendPropertyChanging();
					this._ProgramStepCID = value;
					this.SendPropertyChanged("ProgramStepCID");
					this.OnProgramStepCIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramSubStepCID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ProgramSubStepCID
		{
			get
			{
				return this._ProgramSubStepCID;
			}
			set
			{
				if ((this._ProgramSubStepCID != value))
				{
					// Same guard for the primary key against the ContentItem reference. Assigning
					// ContentItem is the way to change this key once that reference is set.
					if (this._ContentItem.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnProgramSubStepCIDChanging(value);
					this.SendPropertyChanging();
					this._ProgramSubStepCID = value;
					this.SendPropertyChanged("ProgramSubStepCID");
					this.OnProgramSubStepCIDChanged();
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
				if ((this._RefTag != value))
				{
					this.OnRefTagChanging(value);
					this.SendPropertyChanging();
					this._RefTag = value;
					this.SendPropertyChanged("RefTag");
					this.OnRefTagChanged();
				}
			}
		}
		
		/// <summary>
		/// NVarChar(1024) and NOT NULL, four times the 256 characters allowed for RefTag. Nothing
		/// in this class checks it against the parent ProgramStep's RefTag.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParentStepRefTag", DbType="NVarChar(1024) NOT NULL", CanBeNull=false)]
		public string ParentStepRefTag
		{
			get
			{
				return this._ParentStepRefTag;
			}
			set
			{
				if ((this._ParentStepRefTag != value))
				{
					this.OnParentStepRefTagChanging(value);
					this.SendPropertyChanging();
					this._ParentStepRefTag = value;
					this.SendPropertyChanged("ParentStepRefTag");
					this.OnParentStepRefTagChanged();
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
					this.OnDescriptionChanging(value);
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
					this.OnDescriptionChanged();
				}
			}
		}
		
		/// <summary>
		/// Decimal(28,22): up to 6 digits before the point and 22 after, so magnitudes of 1,000,000
		/// or more do not fit.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sequence", DbType="Decimal(28,22) NOT NULL")]
		public decimal Sequence
		{
			get
			{
				return this._Sequence;
			}
			set
			{
				if ((this._Sequence != value))
				{
					this.OnSequenceChanging(value);
					this.SendPropertyChanging();
					this._Sequence = value;
					this.SendPropertyChanged("Sequence");
					this.OnSequenceChanged();
				}
			}
		}
		
		/// <summary>
		/// This and the next three audit columns are NOT NULL and are never filled by this class. A
		/// DateCreated left at default(DateTime) lies below the smallest SQL DateTime value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateCreated", DbType="DateTime NOT NULL")]
		public System.DateTime DateCreated
		{
			get
			{
				return this._DateCreated;
			}
			set
			{
				if ((this._DateCreated != value))
				{
					this.OnDateCreatedChanging(value);
					this.SendPropertyChanging();
					this._DateCreated = value;
					this.SendPropertyChanged("DateCreated");
					this.OnDateCreatedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreatedBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CreatedBy
		{
			get
			{
				return this._CreatedBy;
			}
			set
			{
				if ((this._CreatedBy != value))
				{
					this.OnCreatedByChanging(value);
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
					this.OnCreatedByChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateModified", DbType="DateTime NOT NULL")]
		public System.DateTime DateModified
		{
			get
			{
				return this._DateModified;
			}
			set
			{
				if ((this._DateModified != value))
				{
					this.OnDateModifiedChanging(value);
					this.SendPropertyChanging();
					this._DateModified = value;
					this.SendPropertyChanged("DateModified");
					this.OnDateModifiedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ModifiedBy", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ModifiedBy
		{
			get
			{
				return this._ModifiedBy;
			}
			set
			{
				if ((this._ModifiedBy != value))
				{
					this.OnModifiedByChanging(value);
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
					this.OnModifiedByChanged();
				}
			}
		}
		
		/// <summary>
		/// Changing this flag only updates the column. The associations in this class do not
		/// consult it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Deleted", DbType="Bit NOT NULL")]
		public bool Deleted
		{
			get
			{
				return this._Deleted;
			}
			set
			{
				if ((this._Deleted != value))
				{
					this.OnDeletedChanging(value);
					this.SendPropertyChanging();
					this._Deleted = value;
					this.SendPropertyChanged("Deleted");
					this.OnDeletedChanged();
				}
			}
		}
		
		/// <summary>
		/// This column and the two after it are NOT NULL with no length limit. They are held as
		/// plain strings without parsing.
		/// </summary>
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
					this.OnRuleInfoExpressionChanging(value);
					this.SendPropertyChanging();
					this._RuleInfoExpression = value;
					this.SendPropertyChanged("RuleInfoExpression");
					this.OnRuleInfoExpressionChanged();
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
					this.OnTipExpressionChanging(value);
					this.SendPropertyChanging();
					this._TipExpression = value;
					this.SendPropertyChanged("TipExpression");
					this.OnTipExpressionChanged();
				}
			}
		}
		
		/// <summary>
		/// Assign replaces the set's contents in place, so removed items pass through
		/// detach_AuditAreaProgramSubSteps and added ones through attach_AuditAreaProgramSubSteps.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProgramSubStep_AuditAreaProgramSubStep", Storage="_AuditAreaProgramSubSteps", ThisKey="ProgramSubStepCID", OtherKey="ProgramSubStepCID")]
		public EntitySet<AuditAreaProgramSubStep> AuditAreaProgramSubSteps
		{
			get
			{
				return this._AuditAreaProgramSubSteps;
			}
			set
			{
				this._AuditAreaProgramSubSteps.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProgramSubStep_SubStepAssertion", Storage="_SubStepAssertions", ThisKey="ProgramSubStepCID", OtherKey="ProgramSubStepCID")]
		public EntitySet<SubStepAssertion> SubStepAssertions
		{
			get
			{
				return this._SubStepAssertions;
			}
			set
			{
				this._SubStepAssertions.Assign(value);
			}
		}
		
		/// <summary>
		/// Counterpart of ProgramStep.ProgramSubSteps. Moving from step A to step B removes this
		/// substep from A.ProgramSubSteps; A's detach callback sets this property to null, which
		/// does nothing because the reference is already cleared. It then adds the substep to B's
		/// set; B's attach callback reassigns B, which also does nothing. Finally it copies
		/// B.ProgramStepCID into this row.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProgramStep_ProgramSubStep", Storage="_ProgramStep", ThisKey="ProgramStepCID", OtherKey="ProgramStepCID", IsForeignKey=true)]
		public ProgramStep ProgramStep
		{
			get
			{
				return this._ProgramStep.Entity;
			}
			set
			{
				ProgramStep previousValue = this._ProgramStep.Entity;
				if (((previousValue != value) 
							|| (this._ProgramStep.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ProgramStep.Entity = null;
						previousValue.ProgramSubSteps.Remove(this);
					}
					this._ProgramStep.Entity = value;
					if ((value != null))
					{
						value.ProgramSubSteps.Add(this);
						// Field write rather than the property, because the ProgramStepCID setter
						// would throw with the reference set. Only the ProgramStep event fires.
						this._ProgramStepCID = value.ProgramStepCID;
					}
					else
					{
						// With no parent, ProgramStepCID becomes default(Guid).
						this._ProgramStepCID = default(System.Guid);
					}
					this.SendPropertyChanged("ProgramStep");
				}
			}
		}
		
		/// <summary>
		/// One-to-one link in which the primary key ProgramSubStepCID doubles as the foreign key to
		/// ContentItem.CID, so assigning an item overwrites the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_ProgramSubStep", Storage="_ContentItem", ThisKey="ProgramSubStepCID", OtherKey="CID", IsForeignKey=true)]
		public ContentItem ContentItem
		{
			get
			{
				return this._ContentItem.Entity;
			}
			set
			{
				ContentItem previousValue = this._ContentItem.Entity;
				if (((previousValue != value) 
							|| (this._ContentItem.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Cleared before the old item is told, so a call back into this setter
						// with null finds nothing to unlink and returns.
						this._ContentItem.Entity = null;
						previousValue.ProgramSubStep = null;
					}
					this._ContentItem.Entity = value;
					if ((value != null))
					{
						value.ProgramSubStep = this;
						// An item with CID G makes ProgramSubStepCID equal G. The write bypasses
						// the property setter, so no ProgramSubStepCID hooks or event fire.
						this._ProgramSubStepCID = value.CID;
					}
					else
					{
						// Detaching resets the primary key to default(Guid) rather than keeping
						// the old item's CID.
						this._ProgramSubStepCID = default(System.Guid);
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
		/// Builds new arguments naming the property on every call. The changing event reuses the
		/// shared empty-name instance.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Raises PropertyChanging on this substep, then points the new AuditAreaProgramSubStep at
		/// it through the child's ProgramSubStep reference.
		/// </summary>
		private void attach_AuditAreaProgramSubSteps(AuditAreaProgramSubStep entity)
		{
			this.SendPropertyChanging();
			entity.ProgramSubStep = this;
		}
		
		/// <summary>
		/// Clears the child's ProgramSubStep reference when it leaves the set.
		/// </summary>
		private void detach_AuditAreaProgramSubSteps(AuditAreaProgramSubStep entity)
		{
			this.SendPropertyChanging();
			entity.ProgramSubStep = null;
		}
		
		/// <summary>
		/// Points a SubStepAssertion joining the set at this substep, after raising
		/// PropertyChanging here.
		/// </summary>
		private void attach_SubStepAssertions(SubStepAssertion entity)
		{
			this.SendPropertyChanging();
			entity.ProgramSubStep = this;
		}
		
		/// <summary>
		/// Clears the SubStepAssertion's ProgramSubStep reference when it leaves the set.
		/// </summary>
		private void detach_SubStepAssertions(SubStepAssertion entity)
		{
			this.SendPropertyChanging();
			entity.ProgramSubStep = null;
		}
	}
}
