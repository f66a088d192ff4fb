/*
 * Two plain data holders describe an address record and a phone record tied to a firm. Each keeps
 * its values in private fields behind get/set properties that store and return them unchanged.
 * Neither class checks, trims or converts anything, so nulls, empty strings and Guid.Empty pass
 * through as given, and any rule about required fields lies with the code that fills them. Both
 * classes share firmguid, lfrguid, bdefault and lastchangeddate with matching types, so code
 * handling either record can read those four the same way.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{

    public class FirmAddress
    {
        private Guid _firmaddressguid;
        /// <summary>
        /// Being a short, addresstypeid holds -32768 to 32767. Nothing here limits it further or
        /// ties it to a list of known types.
        /// </summary>
        private short _addresstypeid;
        private Guid _firmguid;
        private Guid _lfrguid;
        private string _street1;
        private string _street2;
        private string _aptnum;
        private string _city;
        /// <summary>
        /// Province and state are separate fields, and the class never picks between them: either
        /// one, both or neither may be set.
        /// </summary>
        private string _province;
        private string _state;
        private string _zip;
        private string _country;
        private bool _bdefault;
        /// <summary>
        /// Nullable, so a record can have no change date. A plain DateTime would instead default to
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? _lastchangeddate;

        public Guid firmaddressguid
        {
            get { return _firmaddressguid; }
            set { _firmaddressguid = value; }
        }

        public short addresstypeid
        {
            get { return _addresstypeid; }
            set { _addresstypeid = value; }
        }

        public Guid firmguid
        {
            get { return _firmguid; }
            set { _firmguid = value; }
        }

        public Guid lfrguid
        {
            get { return _lfrguid; }
            set { _lfrguid = value; }
        }

        public string street1
        {
            get { return _street1; }
            set { _street1 = value; }
        }

        public string street2
        {
            get { return _street2; }
            set { _street2 = value; }
        }

        public string aptnum
        {
            get { return _aptnum; }
            set { _aptnum = value; }
        }

        public string city
        {
            get { return _city; }
            set { _city = value; }
        }

        public string province
        {
            get { return _province; }
            set { _province = value; }
        }

        public string state
        {
            get { return _state; }
            set { _state = value; }
        }

        public string zip
        {
            get { return _zip; }
            set { _zip = value; }
        }

        public string country
        {
            get { return _country; }
            set { _country = value; }
        }

        /// <summary>
        /// Stored as a plain bool with no link to any other record, so several addresses of one
        /// firm may all carry true.
        /// </summary>
        public bool bdefault
        {
            get { return _bdefault; }
            set { _bdefault = value; }
        }

        public DateTime? lastchangeddate
        {
            get { return _lastchangeddate; }
            set { _lastchangeddate = value; }
        }
    }

    public class FirmPhone
    {
        private Guid _phoneguid;
        private short _phonetypeid;
        private Guid _firmguid;
        private Guid _lfrguid;
        /// <summary>
        /// Phone number and extension are kept as free strings with no format check. Digits, spaces
        /// and symbols are stored exactly as given.
        /// </summary>
        private string _phonenumber;
        private string _extension;
        private bool _bdefault;
        /// <summary>
        /// Nullable for the same reason as the address change date: a missing date stays null
        /// rather than becoming DateTime.MinValue.
        /// </summary>
        private DateTime? _lastchangeddate;

        public Guid phoneguid
        {
            get { return _phoneguid; }
            set { _phoneguid = value; }
        }

        public short phonetypeid
        {
            get { return _phonetypeid; }
            set { _phonetypeid = value; }
        }

        public Guid firmguid
        {
            get { return _firmguid; }
            set { _firmguid = value; }
        }

        public Guid lfrguid
        {
            get { return _lfrguid; }
            set { _lfrguid = value; }
        }

        public string phonenumber
        {
            get { return _phonenumber; }
            set { _phonenumber = value; }
        }

        public string extension
        {
            get { return _extension; }
            set { _extension = value; }
        }

        public bool bdefault
        {
            get { return _bdefault; }
            set { _bdefault = value; }
        }

        public DateTime? lastchangeddate
        {
            get { return _lastchangeddate; }
            set { _lastchangeddate = value; }
        }
    }
}
