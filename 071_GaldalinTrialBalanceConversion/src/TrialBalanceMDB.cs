namespace Galdalin.TrialBalance.Conversion
{
	using System;
	using System.Collections.Generic;
	using System.Data.OleDb;

	using Galdalin.CommonLibrary;
	using Galdalin.CommonLibrary.Tracing;

	using Galdalin.TrialBalance.AccessDAL;
	using Galdalin.TrialBalance.ServicesDAL;

	/// <summary>
	/// Main conversion worker.
	/// </summary>
	[ExceptionTrace]
	public class TrialBalanceMDB : Conversion
	{
		#region Constructor

		public TrialBalanceMDB(long iTrialBalanceIntID, AdminDAL pAdminDAL, AccessDAL pAccessDAL, string strLocalBin)
			: base(iTrialBalanceIntID, pAdminDAL, pAccessDAL, strLocalBin)
		{
			try
			{
				// Replaces any list the base constructor may have set; names are lower case and
				// must match how the base compares table names.
				m_ListDoNotConvert = new List<string>();
				//don't convert the net trial balance data
				m_ListDoNotConvert.Add("trialbalance");// this is a template table
				//don't convert the TA reference data
				m_ListDoNotConvert.Add("luvendortype");
				//don't convert the GL data
				m_ListDoNotConvert.Add("clientbalance");
				// Same skip list as TemplateMDB; keep both in step.
				m_ListDoNotConvert.Add("otherbalance");
			}
			catch (Exception) { throw; }
		}

		#endregion

		/// <summary>
		/// To store the dt before being converted to 3x with datetime in UTC in clientbalance for 45 installation bug
		/// </summary>
		public void SetLastUpdatedDateTime(DateTime dt)
		{
			try
			{
				m_CurrentDT = dt;
			}
			catch (Exception) { throw; }
		}

		/// <summary>
		/// The primary SQL conversion method.
		/// </summary>
		public override void ConvertToSQL()
		{
			try
			{
				base.ConvertToSQL();
			}
			catch (Exception ex)
			{
				// Traces before rethrowing; the bare throw keeps the original stack trace.
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}
	}
}
