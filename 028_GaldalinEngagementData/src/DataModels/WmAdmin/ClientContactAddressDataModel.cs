/*
 * Holds one address row for a client contact as a plain mutable record. Each public property reads
 * and writes its own private field with no checks, conversion or change tracking, so whatever a
 * caller assigns comes back unchanged. Nothing ties the fields together, so the contact key, type
 * code, street lines, region fields and flags can be set in any order and in any combination. A
 * new instance from the parameterless constructor starts with the type defaults: empty Guids, zero
 * shorts, null strings, false and the default DateTime.
 */
using System;
using System.Diagnostics;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	public class ClientContactAddressDataModel
	{
        /// <summary>
        /// Only the matching properties read or write these backing fields, so their values come
        /// either from callers or from construction defaults.
        /// </summary>
        private Guid _addressguid;
        private Guid _clientcontactguid;
        /// <summary>
        /// Stored as a 16-bit signed value, so only codes from -32768 to 32767 fit, and the setter
        /// does not check them against any known set.
        /// </summary>
        private short _addresstypeid;
        private string _street1;
        private string _street2;
        private string _aptnum;
        private string _city;
        /// <summary>
        /// Province and state are separate strings, and this class does not require one to be empty
        /// when the other is set.
        /// </summary>
        private string _province;
        private string _state;
        private string _zip;
        private string _country;
        /// <summary>
        /// This class does not stop several addresses for the same contact from all being marked
        /// true.
        /// </summary>
        private bool _bdefault;
        private short _dbflag;
        private DateTime _lastchangeddate;
		/// <summary>
		/// The attribute on the property and on each accessor marks them as non-user code, so a
		/// debugger using Just My Code steps over these getters and setters.
		/// </summary>
		[DebuggerNonUserCode]
		public Guid addressguid
		{
			[DebuggerNonUserCode]
			get
			{
				return this._addressguid;
			}
			[DebuggerNonUserCode]
			set
			{
				this._addressguid = value;
			}
		}
        [DebuggerNonUserCode]
        public Guid clientcontactguid
		{
			[DebuggerNonUserCode]
			get
			{
                return this._clientcontactguid;
			}
			[DebuggerNonUserCode]
			set
			{
                this._clientcontactguid = value;
			}
		}

		[DebuggerNonUserCode]
		public short addresstypeid
		{
			[DebuggerNonUserCode]
			get
			{
                return this._addresstypeid;
			}
			[DebuggerNonUserCode]
			set
			{
                this._addresstypeid = value;
			}
		}

		[DebuggerNonUserCode]
		public string street1
		{
			[DebuggerNonUserCode]
			get
			{
                return this._street1;
			}
			[DebuggerNonUserCode]
			set
			{
                this._street1 = value;
			}
		}

		[DebuggerNonUserCode]
		public string street2
		{
			[DebuggerNonUserCode]
			get
			{
                return this._street2;
			}
			[DebuggerNonUserCode]
			set
			{
                this._street2 = value;
			}
		}

		[DebuggerNonUserCode]
		public string aptnum
		{
			[DebuggerNonUserCode]
			get
			{
                return this._aptnum;
			}
			[DebuggerNonUserCode]
			set
			{
                this._aptnum = value;
			}
		}

		[DebuggerNonUserCode]
		public string city
		{
			[DebuggerNonUserCode]
			get
			{
                return this._city;
			}
			[DebuggerNonUserCode]
			set
			{
                this._city = value;
			}
		}

		[DebuggerNonUserCode]
		public string province
		{
			[DebuggerNonUserCode]
			get
			{
                return this._province;
			}
			[DebuggerNonUserCode]
			set
			{
                this._province = value;
			}
		}

		[DebuggerNonUserCode]
		public string state
		{
			[DebuggerNonUserCode]
			get
			{
                return this._state;
			}
			[DebuggerNonUserCode]
			set
			{
                this._state = value;
			}
		}

		[DebuggerNonUserCode]
		public string zip
		{
			[DebuggerNonUserCode]
			get
			{
                return this._zip;
			}
			[DebuggerNonUserCode]
			set
			{
                this._zip = value;
			}
		}

		[DebuggerNonUserCode]
		public string country
		{
			[DebuggerNonUserCode]
			get
			{
                return this._country;
			}
			[DebuggerNonUserCode]
			set
			{
                this._country = value;
			}
		}

		[DebuggerNonUserCode]
		public bool bdefault
		{
			[DebuggerNonUserCode]
			get
			{
                return this._bdefault;
			}
			[DebuggerNonUserCode]
			set
			{
                this._bdefault = value;
			}
		}

		[DebuggerNonUserCode]
		public short dbflag
		{
			[DebuggerNonUserCode]
			get
			{
                return this._dbflag;
			}
			[DebuggerNonUserCode]
			set
			{
                this._dbflag = value;
			}
		}

		/// <summary>
		/// Setting any other property does not update this value, so it holds whatever was last
		/// assigned, or the default DateTime if it was never set.
		/// </summary>
		[DebuggerNonUserCode]
		public DateTime lastchangeddate
		{
			[DebuggerNonUserCode]
			get
			{
                return this._lastchangeddate;
			}
			[DebuggerNonUserCode]
			set
			{
                this._lastchangeddate = value;
			}
		}

		/// <summary>
		/// The constructor does no initialization, so optional strings such as street2 and aptnum
		/// stay null rather than empty until they are assigned.
		/// </summary>
		public ClientContactAddressDataModel()
		{
		}
	}
}
