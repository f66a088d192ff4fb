/*
 * Mutable data holder with two Guid values, a last-changed timestamp and a short flag.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	public class Binder_TeamDataModel
	{
		public Guid bid
		{
			get;
			set;
		}

		public Guid teamguid
		{
			get;
			set;
		}

		public DateTime lastchangeddate
		{
			get;
			set;
		}

		public short dbflag
		{
			get;
			set;
		}
	}
}
