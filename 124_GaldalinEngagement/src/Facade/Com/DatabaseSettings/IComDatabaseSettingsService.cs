/*
 * Declares a COM-visible settings call that takes a local flag and a SQL Server name and returns
 * bool.
 */
namespace Galdalin.Engagement.Facade.Com.DatabaseSettings {
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.Guid("FB3BFFE3-F386-4FBF-A392-122D43AE7189")]
    public interface IComDatabaseSettingsService {
        bool ConfigureAuthorizationAndClrSecurity(bool local, string sqlServerName);
    }
}
