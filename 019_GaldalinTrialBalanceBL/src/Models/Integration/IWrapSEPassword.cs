/*
 * Contract returning a password string through a single Get.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IWrapSEPassword
	{
		string Get();
	}
}
