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
	///Main conversion worker for template (Access brand new template)
	/// </summary>
	[ExceptionTrace]
	public class TemplateMDB : Conversion
	{
		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public TemplateMDB(long iTrialBalanceIntID, AdminDAL pAdminDAL, AccessDAL pAccessDAL, string strLocalBin) 
			: base(iTrialBalanceIntID, pAdminDAL, pAccessDAL, strLocalBin)
		{
			try
			{
				// Replaces any list the base constructor may have set, so only these four table
				// names are skipped for a template.
				m_ListDoNotConvert = new List<string>();
				//don't convert the net trial balance data
				m_ListDoNotConvert.Add("trialbalance");// this is a template table
				//don't convert the TA reference data
				m_ListDoNotConvert.Add("luvendortype");
				//don't convert the GL data
				m_ListDoNotConvert.Add("clientbalance");
				// Same skip list as TrialBalanceMDB; a change to one probably belongs in both.
				m_ListDoNotConvert.Add("otherbalance");
			}
			catch (Exception) { throw; }
		}

		#endregion

		/// <summary>
		/// Template db has no data, no checking
		/// </summary>
		public override void ConvertToSQL()
		{
			try
			{
				// The template holds no data, so the base conversion runs without extra checks
				// before or after it.
				base.ConvertToSQL();
			}
			catch (Exception ex)
			{
				// Traces the failure here and rethrows it with its stack intact, so callers still
				// see the error.
				GaldalinTrace.WriteException(ex);
				throw;
			}
		}
	}
}
