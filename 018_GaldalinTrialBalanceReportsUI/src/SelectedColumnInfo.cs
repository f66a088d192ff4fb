/*
 * Turns a balance-type period mapping into a column entry that can also carry a view id. It can be
 * built empty with variance defaults, as a member-by-member copy of an existing mapping, or as
 * that copy plus a view id.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using PostSharp.Aspects.Advices;

namespace Galdalin.TrialBalance.Reports.UI
{
	public class SelectedColumnInfo : BalanceTypePeriodMappingInfo
	{
		public SelectedColumnInfo()
		{
			try
			{
			    // These defaults apply only here; the copy constructors do not chain to this one
			    // and take every variance value from the source instead.
			    IsVariance = false;
			    VariancePercent = true;
			    VariancePT = "";
			    VarianceDT = "";
			    VarianceColumn1 = -1;
			    VarianceColumn2 = -1;
			    VarianceAbsolute = CheckState.Unchecked;
			}
			catch (Exception)
			{
				
				throw;
			}
		}

		public SelectedColumnInfo(BalanceTypePeriodMappingInfo o)
		{
			try
			{
			    // A null source fails on this first read with a NullReferenceException, which the
			    // catch rethrows unchanged.
			    Abbrev = o.Abbrev;
			    Period = o.Period;
			    PriorPeriodNo = o.PriorPeriodNo;
			    Name = o.Name;
			    BalanceTypePeriodMappingIntID = o.BalanceTypePeriodMappingIntID;
			    BalanceTypeIntID = o.BalanceTypeIntID;
			    Formula = o.Formula;
			    LeftWpRefInfo = o.LeftWpRefInfo;
			    RightWpRefInfo = o.RightWpRefInfo;
			    ReferencedMappingIntID = o.ReferencedMappingIntID;
			    IsVariance = o.IsVariance;
			    VariancePercent = o.VariancePercent;
			    VariancePT = o.VariancePT;
			    VarianceDT = o.VarianceDT;
			    VarianceColumn1 = o.VarianceColumn1;
			    VarianceColumn2 = o.VarianceColumn2;
			    VarianceAbsolute = o.VarianceAbsolute;
			}
			catch (Exception)
			{
				
				throw;
			}
		}
        
		/// <summary>
		/// Copies the same members as the one-argument constructor, so a member added to one list
		/// must be added to the other as well.
		/// </summary>
		public SelectedColumnInfo(BalanceTypePeriodMappingInfo o, short viewid)
		{
			try
			{
                Abbrev = o.Abbrev;
                Period = o.Period;
                PriorPeriodNo = o.PriorPeriodNo;
                Name = o.Name;
                BalanceTypePeriodMappingIntID = o.BalanceTypePeriodMappingIntID;
                BalanceTypeIntID = o.BalanceTypeIntID;
                Formula = o.Formula;
                LeftWpRefInfo = o.LeftWpRefInfo;
                RightWpRefInfo = o.RightWpRefInfo;
                ReferencedMappingIntID = o.ReferencedMappingIntID;
                IsVariance = o.IsVariance;
                VariancePercent = o.VariancePercent;
                VariancePT = o.VariancePT;
                VarianceDT = o.VarianceDT;
                VarianceColumn1 = o.VarianceColumn1;
                VarianceColumn2 = o.VarianceColumn2;
                VarianceAbsolute = o.VarianceAbsolute;
                ViewIntID = viewid;
			}
			catch (Exception)
			{
				
				throw;
			}			

		}

		/// <summary>
		/// The other two constructors leave this at 0 unless a caller sets it.
		/// </summary>
		public Int16 ViewIntID { get; set; }

	}
}
