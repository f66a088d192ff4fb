/*
 * Contract telling whether the current locale is US English.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IWrapLocalizer
	{
		bool IsEnglishUS { get; }
	}
}
