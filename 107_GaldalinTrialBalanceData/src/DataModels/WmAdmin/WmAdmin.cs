/*
 * Plain data holders for binder, staff sign-off, team, bin and brand records, with no logic of
 * their own. Each class exposes get/set properties, each backed by a private field that starts at
 * its type's default. A new instance therefore holds Guid.Empty, false, DateTime.MinValue or zero
 * until each property is assigned. No class here reads or calls another.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    /// <summary>
    /// Holds a sign-off record for one Bid and staff Guid. A fresh instance reads as SignOff false
    /// with dtsignoff at DateTime.MinValue, so an unset record and one explicitly marked false look
    /// the same.
    /// </summary>
    public class Binder_Staff_SignOff
    {
        private Guid _bid = default(Guid);
        public Guid Bid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        private Guid _staffGuid = default(Guid);
        public Guid StaffGuid
        {
            get { return _staffGuid; }
            set { _staffGuid = value; }
        }

        private bool _signOff = default(bool);
        public bool SignOff
        {
            get { return _signOff; }
            set { _signOff = value; }
        }

        private DateTime _dtSignOff = default(DateTime);
        public DateTime dtsignoff
        {
            get { return _dtSignOff; }
            set { _dtSignOff = value; }
        }

        private DateTime _lastChangedDate = default(DateTime);
        public DateTime lastchangeddate
        {
            get { return _lastChangedDate; }
            set { _lastChangedDate = value; }
        }

        /// <summary>
        /// This dbflag is an int, while Binder_Team and Bin_BinderDataModel keep dbflag as a short.
        /// Copying this value into one of them needs an explicit cast, and a value such as 40000
        /// does not fit in a short.
        /// </summary>
        private int _dbFlag = default(int);
        public int dbflag
        {
            get { return _dbFlag; }
            set { _dbFlag = value; }
        }
    }

    /// <summary>
    /// Links a bid to a teamguid. Both start as Guid.Empty, and the property names are lowercase,
    /// unlike Bid in the classes around it.
    /// </summary>
    public class Binder_Team
    {
        private Guid _bid = default(Guid);
        public Guid bid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        private Guid _teamGuid = default(Guid);
        public Guid teamguid
        {
            get { return _teamGuid; }
            set { _teamGuid = value; }
        }

        private DateTime _lastChangedDate = default(DateTime);
        public DateTime lastchangeddate
        {
            get { return _lastChangedDate; }
            set { _lastChangedDate = value; }
        }

        private short _dbFlag = default(short);
        public short dbflag
        {
            get { return _dbFlag; }
            set { _dbFlag = value; }
        }
    }

    /// <summary>
    /// Holds three Guids plus a creation time and a short DBFlag; all five stay at their defaults
    /// until set.
    /// </summary>
    public class Bin_BinderDataModel
    {
        private Guid _bid = default(Guid);
        public Guid Bid
        {
            get { return _bid; }
            set { _bid = value; }
        }

        private Guid _binGuid = default(Guid);
        public Guid BinGuid
        {
            get { return _binGuid; }
            set { _binGuid = value; }
        }

        private Guid _lfrGuid = default(Guid);
        public Guid LfrGuid
        {
            get { return _lfrGuid; }
            set { _lfrGuid = value; }
        }

        private DateTime _createDateTime = default(DateTime);
        public DateTime CreateDateTime
        {
            get { return _createDateTime; }
            set { _createDateTime = value; }
        }

        private short _dbFlag = default(short);
        public short DBFlag
        {
            get { return _dbFlag; }
            set { _dbFlag = value; }
        }
    }
    /// <summary>
    /// BrandID is a short, so it only holds values from -32768 to 32767. Configured starts false.
    /// </summary>
    public class Brand
    {
        private short _brandId = default(short);
        public short BrandID
        {
            get { return _brandId; }
            set { _brandId = value; }
        }

        private bool _configured = default(bool);
        public bool Configured
        {
            get { return _configured; }
            set { _configured = value; }
        }
    }

}
