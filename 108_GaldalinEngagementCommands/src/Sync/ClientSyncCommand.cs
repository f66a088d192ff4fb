/*
 * Runs one client-level synchronisation between two computers. Either name may be given as
 * "(local)", matched case-insensitively, and is then replaced by this machine's name. The local
 * admin layer is opened with its second flag true and the remote one with false. Both feed one
 * event factory and wirer, and both are disposed once Client.Process.Execute returns.
 */
using System;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.CommonLibrary.Infrastructure;
using Client = Galdalin.Engagement.BL.Features.Sync.Client;

namespace Galdalin.Engagement.Commands.Sync
{
    public class ClientSyncCommand
    {
        public static bool Invoke(string localComputerName, string remoteComputerName, ClientGuid clientGuid)
        {
            Galdalin.CommonLibrary.Infrastructure.Localization.SetCulture();
            
            localComputerName = string.Compare(localComputerName, "(local)", StringComparison.InvariantCultureIgnoreCase) == 0 ? Environment.MachineName : localComputerName;
            
            remoteComputerName = string.Compare(remoteComputerName, "(local)", StringComparison.InvariantCultureIgnoreCase) == 0 ? Environment.MachineName : remoteComputerName;
            
            using (IWmAdminDataAccessLayer localAdminDataAccessLayer = new SqlWmAdminDataAccessLayer(localComputerName, true, false))
            using (IWmAdminDataAccessLayer remoteAdminDataAccessLayer = new SqlWmAdminDataAccessLayer(remoteComputerName, false, false))
            {
                IEventWirer eventWirer = new EventWirer(new EventFactory(localAdminDataAccessLayer, remoteAdminDataAccessLayer));

                new Client.Process(localAdminDataAccessLayer, remoteAdminDataAccessLayer, eventWirer, clientGuid).Execute();
            }

            // Returns true on normal completion. Any exception from the layers or Execute
            // propagates to the caller after the using blocks dispose both connections.
            return true;
        }
    }
}
