/*
 * Contract returning an int type code for a trial balance id.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IWrapAODB
	{
		int GetTBTypeByCN(int trialBalanceId);
	}
}
