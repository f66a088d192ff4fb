/*
 * Engagement publish request: a list of engagement file entries plus an application name, user
 * name and password as strings.
 */
#region Namespaces


#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    public interface IPublishToEngDataContract : IPublishBaseDataContract<IEngFileInfoDataContract>
    {
        string ApplicationName { get; set; }

        string UserName { get; set; }

        string Password { get; set; }
    }
}
