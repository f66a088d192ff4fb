/*
 * Contract exposing the application path as a string.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IWrapGlobalPaths
	{
		string AppPath { get; }
	}
}
