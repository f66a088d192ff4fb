/*
 * Plain data holder: three Guid values, a creation timestamp and a short flag, all settable, with
 * no validation.
 */
using System;

namespace Galdalin.Engagement.Data.DataModels.WmAdmin
{
	public class Bin_BinderDataModel
	{
		public Guid Bid
		{
			get;
			set;
		}

		public Guid BinGuid
		{
			get;
			set;
		}

		public Guid LfrGuid
		{
			get;
			set;
		}

		public DateTime CreateDateTime
		{
			get;
			set;
		}

		public short DBFlag
		{
			get;
			set;
		}
	}
}
