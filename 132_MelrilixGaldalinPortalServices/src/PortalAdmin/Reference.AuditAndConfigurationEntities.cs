/*
 * Holds seven data-contract entity types, each derived from EntityObject, that carry audit purge
 * settings, user access audit constraints and their users, file subclass retention values, portal
 * configuration entries, password questions and login panel text. Every value lives in a private
 * field marked OptionalField and is exposed through a DataMember property. Each setter compares
 * the incoming value with the stored one, writes the field only on a difference, and then calls
 * RaisePropertyChanged with the property's name. Value types are compared with Equals, while
 * strings, arrays and object references are compared by identity, so the two groups decide
 * differently what counts as a change.
 */
namespace Melrilix.Galdalin.Portal.Services.PortalAdmin {
    /// <summary>
    /// Both DataContract and Serializable are applied. DataContractSerializer goes through the
    /// DataMember properties, so during deserialization the setters and their change checks run. A
    /// formatter that honours Serializable copies the private fields instead and never reaches the
    /// setters. DebuggerStepThrough makes the debugger step over these accessors. With no Order on
    /// any member, the serializer writes them in alphabetical order, which is also the order the
    /// properties are declared in below.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="AuditPurgeConfigure", Namespace="http://Galdalin.Net/Portal/AuditPurgeConfigure")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class AuditPurgeConfigure : EntityObject {
        
        /// <summary>
        /// OptionalField lets a Serializable-based formatter read a stream that lacks this field,
        /// leaving it at 0 instead of failing. The same attribute is on every backing field in this
        /// file, so any member may be absent in older or partial streams.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long AuditPurgeConfigureIntIDField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long AuditTrialConfigIntIDField;
        
        /// <summary>
        /// Strings in this class are compared by reference in their setters, not by content; see
        /// the CreatedBy setter for what that means for notifications.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;
        
        /// <summary>
        /// A non-nullable DateTime: an entity created or read without this member holds
        /// DateTime.MinValue, not null.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;
        
        /// <summary>
        /// Nullable: null means no value was supplied, and it is a different state from 0. Moving
        /// between null and 0 in either direction counts as a change in the setter.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> DailyAEveryNDayField;
        
        /// <summary>
        /// A plain bool rather than a nullable short like its neighbour, so an absent value reads
        /// as false and cannot be told apart from an explicit false.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool DailyBEveryWeekdayField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedByField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        /// <summary>
        /// The schedule numbers in this class are all nullable shorts with no range checks anywhere
        /// in the class. Any value from -32768 to 32767, or null, is stored as given.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> MonADayNField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> MonAOfEveryNMonthField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> MonBDayNField;
        
        /// <summary>
        /// Compared in its setter with Equals rather than by reference, the same as the numeric
        /// fields.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private DaysOfWeek MonBNDaysField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> MonBOfEveryNMonthField;
        
        /// <summary>
        /// A full DateTime; only its value is stored, and nothing in this class checks it against
        /// CreatedDtTm, RecurNextDay or the current time.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime PurgeArchieveStartTimeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PurgeArchieveTypeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PurgeUserIntIDField;
        
        /// <summary>
        /// Nullable, unlike the other DateTime fields here, so "no next date" is expressible as
        /// null instead of a sentinel date.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> RecurNextDayField;
        
        /// <summary>
        /// Not nullable, so it always holds some PeriodType value, the type's default when the
        /// member is absent.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private PeriodType RecurrenceField;
        
        /// <summary>
        /// The array is stored and returned as the same instance. Its contents are never copied or
        /// inspected in this class.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;
        
        /// <summary>
        /// A string, whereas MonBNDays and YearBNDays use DaysOfWeek. Its text is stored as given;
        /// nothing here parses or validates it.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string WeekDaysField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> WeekEveryNDayField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> YearADayNField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> YearAMonthNField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private DaysOfWeek YearBNDaysField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> YearBNthField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> YearBOfNMonthField;
        
        /// <summary>
        /// The getter returns the backing field directly. The setter only writes the field and
        /// notifies when the new value differs, so assigning an unchanged value is a silent no-op.
        /// Every property in this file follows this shape.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long AuditPurgeConfigureIntID {
            get {
                return this.AuditPurgeConfigureIntIDField;
            }
            set {
                // long.Equals compares numeric values. With the field at 0, setting 42 stores 42
                // and raises one notification; setting 42 again then does nothing.
                if ((this.AuditPurgeConfigureIntIDField.Equals(value) != true)) {
                    // The field is written before RaisePropertyChanged is called, so a handler
                    // that reads the property during the notification already sees the new value.
                    this.AuditPurgeConfigureIntIDField = value;
                    this.RaisePropertyChanged("AuditPurgeConfigureIntID");
                }
            }
        }
        
        /// <summary>
        /// Another long identifier with the same value comparison; it defaults to 0 when not
        /// supplied, and 0 is accepted like any other value.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long AuditTrialConfigIntID {
            get {
                return this.AuditTrialConfigIntIDField;
            }
            set {
                if ((this.AuditTrialConfigIntIDField.Equals(value) != true)) {
                    this.AuditTrialConfigIntIDField = value;
                    this.RaisePropertyChanged("AuditTrialConfigIntID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedBy {
            get {
                return this.CreatedByField;
            }
            set {
                // ReferenceEquals tests identity, not text. Two separate string instances holding
                // identical text count as different, so the field is replaced and a notification
                // is raised even though the visible value is unchanged. Assigning the exact same
                // instance, or null over null, does nothing.
                if ((object.ReferenceEquals(this.CreatedByField, value) != true)) {
                    this.CreatedByField = value;
                    this.RaisePropertyChanged("CreatedBy");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreatedDtTm {
            get {
                return this.CreatedDtTmField;
            }
            set {
                // DateTime.Equals compares ticks only. Assigning the same instant with a different
                // Kind is treated as equal, so the stored value keeps its original Kind and no
                // notification is raised.
                if ((this.CreatedDtTmField.Equals(value) != true)) {
                    this.CreatedDtTmField = value;
                    this.RaisePropertyChanged("CreatedDtTm");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> DailyAEveryNDay {
            get {
                return this.DailyAEveryNDayField;
            }
            set {
                // Nullable Equals: with the field null, setting 0 compares null to 0, finds them
                // unequal, stores 0 and notifies. With the field 5, setting 5 is equal and nothing
                // happens. With the field 5, setting null is unequal, so it stores null and
                // notifies.
                if ((this.DailyAEveryNDayField.Equals(value) != true)) {
                    this.DailyAEveryNDayField = value;
                    this.RaisePropertyChanged("DailyAEveryNDay");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public bool DailyBEveryWeekday {
            get {
                return this.DailyBEveryWeekdayField;
            }
            set {
                // A bool has only two values, so each setter call that flips it raises exactly one
                // notification, and a repeated call with the same value raises none.
                if ((this.DailyBEveryWeekdayField.Equals(value) != true)) {
                    this.DailyBEveryWeekdayField = value;
                    this.RaisePropertyChanged("DailyBEveryWeekday");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LastUpdatedBy {
            get {
                return this.LastUpdatedByField;
            }
            set {
                // Same identity test as CreatedBy: a freshly built string with the same text still
                // replaces the stored one and notifies.
                if ((object.ReferenceEquals(this.LastUpdatedByField, value) != true)) {
                    this.LastUpdatedByField = value;
                    this.RaisePropertyChanged("LastUpdatedBy");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastUpdatedDtTm {
            get {
                return this.LastUpdatedDtTmField;
            }
            set {
                // Same tick-only comparison as CreatedDtTm; the class does not set this stamp
                // itself when other properties change.
                if ((this.LastUpdatedDtTmField.Equals(value) != true)) {
                    this.LastUpdatedDtTmField = value;
                    this.RaisePropertyChanged("LastUpdatedDtTm");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> MonADayN {
            get {
                return this.MonADayNField;
            }
            set {
                // No range check: 0, negative numbers and values above any calendar limit are
                // stored unchanged.
                if ((this.MonADayNField.Equals(value) != true)) {
                    this.MonADayNField = value;
                    this.RaisePropertyChanged("MonADayN");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> MonAOfEveryNMonth {
            get {
                return this.MonAOfEveryNMonthField;
            }
            set {
                // Set independently of MonADayN; nothing here requires the two to be filled
                // together or left null together.
                if ((this.MonAOfEveryNMonthField.Equals(value) != true)) {
                    this.MonAOfEveryNMonthField = value;
                    this.RaisePropertyChanged("MonAOfEveryNMonth");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> MonBDayN {
            get {
                return this.MonBDayNField;
            }
            set {
                // Same nullable comparison as DailyAEveryNDay, so null and 0 are distinct stored
                // states.
                if ((this.MonBDayNField.Equals(value) != true)) {
                    this.MonBDayNField = value;
                    this.RaisePropertyChanged("MonBDayN");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public DaysOfWeek MonBNDays {
            get {
                return this.MonBNDaysField;
            }
            set {
                // Equals on the stored value decides whether anything changed; an unchanged
                // assignment raises nothing.
                if ((this.MonBNDaysField.Equals(value) != true)) {
                    this.MonBNDaysField = value;
                    this.RaisePropertyChanged("MonBNDays");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> MonBOfEveryNMonth {
            get {
                return this.MonBOfEveryNMonthField;
            }
            set {
                // Independent of MonAOfEveryNMonth; both may hold values at once, and the class
                // does not choose between them.
                if ((this.MonBOfEveryNMonthField.Equals(value) != true)) {
                    this.MonBOfEveryNMonthField = value;
                    this.RaisePropertyChanged("MonBOfEveryNMonth");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime PurgeArchieveStartTime {
            get {
                return this.PurgeArchieveStartTimeField;
            }
            set {
                // Tick-only DateTime comparison: resending the same instant with a different Kind
                // leaves the original stored value in place.
                if ((this.PurgeArchieveStartTimeField.Equals(value) != true)) {
                    this.PurgeArchieveStartTimeField = value;
                    this.RaisePropertyChanged("PurgeArchieveStartTime");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PurgeArchieveType {
            get {
                return this.PurgeArchieveTypeField;
            }
            set {
                // Free text compared by reference; the class does not restrict it to any set of
                // values.
                if ((object.ReferenceEquals(this.PurgeArchieveTypeField, value) != true)) {
                    this.PurgeArchieveTypeField = value;
                    this.RaisePropertyChanged("PurgeArchieveType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long PurgeUserIntID {
            get {
                return this.PurgeUserIntIDField;
            }
            set {
                // A plain long, 0 when absent, compared by value like the other identifiers.
                if ((this.PurgeUserIntIDField.Equals(value) != true)) {
                    this.PurgeUserIntIDField = value;
                    this.RaisePropertyChanged("PurgeUserIntID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> RecurNextDay {
            get {
                return this.RecurNextDayField;
            }
            set {
                // Nullable DateTime equality: null against null is equal, null against a date is
                // unequal, and two dates compare by ticks only.
                if ((this.RecurNextDayField.Equals(value) != true)) {
                    this.RecurNextDayField = value;
                    this.RaisePropertyChanged("RecurNextDay");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public PeriodType Recurrence {
            get {
                return this.RecurrenceField;
            }
            set {
                // The setter does not clear or adjust the schedule fields of other groups when
                // Recurrence changes; those keep whatever values they had.
                if ((this.RecurrenceField.Equals(value) != true)) {
                    this.RecurrenceField = value;
                    this.RaisePropertyChanged("Recurrence");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Timestamp {
            // Returns the stored array itself, so a caller that writes into it changes this
            // entity's Timestamp without going through the setter and without a notification.
            get {
                return this.TimestampField;
            }
            set {
                // Identity comparison: assigning a different array with identical bytes still
                // replaces the field and notifies, while editing the existing array's bytes never
                // does.
                if ((object.ReferenceEquals(this.TimestampField, value) != true)) {
                    this.TimestampField = value;
                    this.RaisePropertyChanged("Timestamp");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string WeekDays {
            get {
                return this.WeekDaysField;
            }
            set {
                // Identity comparison as for the other strings; equal text in a new instance still
                // counts as a change.
                if ((object.ReferenceEquals(this.WeekDaysField, value) != true)) {
                    this.WeekDaysField = value;
                    this.RaisePropertyChanged("WeekDays");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> WeekEveryNDay {
            get {
                return this.WeekEveryNDayField;
            }
            set {
                // Nullable short compared by value; it is set independently of WeekDays.
                if ((this.WeekEveryNDayField.Equals(value) != true)) {
                    this.WeekEveryNDayField = value;
                    this.RaisePropertyChanged("WeekEveryNDay");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> YearADayN {
            get {
                return this.YearADayNField;
            }
            set {
                // Like MonADayN, stored without any range check.
                if ((this.YearADayNField.Equals(value) != true)) {
                    this.YearADayNField = value;
                    this.RaisePropertyChanged("YearADayN");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> YearAMonthN {
            get {
                return this.YearAMonthNField;
            }
            set {
                // Nullable and unchecked; any short or null is accepted.
                if ((this.YearAMonthNField.Equals(value) != true)) {
                    this.YearAMonthNField = value;
                    this.RaisePropertyChanged("YearAMonthN");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public DaysOfWeek YearBNDays {
            get {
                return this.YearBNDaysField;
            }
            set {
                // Compared with Equals, as MonBNDays is.
                if ((this.YearBNDaysField.Equals(value) != true)) {
                    this.YearBNDaysField = value;
                    this.RaisePropertyChanged("YearBNDays");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> YearBNth {
            get {
                return this.YearBNthField;
            }
            set {
                // Nullable; null and 0 are treated as different values by the comparison.
                if ((this.YearBNthField.Equals(value) != true)) {
                    this.YearBNthField = value;
                    this.RaisePropertyChanged("YearBNth");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> YearBOfNMonth {
            get {
                return this.YearBOfNMonthField;
            }
            set {
                // Last member of the alphabetical order; it behaves like the other nullable
                // shorts.
                if ((this.YearBOfNMonthField.Equals(value) != true)) {
                    this.YearBOfNMonthField = value;
                    this.RaisePropertyChanged("YearBOfNMonth");
                }
            }
        }
    }
    
    /// <summary>
    /// Carries a firm identifier, four optional dates, a report type and a list of users. The class
    /// itself never relates the dates to one another, so any combination of them may be set or left
    /// null.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="UserAccessAuditConstraint", Namespace="http://Galdalin.Net/Portal/UserAccessAuditConstraint")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class UserAccessAuditConstraint : EntityObject {
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        /// <summary>
        /// The four date fields are independent nullables; nothing here checks that FromDate
        /// precedes ToDate or that PriorDate and SinceDate exclude the range pair.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> FromDateField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> PriorDateField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> SinceDateField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ToDateField;
        
        /// <summary>
        /// On the wire the data member is named after the property, UserAccessAuditReportTypeField,
        /// not after this backing field.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private UserAccessAuditReportType UserAccessAuditReportTypeFieldField;
        
        /// <summary>
        /// A reference to a list object. Only replacing the whole list goes through the setter;
        /// adding or removing users inside the list is not seen by this class.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private AccessAuditUserList UserListField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntID {
            get {
                return this.FirmIntIDField;
            }
            set {
                // Value comparison on a long; 0 is both the default and a storable value, so the
                // class cannot distinguish "unset" from "0".
                if ((this.FirmIntIDField.Equals(value) != true)) {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> FromDate {
            get {
                return this.FromDateField;
            }
            set {
                // Nullable DateTime: setting null over a date, or a date over null, is a change;
                // two dates compare by ticks only.
                if ((this.FromDateField.Equals(value) != true)) {
                    this.FromDateField = value;
                    this.RaisePropertyChanged("FromDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> PriorDate {
            get {
                return this.PriorDateField;
            }
            set {
                // Same nullable comparison as FromDate.
                if ((this.PriorDateField.Equals(value) != true)) {
                    this.PriorDateField = value;
                    this.RaisePropertyChanged("PriorDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> SinceDate {
            get {
                return this.SinceDateField;
            }
            set {
                // Same nullable comparison as FromDate.
                if ((this.SinceDateField.Equals(value) != true)) {
                    this.SinceDateField = value;
                    this.RaisePropertyChanged("SinceDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ToDate {
            get {
                return this.ToDateField;
            }
            set {
                // Same nullable comparison as FromDate; it is not compared with FromDate here.
                if ((this.ToDateField.Equals(value) != true)) {
                    this.ToDateField = value;
                    this.RaisePropertyChanged("ToDate");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public UserAccessAuditReportType UserAccessAuditReportTypeField {
            get {
                return this.UserAccessAuditReportTypeFieldField;
            }
            set {
                // Compared with Equals on the stored value, so reassigning the same report type
                // raises nothing.
                if ((this.UserAccessAuditReportTypeFieldField.Equals(value) != true)) {
                    this.UserAccessAuditReportTypeFieldField = value;
                    this.RaisePropertyChanged("UserAccessAuditReportTypeField");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public AccessAuditUserList UserList {
            get {
                return this.UserListField;
            }
            set {
                // Identity test: a new list with the same users still counts as a change and
                // notifies, and null over null does nothing.
                if ((object.ReferenceEquals(this.UserListField, value) != true)) {
                    this.UserListField = value;
                    this.RaisePropertyChanged("UserList");
                }
            }
        }
    }
    
    /// <summary>
    /// Holds just two long identifiers. Both default to 0 when absent, and the class does not check
    /// that they refer to each other.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="AccessAuditUser", Namespace="http://Galdalin.Net/Portal/AccessAuditUser")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class AccessAuditUser : EntityObject {
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIDField;
        
        /// <summary>
        /// Value comparison; 0 over 0 raises nothing.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntID {
            get {
                return this.FirmIntIDField;
            }
            set {
                if ((this.FirmIntIDField.Equals(value) != true)) {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }
        
        /// <summary>
        /// Set independently of FirmIntID; no pairing rule is applied here.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long UserIntID {
            get {
                return this.UserIntIDField;
            }
            set {
                if ((this.UserIntIDField.Equals(value) != true)) {
                    this.UserIntIDField = value;
                    this.RaisePropertyChanged("UserIntID");
                }
            }
        }
    }
    
    /// <summary>
    /// Pairs a class identifier and subclass identifier with two sets of nullable retention and
    /// period values plus audit stamps. The Effective values are separate stored members; nothing
    /// in this class derives them from Retention and PeriodType.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="FileSubclass", Namespace="http://Galdalin.Net/Portal/FileSubclass")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class FileSubclass : EntityObject {
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ClassIntIDField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;
        
        /// <summary>
        /// A nullable PeriodType, so PeriodType must be a value type; null here means no period was
        /// given.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<PeriodType> EffectivePeriodTypeField;
        
        /// <summary>
        /// Nullable short, independent of Retention; both may differ, and neither is checked for
        /// range.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> EffectiveRetentionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedByField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<PeriodType> PeriodTypeField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> RetentionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long SubClassIntIDField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;
        
        /// <summary>
        /// Long identifier compared by value; 0 when absent.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ClassIntID {
            get {
                return this.ClassIntIDField;
            }
            set {
                if ((this.ClassIntIDField.Equals(value) != true)) {
                    this.ClassIntIDField = value;
                    this.RaisePropertyChanged("ClassIntID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedBy {
            get {
                return this.CreatedByField;
            }
            set {
                // Identity comparison, as in the other classes' CreatedBy.
                if ((object.ReferenceEquals(this.CreatedByField, value) != true)) {
                    this.CreatedByField = value;
                    this.RaisePropertyChanged("CreatedBy");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreatedDtTm {
            get {
                return this.CreatedDtTmField;
            }
            set {
                // Tick-only comparison; a value differing only in Kind is not stored.
                if ((this.CreatedDtTmField.Equals(value) != true)) {
                    this.CreatedDtTmField = value;
                    this.RaisePropertyChanged("CreatedDtTm");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<PeriodType> EffectivePeriodType {
            get {
                return this.EffectivePeriodTypeField;
            }
            set {
                // Null against a value is a change, two nulls are equal, and two values compare
                // with the PeriodType's own Equals.
                if ((this.EffectivePeriodTypeField.Equals(value) != true)) {
                    this.EffectivePeriodTypeField = value;
                    this.RaisePropertyChanged("EffectivePeriodType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> EffectiveRetention {
            get {
                return this.EffectiveRetentionField;
            }
            set {
                // A negative or 0 retention is stored as is; the class imposes no bounds.
                if ((this.EffectiveRetentionField.Equals(value) != true)) {
                    this.EffectiveRetentionField = value;
                    this.RaisePropertyChanged("EffectiveRetention");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntID {
            get {
                return this.FirmIntIDField;
            }
            set {
                // Long compared by value; not checked against ClassIntID or SubClassIntID.
                if ((this.FirmIntIDField.Equals(value) != true)) {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LastUpdatedBy {
            get {
                return this.LastUpdatedByField;
            }
            set {
                // Identity comparison on the string.
                if ((object.ReferenceEquals(this.LastUpdatedByField, value) != true)) {
                    this.LastUpdatedByField = value;
                    this.RaisePropertyChanged("LastUpdatedBy");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastUpdatedDtTm {
            get {
                return this.LastUpdatedDtTmField;
            }
            set {
                // Tick-only DateTime comparison, as CreatedDtTm.
                if ((this.LastUpdatedDtTmField.Equals(value) != true)) {
                    this.LastUpdatedDtTmField = value;
                    this.RaisePropertyChanged("LastUpdatedDtTm");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                // Compared by reference, so renaming to identical text held in a new instance
                // still notifies.
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<PeriodType> PeriodType {
            get {
                return this.PeriodTypeField;
            }
            set {
                // Same nullable comparison as EffectivePeriodType, independent of that member.
                if ((this.PeriodTypeField.Equals(value) != true)) {
                    this.PeriodTypeField = value;
                    this.RaisePropertyChanged("PeriodType");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> Retention {
            get {
                return this.RetentionField;
            }
            set {
                // Stored without bounds, and independent of EffectiveRetention.
                if ((this.RetentionField.Equals(value) != true)) {
                    this.RetentionField = value;
                    this.RaisePropertyChanged("Retention");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long SubClassIntID {
            get {
                return this.SubClassIntIDField;
            }
            set {
                // Long compared by value; together with ClassIntID it is just stored data here,
                // with no lookup or check.
                if ((this.SubClassIntIDField.Equals(value) != true)) {
                    this.SubClassIntIDField = value;
                    this.RaisePropertyChanged("SubClassIntID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Timestamp {
            get {
                return this.TimestampField;
            }
            set {
                // Identity comparison; editing the bytes of the current array does not notify.
                if ((object.ReferenceEquals(this.TimestampField, value) != true)) {
                    this.TimestampField = value;
                    this.RaisePropertyChanged("Timestamp");
                }
            }
        }
    }
    
    /// <summary>
    /// A named configuration entry whose Value is a plain string, tied to a firm and a portal by
    /// two long identifiers and numbered by ConfigSerial. Nothing here parses Value or checks that
    /// Name is unique.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="PortalConfiguration", Namespace="http://Galdalin.Net/Portal/PortalConfiguration")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class PortalConfiguration : EntityObject {
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long ConfigSerialField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CreatedByField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreatedDtTmField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FirmIntIDField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LastUpdatedByField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastUpdatedDtTmField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long PortalIntIDField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte[] TimestampField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ValueField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long ConfigSerial {
            get {
                return this.ConfigSerialField;
            }
            set {
                // Value comparison on a long; the class does not increment or generate this number
                // itself.
                if ((this.ConfigSerialField.Equals(value) != true)) {
                    this.ConfigSerialField = value;
                    this.RaisePropertyChanged("ConfigSerial");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string CreatedBy {
            get {
                return this.CreatedByField;
            }
            set {
                // Identity comparison on the string.
                if ((object.ReferenceEquals(this.CreatedByField, value) != true)) {
                    this.CreatedByField = value;
                    this.RaisePropertyChanged("CreatedBy");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreatedDtTm {
            get {
                return this.CreatedDtTmField;
            }
            set {
                // Tick-only DateTime comparison.
                if ((this.CreatedDtTmField.Equals(value) != true)) {
                    this.CreatedDtTmField = value;
                    this.RaisePropertyChanged("CreatedDtTm");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                // Compared by reference, like Name and Value.
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long FirmIntID {
            get {
                return this.FirmIntIDField;
            }
            set {
                // Long compared by value; 0 is a storable value and also the default.
                if ((this.FirmIntIDField.Equals(value) != true)) {
                    this.FirmIntIDField = value;
                    this.RaisePropertyChanged("FirmIntID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string LastUpdatedBy {
            get {
                return this.LastUpdatedByField;
            }
            set {
                // Identity comparison on the string.
                if ((object.ReferenceEquals(this.LastUpdatedByField, value) != true)) {
                    this.LastUpdatedByField = value;
                    this.RaisePropertyChanged("LastUpdatedBy");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastUpdatedDtTm {
            get {
                return this.LastUpdatedDtTmField;
            }
            set {
                // Tick-only DateTime comparison.
                if ((this.LastUpdatedDtTmField.Equals(value) != true)) {
                    this.LastUpdatedDtTmField = value;
                    this.RaisePropertyChanged("LastUpdatedDtTm");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                // Identity comparison; equal text in a new instance still counts as a change.
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long PortalIntID {
            get {
                return this.PortalIntIDField;
            }
            set {
                // Set independently of FirmIntID; no consistency between the two is enforced here.
                if ((this.PortalIntIDField.Equals(value) != true)) {
                    this.PortalIntIDField = value;
                    this.RaisePropertyChanged("PortalIntID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] Timestamp {
            get {
                return this.TimestampField;
            }
            set {
                // Identity comparison; byte-level edits to the stored array bypass the setter.
                if ((object.ReferenceEquals(this.TimestampField, value) != true)) {
                    this.TimestampField = value;
                    this.RaisePropertyChanged("Timestamp");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Value {
            get {
                return this.ValueField;
            }
            set {
                // Any text, including null or an empty string, is stored as given; interpreting it
                // is left to the code that reads this entity.
                if ((object.ReferenceEquals(this.ValueField, value) != true)) {
                    this.ValueField = value;
                    this.RaisePropertyChanged("Value");
                }
            }
        }
    }
    
    /// <summary>
    /// Links a question to a user through both a string UserId and a long UserIntId. The two are
    /// stored independently, and nothing keeps them consistent. Data member names are
    /// case-sensitive, so the Id casing here is part of the contract and differs from the ID casing
    /// used elsewhere.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="UserPasswordQuestion", Namespace="http://Galdalin.Net/Portal/UserPasswordQuestion")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class UserPasswordQuestion : EntityObject {
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AnswerField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string QuestionField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long QuestionIntIDField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserIntIdField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private long UserPasswordQuestionIntIdField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Answer {
            get {
                return this.AnswerField;
            }
            set {
                // Compared by reference like the other strings; the class stores the text exactly
                // as it is assigned.
                if ((object.ReferenceEquals(this.AnswerField, value) != true)) {
                    this.AnswerField = value;
                    this.RaisePropertyChanged("Answer");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Question {
            get {
                return this.QuestionField;
            }
            set {
                // Identity comparison; independent of QuestionIntID.
                if ((object.ReferenceEquals(this.QuestionField, value) != true)) {
                    this.QuestionField = value;
                    this.RaisePropertyChanged("Question");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long QuestionIntID {
            get {
                return this.QuestionIntIDField;
            }
            set {
                // Long compared by value; 0 when absent.
                if ((this.QuestionIntIDField.Equals(value) != true)) {
                    this.QuestionIntIDField = value;
                    this.RaisePropertyChanged("QuestionIntID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string UserId {
            get {
                return this.UserIdField;
            }
            set {
                // Identity comparison on the string; not checked against UserIntId.
                if ((object.ReferenceEquals(this.UserIdField, value) != true)) {
                    this.UserIdField = value;
                    this.RaisePropertyChanged("UserId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long UserIntId {
            get {
                return this.UserIntIdField;
            }
            set {
                // Value comparison on a long; set separately from UserId.
                if ((this.UserIntIdField.Equals(value) != true)) {
                    this.UserIntIdField = value;
                    this.RaisePropertyChanged("UserIntId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public long UserPasswordQuestionIntId {
            get {
                return this.UserPasswordQuestionIntIdField;
            }
            set {
                // Long compared by value, like the other identifiers in this class.
                if ((this.UserPasswordQuestionIntIdField.Equals(value) != true)) {
                    this.UserPasswordQuestionIntIdField = value;
                    this.RaisePropertyChanged("UserPasswordQuestionIntId");
                }
            }
        }
    }
    
    /// <summary>
    /// Three independent strings with no identifiers or audit stamps. PanelType is free text, and
    /// the class neither constrains it nor relates it to ContentOrUrl.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(Name="LoginPanelData", Namespace="http://Galdalin.Net/Portal/LoginPanelData")]
    [global::System.SerializableAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class LoginPanelData : EntityObject {
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContentOrUrlField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HeaderField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PanelTypeField;
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ContentOrUrl {
            get {
                return this.ContentOrUrlField;
            }
            set {
                // Identity comparison; the text is stored as given, without checking whether it
                // holds content or an address.
                if ((object.ReferenceEquals(this.ContentOrUrlField, value) != true)) {
                    this.ContentOrUrlField = value;
                    this.RaisePropertyChanged("ContentOrUrl");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Header {
            get {
                return this.HeaderField;
            }
            set {
                // Identity comparison on the string.
                if ((object.ReferenceEquals(this.HeaderField, value) != true)) {
                    this.HeaderField = value;
                    this.RaisePropertyChanged("Header");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PanelType {
            get {
                return this.PanelTypeField;
            }
            set {
                // Identity comparison; any string, including null, is accepted.
                if ((object.ReferenceEquals(this.PanelTypeField, value) != true)) {
                    this.PanelTypeField = value;
                    this.RaisePropertyChanged("PanelType");
                }
            }
        }
    }
}
