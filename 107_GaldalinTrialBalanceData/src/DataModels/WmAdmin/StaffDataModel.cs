/*
 * Holds one staff record as a plain set of typed values, with each public property reading and
 * writing its own private field and doing nothing else. No method checks, converts or links any
 * two values, so any rules about them must be kept by the code that fills and reads this object.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class StaffDataModel
    {
        /// <summary>
        /// Value-type fields such as Guid, Int16, Boolean and DateTime cannot be null: left unset
        /// they read as Guid.Empty, 0, false or DateTime.MinValue, so an unset value looks the same
        /// as one set to that default.
        /// </summary>
        private Guid _staffguid;
        private Int16 _stafftitleid;
        private Int16 _departmentid;
        private String _login;
        private String _pwd;
        private String _lastname;
        private String _firstname;
        private String _middlename;
        private String _staffinitial;
        private String _personaltitle;
        private String _jobtitle;
        private String _ssn;
        private String _workemail;
        private String _homeemail;
        private Boolean _active;
        private Boolean _builtin;
        private String _machinename;
        private Guid _createdby;
        private DateTime _createddate;
        private String _archive;
        private Guid _lastchangedby;
        private DateTime _lastchangeddate;
        /// <summary>
        /// Unlike the fields above, these three are nullable, so null can mean "no value" apart
        /// from Guid.Empty, 0 or 0.0.
        /// </summary>
        private Guid? _homeCFRServerGuid;
        private Int16? _dbflag;
        private Double? _version;
        private String _armLoginID;
        private String _armPassword;
        private String _portalLoginID;
        private String _portalPassword;
        private String _nextGenSsoLoginID;
        private String _nextGenSsoPassword;
        private String _nextGenSsoAccountNo;
        /// <summary>
        /// Each accessor passes the value straight through with no validation, trimming or copying,
        /// so null or empty strings are stored as given and read back unchanged.
        /// </summary>
        public Guid staffguid { get { return _staffguid; } set { _staffguid = value; } }
        public Int16 stafftitleid { get { return _stafftitleid; } set { _stafftitleid = value; } }
        public Int16 departmentid { get { return _departmentid; } set { _departmentid = value; } }
        public String login { get { return _login; } set { _login = value; } }
        public String pwd { get { return _pwd; } set { _pwd = value; } }
        public String lastname { get { return _lastname; } set { _lastname = value; } }
        public String firstname { get { return _firstname; } set { _firstname = value; } }
        public String middlename { get { return _middlename; } set { _middlename = value; } }
        public String staffinitial { get { return _staffinitial; } set { _staffinitial = value; } }
        public String personaltitle { get { return _personaltitle; } set { _personaltitle = value; } }
        public String jobtitle { get { return _jobtitle; } set { _jobtitle = value; } }
        public String ssn { get { return _ssn; } set { _ssn = value; } }
        public String workemail { get { return _workemail; } set { _workemail = value; } }
        public String homeemail { get { return _homeemail; } set { _homeemail = value; } }
        public Boolean active { get { return _active; } set { _active = value; } }
        public Boolean builtin { get { return _builtin; } set { _builtin = value; } }
        public String machinename { get { return _machinename; } set { _machinename = value; } }
        public Guid createdby { get { return _createdby; } set { _createdby = value; } }
        public DateTime createddate { get { return _createddate; } set { _createddate = value; } }
        public String archive { get { return _archive; } set { _archive = value; } }
        public Guid lastchangedby { get { return _lastchangedby; } set { _lastchangedby = value; } }
        public DateTime lastchangeddate { get { return _lastchangeddate; } set { _lastchangeddate = value; } }
        /// <summary>
        /// The property name differs from its backing field (HomeCFRServer against
        /// _homeCFRServerGuid), so code that maps by name must use the property name, not the field
        /// name.
        /// </summary>
        public Guid? HomeCFRServer { get { return _homeCFRServerGuid; } set { _homeCFRServerGuid = value; } }
        public Int16? dbflag { get { return _dbflag; } set { _dbflag = value; } }
        public Double? version { get { return _version; } set { _version = value; } }
        /// <summary>
        /// The login, password and account strings below are separate fields with no link between
        /// them, so setting one leaves the others unchanged.
        /// </summary>
        public String ARMLoginID { get { return _armLoginID; } set { _armLoginID = value; } }
        public String ARMPassword { get { return _armPassword; } set { _armPassword = value; } }
        public String PortalLoginID { get { return _portalLoginID; } set { _portalLoginID = value; } }
        public String PortalPassword { get { return _portalPassword; } set { _portalPassword = value; } }
        public String NextGenSSOLoginID { get { return _nextGenSsoLoginID; } set { _nextGenSsoLoginID = value; } }
        public String NextGenSSOPassword { get { return _nextGenSsoPassword; } set { _nextGenSsoPassword = value; } }
        public String NextGenSSOAccountNo { get { return _nextGenSsoAccountNo; } set { _nextGenSsoAccountNo = value; } }
    }
}
