/*
 * Chooses the connector for a trial balance: AxcessTaxApplicationWrapper when its
 * TaxSoftwareInterface reports IsAccess, otherwise FoundationTaxApplicationWrapper.
 */
using Galdalin.TrialBalance.BL.Entities;

namespace Galdalin.TrialBalance.BL.TBTaxLink
{
	public class TaxApplicationWrapperFactory
	{
		public static ITaxApplicationWrapper CreateTaxApplication(ITrialBalanceEntity trialBalance)
		{
			if (trialBalance.TaxSoftwareInterface.IsAccess)
			{
				return new AxcessTaxApplicationWrapper();
			}
			else 
			{
				return new FoundationTaxApplicationWrapper();
			}
		}
	}
}
