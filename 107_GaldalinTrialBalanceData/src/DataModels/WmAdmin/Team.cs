/*
 * Holds one team record as a plain property bag. Each public property reads and writes its own
 * private backing field with no validation, conversion or change notification, so every value,
 * including null strings, is stored and returned exactly as given.
 */
using System;
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin {
    public class Team {
        #region Properties
        private System.Guid _teamGuid;
        public System.Guid teamguid {
            get { return _teamGuid; }
            set { _teamGuid = value;} 
        }
        private string _name;
        public  string name {
            get { return _name; }
            set { _name = value;} 
        }
        private string _description;
        public  string description {
            get { return _description; }
            set { _description = value;} 
        }
        private bool _builtIn;
        public  bool builtin {
            get { return _builtIn; }
            set { _builtIn = value;} 
        }
        /// <summary>
        /// grplevel is the only nullable member here, so it reads null until set. The other
        /// value-type members default to Guid.Empty, false, zero or DateTime.MinValue.
        /// </summary>
        private Nullable<short> _grpLevel;
        public  Nullable<short>  grplevel {
            get { return _grpLevel; }
            set { _grpLevel = value;} 
        }
        private DateTime _lastChangedDate;
        public  DateTime   lastchangeddate {
            get { return _lastChangedDate; }
            set { _lastChangedDate = value;} 
        }
        private short _dbFlag;
        public  short   dbflag {
            get { return _dbFlag; }
            set { _dbFlag = value;} 
        }
        /// <summary>
        /// AssignStaffExistingBinder is backed by _AssignStaffExist, whose name differs from the
        /// property's, so a search by one name will not find the other.
        /// </summary>
        private bool _AssignStaffExist;
        public bool AssignStaffExistingBinder
        {
            get { return _AssignStaffExist; }
            set { _AssignStaffExist = value; }
        }
        private bool _AssignTeamNew;
        public bool AssignTeamNewBinder
        {
            get { return _AssignTeamNew; }
            set { _AssignTeamNew = value; }
        }
        #endregion
    }
}
