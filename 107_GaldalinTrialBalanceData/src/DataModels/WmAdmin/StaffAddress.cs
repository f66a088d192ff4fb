/*
 * Holds one address for a staff member as plain mutable properties, each reading and writing its
 * own private field with no checks, conversion or side effects. The staffguid property links the
 * address to a staff record. Callers set and read fields in any order. String fields stay null
 * until assigned.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public class StaffAddress
    {
        private Guid m_addressguid;

        public Guid addressguid
        {
            get => m_addressguid;
            set => m_addressguid = value;
        }

        /// <summary>
        /// A short with no range enforced here, so any value, including negative ones, is stored as
        /// given.
        /// </summary>
        private short m_addresstypeid;

        public short addresstypeid
        {
            get => m_addresstypeid;
            set => m_addresstypeid = value;
        }

        private System.Guid m_staffguid;

        public System.Guid staffguid
        {
            get => m_staffguid;
            set => m_staffguid = value;
        }

        private System.String m_street1;

        public System.String street1
        {
            get => m_street1;
            set => m_street1 = value;
        }

        private System.String m_street2;

        public System.String street2
        {
            get => m_street2;
            set => m_street2 = value;
        }

        private System.String m_aptnumber;

        public System.String aptnumber
        {
            get => m_aptnumber;
            set => m_aptnumber = value;
        }

        private System.String m_city;

        public System.String city
        {
            get => m_city;
            set => m_city = value;
        }

        /// <summary>
        /// Both province and state are kept side by side; nothing here forces only one of them to
        /// be filled.
        /// </summary>
        private System.String m_province;

        public System.String province
        {
            get => m_province;
            set => m_province = value;
        }

        private System.String m_state;

        public System.String state
        {
            get => m_state;
            set => m_state = value;
        }

        private System.String m_zip;

        public System.String zip
        {
            get => m_zip;
            set => m_zip = value;
        }

        private System.String m_country;

        public System.String country
        {
            get => m_country;
            set => m_country = value;
        }

        /// <summary>
        /// False until set, and nothing here stops several addresses sharing one staffguid from all
        /// having it true.
        /// </summary>
        private Boolean m_defaultflag;

        public Boolean defaultflag
        {
            get => m_defaultflag;
            set => m_defaultflag = value;
        }

        /// <summary>
        /// Null until assigned, and not updated when any other setter runs, so it changes only when
        /// a caller writes it.
        /// </summary>
        private Nullable<System.DateTime> m_lastchangeddate;

        public Nullable<System.DateTime> lastchangeddate
        {
            get => m_lastchangeddate;
            set => m_lastchangeddate = value;
        }

        /// <summary>
        /// Nullable and never read within this class; any meaning is given by whatever code reads
        /// or writes it.
        /// </summary>
        private Nullable<short> m_DBFlag;

        public Nullable<short> DBFlag
        {
            get => m_DBFlag;
            set => m_DBFlag = value;
        }
    }
}
