/*
 * Portal publish request: a list of portal file entries with client and work object GUIDs and a
 * user name and password.
 */
#region Namespaces

using System;

#endregion

namespace MELRILIX.Galdalin.PSI.Infrastructure.Interfaces.Publishing
{
    public interface IPublishToPortalDataContract : IPublishBaseDataContract<IPortalFileInfoDataContract>
    {
        Guid ClientGuid { get; set; }

        Guid WorkObjectGuid { get; set; }

        string UserName { get; set; }

        string Password { get; set; }
    }
}
