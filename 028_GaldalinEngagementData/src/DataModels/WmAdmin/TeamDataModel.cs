/*
 * Holds one team record as a plain mutable object: each public property reads and writes its own
 * private field with no checks or conversion, and there is no shared state. Any value, null
 * strings included, passes through unchanged, and no call order is needed.
 */
namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    using System;

    public class TeamDataModel
    {
        /// <summary>
        /// Defaults to Guid.Empty until assigned.
        /// </summary>
        private Guid m_teamguid;
        private string m_name;
        private string m_description;
        private bool m_builtin;
        /// <summary>
        /// This is the only nullable field in this class, so a missing level stays null, while
        /// every other value-type field falls back to its type default when never set.
        /// </summary>
        private short? m_grplevel;
        /// <summary>
        /// An unset date stays at default(DateTime), which is DateTime.MinValue, rather than null.
        /// </summary>
        private DateTime m_lastchangeddate;
        private short m_dbflag;
        private bool m_AssignStaffExistingBinder;
        private bool m_AssignTeamNewBinder;

        public Guid teamguid
        {
            get { return this.m_teamguid; }
            set { this.m_teamguid = value; }
        }

        public string name
        {
            get { return this.m_name; }
            set { this.m_name = value; }
        }

        public string description
        {
            get { return this.m_description; }
            set { this.m_description = value; }
        }

        public bool builtin
        {
            get { return this.m_builtin; }
            set { this.m_builtin = value; }
        }

        public short? grplevel
        {
            get { return this.m_grplevel; }
            set { this.m_grplevel = value; }
        }

        public DateTime lastchangeddate
        {
            get { return this.m_lastchangeddate; }
            set { this.m_lastchangeddate = value; }
        }

        public short dbflag
        {
            get { return this.m_dbflag; }
            set { this.m_dbflag = value; }
        }

        public bool AssignStaffExistingBinder
        {
            get { return this.m_AssignStaffExistingBinder; }
            set { this.m_AssignStaffExistingBinder = value; }
        }

        public bool AssignTeamNewBinder
        {
            get { return this.m_AssignTeamNewBinder; }
            set { this.m_AssignTeamNewBinder = value; }
        }
    }
}
