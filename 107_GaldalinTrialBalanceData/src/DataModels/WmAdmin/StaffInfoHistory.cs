/*
 * Holds one dated version of a staff member's name details, linked to the staff record through
 * StaffGuid, as settable properties with no validation. StartDate cannot be null while EndDate
 * can, so a row may have no end.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class StaffInfoHistory
    {
        private Guid m_StaffInfoGUID;

        public Guid StaffInfoGUID
        {
            get => m_StaffInfoGUID;
            set => m_StaffInfoGUID = value;
        }

        private Guid m_StaffGuid;

        public Guid StaffGuid
        {
            get => m_StaffGuid;
            set => m_StaffGuid = value;
        }

        /// <summary>
        /// Defaults to DateTime.MinValue if never set, and nothing checks that EndDate, when
        /// present, comes after it.
        /// </summary>
        private DateTime m_StartDate;

        public DateTime StartDate
        {
            get => m_StartDate;
            set => m_StartDate = value;
        }

        private String m_LastName;

        public String LastName
        {
            get => m_LastName;
            set => m_LastName = value;
        }

        private String m_MiddleName;

        public String MiddleName
        {
            get => m_MiddleName;
            set => m_MiddleName = value;
        }

        /// <summary>
        /// Stored separately and not derived from the name fields, so it can disagree with them.
        /// </summary>
        private String m_StaffInitial;

        public String StaffInitial
        {
            get => m_StaffInitial;
            set => m_StaffInitial = value;
        }

        private String m_FirstName;

        public String FirstName
        {
            get => m_FirstName;
            set => m_FirstName = value;
        }

        /// <summary>
        /// Setters do not check this range against other rows for the same StaffGuid.
        /// </summary>
        private Nullable<DateTime> m_EndDate;

        public Nullable<DateTime> EndDate
        {
            get => m_EndDate;
            set => m_EndDate = value;
        }

        private Nullable<short> m_DBFlag;

        public Nullable<short> DBFlag
        {
            get => m_DBFlag;
            set => m_DBFlag = value;
        }
    }
}
