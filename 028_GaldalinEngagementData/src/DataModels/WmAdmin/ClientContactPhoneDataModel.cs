/*
 * Holds one phone row for a client contact as a plain mutable record, with each property passing
 * straight through to a private field without validation. It has the same contact key, default
 * flag, dbflag and last-changed fields as the address model, so both kinds of record can point to
 * one contact through clientcontactguid. A new instance starts with empty Guids, zero shorts, null
 * strings, false and the default DateTime.
 */
using System;
using System.Diagnostics;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	public class ClientContactPhoneDataModel
	{
        private Guid _phoneguid;
        private short _phonetypeid;
        private Guid _clientcontactguid;
        private string _phonenumber;
        private string _extension;
        private bool _bdefault;
        private short _dbflag;
        private DateTime _lastchangeddate;
		[DebuggerNonUserCode]
		public Guid phoneguid
		{
			[DebuggerNonUserCode]
			get
			{
                return this._phoneguid;
			}
			[DebuggerNonUserCode]
			set
			{
                this._phoneguid = value;
			}
		}

		[DebuggerNonUserCode]
		public short phonetypeid
		{
			[DebuggerNonUserCode]
			get
			{
                return this._phonetypeid;
			}
			[DebuggerNonUserCode]
			set
			{
                this._phonetypeid = value;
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

		/// <summary>
		/// Kept as a string, so formatting, leading zeros and symbols are stored exactly as
		/// assigned, and no parsing happens here.
		/// </summary>
		[DebuggerNonUserCode]
		public string phonenumber
		{
			[DebuggerNonUserCode]
			get
			{
                return this._phonenumber;
			}
			[DebuggerNonUserCode]
			set
			{
                this._phonenumber = value;
			}
		}

		/// <summary>
		/// Held apart from the number, so it stays null when never set, even if phonenumber has a
		/// value.
		/// </summary>
		[DebuggerNonUserCode]
		public string extension
		{
			[DebuggerNonUserCode]
			get
			{
                return this._extension;
			}
			[DebuggerNonUserCode]
			set
			{
                this._extension = value;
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
		/// Setting other properties does not stamp this value, so callers must assign it
		/// themselves.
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
		/// Leaves every field at its default.
		/// </summary>
		public ClientContactPhoneDataModel()
		{
		}
	}
}
