/*
 * Maps a row of ContentLibrary.ProgramStepAssertion, which pairs one ProgramStep with one
 * LU_Assertion. The composite primary key is made of both foreign keys, AssertionID and
 * ProgramStepCID. Scalar setters follow the same sequence: skip if equal, hook, PropertyChanging,
 * store, PropertyChanged, hook. Each key can be set directly only while its matching reference is
 * empty; after that the key follows the reference. Both reference setters keep the two ends in
 * step by removing this row from the old parent's ProgramStepAssertions set and adding it to the
 * new parent's set.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="ContentLibrary.ProgramStepAssertion")]
	public partial class ProgramStepAssertion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Shared arguments with no property name, used for every PropertyChanging raise on this
		/// type.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// A SmallInt key, so only -32768 to 32767 fit. It reverts to 0 when LU_Assertion is
		/// cleared.
		/// </summary>
		private short _AssertionID;
		
		private System.Guid _ProgramStepCID;
		
		private System.DateTime _DateCreated;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _DateModified;
		
		private System.Guid _ModifiedBy;
		
		private bool _Deleted;
		
		private string _RefTag;
		
		private string _ItemXML;
		
		private EntityRef<ProgramStep> _ProgramStep;
		
		private EntityRef<LU_Assertion> _LU_Assertion;
		
		#region Extensibility Method Declarations
		partial void OnCreated();
		partial void OnAssertionIDChanging(short value);
		partial void OnAssertionIDChanged();
		partial void OnProgramStepCIDChanging(System.Guid value);
		partial void OnProgramStepCIDChanged();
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
		partial void OnRefTagChanging(string value);
		partial void OnRefTagChanged();
		partial void OnItemXMLChanging(string value);
		partial void OnItemXMLChanged();
		#endregion
				
		public ProgramStepAssertion()
		{
			this._ProgramStep = default(EntityRef<ProgramStep>);
			this._LU_Assertion = default(EntityRef<LU_Assertion>);
			OnCreated();
		}
		
		/// <summary>
		/// Half of the composite primary key, and the foreign key to LU_Assertion.AssertionID. If
		/// LU_Assertion already holds a value, changing this throws
		/// ForeignKeyReferenceAlreadyHasValueException, so change the link through LU_Assertion
		/// instead.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AssertionID", DbType="SmallInt NOT NULL", IsPrimaryKey=true)]
		public short AssertionID
		{
			get
			{
				return this._AssertionID;
			}
			set
			{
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
		/// The other half of the key. It follows the same rule against the ProgramStep reference:
		/// set it directly only while no step has been loaded or assigned.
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
				if ((this._ProgramStepCID != value))
				{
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
		
		/// <summary>
		/// Moving from step A to step B works like this: clear the stored reference, then remove
		/// this row from A.ProgramStepAssertions. A's detach callback then sets this property to
		/// null, which does nothing because the reference is already null and set. Next the setter
		/// stores B and adds this row to B's set; B's attach callback reassigns B, which also does
		/// nothing. Finally it copies B.ProgramStepCID into the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ProgramStep_ProgramStepAssertion", Storage="_ProgramStep", ThisKey="ProgramStepCID", OtherKey="ProgramStepCID", IsForeignKey=true)]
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
						previousValue.ProgramStepAssertions.Remove(this);
					}
					this._ProgramStep.Entity = value;
					if ((value != null))
					{
						value.ProgramStepAssertions.Add(this);
						// Written to the field because the ProgramStepCID property would throw now
						// that the reference is set. So no ProgramStepCID hooks or event fire.
						this._ProgramStepCID = value.ProgramStepCID;
					}
					else
					{
						// Clearing the step leaves ProgramStepCID at default(Guid), so the
						// composite key changes along with it.
						this._ProgramStepCID = default(System.Guid);
					}
					this.SendPropertyChanged("ProgramStep");
				}
			}
		}
		
		/// <summary>
		/// Same pattern against LU_Assertion.ProgramStepAssertions: the old lookup row loses this
		/// row, the new one gains it, and AssertionID is copied from the new row.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_Assertion_ProgramStepAssertion", Storage="_LU_Assertion", ThisKey="AssertionID", OtherKey="AssertionID", IsForeignKey=true)]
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
						this._LU_Assertion.Entity = null;
						previousValue.ProgramStepAssertions.Remove(this);
					}
					this._LU_Assertion.Entity = value;
					if ((value != null))
					{
						value.ProgramStepAssertions.Add(this);
						this._AssertionID = value.AssertionID;
					}
					else
					{
						// With no lookup row, AssertionID becomes 0, which also changes the
						// composite key.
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
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// PropertyChanging always carries the shared empty-name arguments, while this method names
		/// the property that changed.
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
