/*
 * Holds one sign-off record as a plain mutable object: each public property reads and writes its
 * own private field with no validation or conversion, so a new instance carries type defaults
 * until a caller sets values.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.WmBin
{
    public class DocSignOffDataModel
    {
        private Guid _bid;
        private Guid _lfrguid;
        private Guid _did;
        private short _signofftypeid;
        private Guid _signoffby;
        /// <summary>
        /// Non-nullable, so an unset instance holds DateTime.MinValue rather than no date.
        /// </summary>
        private DateTime _dtsignoff;
        private Boolean _disabled;
        /// <summary>
        /// Unlike dtsignoff, this one can be null, so a record can carry no last-changed value.
        /// </summary>
        private Nullable<DateTime> _lastchangeddate;

        public Guid BidGuid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        public Guid LfrGuid
        {
            get { return _lfrguid; }
            set { _lfrguid = value; }
        }

        public Guid DidGuid
        {
            get { return _did; }
            set { _did = value; }
        }

        public short signofftypeid
        {
            get { return _signofftypeid; }
            set { _signofftypeid = value; }
        }

        public Guid signoffby
        {
            get { return _signoffby; }
            set { _signoffby = value; }
        }

        public DateTime dtsignoff
        {
            get { return _dtsignoff; }
            set { _dtsignoff = value; }
        }

        public Boolean disabled
        {
            get { return _disabled; }
            set { _disabled = value; }
        }

        public Nullable<DateTime> lastchangeddate
        {
            get { return _lastchangeddate; }
            set { _lastchangeddate = value; }
        }

    }
}
