/*
 * Contract that processes an import file by name and returns its results.
 */
namespace Galdalin.TrialBalance.BL.Models.GroupingListOptions
{
	public interface IImportFile
	{
		ImportFileResults ProcessImportFile(string importFileName);
	}
}
