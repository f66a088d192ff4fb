/*
 * Pairs a 16-bit identifier with a name; both properties pass values straight through, so Name
 * stays null and the ID stays 0 until assigned.
 */
namespace Galdalin.TrialBalance.Data.DataModels.WmAdmin
{
	#region using
	using System;
	#endregion

	public class LU_BinderTransactionType
	{
		#region Private members
		private Int16 _BinderTransactionTypeID;
		private String _Name;
		#endregion

		#region Public members
		public Int16 BinderTransactionTypeID
		{
			get { return _BinderTransactionTypeID; }
			set { _BinderTransactionTypeID = value; }
		}
		public String Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		#endregion
	}
}
