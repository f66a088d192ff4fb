/*
 * Installs hotfixes from command-line arguments and returns a ResultCode.
 */
namespace Hotfix.Infrastructure.Hotfix
{
    public interface IInstaller
    {
        ResultCode InstallHotFixes(string[] args);
    }
}
