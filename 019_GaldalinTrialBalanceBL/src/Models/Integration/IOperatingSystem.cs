/*
 * Contract for a shell-execute call taking a window handle, operation, file, parameters, directory
 * and show command.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
	public interface IOperatingSystem
	{
		void ShellExecute(int parentWindowHandle, string lpOperation, string lpFile, string lpParameters, string lpDirectory, int nShowCmd);
	}
}
