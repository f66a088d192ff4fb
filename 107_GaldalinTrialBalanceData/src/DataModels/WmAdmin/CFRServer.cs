/*
 * Carries one server record as settable properties, each mapped one-to-one onto a private field.
 * No member checks or transforms what it stores, so callers keep the values consistent. The three
 * flags are bool?, so each can be true, false or unset. The date fields are DateTime?, so an unset
 * date reads as null rather than DateTime.MinValue.
 */
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    using System;

    public class CFRServer
    {
        /// <summary>
        /// This is the only field whose type is not nullable and not a reference type. A new
        /// instance reports Guid.Empty here until serverguid is assigned.
        /// </summary>
        private Guid _serverguid;
        private string _servername;
        private string _title;
        private string _description;
        private bool? _mainflag;
        private bool? _localflag;
        private bool? _offline;
        private DateTime? _lastchangeddate;
        private short? _dbflag;
        private DateTime? _lastsyncdate;
        /// <summary>
        /// This date is kept apart from _lastchangeddate. No setter updates either date, so
        /// changing mainflag leaves both timestamps as they were.
        /// </summary>
        private DateTime? _mainflaglastchangeddate;
        private string _dcdreportpath;

        public Guid serverguid
        {
            get { return this._serverguid; }
            set { this._serverguid = value; }
        }

        public string ServerName
        {
            get { return this._servername; }
            set { this._servername = value; }
        }

        public string title
        {
            get { return this._title; }
            set { this._title = value; }
        }

        public string Description
        {
            get { return this._description; }
            set { this._description = value; }
        }

        public bool? mainflag
        {
            get { return this._mainflag; }
            set { this._mainflag = value; }
        }

        public bool? localflag
        {
            get { return this._localflag; }
            set { this._localflag = value; }
        }

        public bool? offline
        {
            get { return this._offline; }
            set { this._offline = value; }
        }

        public DateTime? lastchangeddate
        {
            get { return this._lastchangeddate; }
            set { this._lastchangeddate = value; }
        }

        public short? dbflag
        {
            get { return this._dbflag; }
            set { this._dbflag = value; }
        }

        public DateTime? lastsyncdate
        {
            get { return this._lastsyncdate; }
            set { this._lastsyncdate = value; }
        }

        public DateTime? mainflaglastchangeddate
        {
            get { return this._mainflaglastchangeddate; }
            set { this._mainflaglastchangeddate = value; }
        }

        /// <summary>
        /// Property casing varies: ServerName, Description and DCDReportPath differ from the
        /// lowercase rest. Name-based mapping must use these exact spellings.
        /// </summary>
        public string DCDReportPath
        {
            get { return this._dcdreportpath; }
            set { this._dcdreportpath = value; }
        }

        public CFRServer()
        {
        }
    }
}
