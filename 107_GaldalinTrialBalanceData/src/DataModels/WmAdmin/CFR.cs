/*
 * Holds one record's values as plain get/set properties over private fields, with no checks,
 * computation or shared state, so any value, including a null string, can be stored and read back
 * in any order. The nullable properties start as null and stay null until set, which lets a caller
 * tell an unset value from false, zero or a real date.
 */
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    using System;

    public class CFR
    {
        /// <summary>
        /// This field and _firmguid are the only fields here whose types are not nullable. Since
        /// the parameterless constructor assigns nothing, each starts as Guid.Empty.
        /// </summary>
        private Guid _cfrguid;
        private string _cfrname;
        private string _description;
        private Guid _firmguid;
        private short? _dbflag;
        private DateTime? _lastchangeddate;
        private bool? _offline;
        private string _cfrsharepath;
        private Guid? _serverguid;
        private DateTime? _majorinfolastchangeddate;

        public Guid cfrguid
        {
            get { return this._cfrguid; }
            set { this._cfrguid = value; }
        }

        public string cfrname
        {
            get { return this._cfrname; }
            set { this._cfrname = value; }
        }

        public string description
        {
            get { return this._description; }
            set { this._description = value; }
        }

        public Guid firmguid
        {
            get { return this._firmguid; }
            set { this._firmguid = value; }
        }

        public short? dbflag
        {
            get { return this._dbflag; }
            set { this._dbflag = value; }
        }

        public DateTime? lastchangeddate
        {
            get { return this._lastchangeddate; }
            set { this._lastchangeddate = value; }
        }

        public bool? offline
        {
            get { return this._offline; }
            set { this._offline = value; }
        }

        public string cfrsharepath
        {
            get { return this._cfrsharepath; }
            set { this._cfrsharepath = value; }
        }

        /// <summary>
        /// This property and MajorInfoLastchangeddate use mixed casing, unlike the all-lowercase
        /// names above. Any code that maps by name must match each spelling exactly.
        /// </summary>
        public Guid? ServerGuid
        {
            get { return this._serverguid; }
            set { this._serverguid = value; }
        }

        public DateTime? MajorInfoLastchangeddate
        {
            get { return this._majorinfolastchangeddate; }
            set { this._majorinfolastchangeddate = value; }
        }

        public CFR()
        {
        }
    }
}
