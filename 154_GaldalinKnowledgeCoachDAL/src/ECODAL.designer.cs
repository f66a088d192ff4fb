#pragma warning disable 1591

namespace Galdalin.KnowledgeCoach.DAL
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="Ecosystem.ContentItem")]
	public class ContentItem : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _CID;
		
		private short _ContentTypeID;
		
		private string _ItemXML;
		
		private EntitySet<AuditAreaProgramStep> _AuditAreaProgramSteps;
		
		private EntitySet<AuditAreaProgramSubStep> _AuditAreaProgramSubSteps;
		
		private EntityRef<AuditObjective> _AuditObjective;
		
		private EntityRef<GenericContent> _GenericContent;
		
		private EntityRef<LU_AuditArea> _LU_AuditArea;
		
		private EntityRef<LU_SectionHeader> _LU_SectionHeader;
		
		private EntityRef<OtherContent> _OtherContent;
		
		private EntityRef<ProgramStep> _ProgramStep;
		
		private EntityRef<ProgramSubStep> _ProgramSubStep;
		
		private EntityRef<Tip> _Tip;
		
		private EntityRef<WorkpaperDefinition> _WorkpaperDefinition;
		
		private EntitySet<LibraryItem> _LibraryItems;
		
		private EntityRef<LU_ContentType> _LU_ContentType;
		
		public ContentItem()
		{
			this._AuditAreaProgramSteps = new EntitySet<AuditAreaProgramStep>(new Action<AuditAreaProgramStep>(this.attach_AuditAreaProgramSteps), new Action<AuditAreaProgramStep>(this.detach_AuditAreaProgramSteps));
			this._AuditAreaProgramSubSteps = new EntitySet<AuditAreaProgramSubStep>(new Action<AuditAreaProgramSubStep>(this.attach_AuditAreaProgramSubSteps), new Action<AuditAreaProgramSubStep>(this.detach_AuditAreaProgramSubSteps));
			this._AuditObjective = default(EntityRef<AuditObjective>);
			this._GenericContent = default(EntityRef<GenericContent>);
			this._LU_AuditArea = default(EntityRef<LU_AuditArea>);
			this._LU_SectionHeader = default(EntityRef<LU_SectionHeader>);
			this._OtherContent = default(EntityRef<OtherContent>);
			this._ProgramStep = default(EntityRef<ProgramStep>);
			this._ProgramSubStep = default(EntityRef<ProgramSubStep>);
			this._Tip = default(EntityRef<Tip>);
			this._WorkpaperDefinition = default(EntityRef<WorkpaperDefinition>);
			this._LibraryItems = new EntitySet<LibraryItem>(new Action<LibraryItem>(this.attach_LibraryItems), new Action<LibraryItem>(this.detach_LibraryItems));
            this._LU_ContentType = default(EntityRef<LU_ContentType>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid CID
		{
			get
			{
				return this._CID;
			}
			set
			{
				if ((this._CID != value))
				{
					this.SendPropertyChanging();
					this._CID = value;
					this.SendPropertyChanged("CID");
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
					if (this._LU_ContentType.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._ContentTypeID = value;
					this.SendPropertyChanged("ContentTypeID");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_AuditAreaProgramStep", Storage="_AuditAreaProgramSteps", ThisKey="CID", OtherKey="AuditAreaProgramStepCID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_AuditAreaProgramSubStep", Storage="_AuditAreaProgramSubSteps", ThisKey="CID", OtherKey="AuditAreaProgramSubStepCID")]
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_AuditObjective", Storage="_AuditObjective", ThisKey="CID", OtherKey="AuditObjectiveCID", IsUnique=true, IsForeignKey=false)]
		public AuditObjective AuditObjective
		{
			get
			{
				return this._AuditObjective.Entity;
			}
			set
			{
				AuditObjective previousValue = this._AuditObjective.Entity;
				if (((previousValue != value) 
							|| (this._AuditObjective.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._AuditObjective.Entity = null;
						previousValue.ContentItem = null;
					}
					this._AuditObjective.Entity = value;
					if ((value != null))
					{
						value.ContentItem = this;
					}
					this.SendPropertyChanged("AuditObjective");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_GenericContent", Storage="_GenericContent", ThisKey="CID", OtherKey="GenericContentCID", IsUnique=true, IsForeignKey=false)]
		public GenericContent GenericContent
		{
			get
			{
				return this._GenericContent.Entity;
			}
			set
			{
				GenericContent previousValue = this._GenericContent.Entity;
				if (((previousValue != value) 
							|| (this._GenericContent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._GenericContent.Entity = null;
						previousValue.ContentItem = null;
					}
					this._GenericContent.Entity = value;
					if ((value != null))
					{
						value.ContentItem = this;
					}
					this.SendPropertyChanged("GenericContent");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_LU_AuditArea", Storage="_LU_AuditArea", ThisKey="CID", OtherKey="AuditAreaCID", IsUnique=true, IsForeignKey=false)]
		public LU_AuditArea LU_AuditArea
		{
			get
			{
				return this._LU_AuditArea.Entity;
			}
			set
			{
				LU_AuditArea previousValue = this._LU_AuditArea.Entity;
				if (((previousValue != value) 
							|| (this._LU_AuditArea.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._LU_AuditArea.Entity = null;
						previousValue.ContentItem = null;
					}
					this._LU_AuditArea.Entity = value;
					if ((value != null))
					{
						value.ContentItem = this;
					}
					this.SendPropertyChanged("LU_AuditArea");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_LU_SectionHeader", Storage="_LU_SectionHeader", ThisKey="CID", OtherKey="SectionHeaderCID", IsUnique=true, IsForeignKey=false)]
		public LU_SectionHeader LU_SectionHeader
		{
			get
			{
				return this._LU_SectionHeader.Entity;
			}
			set
			{
				LU_SectionHeader previousValue = this._LU_SectionHeader.Entity;
				if (((previousValue != value) 
							|| (this._LU_SectionHeader.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._LU_SectionHeader.Entity = null;
						previousValue.ContentItem = null;
					}
					this._LU_SectionHeader.Entity = value;
					if ((value != null))
					{
						value.ContentItem = this;
					}
					this.SendPropertyChanged("LU_SectionHeader");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_OtherContent", Storage="_OtherContent", ThisKey="CID", OtherKey="OtherContentCID", IsUnique=true, IsForeignKey=false)]
		public OtherContent OtherContent
		{
			get
			{
				return this._OtherContent.Entity;
			}
			set
			{
				OtherContent previousValue = this._OtherContent.Entity;
				if (((previousValue != value) 
							|| (this._OtherContent.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._OtherContent.Entity = null;
						previousValue.ContentItem = null;
					}
					this._OtherContent.Entity = value;
					if ((value != null))
					{
						value.ContentItem = this;
					}
					this.SendPropertyChanged("OtherContent");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_ProgramStep", Storage="_ProgramStep", ThisKey="CID", OtherKey="ProgramStepCID", IsUnique=true, IsForeignKey=false)]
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
						previousValue.ContentItem = null;
					}
					this._ProgramStep.Entity = value;
					if ((value != null))
					{
						value.ContentItem = this;
					}
					this.SendPropertyChanged("ProgramStep");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_ProgramSubStep", Storage="_ProgramSubStep", ThisKey="CID", OtherKey="ProgramSubStepCID", IsUnique=true, IsForeignKey=false)]
		public ProgramSubStep ProgramSubStep
		{
			get
			{
				return this._ProgramSubStep.Entity;
			}
			set
			{
				ProgramSubStep previousValue = this._ProgramSubStep.Entity;
				if (((previousValue != value) 
							|| (this._ProgramSubStep.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._ProgramSubStep.Entity = null;
						previousValue.ContentItem = null;
					}
					this._ProgramSubStep.Entity = value;
					if ((value != null))
					{
						value.ContentItem = this;
					}
					this.SendPropertyChanged("ProgramSubStep");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_Tip", Storage="_Tip", ThisKey="CID", OtherKey="TipCID", IsUnique=true, IsForeignKey=false)]
		public Tip Tip
		{
			get
			{
				return this._Tip.Entity;
			}
			set
			{
				Tip previousValue = this._Tip.Entity;
				if (((previousValue != value) 
							|| (this._Tip.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._Tip.Entity = null;
						previousValue.ContentItem = null;
					}
					this._Tip.Entity = value;
					if ((value != null))
					{
						value.ContentItem = this;
					}
					this.SendPropertyChanged("Tip");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_WorkpaperDefinition", Storage="_WorkpaperDefinition", ThisKey="CID", OtherKey="WorkpaperDefinitionCID", IsUnique=true, IsForeignKey=false)]
		public WorkpaperDefinition WorkpaperDefinition
		{
			get
			{
				return this._WorkpaperDefinition.Entity;
			}
			set
			{
				WorkpaperDefinition previousValue = this._WorkpaperDefinition.Entity;
				if (((previousValue != value) 
							|| (this._WorkpaperDefinition.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._WorkpaperDefinition.Entity = null;
						previousValue.ContentItem = null;
					}
					this._WorkpaperDefinition.Entity = value;
					if ((value != null))
					{
						value.ContentItem = this;
					}
					this.SendPropertyChanged("WorkpaperDefinition");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_LibraryItem", Storage="_LibraryItems", ThisKey="CID", OtherKey="CID")]
		public EntitySet<LibraryItem> LibraryItems
		{
			get
			{
				return this._LibraryItems;
			}
			set
			{
				this._LibraryItems.Assign(value);
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_ContentType_ContentItem", Storage="_LU_ContentType", ThisKey="ContentTypeID", OtherKey="ContentTypeID", IsForeignKey=true)]
		public LU_ContentType LU_ContentType
		{
			get
			{
				return this._LU_ContentType.Entity;
			}
			set
			{
				LU_ContentType previousValue = this._LU_ContentType.Entity;
				if (((previousValue != value) 
							|| (this._LU_ContentType.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._LU_ContentType.Entity = null;
						previousValue.ContentItems.Remove(this);
					}
					this._LU_ContentType.Entity = value;
					if ((value != null))
					{
						value.ContentItems.Add(this);
						this._ContentTypeID = value.ContentTypeID;
					}
					else
					{
						this._ContentTypeID = default(short);
					}
					this.SendPropertyChanged("LU_ContentType");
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

		private void attach_AuditAreaProgramSteps(AuditAreaProgramStep entity)
		{
			this.SendPropertyChanging();
			entity.ContentItem = this;
		}
		
		private void detach_AuditAreaProgramSteps(AuditAreaProgramStep entity)
		{
			this.SendPropertyChanging();
			entity.ContentItem = null;
		}
		
		private void attach_AuditAreaProgramSubSteps(AuditAreaProgramSubStep entity)
		{
			this.SendPropertyChanging();
			entity.ContentItem = this;
		}
		
		private void detach_AuditAreaProgramSubSteps(AuditAreaProgramSubStep entity)
		{
			this.SendPropertyChanging();
			entity.ContentItem = null;
		}
		
		private void attach_LibraryItems(LibraryItem entity)
		{
			this.SendPropertyChanging();
			entity.ContentItem = this;
		}
		
		private void detach_LibraryItems(LibraryItem entity)
		{
			this.SendPropertyChanging();
			entity.ContentItem = null;
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Ecosystem.CurrentTitleVersion")]
	public class CurrentTitleVersion : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _TitleID;
		
		private System.Guid _TitleVersionID;
		
		private System.DateTime _DateCreated;
		
		private System.Guid _CreatedBy;
		
		private System.DateTime _DateModified;
		
		private System.Guid _ModifiedBy;
		
		private EntityRef<TitleVersion> _TitleVersion;
		
		private EntityRef<LU_Title> _LU_Title;
		
		public CurrentTitleVersion()
		{
			this._TitleVersion = default(EntityRef<TitleVersion>);
			this._LU_Title = default(EntityRef<LU_Title>);
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleID", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int TitleID
		{
			get
			{
				return this._TitleID;
			}
			set
			{
				if ((this._TitleID != value))
				{
					if (this._LU_Title.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TitleID = value;
					this.SendPropertyChanged("TitleID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleVersionID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid TitleVersionID
		{
			get
			{
				return this._TitleVersionID;
			}
			set
			{
				if ((this._TitleVersionID != value))
				{
					if (this._TitleVersion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TitleVersionID = value;
					this.SendPropertyChanged("TitleVersionID");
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
					this.SendPropertyChanging();
					this._DateCreated = value;
					this.SendPropertyChanged("DateCreated");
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
					this.SendPropertyChanging();
					this._CreatedBy = value;
					this.SendPropertyChanged("CreatedBy");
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
					this.SendPropertyChanging();
					this._DateModified = value;
					this.SendPropertyChanged("DateModified");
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
					this.SendPropertyChanging();
					this._ModifiedBy = value;
					this.SendPropertyChanged("ModifiedBy");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TitleVersion_CurrentTitleVersion", Storage="_TitleVersion", ThisKey="TitleVersionID", OtherKey="TitleVersionID", IsForeignKey=true)]
		public TitleVersion TitleVersion
		{
			get
			{
				return this._TitleVersion.Entity;
			}
			set
			{
				TitleVersion previousValue = this._TitleVersion.Entity;
				if (((previousValue != value) 
							|| (this._TitleVersion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TitleVersion.Entity = null;
						previousValue.CurrentTitleVersions.Remove(this);
					}
					this._TitleVersion.Entity = value;
					if ((value != null))
					{
						value.CurrentTitleVersions.Add(this);
						this._TitleVersionID = value.TitleVersionID;
					}
					else
					{
						this._TitleVersionID = default(System.Guid);
					}
					this.SendPropertyChanged("TitleVersion");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_Title_CurrentTitleVersion", Storage="_LU_Title", ThisKey="TitleID", OtherKey="TitleID", IsForeignKey=true)]
		public LU_Title LU_Title
		{
			get
			{
				return this._LU_Title.Entity;
			}
			set
			{
				LU_Title previousValue = this._LU_Title.Entity;
				if (((previousValue != value) 
							|| (this._LU_Title.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._LU_Title.Entity = null;
						previousValue.CurrentTitleVersion = null;
					}
					this._LU_Title.Entity = value;
					if ((value != null))
					{
						value.CurrentTitleVersion = this;
						this._TitleID = value.TitleID;
					}
					else
					{
						this._TitleID = default(int);
					}
					this.SendPropertyChanged("LU_Title");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Ecosystem.LibraryItem")]
	public class LibraryItem : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _LibraryItemID;
		
		private System.Guid _CID;
		
		private System.Guid _TitleVersionID;
		
		private int _ElementTypeID;
		
		private string _RefTag;
		
		private string _ItemXML;
		
		private EntityRef<ContentItem> _ContentItem;
		
		private EntityRef<TitleVersion> _TitleVersion;
		
		public LibraryItem()
		{
			this._ContentItem = default(EntityRef<ContentItem>);
			this._TitleVersion = default(EntityRef<TitleVersion>);
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LibraryItemID", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid LibraryItemID
		{
			get
			{
				return this._LibraryItemID;
			}
			set
			{
				if ((this._LibraryItemID != value))
				{
					this.SendPropertyChanging();
					this._LibraryItemID = value;
					this.SendPropertyChanged("LibraryItemID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid CID
		{
			get
			{
				return this._CID;
			}
			set
			{
				if ((this._CID != value))
				{
					if (this._ContentItem.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._CID = value;
					this.SendPropertyChanged("CID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TitleVersionID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid TitleVersionID
		{
			get
			{
				return this._TitleVersionID;
			}
			set
			{
				if ((this._TitleVersionID != value))
				{
					if (this._TitleVersion.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._TitleVersionID = value;
					this.SendPropertyChanged("TitleVersionID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ElementTypeID", DbType="Int NOT NULL")]
		public int ElementTypeID
		{
			get
			{
				return this._ElementTypeID;
			}
			set
			{
				if ((this._ElementTypeID != value))
				{
					this.SendPropertyChanging();
					this._ElementTypeID = value;
					this.SendPropertyChanged("ElementTypeID");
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
					this.SendPropertyChanging();
					this._RefTag = value;
					this.SendPropertyChanged("RefTag");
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
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="ContentItem_LibraryItem", Storage="_ContentItem", ThisKey="CID", OtherKey="CID", IsForeignKey=true)]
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
						this._ContentItem.Entity = null;
						previousValue.LibraryItems.Remove(this);
					}
					this._ContentItem.Entity = value;
					if ((value != null))
					{
						value.LibraryItems.Add(this);
						this._CID = value.CID;
					}
					else
					{
						this._CID = default(System.Guid);
					}
					this.SendPropertyChanged("ContentItem");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="TitleVersion_LibraryItem", Storage="_TitleVersion", ThisKey="TitleVersionID", OtherKey="TitleVersionID", IsForeignKey=true)]
		public TitleVersion TitleVersion
		{
			get
			{
				return this._TitleVersion.Entity;
			}
			set
			{
				TitleVersion previousValue = this._TitleVersion.Entity;
				if (((previousValue != value) 
							|| (this._TitleVersion.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._TitleVersion.Entity = null;
						previousValue.LibraryItems.Remove(this);
					}
					this._TitleVersion.Entity = value;
					if ((value != null))
					{
						value.LibraryItems.Add(this);
						this._TitleVersionID = value.TitleVersionID;
					}
					else
					{
						this._TitleVersionID = default(System.Guid);
					}
					this.SendPropertyChanged("TitleVersion");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="Ecosystem.LU_ContentType")]
	public class LU_ContentType : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private short _ContentTypeID;
		
		private string _Name;
		
		private string _ContentTableName;
		
		private EntitySet<ContentItem> _ContentItems;
		
		public LU_ContentType()
		{
			this._ContentItems = new EntitySet<ContentItem>(new Action<ContentItem>(this.attach_ContentItems), new Action<ContentItem>(this.detach_ContentItems));
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContentTypeID", DbType="SmallInt NOT NULL", IsPrimaryKey=true)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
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
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContentTableName", DbType="VarChar(256) NOT NULL", CanBeNull=false)]
		public string ContentTableName
		{
			get
			{
				return this._ContentTableName;
			}
			set
			{
				if ((this._ContentTableName != value))
				{
					this.SendPropertyChanging();
					this._ContentTableName = value;
					this.SendPropertyChanged("ContentTableName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="LU_ContentType_ContentItem", Storage="_ContentItems", ThisKey="ContentTypeID", OtherKey="ContentTypeID")]
		public EntitySet<ContentItem> ContentItems
		{
			get
			{
				return this._ContentItems;
			}
			set
			{
				this._ContentItems.Assign(value);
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

		private void attach_ContentItems(ContentItem entity)
		{
			this.SendPropertyChanging();
			entity.LU_ContentType = this;
		}
		
		private void detach_ContentItems(ContentItem entity)
		{
			this.SendPropertyChanging();
			entity.LU_ContentType = null;
		}
	}
}
#pragma warning restore 1591
