/*
 * Exposes the static logon SQL computer name lookup through an interface instance, returning its
 * value unchanged.
 */
namespace Galdalin.TrialBalance.BL.Models.Integration
{
    public class AutoAppProxyWrapper : IWrapAutoAppProxy
    {
        public string GetLogonSqlComputerName()
        {
            return Infrastructure.AutoAppProxy.GetLogonSqlComputerName();
        }
    }
}
