/*
 * Contract checking a group index, returning an int rather than a bool.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IWrapInvalidCharacters
	{
		int IsInvalidGroupIndex(string index);
	}
}
