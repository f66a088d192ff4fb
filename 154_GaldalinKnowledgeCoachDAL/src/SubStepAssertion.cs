/*
 * Maps each row of ContentLibrary.SubStepAssertion to an object for LINQ to SQL. Each row links
 * one ProgramSubStep to one LU_Assertion through a two-column key, and also holds creation and
 * modification times and user IDs, a Deleted flag and an XML text payload. Every scalar setter
 * runs in the same order: skip if the value is unchanged, call the partial Changing hook, raise
 * PropertyChanging, write the field, raise PropertyChanged, then call the partial Changed hook.
 * The two reference properties keep the key fields and the parents' SubStepAssertions sets in
 * step. Once a reference is loaded or assigned, the matching key setter refuses direct edits.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.SubStepAssertion")]
	public partial class SubStepAssertion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is passed on every PropertyChanging
		/// raise. Listeners learn that something on this object is about to change, but not which
		/// property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ProgramSubStepCID;
		
		private short _AssertionID;
		
		private string _RefTag;
		
		private System.DateTime _DateCreated;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _DateModified;
		
		private System.Guid _ModifiedBy;
		
		private bool _Deleted;
		
		private string _ItemXML;
		
		/// <summary>
		/// Starts unassigned, so HasLoadedOrAssignedValue stays false until LINQ to SQL loads the
		/// parent step or the ProgramSubStep setter assigns one.
		/// </summary>
		private EntityRef<ProgramSubStep> _ProgramSubStep;
		
		private EntityRef<LU_Assertion> _LU_Assertion;
    #region Extensibility Method Definitions
    /// <summary>
    /// Partial hooks. The compiler removes any call to a hook that no other part of this class
    /// implements, so unimplemented hooks cost nothing.
    /// </summary>
    partial void OnCreated();
    partial void OnProgramSubStepCIDChanging(System.Guid value);
    partial void OnProgramSubStepCIDChanged();
    partial void OnAssertionIDChanging(short value);
    partial void OnAssertionIDChanged();
    partial void OnRefTagChanging(string value);
    partial void OnRefTagChanged();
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
    #endregion
		public SubStepAssertion()
		{
			this._ProgramSubStep = default(EntityRef<ProgramSubStep>);
			this._LU_Assertion = default(EntityRef<LU_Assertion>);
			// Runs last, so an OnCreated body already sees both references in their unassigned
			// state.
			OnCreated();
		}
		
		/// <summary>
		/// Together with AssertionID this forms a composite primary key, so each row is unique per
		/// step and assertion pair. Storage lets LINQ to SQL fill the field directly when loading,
		/// which bypasses this setter and its hooks.
		/// </summary>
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
					// Once the ProgramSubStep reference is loaded or assigned, the key must change
					// through that reference, or the two would disagree. A direct change here then
					// throws ForeignKeyReferenceAlreadyHasValueException.
					if (this._ProgramSubStep.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnProgramSubStepCIDChanging(value);
					// PropertyChanging is raised before the write, so a change tracker listening
					// to it can still read the old value.
					this.SendPropertyChanging();
					this._ProgramSubStepCID = value;
					this.SendPropertyChanged("ProgramSubStepCID");
					this.OnProgramSubStepCIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssertionID", DbType="SmallInt NOT NULL", IsPrimaryKey=true)]
		public short AssertionID
		{
			get
			{
				return this._AssertionID;
			}
			set
			{
				// Assigning the value already held, for example 3 over 3, does nothing: no hooks
				// run and no events are raised.
				if ((this._AssertionID != value))
				{
					if (this._LU_Assertion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnAssertionIDChanging(value);
					this.SendPropertyChanging();
					this._AssertionID = value;
					this.SendPropertyChanged("AssertionID");
					this.OnAssertionIDChanged();
				}
			}
		}
		
		/// <summary>
		/// The column holds up to 256 characters and is NOT NULL; CanBeNull=false records the same
		/// rule for LINQ to SQL.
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
				// String inequality compares contents, so assigning an equal string held in a
				// different instance raises nothing.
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProgramSubStep_SubStepAssertion", Storage="_ProgramSubStep", ThisKey="ProgramSubStepCID", OtherKey="ProgramSubStepCID", IsForeignKey=true)]
		public ProgramSubStep ProgramSubStep
		{
			get
			{
				return this._ProgramSubStep.Entity;
			}
			set
			{
				// Reading Entity can trigger the deferred load of the current parent, so the
				// parent being replaced is known before it is detached.
				ProgramSubStep previousValue = this._ProgramSubStep.Entity;
				// The second test lets the body run even when null is assigned over a
				// never-assigned null reference. That still raises the events and resets the key
				// field.
				if (((previousValue != value) 
							|| (this._ProgramSubStep.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before the old parent's set drops this row. If
						// that removal calls back into this setter, the nested call sees null over
						// null on an assigned reference and returns.
						this._ProgramSubStep.Entity = null;
						previousValue.SubStepAssertions.Remove(this);
					}
					this._ProgramSubStep.Entity = value;
					if ((value != null))
					{
						// The new parent is already stored, so an Add callback that assigns this
						// property back finds the same value and stops. The key is then copied: a
						// step whose ProgramSubStepCID is G makes _ProgramSubStepCID G.
						value.SubStepAssertions.Add(this);
						this._ProgramSubStepCID = value.ProgramSubStepCID;
					}
					else
					{
						// The field is written directly, so the ProgramSubStepCID hooks and its
						// named PropertyChanged event do not fire. Only the ProgramSubStep events
						// around it are raised.
						this._ProgramSubStepCID = default(System.Guid);
					}
					this.SendPropertyChanged("ProgramSubStep");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_Assertion_SubStepAssertion", Storage="_LU_Assertion", ThisKey="AssertionID", OtherKey="AssertionID", IsForeignKey=true)]
		public LU_Assertion LU_Assertion
		{
			get
			{
				return this._LU_Assertion.Entity;
			}
			set
			{
				LU_Assertion previousValue = this._LU_Assertion.Entity;
				if (((previousValue != value) 
							|| (this._LU_Assertion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Same order as in ProgramSubStep: the reference is cleared first, so a
						// callback from the old assertion's set finds nothing left to undo.
						this._LU_Assertion.Entity = null;
						previousValue.SubStepAssertions.Remove(this);
					}
					this._LU_Assertion.Entity = value;
					if ((value != null))
					{
						value.SubStepAssertions.Add(this);
						// Worked case: assigning an LU_Assertion whose AssertionID is 7 sets
						// _AssertionID to 7.
						this._AssertionID = value.AssertionID;
					}
					else
					{
						// Clearing the assertion resets the key to 0, the short default.
						this._AssertionID = default(short);
					}
					this.SendPropertyChanged("LU_Assertion");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// Does nothing when nothing has subscribed.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// Builds new event args on each call, carrying the name the setter passed in.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

}
