/*
 * Holds one office record as plain values: a Guid key, eleven text fields, a second Guid, and
 * three nullable values. Each is exposed by a property that reads or writes one backing field
 * declared in the other part of this partial class. No property checks, trims or converts
 * anything, so null or empty text comes back exactly as stored, and the properties can be set in
 * any order.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
    public partial class Office
    {

        #region Properties

        /// <summary>
        /// Officeguid
        /// </summary>
        public Guid Officeguid
        {
            // Reads Guid.Empty until assigned, since the backing field is a non-nullable Guid; an
            // unset key and a stored empty one look the same.
            get
            {
                return _officeGuid;
            }
            // Any Guid is accepted, Guid.Empty included; nothing here checks uniqueness.
            set
            {
                _officeGuid = value;
            }
        }

        /// <summary>
        /// NAME
        /// </summary>
        public String NAME
        {
            get
            {
                // Null until assigned, as string fields start with no text; callers formatting it
                // should allow for that.
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        /// <summary>
        /// ADDR1
        /// </summary>
        public String ADDR1
        {
            get
            {
                return _addr1;
            }
            set
            {
                _addr1 = value;
            }
        }

        /// <summary>
        /// ADDR2
        /// </summary>
        public String ADDR2
        {
            get
            {
                return _addr2;
            }
            set
            {
                _addr2 = value;
            }
        }

        /// <summary>
        /// CITY
        /// </summary>
        public String CITY
        {
            get
            {
                return _city;
            }
            set
            {
                _city = value;
            }
        }

        /// <summary>
        /// STATE
        /// </summary>
        public String STATE
        {
            get
            {
                return _state;
            }
            set
            {
                _state = value;
            }
        }

        /// <summary>
        /// ZIP
        /// </summary>
        public String ZIP
        {
            get
            {
                // Kept as text, so a value such as "01234" keeps its leading zero.
                return _zip;
            }
            set
            {
                _zip = value;
            }
        }

        /// <summary>
        /// PHONE
        /// </summary>
        public String PHONE
        {
            get
            {
                return _phone;
            }
            set
            {
                _phone = value;
            }
        }

        /// <summary>
        /// FAX
        /// </summary>
        public String FAX
        {
            get
            {
                return _fax;
            }
            set
            {
                _fax = value;
            }
        }

        /// <summary>
        /// URL
        /// </summary>
        public String URL
        {
            get
            {
                return _url;
            }
            set
            {
                _url = value;
            }
        }

        /// <summary>
        /// COUNTRY
        /// </summary>
        public String COUNTRY
        {
            get
            {
                return _country;
            }
            set
            {
                _country = value;
            }
        }

        /// <summary>
        /// CUSTID
        /// </summary>
        public String CUSTID
        {
            get
            {
                // Text like the address fields, so an identifier such as "007" is not turned into
                // a number.
                return _custId;
            }
            set
            {
                _custId = value;
            }
        }

        /// <summary>
        /// FirmID
        /// </summary>
        public Guid FirmID
        {
            get
            {
                // Like Officeguid, reads Guid.Empty until a caller sets it.
                return _firmId;
            }
            set
            {
                _firmId = value;
            }
        }

        /// <summary>
        /// dbflag
        /// </summary>
        public Nullable<short> dbflag
        {
            get
            {
                // Null until set; a short holds -32768 to 32767, so an int source needs a range
                // check before it is cast and assigned.
                return _dbFlag;
            }
            set
            {
                _dbFlag = value;
            }
        }

        /// <summary>
        /// lastchangeddate
        /// </summary>
        public Nullable<DateTime> lastchangeddate
        {
            get
            {
                // Only changes when a caller assigns it; setting other properties does not touch
                // it.
                return _lastChangedDate;
            }
            set
            {
                _lastChangedDate = value;
            }
        }

        /// <summary>
        /// AccountNo
        /// </summary>
        public Nullable<int> AccountNo
        {
            get
            {
                // Null when never assigned; reading AccountNo.Value then throws
                // InvalidOperationException, so check HasValue first.
                return _accountNo;
            }
            set
            {
                _accountNo = value;
            }
        }

        #endregion Properties
    }
}
