/*
 * Holds one record's worth of values as a plain mutable object: Guid identifiers, text fields,
 * short and int codes, boolean flags, nullable and non-nullable dates, and one nullable double.
 * Every public property directly reads and writes its own private backing field, with no
 * validation, conversion, defaulting or cross-field logic, so a later read returns exactly what a
 * caller stored. The parameterless constructor sets nothing, so every field keeps its language
 * default until a caller assigns it. Each property and the constructor carry the TraceAspect
 * attribute from the imported logging namespace, and any behavior it adds lives outside this
 * class.
 */
using System;
using Galdalin.Trialbalance.Logging;


namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    /// <summary>
    /// The class has only property accessors and an empty constructor and does no locking, so it
    /// gives no coordination to several writers working on one instance.
    /// </summary>
    public class BinderDataModel
    {
        /// <summary>
        /// The non-nullable Guid fields start as Guid.Empty, so an identifier that was never
        /// assigned looks the same as one set to Guid.Empty on purpose; the nullable Guid fields
        /// further down can report that no value is present.
        /// </summary>
        private Guid _binderId;
        private Guid _lfrGuid;
        private Guid _pyBinderId;
        private Guid _clientId;
        private Guid _rfBinderGuid;
        private Guid _binderTemplateGuid;
        private Guid _cfrId;
        /// <summary>
        /// String fields start as null, and the setters store null or empty text unchanged, so code
        /// that reads these properties must handle both cases.
        /// </summary>
        private string _binderIndex;
        private string _name;
        private string _title;
        /// <summary>
        /// The short fields start at 0 and take any value from -32768 to 32767; nothing here limits
        /// them to a known set of codes.
        /// </summary>
        private short _binderType;
        private short _periodSeqTypeId;
        /// <summary>
        /// These three dates are nullable, so null marks an unset value; the non-nullable DateTime
        /// fields further down read as DateTime.MinValue when unset.
        /// </summary>
        private DateTime? _yeDate;
        private DateTime? _begDate;
        private DateTime? _endDate;
        /// <summary>
        /// An int with no range check, so zero and negative values are stored as given.
        /// </summary>
        private int _periodNum;
        private string _chargeCode;
        private short _status;
        private string _password;
        /// <summary>
        /// The boolean fields start false, and nothing records whether false was assigned or the
        /// field was simply never set.
        /// </summary>
        private bool _consolidated;
        private bool _writeUp;
        private bool _permBinder;
        /// <summary>
        /// Unlike the plain Guid fields around it, such as _createdBy, this field can hold null
        /// rather than Guid.Empty.
        /// </summary>
        private Guid? _leadPartner;
        private DateTime? _dateCreated;
        private Guid _createdBy;
        private DateTime? _dateDelivered;
        private DateTime? _dateArchived;
        private Guid _archivedBy;
        private string _archivedLocation;
        private string _archivedFileName;
        private DateTime? _dateFinalized;
        private Guid _finalizedBy;
        /// <summary>
        /// _dbFlag is a short and _dbFlagEx further down is an int; they are stored separately, and
        /// neither is derived from the other or copied into it.
        /// </summary>
        private short _dbFlag;
        private DateTime _lastChangedDate;
        private Guid _firmGuid;
        private Guid? _location;
        private Guid? _destCfr;
        /// <summary>
        /// A nullable double, so null and 0.0 are different states that callers must tell apart.
        /// </summary>
        private double? _finalizeVersion;
        private DateTime? _convertedDate;
        private DateTime? _lastChangedDateDestCfr;
        private DateTime? _lastChangedDateNewCfr;
        private int _dbFlagEx;
        /// <summary>
        /// From here on most dates are non-nullable DateTime, so reading one that was never
        /// assigned gives DateTime.MinValue, not null.
        /// </summary>
        private DateTime _financialStatementsSubmitDate;
        private short _dcdPeriodStartDateTypeId;
        private short _dcdPeriodDays;
        private short _retentionPeriodStartDateTypeId;
        private short _retentionPeriodYears;
        private DateTime _dateOfReport;
        private DateTime _reportReleaseDate;
        private DateTime _dcd;
        private bool _dcdOverridden;
        private DateTime _retentionPeriodEndDate;
        private bool _retentionOverridden;
        private DateTime _dcdrLastChangedDate;
        private short _customStatus;

        /// <summary>
        /// The TraceAspect attribute is applied to the property as a whole; the getter returns the
        /// field, and the setter overwrites it with no other side effect in this class.
        /// </summary>
        [TraceAspect]
        public Guid BinderId
        {
            get
            {
                return this._binderId;
            }
            set
            {
                this._binderId = value;
            }
        }

        /// <summary>
        /// Property names do not always match their backing fields: lfrguid maps to _lfrGuid, pybid
        /// to _pyBinderId and bndtemplateguid to _binderTemplateGuid, so a search for a field name
        /// will not find its property.
        /// </summary>
        [TraceAspect]
        public Guid lfrguid
        {
            get
            {
                return this._lfrGuid;
            }
            set
            {
                this._lfrGuid = value;
            }
        }

        [TraceAspect]
        public Guid pybid
        {
            get
            {
                return this._pyBinderId;
            }
            set
            {
                this._pyBinderId = value;
            }
        }

        [TraceAspect]
        public Guid ClientId
        {
            get
            {
                return this._clientId;
            }
            set
            {
                this._clientId = value;
            }
        }

        [TraceAspect]
        public Guid RfBinderGuid
        {
            get
            {
                return this._rfBinderGuid;
            }
            set
            {
                this._rfBinderGuid = value;
            }
        }

        [TraceAspect]
        public Guid bndtemplateguid
        {
            get
            {
                return this._binderTemplateGuid;
            }
            set
            {
                this._binderTemplateGuid = value;
            }
        }

        [TraceAspect]
        public Guid cfrid
        {
            get
            {
                return this._cfrId;
            }
            set
            {
                this._cfrId = value;
            }
        }

        /// <summary>
        /// bndindex is a string, so it holds text and does not order as a number; under ordinal
        /// comparison, for example, "10" sorts before "9".
        /// </summary>
        [TraceAspect]
        public string bndindex
        {
            get
            {
                return this._binderIndex;
            }
            set
            {
                this._binderIndex = value;
            }
        }

        [TraceAspect]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        [TraceAspect]
        public string title
        {
            get
            {
                return this._title;
            }
            set
            {
                this._title = value;
            }
        }

        [TraceAspect]
        public short bndtype
        {
            get
            {
                return this._binderType;
            }
            set
            {
                this._binderType = value;
            }
        }

        [TraceAspect]
        public short periodseqtypeid
        {
            get
            {
                return this._periodSeqTypeId;
            }
            set
            {
                this._periodSeqTypeId = value;
            }
        }

        [TraceAspect]
        public DateTime? yedate
        {
            get
            {
                return this._yeDate;
            }
            set
            {
                this._yeDate = value;
            }
        }

        [TraceAspect]
        public DateTime? begdate
        {
            get
            {
                return this._begDate;
            }
            set
            {
                this._begDate = value;
            }
        }

        [TraceAspect]
        public DateTime? enddate
        {
            get
            {
                return this._endDate;
            }
            set
            {
                this._endDate = value;
            }
        }

        /// <summary>
        /// The int is stored as given, and nothing ties it to begdate, enddate or periodseqtypeid,
        /// so keeping those consistent is up to the caller.
        /// </summary>
        [TraceAspect]
        public int periodnum
        {
            get
            {
                return this._periodNum;
            }
            set
            {
                this._periodNum = value;
            }
        }

        [TraceAspect]
        public string chrgcode
        {
            get
            {
                return this._chargeCode;
            }
            set
            {
                this._chargeCode = value;
            }
        }

        /// <summary>
        /// status and CustomStatus further down are separate short fields, and setting one leaves
        /// the other unchanged.
        /// </summary>
        [TraceAspect]
        public short status
        {
            get
            {
                return this._status;
            }
            set
            {
                this._status = value;
            }
        }

        /// <summary>
        /// The getter returns the exact string the setter received; the class does not transform
        /// this value.
        /// </summary>
        [TraceAspect]
        public string Password
        {
            get
            {
                return this._password;
            }
            set
            {
                this._password = value;
            }
        }

        [TraceAspect]
        public bool consolid
        {
            get
            {
                return this._consolidated;
            }
            set
            {
                this._consolidated = value;
            }
        }

        [TraceAspect]
        public bool writeup
        {
            get
            {
                return this._writeUp;
            }
            set
            {
                this._writeUp = value;
            }
        }

        [TraceAspect]
        public bool permbinder
        {
            get
            {
                return this._permBinder;
            }
            set
            {
                this._permBinder = value;
            }
        }

        [TraceAspect]
        public Guid? leadpartner
        {
            get
            {
                return this._leadPartner;
            }
            set
            {
                this._leadPartner = value;
            }
        }

        /// <summary>
        /// dtcreated is nullable but createdby is a plain Guid, so a record can have a creator of
        /// Guid.Empty with no creation date, or the reverse; nothing here checks that they are set
        /// together.
        /// </summary>
        [TraceAspect]
        public DateTime? dtcreated
        {
            get
            {
                return this._dateCreated;
            }
            set
            {
                this._dateCreated = value;
            }
        }

        [TraceAspect]
        public Guid createdby
        {
            get
            {
                return this._createdBy;
            }
            set
            {
                this._createdBy = value;
            }
        }

        [TraceAspect]
        public DateTime? dtdeliv
        {
            get
            {
                return this._dateDelivered;
            }
            set
            {
                this._dateDelivered = value;
            }
        }

        /// <summary>
        /// The archive values dtarchived, archivedby, archivedlocation and archivedfilename are set
        /// independently: a record can hold a date with null location text, or the reverse, and no
        /// setter updates the others.
        /// </summary>
        [TraceAspect]
        public DateTime? dtarchived
        {
            get
            {
                return this._dateArchived;
            }
            set
            {
                this._dateArchived = value;
            }
        }

        [TraceAspect]
        public Guid archivedby
        {
            get
            {
                return this._archivedBy;
            }
            set
            {
                this._archivedBy = value;
            }
        }

        [TraceAspect]
        public string archivedlocation
        {
            get
            {
                return this._archivedLocation;
            }
            set
            {
                this._archivedLocation = value;
            }
        }

        [TraceAspect]
        public string archivedfilename
        {
            get
            {
                return this._archivedFileName;
            }
            set
            {
                this._archivedFileName = value;
            }
        }

        /// <summary>
        /// dtfinalized, finalizedby and finalizeversion are also independent, so assigning a
        /// finalize date does not fill in the other two.
        /// </summary>
        [TraceAspect]
        public DateTime? dtfinalized
        {
            get
            {
                return this._dateFinalized;
            }
            set
            {
                this._dateFinalized = value;
            }
        }

        [TraceAspect]
        public Guid finalizedby
        {
            get
            {
                return this._finalizedBy;
            }
            set
            {
                this._finalizedBy = value;
            }
        }

        [TraceAspect]
        public short dbflag
        {
            get
            {
                return this._dbFlag;
            }
            set
            {
                this._dbFlag = value;
            }
        }

        /// <summary>
        /// lastchangeddate is non-nullable, while lastchangeddateDestCFR and lastchangeddateNewCFR
        /// are nullable, and no setter stamps any of them automatically; a caller that changes
        /// other properties and relies on these dates must update them itself.
        /// </summary>
        [TraceAspect]
        public DateTime lastchangeddate
        {
            get
            {
                return this._lastChangedDate;
            }
            set
            {
                this._lastChangedDate = value;
            }
        }

        [TraceAspect]
        public Guid firmguid
        {
            get
            {
                return this._firmGuid;
            }
            set
            {
                this._firmGuid = value;
            }
        }

        [TraceAspect]
        public Guid? location
        {
            get
            {
                return this._location;
            }
            set
            {
                this._location = value;
            }
        }

        /// <summary>
        /// destCFR is a nullable Guid and cfrid is a plain Guid; this class does not relate the
        /// two, and assigning one never changes the other.
        /// </summary>
        [TraceAspect]
        public Guid? destCFR
        {
            get
            {
                return this._destCfr;
            }
            set
            {
                this._destCfr = value;
            }
        }

        [TraceAspect]
        public double? finalizeversion
        {
            get
            {
                return this._finalizeVersion;
            }
            set
            {
                this._finalizeVersion = value;
            }
        }

        [TraceAspect]
        public DateTime? converteddate
        {
            get
            {
                return this._convertedDate;
            }
            set
            {
                this._convertedDate = value;
            }
        }

        [TraceAspect]
        public DateTime? lastchangeddateDestCFR
        {
            get
            {
                return this._lastChangedDateDestCfr;
            }
            set
            {
                this._lastChangedDateDestCfr = value;
            }
        }

        [TraceAspect]
        public DateTime? lastchangeddateNewCFR
        {
            get
            {
                return this._lastChangedDateNewCfr;
            }
            set
            {
                this._lastChangedDateNewCfr = value;
            }
        }

        /// <summary>
        /// Values above 32767 fit here, but they overflow if a caller casts them into the short
        /// dbflag; for example, 40000 cast unchecked to short becomes -25536.
        /// </summary>
        [TraceAspect]
        public int dbflagex
        {
            get
            {
                return this._dbFlagEx;
            }
            set
            {
                this._dbFlagEx = value;
            }
        }

        [TraceAspect]
        public DateTime FinancialStatmtsSubmitDate
        {
            get
            {
                return this._financialStatementsSubmitDate;
            }
            set
            {
                this._financialStatementsSubmitDate = value;
            }
        }

        /// <summary>
        /// These four short settings have no bounds check, so a negative count, such as -5 for
        /// DCDPeriodDays, is stored as given.
        /// </summary>
        [TraceAspect]
        public short DCDPeriodStartDateTypeID
        {
            get
            {
                return this._dcdPeriodStartDateTypeId;
            }
            set
            {
                this._dcdPeriodStartDateTypeId = value;
            }
        }

        [TraceAspect]
        public short DCDPeriodDays
        {
            get
            {
                return this._dcdPeriodDays;
            }
            set
            {
                this._dcdPeriodDays = value;
            }
        }

        [TraceAspect]
        public short RetentionPeriodStartDateTypeID
        {
            get
            {
                return this._retentionPeriodStartDateTypeId;
            }
            set
            {
                this._retentionPeriodStartDateTypeId = value;
            }
        }

        [TraceAspect]
        public short RetentionPeriodYears
        {
            get
            {
                return this._retentionPeriodYears;
            }
            set
            {
                this._retentionPeriodYears = value;
            }
        }

        [TraceAspect]
        public DateTime DateOfReport
        {
            get
            {
                return this._dateOfReport;
            }
            set
            {
                this._dateOfReport = value;
            }
        }

        [TraceAspect]
        public DateTime ReportReleaseDate
        {
            get
            {
                return this._reportReleaseDate;
            }
            set
            {
                this._reportReleaseDate = value;
            }
        }

        /// <summary>
        /// DCD and DCDOverridden are independent fields: assigning a new DCD does not set
        /// DCDOverridden, and setting the flag does not change DCD.
        /// </summary>
        [TraceAspect]
        public DateTime DCD
        {
            get
            {
                return this._dcd;
            }
            set
            {
                this._dcd = value;
            }
        }

        [TraceAspect]
        public bool DCDOverridden
        {
            get
            {
                return this._dcdOverridden;
            }
            set
            {
                this._dcdOverridden = value;
            }
        }

        /// <summary>
        /// RetentionPeriodEndDate is stored, not computed: changing RetentionPeriodYears from 5 to
        /// 7, or changing RetentionPeriodStartDateTypeID, leaves this date as it was, and these
        /// setters never set RetentionOverridden either.
        /// </summary>
        [TraceAspect]
        public DateTime RetentionPeriodEndDate
        {
            get
            {
                return this._retentionPeriodEndDate;
            }
            set
            {
                this._retentionPeriodEndDate = value;
            }
        }

        [TraceAspect]
        public bool RetentionOverridden
        {
            get
            {
                return this._retentionOverridden;
            }
            set
            {
                this._retentionOverridden = value;
            }
        }

        /// <summary>
        /// DCDRLastChangedDate is a stored value only; none of the DCD or retention setters update
        /// it when their values change.
        /// </summary>
        [TraceAspect]
        public DateTime DCDRLastChangedDate
        {
            get
            {
                return this._dcdrLastChangedDate;
            }
            set
            {
                this._dcdrLastChangedDate = value;
            }
        }

        [TraceAspect]
        public short CustomStatus
        {
            get
            {
                return this._customStatus;
            }
            set
            {
                this._customStatus = value;
            }
        }

        /// <summary>
        /// The body is empty, so a new instance assigns no field: Guids are Guid.Empty, strings
        /// null, numbers 0, flags false, nullable values null and plain DateTimes DateTime.MinValue
        /// until set.
        /// </summary>
        [TraceAspect]
        public BinderDataModel()
        {
        }
    }
}
