/*
 * Holds one note record as a mutable set of properties. Each public property reads and writes its
 * own private backing field, with no checks, conversion or shared state. Values a caller sets come
 * back unchanged, and no call order is needed.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmBin
{
    public class TabNote
    {
        //tabnoteguid  
        private Guid _tabnoteguid;
        public Guid tabnoteguid
        {
            get { return _tabnoteguid; }
            set { _tabnoteguid = value; }
        }

        //Bid  
        private Guid _Guid;
        /// <summary>
        /// The backing fields are named _Guid, _Guid1 and so on rather than after their properties,
        /// so match a field to its property by reading each getter and setter.
        /// </summary>
        public Guid Bid
        {
            get { return _Guid; }
            set { _Guid = value; }
        }

        //LfrGuid  
        private Guid _Guid1;
        public Guid LfrGuid
        {
            get { return _Guid1; }
            set { _Guid1 = value; }
        }

        //Tab  
        private Guid _Guid2;
        public Guid Tab
        {
            get { return _Guid2; }
            set { _Guid2 = value; }
        }

        //response  
        private Guid _Guid3;
        public Guid response
        {
            get { return _Guid3; }
            set { _Guid3 = value; }
        }

        //tabnotetypeid  
        private short _tabnotetypeid;
        /// <summary>
        /// A short, so only values from -32768 to 32767 fit here.
        /// </summary>
        public short tabnotetypeid
        {
            get { return _tabnotetypeid; }
            set { _tabnotetypeid = value; }
        }

        //subject  
        private string _subject;
        public string subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        //note  
        private string _note;
        public string note
        {
            get { return _note; }
            set { _note = value; }
        }


        //dtcreated  
        private DateTime _dtcreated;
        /// <summary>
        /// DateTime is a non-nullable value type, so dtcreated reads back as DateTime.MinValue
        /// until it is assigned.
        /// </summary>
        public DateTime dtcreated
        {
            get { return _dtcreated; }
            set { _dtcreated = value; }
        }


        //createdby  
        private Guid _createdby;
        public Guid createdby
        {
            get { return _createdby; }
            set { _createdby = value; }
        }
        //dtcleared  
        private DateTime? _DateTime;
        /// <summary>
        /// Unlike dtcreated, this is nullable, so null is a state distinct from any date; clearedby
        /// is still a non-nullable Guid and holds a value even while this is null.
        /// </summary>
        public DateTime? dtcleared
        {
            get { return _DateTime; }
            set { _DateTime = value; }
        }

        //clearedby  
        private Guid _Guid5;
        public Guid clearedby
        {
            get { return _Guid5; }
            set { _Guid5 = value; }
        }

        //version  
        private double? _double;
        /// <summary>
        /// Nullable, so null here stays distinct from a version of 0.
        /// </summary>
        public double? version
        {
            get { return _double; }
            set { _double = value; }
        }

        //dbflag  
        private short _dbflag;
        /// <summary>
        /// Also a short, with the same -32768 to 32767 range as tabnotetypeid.
        /// </summary>
        public short dbflag
        {
            get { return _dbflag; }
            set { _dbflag = value; }
        }

        private Guid? _guid77;
        /// <summary>
        /// The same field-and-property pattern written on one line; it reads null until assigned.
        /// </summary>
        public Guid? location { get { return _guid77; } set { _guid77 = value; } }

        private DateTime? _lastchangeddate;
        public DateTime? lastchangeddate { get { return _lastchangeddate; } set { _lastchangeddate = value; } }
    }
}
