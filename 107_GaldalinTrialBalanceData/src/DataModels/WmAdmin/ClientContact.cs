/*
 * Holds one client contact record as a plain mutable object. Each private field is paired with a
 * public property that reads and writes it directly, with no validation, defaults or conversion. A
 * new instance starts with empty Guids, zero numbers, and null strings and dates, and properties
 * can be set in any order.
 */
using System;

namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
	public class ClientContact
	{
		Guid _clientcontactguid;
		short _contacttypeid;
		Guid _clientguid;
		String _firstname;
		String _lastname;
		String _middlename;
		String _personaltitle;
		String _jobtitle;
		String _department;
		/// <summary>
		/// Held as free text rather than a flag, so any string, including null, is accepted.
		/// </summary>
		String _primarycontact;
		String _email;
		/// <summary>
		/// Nullable, so an unknown birthday stays null instead of DateTime.MinValue.
		/// </summary>
		DateTime? _birthday;
		String _spouse;
		String _memo;
		String _userid;
		String _pwd;
		/// <summary>
		/// Int16 is the same type as short, so the dbflag property returns this field unchanged.
		/// </summary>
		Int16 _dbflag;
		DateTime? _lastchangeddate;

		public Guid clientcontactguid
		{
			get { return _clientcontactguid; }
			set { _clientcontactguid = value; }
		}
		public short contacttypeid
		{
			get { return _contacttypeid; }
			set { _contacttypeid = value; }
		}
		public Guid clientguid
		{
			get { return _clientguid; }
			set { _clientguid = value; }
		}
		public string firstname
		{
			get { return _firstname; }
			set { _firstname = value; }
		}
		public string lastname
		{
			get { return _lastname; }
			set { _lastname = value; }
		}
		public string middlename
		{
			get { return _middlename; }
			set { _middlename = value; }
		}
		public string personaltitle
		{
			get { return _personaltitle; }
			set { _personaltitle = value; }
		}
		public string jobtitle
		{
			get { return _jobtitle; }
			set { _jobtitle = value; }
		}
		public string department
		{
			get { return _department; }
			set { _department = value; }
		}
		public string primarycontact
		{
			get { return _primarycontact; }
			set { _primarycontact = value; }
		}
		public string email
		{
			get { return _email; }
			set { _email = value; }
		}
		public DateTime? birthday
		{
			get { return _birthday; }
			set { _birthday = value; }
		}
		public string spouse
		{
			get { return _spouse; }
			set { _spouse = value; }
		}
		public string memo
		{
			get { return _memo; }
			set { _memo = value; }
		}
		public string userid
		{
			get { return _userid; }
			set { _userid = value; }
		}
		public string pwd
		{
			get { return _pwd; }
			set { _pwd = value; }
		}
		public short dbflag
		{
			get { return _dbflag; }
			set { _dbflag = value; }
		}
		/// <summary>
		/// Setting other properties never updates this value; callers must set it themselves.
		/// </summary>
		public DateTime? lastchangeddate
		{
			get { return _lastchangeddate; }
			set { _lastchangeddate = value; }
		}
	}
}
