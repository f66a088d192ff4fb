/*
 * Maps one row of the ContentLibrary.ProgramStep table to an object that LINQ to SQL can track and
 * save. Every scalar setter runs the same steps: it returns at once if the value is unchanged,
 * otherwise it calls the partial OnXChanging hook, raises PropertyChanging, stores the value,
 * raises PropertyChanged and calls the OnXChanged hook. The row's primary key is also its foreign
 * key to a ContentItem, so the ContentItem setter rewrites the key. Three child collections are
 * EntitySets whose attach and detach callbacks set each child's ProgramStep reference, so a link
 * made from either end reaches both.
 */
namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.ProgramStep")]
	public partial class ProgramStep : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is passed on every PropertyChanging
		/// raise. Listeners therefore learn that something on this object is about to change, but
		/// not which property; only PropertyChanged carries the name.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ProgramStepCID;
		
		private string _RefTag;
		
		private string _Name;
		
		private string _Description;
		
		private decimal _Sequence;
		
		private System.Nullable<System.Guid> _OriginalPSID;
		
		private System.DateTime _DateCreated;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _DateModified;
		
		private System.Guid _ModifiedBy;
		
		private bool _Deleted;
		
		private string _IsRecommendedCondition;
		
		private string _IsApplicableCondition;
		
		private string _ItemXML;
		
		private string _RuleInfoExpression;
		
		private string _TipExpression;
		
		/// <summary>
		/// Children matched on ProgramStepCID. This set and the next two are created in the
		/// constructor with this class's attach and detach methods, so every change in membership
		/// also updates the child's ProgramStep reference.
		/// </summary>
		private EntitySet<AuditAreaProgramStep> _AuditAreaProgramSteps;
		
		private EntitySet<ProgramStepAssertion> _ProgramStepAssertions;
		
		private EntitySet<ProgramSubStep> _ProgramSubSteps;
		
		/// <summary>
		/// Holds the ContentItem whose CID equals this step's ProgramStepCID. It starts empty and
		/// is filled either when LINQ to SQL loads it or when the ContentItem setter assigns it.
		/// </summary>
		private EntityRef<ContentItem> _ContentItem;
		
		#region Extensibility Method Declarations
		/// <summary>
		/// Optional hooks. When no other part of this partial class implements one, a call to it
		/// does nothing, so the Changing and Changed calls in the setters have no effect until a
		/// hook body is written.
		/// </summary>
		partial void OnCreated();
		partial void OnProgramStepCIDChanging(System.Guid value);
		partial void OnProgramStepCIDChanged();
		partial void OnRefTagChanging(string value);
		partial void OnRefTagChanged();
		partial void OnNameChanging(string value);
		partial void OnNameChanged();
		partial void OnDescriptionChanging(string value);
		partial void OnDescriptionChanged();
		partial void OnSequenceChanging(decimal value);
		partial void OnSequenceChanged();
		partial void OnOriginalPSIDChanging(System.Nullable<System.Guid> value);
		partial void OnOriginalPSIDChanged();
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
		partial void OnIsRecommendedConditionChanging(string value);
		partial void OnIsRecommendedConditionChanged();
		partial void OnIsApplicableConditionChanging(string value);
		partial void OnIsApplicableConditionChanged();
		partial void OnItemXMLChanging(string value);
		partial void OnItemXMLChanged();
		partial void OnRuleInfoExpressionChanging(string value);
		partial void OnRuleInfoExpressionChanged();
		partial void OnTipExpressionChanging(string value);
		partial void OnTipExpressionChanged();
		#endregion
				
		/// <summary>
		/// The EntitySets are wired to this object's callbacks before OnCreated runs, so an
		/// OnCreated implementation can already add children and have their back-references set.
		/// </summary>
		public ProgramStep()
		{
			this._AuditAreaProgramSteps = new EntitySet<AuditAreaProgramStep>(new Action<AuditAreaProgramStep>(this.attach_AuditAreaProgramSteps), new Action<AuditAreaProgramStep>(this.detach_AuditAreaProgramSteps));
			this._ProgramStepAssertions = new EntitySet<ProgramStepAssertion>(new Action<ProgramStepAssertion>(this.attach_ProgramStepAssertions), new Action<ProgramStepAssertion>(this.detach_ProgramStepAssertions));
			this._ProgramSubSteps = new EntitySet<ProgramSubStep>(new Action<ProgramSubStep>(this.attach_ProgramSubSteps), new Action<ProgramSubStep>(this.detach_ProgramSubSteps));
			this._ContentItem = default(EntityRef<ContentItem>);
			OnCreated();
		}
		
		/// <summary>
		/// Primary key, and also the foreign key that is matched against ContentItem.CID. Once a
		/// ContentItem has been loaded or assigned, changing the key here throws
		/// ForeignKeyReferenceAlreadyHasValueException; change the link through ContentItem
		/// instead, which copies that item's CID into this field.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProgramStepCID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid ProgramStepCID
		{
			get
			{
				return this._ProgramStepCID;
			}
			set
			{
				// Assigning an equal Guid returns without running hooks or raising events, so the
				// entity is not reported as changed.
				if ((this._ProgramStepCID != value))
				{
					if (this._ContentItem.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnProgramStepCIDChanging(value);
					// PropertyChanging is raised before the field is written. LINQ to SQL listens
					// for it to capture the original values it compares against on submit, so
					// raising it after the assignment would lose the old value.
					this.SendPropertyChanging();
					this._ProgramStepCID = value;
					this.SendPropertyChanged("ProgramStepCID");
					this.OnProgramStepCIDChanged();
				}
			}
		}
		
		/// <summary>
		/// The column is NOT NULL and holds at most 256 characters. The string != below compares by
		/// value, so assigning equal text raises nothing, while null and the empty string count as
		/// different values.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(512) NOT NULL", CanBeNull=false)]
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
		/// Decimal(28,22) keeps 22 digits after the point and 6 before it. So 2.5 or 1E-22 are
		/// stored exactly, but anything of magnitude 1,000,000 or more does not fit.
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
		/// This is the only nullable column in the class. The lifted != treats two nulls as equal,
		/// so assigning null over null raises nothing, while null against any Guid counts as a
		/// change.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OriginalPSID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> OriginalPSID
		{
			get
			{
				return this._OriginalPSID;
			}
			set
			{
				if ((this._OriginalPSID != value))
				{
					this.OnOriginalPSIDChanging(value);
					this.SendPropertyChanging();
					this._OriginalPSID = value;
					this.SendPropertyChanged("OriginalPSID");
					this.OnOriginalPSIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Nothing in this class fills DateCreated, CreatedBy, DateModified or ModifiedBy, and all
		/// four columns are NOT NULL. A DateCreated left at default(DateTime) lies below the
		/// smallest value the SQL DateTime type accepts.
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
		/// Setting this flag only changes this column. None of the associations or setters in this
		/// class read it.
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
		/// This column and the four text columns below it are NOT NULL with no length limit. The
		/// class keeps them as plain strings and does not parse or check what they contain.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsRecommendedCondition", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string IsRecommendedCondition
		{
			get
			{
				return this._IsRecommendedCondition;
			}
			set
			{
				if ((this._IsRecommendedCondition != value))
				{
					this.OnIsRecommendedConditionChanging(value);
					this.SendPropertyChanging();
					this._IsRecommendedCondition = value;
					this.SendPropertyChanged("IsRecommendedCondition");
					this.OnIsRecommendedConditionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsApplicableCondition", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string IsApplicableCondition
		{
			get
			{
				return this._IsApplicableCondition;
			}
			set
			{
				if ((this._IsApplicableCondition != value))
				{
					this.OnIsApplicableConditionChanging(value);
					this.SendPropertyChanging();
					this._IsApplicableCondition = value;
					this.SendPropertyChanged("IsApplicableCondition");
					this.OnIsApplicableConditionChanged();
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
		/// Assign replaces the contents of the existing EntitySet rather than swapping the object,
		/// so the callbacks stay in force. Each item dropped goes through
		/// detach_AuditAreaProgramSteps, and each item added goes through
		/// attach_AuditAreaProgramSteps.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProgramStep_AuditAreaProgramStep", Storage="_AuditAreaProgramSteps", ThisKey="ProgramStepCID", OtherKey="ProgramStepCID")]
		public EntitySet<AuditAreaProgramStep> AuditAreaProgramSteps
		{
			get
			{
				return this._AuditAreaProgramSteps;
			}
			set
			{
				this._AuditAreaProgramSteps.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProgramStep_ProgramStepAssertion", Storage="_ProgramStepAssertions", ThisKey="ProgramStepCID", OtherKey="ProgramStepCID")]
		public EntitySet<ProgramStepAssertion> ProgramStepAssertions
		{
			get
			{
				return this._ProgramStepAssertions;
			}
			set
			{
				this._ProgramStepAssertions.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProgramStep_ProgramSubStep", Storage="_ProgramSubSteps", ThisKey="ProgramStepCID", OtherKey="ProgramStepCID")]
		public EntitySet<ProgramSubStep> ProgramSubSteps
		{
			get
			{
				return this._ProgramSubSteps;
			}
			set
			{
				this._ProgramSubSteps.Assign(value);
			}
		}
		
		/// <summary>
		/// One-to-one link in which this step's own primary key serves as the foreign key to
		/// ContentItem.CID, so assigning an item overwrites ProgramStepCID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_ProgramStep", Storage="_ContentItem", ThisKey="ProgramStepCID", OtherKey="CID", IsForeignKey=true)]
		public ContentItem ContentItem
		{
			get
			{
				return this._ContentItem.Entity;
			}
			set
			{
				ContentItem previousValue = this._ContentItem.Entity;
				// The second test lets the body run even when value equals the stored entity, as
				// long as the reference has never been loaded or assigned. An initial null
				// assignment therefore still marks the reference as set and resets the key.
				if (((previousValue != value) 
							|| (this._ContentItem.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					// The stored reference is cleared before the old item is told. If the old
					// item's ProgramStep setter calls back into this property with null, it finds
					// previous and new both null on a set reference and returns, so the two
					// setters do not loop.
					if ((previousValue != null))
					{
						this._ContentItem.Entity = null;
						previousValue.ProgramStep = null;
					}
					this._ContentItem.Entity = value;
					if ((value != null))
					{
						value.ProgramStep = this;
						// The key is written to the field, not through the ProgramStepCID
						// property, because that setter would throw now that the reference holds a
						// value. As a result the ProgramStepCID hooks and event do not fire; only
						// the ContentItem event below does. For example, an item with CID G leaves
						// ProgramStepCID equal to G.
						this._ProgramStepCID = value.CID;
					}
					else
					{
						// With no item, the key falls back to default(Guid) instead of keeping the
						// old item's CID.
						this._ProgramStepCID = default(System.Guid);
					}
					this.SendPropertyChanged("ContentItem");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual so a subclass can change how notifications are sent. When no handler is
		/// subscribed, the raise is skipped.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing notification, each call builds new arguments that name the property,
		/// so listeners can tell which value changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when an AuditAreaProgramStep joins the set. PropertyChanging is raised on this step
		/// first, then the child's ProgramStep reference is pointed here.
		/// </summary>
		private void attach_AuditAreaProgramSteps(AuditAreaProgramStep entity)
		{
			this.SendPropertyChanging();
			entity.ProgramStep = this;
		}
		
		private void detach_AuditAreaProgramSteps(AuditAreaProgramStep entity)
		{
			this.SendPropertyChanging();
			entity.ProgramStep = null;
		}
		
		/// <summary>
		/// Round trip with ProgramStepAssertion.ProgramStep: setting assertion.ProgramStep = step
		/// calls step.ProgramStepAssertions.Add, which lands here and assigns the same step again.
		/// That second call finds the reference equal and already set, so it returns without adding
		/// again.
		/// </summary>
		private void attach_ProgramStepAssertions(ProgramStepAssertion entity)
		{
			this.SendPropertyChanging();
			entity.ProgramStep = this;
		}
		
		/// <summary>
		/// Setting the child's reference to null makes ProgramStepAssertion's setter reset its
		/// ProgramStepCID to default(Guid).
		/// </summary>
		private void detach_ProgramStepAssertions(ProgramStepAssertion entity)
		{
			this.SendPropertyChanging();
			entity.ProgramStep = null;
		}
		
		/// <summary>
		/// The substep's ProgramStep setter stores this step and copies this step's ProgramStepCID
		/// into the substep's foreign key.
		/// </summary>
		private void attach_ProgramSubSteps(ProgramSubStep entity)
		{
			this.SendPropertyChanging();
			entity.ProgramStep = this;
		}
		
		/// <summary>
		/// Clearing the reference resets the substep's ProgramStepCID to default(Guid) in
		/// ProgramSubStep's setter.
		/// </summary>
		private void detach_ProgramSubSteps(ProgramSubStep entity)
		{
			this.SendPropertyChanging();
			entity.ProgramStep = null;
		}
	}
}
