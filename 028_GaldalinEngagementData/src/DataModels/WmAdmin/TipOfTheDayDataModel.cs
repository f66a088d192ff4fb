/*
 * Holds one tip record as a plain mutable object whose properties each read and write a private
 * field without validation. Apart from tipid and the two strings, every field is nullable, so an
 * unset value stays null instead of taking a type default.
 */
namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
    using System;

    public class TipOfTheDayDataModel
    {
        /// <summary>
        /// Non-nullable, so a tip whose id was never assigned reads as 0.
        /// </summary>
        private int m_tipid;

        private string m_subject;

        private string m_body;

        private short? m_type;

        /// <summary>
        /// Null when unset; an assigned Guid is stored as given.
        /// </summary>
        private Guid? m_createdby;

        private DateTime? m_createddate;

        private DateTime? m_lastchangeddate;

        /// <summary>
        /// Three-state: null means no value was set, which is distinct from false.
        /// </summary>
        private bool? m_lasttip;

        private short? m_dbflag;

        public int tipid
        {
            get { return this.m_tipid; }
            set { this.m_tipid = value; }
        }

        public string subject
        {
            get { return this.m_subject; }
            set { this.m_subject = value; }
        }

        public string body
        {
            get { return this.m_body; }
            set { this.m_body = value; }
        }

        public short? type
        {
            get { return this.m_type; }
            set { this.m_type = value; }
        }

        public Guid? createdby
        {
            get { return this.m_createdby; }
            set { this.m_createdby = value; }
        }

        public DateTime? createddate
        {
            get { return this.m_createddate; }
            set { this.m_createddate = value; }
        }

        public DateTime? lastchangeddate
        {
            get { return this.m_lastchangeddate; }
            set { this.m_lastchangeddate = value; }
        }

        public bool? lasttip
        {
            get { return this.m_lasttip; }
            set { this.m_lasttip = value; }
        }

        public short? dbflag
        {
            get { return this.m_dbflag; }
            set { this.m_dbflag = value; }
        }
    }
}
