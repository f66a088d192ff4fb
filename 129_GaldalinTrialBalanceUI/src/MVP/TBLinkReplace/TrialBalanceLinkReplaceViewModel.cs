/*
 * Wraps a workpaper entity as a read-only item and builds its display label, putting the index
 * before the name when an index exists.
 */
using System;
using Galdalin.TrialBalance.BL;
using Galdalin.TrialBalance.BL.Entities;
using Galdalin.TrialBalance.UI.Aspects;
using PostSharp;
using PostSharp.Extensibility;



namespace Galdalin.TrialBalance.UI.MVP.TBLinkReplace
{
	public class TrialBalanceLinkReplaceViewModel
	{

		private IWorkpaperEntity _trialBalance;


		public TrialBalanceLinkReplaceViewModel(IWorkpaperEntity trialBalance)
		{
				TrialBalance = trialBalance;
		}

		public IWorkpaperEntity TrialBalance
		{
			get { return _trialBalance; }
			// The private setter means the wrapped entity cannot change after construction.
			private set { _trialBalance = value; }
		}


		public string Display
		{
			get
			{
				// For example, Index "A1" and Name "Cash" give "A1 Cash"; a null or empty Index
				// gives "Cash".
				return string.IsNullOrEmpty(TrialBalance.Index) ? 
				       TrialBalance.Name : 
				       TrialBalance.Index + " " + TrialBalance.Name;
			} 
		}
	}
}
