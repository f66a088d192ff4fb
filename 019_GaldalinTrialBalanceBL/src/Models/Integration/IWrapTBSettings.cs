/*
 * Contract returning one settings path as a string.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IWrapTBSettings
	{
		string GetAGtmplPath();
	}
}
