/*
 * Maps three database tables to LINQ to SQL entity classes: a link between an audit area and a
 * program step, a title version record, and a link between an audit area and a program sub-step.
 * Each class keeps its column values in private fields named by the Column attribute's Storage.
 * Every setter raises PropertyChanging before a real change and PropertyChanged after it, so a
 * change-tracking context can capture the old value and then mark the entity as modified.
 * Foreign-key columns are tied to their EntityRef associations. Once an association holds a value,
 * the raw key setter throws, so the key must be changed through the association property. That
 * property copies the related entity's key across and moves this row between the old and new
 * parents' child collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using Microsoft.SqlServer.Server;


namespace Galdalin.KnowledgeCoach.DAL
{
    /// <summary>
    /// Link row whose primary key is the pair AuditAreaCID and ProgramStepCID. A third Guid,
    /// AuditAreaProgramStepCID, is not part of the key but points at a ContentItem's CID, so each
    /// row relates to three parents through three EntityRef fields.
    /// </summary>
    [Table(Name = "ContentLibrary.AuditAreaProgramStep")]
    public class AuditAreaProgramStep : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// One shared args object with an empty property name is passed to every PropertyChanging
        /// call. Raising the event therefore allocates nothing, but listeners cannot learn which
        /// property is about to change.
        /// </summary>
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        private Guid _AuditAreaCID;
        private Guid _AuditAreaProgramStepCID;
        private Guid _ProgramStepCID;
        private string _SectionHeaderRefTag;
        private string _ItemXML;
        /// <summary>
        /// Reference to the audit area. Its HasLoadedOrAssignedValue flag decides whether
        /// AuditAreaCID may still be set directly.
        /// </summary>
        private EntityRef<LU_AuditArea> _LU_AuditArea;
        private EntityRef<ProgramStep> _ProgramStep;
        /// <summary>
        /// Paired with the _AuditAreaProgramStepCID column rather than a field named after
        /// ContentItem; the association attribute matches that column against ContentItem.CID.
        /// </summary>
        private EntityRef<ContentItem> _ContentItem;

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Resets the three EntityRef fields to their default, unassigned state.
        /// HasLoadedOrAssignedValue therefore starts false, and the key setters accept values until
        /// an association is loaded or assigned.
        /// </summary>
        public AuditAreaProgramStep()
        {
            this._LU_AuditArea = default(EntityRef<LU_AuditArea>);
            this._ProgramStep = default(EntityRef<ProgramStep>);
            this._ContentItem = default(EntityRef<ContentItem>);
        }

        /// <summary>
        /// First half of the composite primary key.
        /// </summary>
        [Column(Storage = "_AuditAreaCID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid AuditAreaCID
        {
            get
            {
                return this._AuditAreaCID;
            }
            set
            {
                // Assigning the same Guid again changes nothing and raises no events.
                if (this._AuditAreaCID != value)
                {
                    // Once LU_AuditArea is loaded or assigned, changing the key directly would
                    // leave it disagreeing with the referenced entity. The setter therefore
                    // throws, and the caller must assign LU_AuditArea instead.
                    if (this._LU_AuditArea.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    // Changing is raised before the field is written so a tracker can capture the
                    // old value first; reversing these steps would let the old value be lost.
                    this.SendPropertyChanging();
                    this._AuditAreaCID = value;
                    this.SendPropertyChanged("AuditAreaCID");
                }
            }
        }

        /// <summary>
        /// Not a key column but a foreign key to ContentItem.CID, so it is guarded by the
        /// ContentItem reference rather than by a reference of its own name.
        /// </summary>
        [Column(Storage = "_AuditAreaProgramStepCID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid AuditAreaProgramStepCID
        {
            get
            {
                return this._AuditAreaProgramStepCID;
            }
            set
            {
                if (this._AuditAreaProgramStepCID != value)
                {
                    if (this._ContentItem.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AuditAreaProgramStepCID = value;
                    this.SendPropertyChanged("AuditAreaProgramStepCID");
                }
            }
        }

        /// <summary>
        /// Second half of the composite key, guarded by the ProgramStep reference in the same way
        /// AuditAreaCID is guarded by LU_AuditArea.
        /// </summary>
        [Column(Storage = "_ProgramStepCID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ProgramStepCID
        {
            get
            {
                return this._ProgramStepCID;
            }
            set
            {
                if (this._ProgramStepCID != value)
                {
                    if (this._ProgramStep.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ProgramStepCID = value;
                    this.SendPropertyChanged("ProgramStepCID");
                }
            }
        }

        /// <summary>
        /// String setters compare with !=, which for strings compares contents. An equal string
        /// from a different instance therefore raises no events.
        /// </summary>
        [Column(Storage = "_SectionHeaderRefTag", DbType = "NVarChar(256) NOT NULL", CanBeNull = false)]
        public string SectionHeaderRefTag
        {
            get
            {
                return this._SectionHeaderRefTag;
            }
            set
            {
                if (this._SectionHeaderRefTag != value)
                {
                    this.SendPropertyChanging();
                    this._SectionHeaderRefTag = value;
                    this.SendPropertyChanged("SectionHeaderRefTag");
                }
            }
        }

        /// <summary>
        /// The whole item is held as one NVarChar(MAX) string; nothing in this class parses it.
        /// </summary>
        [Column(Storage = "_ItemXML", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string ItemXML
        {
            get
            {
                return this._ItemXML;
            }
            set
            {
                if (this._ItemXML != value)
                {
                    this.SendPropertyChanging();
                    this._ItemXML = value;
                    this.SendPropertyChanged("ItemXML");
                }
            }
        }

        /// <summary>
        /// ThisKey and OtherKey both name AuditAreaCID, so this row's AuditAreaCID must equal the
        /// audit area's own AuditAreaCID.
        /// </summary>
        [Association(Name = "LU_AuditArea_AuditAreaProgramStep", Storage = "_LU_AuditArea", ThisKey = "AuditAreaCID", OtherKey = "AuditAreaCID", IsForeignKey = true)]
        public LU_AuditArea LU_AuditArea
        {
            get
            {
                return this._LU_AuditArea.Entity;
            }
            set
            {
                // The previous value is captured before anything changes so the row can afterwards
                // be removed from the old parent's collection.
                LU_AuditArea previousValue = this._LU_AuditArea.Entity;
                // The second test lets the first assignment run even when the value equals the
                // current one, for example both null, as long as nothing was loaded or assigned
                // yet. That run marks the reference as assigned, which then locks the raw key
                // setter.
                if (previousValue != value || this._LU_AuditArea.HasLoadedOrAssignedValue == false)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        // The reference is cleared before the old parent's collection drops this
                        // row. If that collection's detach callback assigns this property back to
                        // null, as TitleVersion's detach callbacks do for their children, the call
                        // sees an equal, assigned value and returns instead of recursing.
                        this._LU_AuditArea.Entity = null;
                        previousValue.AuditAreaProgramSteps.Remove(this);
                    }
                    this._LU_AuditArea.Entity = value;
                    if (value != null)
                    {
                        // Added only after the reference is set. A re-entrant assignment from the
                        // new parent's attach callback then finds the same value and stops.
                        value.AuditAreaProgramSteps.Add(this);
                        // The key field is written directly, bypassing the AuditAreaCID setter and
                        // its exception, so no separate AuditAreaCID change event is raised. For
                        // example, assigning an audit area whose AuditAreaCID is G leaves
                        // _AuditAreaCID equal to G.
                        this._AuditAreaCID = value.AuditAreaCID;
                    }
                    else
                    {
                        // Clearing the association also resets the key to the default Guid, so the
                        // row no longer names the previous audit area.
                        this._AuditAreaCID = default(Guid);
                    }
                    this.SendPropertyChanged("LU_AuditArea");
                }
            }
        }

        /// <summary>
        /// Same synchronisation as LU_AuditArea, keyed on ProgramStepCID on both sides. The row
        /// moves from the old program step's AuditAreaProgramSteps to the new one's.
        /// </summary>
        [Association(Name = "ProgramStep_AuditAreaProgramStep", Storage = "_ProgramStep", ThisKey = "ProgramStepCID", OtherKey = "ProgramStepCID", IsForeignKey = true)]
        public ProgramStep ProgramStep
        {
            get
            {
                return this._ProgramStep.Entity;
            }
            set
            {
                ProgramStep previousValue = this._ProgramStep.Entity;
                if (previousValue != value || this._ProgramStep.HasLoadedOrAssignedValue == false)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._ProgramStep.Entity = null;
                        previousValue.AuditAreaProgramSteps.Remove(this);
                    }
                    this._ProgramStep.Entity = value;
                    if (value != null)
                    {
                        value.AuditAreaProgramSteps.Add(this);
                        // Keeps the composite key in step with the assigned program step; changing
                        // it changes this row's identity.
                        this._ProgramStepCID = value.ProgramStepCID;
                    }
                    else
                    {
                        this._ProgramStepCID = default(Guid);
                    }
                    this.SendPropertyChanged("ProgramStep");
                }
            }
        }

        /// <summary>
        /// Unlike the other two associations, the key names differ on each side: this row's
        /// AuditAreaProgramStepCID is matched against the content item's CID.
        /// </summary>
        [Association(Name = "ContentItem_AuditAreaProgramStep", Storage = "_ContentItem", ThisKey = "AuditAreaProgramStepCID", OtherKey = "CID", IsForeignKey = true)]
        public ContentItem ContentItem
        {
            get
            {
                return this._ContentItem.Entity;
            }
            set
            {
                ContentItem previousValue = this._ContentItem.Entity;
                if (previousValue != value || this._ContentItem.HasLoadedOrAssignedValue == false)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._ContentItem.Entity = null;
                        previousValue.AuditAreaProgramSteps.Remove(this);
                    }
                    this._ContentItem.Entity = value;
                    if (value != null)
                    {
                        value.AuditAreaProgramSteps.Add(this);
                        // Copies CID into AuditAreaProgramStepCID. For example, a content item
                        // with CID C leaves AuditAreaProgramStepCID equal to C, and only the
                        // ContentItem change event is raised.
                        this._AuditAreaProgramStepCID = value.CID;
                    }
                    else
                    {
                        this._AuditAreaProgramStepCID = default(Guid);
                    }
                    this.SendPropertyChanged("ContentItem");
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanging only when a handler is subscribed. Every column setter and
        /// association setter calls this before writing a field.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        /// <summary>
        /// Builds a new args object on each call because, unlike the changing event, this event
        /// reports the property name. Association setters pass the association's name, not the key
        /// column's.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    /// <summary>
    /// Version record of a title, keyed by TitleVersionID alone. It is a child of LU_Title through
    /// the integer TitleID, and a parent of CurrentTitleVersion and LibraryItem rows. Those child
    /// collections are EntitySets wired to this object's attach and detach callbacks.
    /// </summary>
    [Table(Name = "Ecosystem.TitleVersion")]
    public class TitleVersion : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        private Guid _TitleVersionID;
        private int _TitleID;
        private string _Name;
        private string _Version;
        private short _Year;
        private short _Status;
        private DateTime _DateApproved;
        private DateTime _MELRILIXReleaseDate;
        private Guid _ApprovedBy;
        private DateTime _DateReleasedToStaff;
        private Guid _ReleasedToStaffBy;
        private string _ItemXML;
        private DateTime _DateCreated;
        private Guid _CreatedBy;
        private DateTime _DateModified;
        private Guid _ModifiedBy;
        /// <summary>
        /// Child rows whose TitleVersionID equals this record's TitleVersionID.
        /// </summary>
        private EntitySet<CurrentTitleVersion> _CurrentTitleVersions;
        private EntitySet<LibraryItem> _LibraryItems;
        private EntityRef<LU_Title> _LU_Title;

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The EntitySets are created here with callbacks. Adding a child to either collection runs
        /// the matching attach method, which points the child back at this record; removing one
        /// runs detach, which clears that link. The EntityRef is left in its unassigned default so
        /// TitleID can be set directly until LU_Title is assigned.
        /// </summary>
        public TitleVersion()
        {
            this._CurrentTitleVersions = new EntitySet<CurrentTitleVersion>(new Action<CurrentTitleVersion>(this.attach_CurrentTitleVersions), new Action<CurrentTitleVersion>(this.detach_CurrentTitleVersions));
            this._LibraryItems = new EntitySet<LibraryItem>(new Action<LibraryItem>(this.attach_LibraryItems), new Action<LibraryItem>(this.detach_LibraryItems));
            this._LU_Title = default(EntityRef<LU_Title>);
        }

        /// <summary>
        /// Primary key only. It has no reference guard because no association on this class uses it
        /// as a foreign key.
        /// </summary>
        [Column(Storage = "_TitleVersionID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid TitleVersionID
        {
            get
            {
                return this._TitleVersionID;
            }
            set
            {
                if (this._TitleVersionID != value)
                {
                    this.SendPropertyChanging();
                    this._TitleVersionID = value;
                    this.SendPropertyChanged("TitleVersionID");
                }
            }
        }

        /// <summary>
        /// Integer foreign key to LU_Title.TitleID. Once LU_Title is loaded or assigned, the setter
        /// throws, so a version is moved to another title by assigning LU_Title.
        /// </summary>
        [Column(Storage = "_TitleID", DbType = "Int NOT NULL")]
        public int TitleID
        {
            get
            {
                return this._TitleID;
            }
            set
            {
                if (this._TitleID != value)
                {
                    if (this._LU_Title.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._TitleID = value;
                    this.SendPropertyChanged("TitleID");
                }
            }
        }

        [Column(Storage = "_Name", DbType = "NVarChar(128) NOT NULL", CanBeNull = false)]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                if (this._Name != value)
                {
                    this.SendPropertyChanging();
                    this._Name = value;
                    this.SendPropertyChanged("Name");
                }
            }
        }

        [Column(Storage = "_Version", DbType = "NVarChar(64) NOT NULL", CanBeNull = false)]
        public string Version
        {
            get
            {
                return this._Version;
            }
            set
            {
                if (this._Version != value)
                {
                    this.SendPropertyChanging();
                    this._Version = value;
                    this.SendPropertyChanged("Version");
                }
            }
        }

        /// <summary>
        /// Year and Status are shorts to match their SmallInt columns.
        /// </summary>
        [Column(Storage = "_Year", DbType = "SmallInt NOT NULL")]
        public short Year
        {
            get
            {
                return this._Year;
            }
            set
            {
                if (this._Year != value)
                {
                    this.SendPropertyChanging();
                    this._Year = value;
                    this.SendPropertyChanged("Year");
                }
            }
        }

        /// <summary>
        /// Only stores the short value; nothing in this class interprets it.
        /// </summary>
        [Column(Storage = "_Status", DbType = "SmallInt NOT NULL")]
        public short Status
        {
            get
            {
                return this._Status;
            }
            set
            {
                if (this._Status != value)
                {
                    this.SendPropertyChanging();
                    this._Status = value;
                    this.SendPropertyChanged("Status");
                }
            }
        }

        /// <summary>
        /// Non-nullable DateTime column. A new instance holds default(DateTime) here until a value
        /// is assigned.
        /// </summary>
        [Column(Storage = "_DateApproved", DbType = "DateTime NOT NULL")]
        public DateTime DateApproved
        {
            get
            {
                return this._DateApproved;
            }
            set
            {
                if (this._DateApproved != value)
                {
                    this.SendPropertyChanging();
                    this._DateApproved = value;
                    this.SendPropertyChanged("DateApproved");
                }
            }
        }

        [Column(Storage = "_MELRILIXReleaseDate", DbType = "DateTime NOT NULL")]
        public DateTime MELRILIXReleaseDate
        {
            get
            {
                return this._MELRILIXReleaseDate;
            }
            set
            {
                if (this._MELRILIXReleaseDate != value)
                {
                    this.SendPropertyChanging();
                    this._MELRILIXReleaseDate = value;
                    this.SendPropertyChanged("MELRILIXReleaseDate");
                }
            }
        }

        /// <summary>
        /// Stored as a plain Guid; no association in this class links it to another entity.
        /// </summary>
        [Column(Storage = "_ApprovedBy", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ApprovedBy
        {
            get
            {
                return this._ApprovedBy;
            }
            set
            {
                if (this._ApprovedBy != value)
                {
                    this.SendPropertyChanging();
                    this._ApprovedBy = value;
                    this.SendPropertyChanged("ApprovedBy");
                }
            }
        }

        [Column(Storage = "_DateReleasedToStaff", DbType = "DateTime NOT NULL")]
        public DateTime DateReleasedToStaff
        {
            get
            {
                return this._DateReleasedToStaff;
            }
            set
            {
                if (this._DateReleasedToStaff != value)
                {
                    this.SendPropertyChanging();
                    this._DateReleasedToStaff = value;
                    this.SendPropertyChanged("DateReleasedToStaff");
                }
            }
        }

        [Column(Storage = "_ReleasedToStaffBy", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ReleasedToStaffBy
        {
            get
            {
                return this._ReleasedToStaffBy;
            }
            set
            {
                if (this._ReleasedToStaffBy != value)
                {
                    this.SendPropertyChanging();
                    this._ReleasedToStaffBy = value;
                    this.SendPropertyChanged("ReleasedToStaffBy");
                }
            }
        }

        /// <summary>
        /// The whole item is held as one NVarChar(MAX) string, as in the two link classes.
        /// </summary>
        [Column(Storage = "_ItemXML", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string ItemXML
        {
            get
            {
                return this._ItemXML;
            }
            set
            {
                if (this._ItemXML != value)
                {
                    this.SendPropertyChanging();
                    this._ItemXML = value;
                    this.SendPropertyChanged("ItemXML");
                }
            }
        }

        /// <summary>
        /// The created and modified values are plain properties; nothing in this class fills them
        /// in automatically.
        /// </summary>
        [Column(Storage = "_DateCreated", DbType = "DateTime NOT NULL")]
        public DateTime DateCreated
        {
            get
            {
                return this._DateCreated;
            }
            set
            {
                if (this._DateCreated != value)
                {
                    this.SendPropertyChanging();
                    this._DateCreated = value;
                    this.SendPropertyChanged("DateCreated");
                }
            }
        }

        [Column(Storage = "_CreatedBy", DbType = "UniqueIdentifier NOT NULL")]
        public Guid CreatedBy
        {
            get
            {
                return this._CreatedBy;
            }
            set
            {
                if (this._CreatedBy != value)
                {
                    this.SendPropertyChanging();
                    this._CreatedBy = value;
                    this.SendPropertyChanged("CreatedBy");
                }
            }
        }

        [Column(Storage = "_DateModified", DbType = "DateTime NOT NULL")]
        public DateTime DateModified
        {
            get
            {
                return this._DateModified;
            }
            set
            {
                if (this._DateModified != value)
                {
                    this.SendPropertyChanging();
                    this._DateModified = value;
                    this.SendPropertyChanged("DateModified");
                }
            }
        }

        [Column(Storage = "_ModifiedBy", DbType = "UniqueIdentifier NOT NULL")]
        public Guid ModifiedBy
        {
            get
            {
                return this._ModifiedBy;
            }
            set
            {
                if (this._ModifiedBy != value)
                {
                    this.SendPropertyChanging();
                    this._ModifiedBy = value;
                    this.SendPropertyChanged("ModifiedBy");
                }
            }
        }

        /// <summary>
        /// Assign replaces the set's contents with the given items. Children dropped or added pass
        /// through the detach and attach callbacks, so each one's TitleVersion reference follows.
        /// </summary>
        [Association(Name = "TitleVersion_CurrentTitleVersion", Storage = "_CurrentTitleVersions", ThisKey = "TitleVersionID", OtherKey = "TitleVersionID")]
        public EntitySet<CurrentTitleVersion> CurrentTitleVersions
        {
            get
            {
                return this._CurrentTitleVersions;
            }
            set
            {
                this._CurrentTitleVersions.Assign(value);
            }
        }

        /// <summary>
        /// Same pattern as CurrentTitleVersions, for LibraryItem rows matched on TitleVersionID.
        /// </summary>
        [Association(Name = "TitleVersion_LibraryItem", Storage = "_LibraryItems", ThisKey = "TitleVersionID", OtherKey = "TitleVersionID")]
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

        /// <summary>
        /// The only foreign-key association on this class, matching TitleID on both sides.
        /// </summary>
        [Association(Name = "LU_Title_TitleVersion", Storage = "_LU_Title", ThisKey = "TitleID", OtherKey = "TitleID", IsForeignKey = true)]
        public LU_Title LU_Title
        {
            get
            {
                return this._LU_Title.Entity;
            }
            set
            {
                LU_Title previousValue = this._LU_Title.Entity;
                // The first assignment runs even for an equal value when nothing is loaded yet;
                // this marks the reference assigned and locks the TitleID setter.
                if (previousValue != value || this._LU_Title.HasLoadedOrAssignedValue == false)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._LU_Title.Entity = null;
                        // The old title's TitleVersions collection drops this record only after
                        // the reference is cleared, so any re-entrant assignment finds null and
                        // stops.
                        previousValue.TitleVersions.Remove(this);
                    }
                    this._LU_Title.Entity = value;
                    if (value != null)
                    {
                        value.TitleVersions.Add(this);
                        // For example, assigning a title whose TitleID is 7 sets _TitleID to 7
                        // directly. A change event is raised for LU_Title but not for TitleID.
                        this._TitleID = value.TitleID;
                    }
                    else
                    {
                        // Clearing the title sets TitleID to 0, the default int.
                        this._TitleID = default(int);
                    }
                    this.SendPropertyChanged("LU_Title");
                }
            }
        }

        /// <summary>
        /// Raises PropertyChanging with the shared empty-name args, and only when a handler is
        /// subscribed.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        /// <summary>
        /// Reports the given name to PropertyChanged subscribers after a field has been written.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Runs when a child is added to CurrentTitleVersions. It announces a change on this
        /// record, then sets the child's TitleVersion so the child refers back here.
        /// </summary>
        private void attach_CurrentTitleVersions(CurrentTitleVersion entity)
        {
            this.SendPropertyChanging();
            entity.TitleVersion = this;
        }

        /// <summary>
        /// Runs when a child is removed from CurrentTitleVersions. It sets the child's TitleVersion
        /// to null so the child no longer points at this record.
        /// </summary>
        private void detach_CurrentTitleVersions(CurrentTitleVersion entity)
        {
            this.SendPropertyChanging();
            entity.TitleVersion = null;
        }

        /// <summary>
        /// Same as attach_CurrentTitleVersions, for LibraryItem children.
        /// </summary>
        private void attach_LibraryItems(LibraryItem entity)
        {
            this.SendPropertyChanging();
            entity.TitleVersion = this;
        }

        /// <summary>
        /// Same as detach_CurrentTitleVersions, for LibraryItem children.
        /// </summary>
        private void detach_LibraryItems(LibraryItem entity)
        {
            this.SendPropertyChanging();
            entity.TitleVersion = null;
        }
    }
    /// <summary>
    /// Link between an audit area and a program sub-step, laid out like AuditAreaProgramStep but
    /// without a section header column. Its composite key is AuditAreaCID plus ProgramSubStepCID,
    /// and AuditAreaProgramSubStepCID points at a ContentItem's CID.
    /// </summary>
    [Table(Name = "ContentLibrary.AuditAreaProgramSubStep")]
    public class AuditAreaProgramSubStep : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private static System.ComponentModel.PropertyChangingEventArgs emptyChangingEventArgs = new System.ComponentModel.PropertyChangingEventArgs(String.Empty);

        private Guid _AuditAreaCID;
        private Guid _ProgramSubStepCID;
        private Guid _AuditAreaProgramSubStepCID;
        private string _ItemXML;
        private EntityRef<LU_AuditArea> _LU_AuditArea;
        private EntityRef<ProgramSubStep> _ProgramSubStep;
        private EntityRef<ContentItem> _ContentItem;

        public event PropertyChangingEventHandler PropertyChanging;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Leaves all three references unassigned so the key setters work until an association is
        /// loaded or assigned.
        /// </summary>
        public AuditAreaProgramSubStep()
        {
            this._LU_AuditArea = default(EntityRef<LU_AuditArea>);
            this._ProgramSubStep = default(EntityRef<ProgramSubStep>);
            this._ContentItem = default(EntityRef<ContentItem>);
        }

        [Column(Storage = "_AuditAreaCID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid AuditAreaCID
        {
            get
            {
                return this._AuditAreaCID;
            }
            set
            {
                // Assigning the same Guid again raises no events.
                if (this._AuditAreaCID != value)
                {
                    // Throws once LU_AuditArea holds a value; assign the association instead so
                    // the key and reference stay equal.
                    if (this._LU_AuditArea.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AuditAreaCID = value;
                    this.SendPropertyChanged("AuditAreaCID");
                }
            }
        }

        /// <summary>
        /// Second half of the composite key, locked once ProgramSubStep is loaded or assigned.
        /// </summary>
        [Column(Storage = "_ProgramSubStepCID", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true)]
        public Guid ProgramSubStepCID
        {
            get
            {
                return this._ProgramSubStepCID;
            }
            set
            {
                if (this._ProgramSubStepCID != value)
                {
                    if (this._ProgramSubStep.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._ProgramSubStepCID = value;
                    this.SendPropertyChanged("ProgramSubStepCID");
                }
            }
        }

        /// <summary>
        /// Foreign key to ContentItem.CID rather than a key column, locked by the ContentItem
        /// reference.
        /// </summary>
        [Column(Storage = "_AuditAreaProgramSubStepCID", DbType = "UniqueIdentifier NOT NULL")]
        public Guid AuditAreaProgramSubStepCID
        {
            get
            {
                return this._AuditAreaProgramSubStepCID;
            }
            set
            {
                if (this._AuditAreaProgramSubStepCID != value)
                {
                    if (this._ContentItem.HasLoadedOrAssignedValue)
                    {
                        throw new ForeignKeyReferenceAlreadyHasValueException();
                    }
                    this.SendPropertyChanging();
                    this._AuditAreaProgramSubStepCID = value;
                    this.SendPropertyChanged("AuditAreaProgramSubStepCID");
                }
            }
        }

        [Column(Storage = "_ItemXML", DbType = "NVarChar(MAX) NOT NULL", CanBeNull = false)]
        public string ItemXML
        {
            get
            {
                return this._ItemXML;
            }
            set
            {
                if (this._ItemXML != value)
                {
                    this.SendPropertyChanging();
                    this._ItemXML = value;
                    this.SendPropertyChanged("ItemXML");
                }
            }
        }

        /// <summary>
        /// Keeps AuditAreaCID and the audit area's AuditAreaProgramSubSteps collection consistent,
        /// in the same order of steps as the program step link.
        /// </summary>
        [Association(Name = "LU_AuditArea_AuditAreaProgramSubStep", Storage = "_LU_AuditArea", ThisKey = "AuditAreaCID", OtherKey = "AuditAreaCID", IsForeignKey = true)]
        public LU_AuditArea LU_AuditArea
        {
            get
            {
                return this._LU_AuditArea.Entity;
            }
            set
            {
                LU_AuditArea previousValue = this._LU_AuditArea.Entity;
                if (previousValue != value || this._LU_AuditArea.HasLoadedOrAssignedValue == false)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        // Clearing before Remove lets a re-entrant assignment from the old parent
                        // see an equal value and return.
                        this._LU_AuditArea.Entity = null;
                        previousValue.AuditAreaProgramSubSteps.Remove(this);
                    }
                    this._LU_AuditArea.Entity = value;
                    if (value != null)
                    {
                        value.AuditAreaProgramSubSteps.Add(this);
                        // Written to the field directly, so no AuditAreaCID event is raised and
                        // the key setter's guard is skipped.
                        this._AuditAreaCID = value.AuditAreaCID;
                    }
                    else
                    {
                        this._AuditAreaCID = default(Guid);
                    }
                    this.SendPropertyChanged("LU_AuditArea");
                }
            }
        }

        /// <summary>
        /// Moves the row between program sub-steps' AuditAreaProgramSubSteps collections and copies
        /// ProgramSubStepCID, which changes this row's identity.
        /// </summary>
        [Association(Name = "ProgramSubStep_AuditAreaProgramSubStep", Storage = "_ProgramSubStep", ThisKey = "ProgramSubStepCID", OtherKey = "ProgramSubStepCID", IsForeignKey = true)]
        public ProgramSubStep ProgramSubStep
        {
            get
            {
                return this._ProgramSubStep.Entity;
            }
            set
            {
                ProgramSubStep previousValue = this._ProgramSubStep.Entity;
                if (previousValue != value || this._ProgramSubStep.HasLoadedOrAssignedValue == false)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._ProgramSubStep.Entity = null;
                        previousValue.AuditAreaProgramSubSteps.Remove(this);
                    }
                    this._ProgramSubStep.Entity = value;
                    if (value != null)
                    {
                        value.AuditAreaProgramSubSteps.Add(this);
                        this._ProgramSubStepCID = value.ProgramSubStepCID;
                    }
                    else
                    {
                        // Clearing resets the key half to the default Guid.
                        this._ProgramSubStepCID = default(Guid);
                    }
                    this.SendPropertyChanged("ProgramSubStep");
                }
            }
        }

        /// <summary>
        /// Matches this row's AuditAreaProgramSubStepCID against the content item's CID.
        /// </summary>
        [Association(Name = "ContentItem_AuditAreaProgramSubStep", Storage = "_ContentItem", ThisKey = "AuditAreaProgramSubStepCID", OtherKey = "CID", IsForeignKey = true)]
        public ContentItem ContentItem
        {
            get
            {
                return this._ContentItem.Entity;
            }
            set
            {
                ContentItem previousValue = this._ContentItem.Entity;
                if (previousValue != value || this._ContentItem.HasLoadedOrAssignedValue == false)
                {
                    this.SendPropertyChanging();
                    if (previousValue != null)
                    {
                        this._ContentItem.Entity = null;
                        previousValue.AuditAreaProgramSubSteps.Remove(this);
                    }
                    this._ContentItem.Entity = value;
                    if (value != null)
                    {
                        value.AuditAreaProgramSubSteps.Add(this);
                        // For example, a content item with CID C leaves AuditAreaProgramSubStepCID
                        // equal to C.
                        this._AuditAreaProgramSubStepCID = value.CID;
                    }
                    else
                    {
                        this._AuditAreaProgramSubStepCID = default(Guid);
                    }
                    this.SendPropertyChanged("ContentItem");
                }
            }
        }

        /// <summary>
        /// Called by every setter before a field is written, so a tracker can record the old state.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if (PropertyChanging != null)
            {
                PropertyChanging(this, emptyChangingEventArgs);
            }
        }
        /// <summary>
        /// Called after the write, with the column or association name that changed.
        /// </summary>
        protected virtual void SendPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
