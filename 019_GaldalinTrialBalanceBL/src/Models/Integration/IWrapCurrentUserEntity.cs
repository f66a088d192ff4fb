/*
 * Contract exposing the current user's document path as a string.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IWrapCurrentUserEntity
	{
		string DocPath { get; }
	}
}
