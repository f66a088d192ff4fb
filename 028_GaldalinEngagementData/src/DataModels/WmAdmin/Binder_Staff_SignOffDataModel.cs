/*
 * Mutable data holder pairing two Guid values with a sign-off boolean, two timestamps and an int
 * flag.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	public class Binder_Staff_SignOffDataModel
	{
		public Guid Bid
		{
			get;
			set;
		}

		public Guid StaffGuid
		{
			get;
			set;
		}

		public bool SignOff
		{
			get;
			set;
		}

		/// <summary>
		/// An unset value stays DateTime.MinValue, whatever SignOff holds.
		/// </summary>
		public DateTime dtsignoff
		{
			get;
			set;
		}

		public DateTime lastchangeddate
		{
			get;
			set;
		}

		public int dbflag
		{
			get;
			set;
		}
	}
}
