/*
 * Contract exposing a directory's full name and deleting it, recursively when asked.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IWrapDirectoryInfo
	{
		string FullName { get; }
		void Delete(bool recursive);
	}
}
