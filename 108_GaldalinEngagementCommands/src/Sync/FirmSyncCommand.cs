/*
 * Runs firm-level synchronisation in two directions, both following the same steps. Each variant
 * normalises "(local)" names to this machine's name, opens local and remote admin layers, builds
 * an event wirer over them, executes a Firm Process and disposes the layers. The variants differ
 * only in the local layer's second flag, true for office server to user and false for office
 * server to office server. They also differ in the file-room guids passed to Process.
 */
using System;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.CommonLibrary.Infrastructure;
using FirmSyncProcess = Galdalin.Engagement.BL.Features.Sync.Firm;

namespace Galdalin.Engagement.Commands.Sync
{
    public class FirmSyncCommand
    {
        public static bool InvokeOfficeServerToUser(string localComputerName, string remoteComputerName, FileRoomGuid localFileRoomGuid)
        {
            Galdalin.CommonLibrary.Infrastructure.Localization.SetCulture();

            localComputerName = string.Compare(localComputerName, "(local)", StringComparison.InvariantCultureIgnoreCase) == 0 ? Environment.MachineName : localComputerName;

            remoteComputerName = string.Compare(remoteComputerName, "(local)", StringComparison.InvariantCultureIgnoreCase) == 0 ? Environment.MachineName : remoteComputerName;

            using (IWmAdminDataAccessLayer localAdminDataAccessLayer = new SqlWmAdminDataAccessLayer(localComputerName, true, false))
            using (IWmAdminDataAccessLayer remoteAdminDataAccessLayer = new SqlWmAdminDataAccessLayer(remoteComputerName, false, false))
            {
                IEventWirer eventWirer = new EventWirer(new EventFactory(localAdminDataAccessLayer, remoteAdminDataAccessLayer));

                // The caller's file-room guid goes first and Guid.Empty second; in the
                // office-to-office variant both are Guid.Empty.
                new FirmSyncProcess.Process(localAdminDataAccessLayer, remoteAdminDataAccessLayer, eventWirer, localFileRoomGuid, (FileRoomGuid)Guid.Empty).Execute();
            }

            // Returns true whenever Execute returns; exceptions are not caught here.
            return true;
        }

        public static bool InvokeOfficeServerToOfficeServer(string localComputerName, string remoteComputerName)
        {
            Galdalin.CommonLibrary.Infrastructure.Localization.SetCulture();

            localComputerName = string.Compare(localComputerName, "(local)", StringComparison.InvariantCultureIgnoreCase) == 0 ? Environment.MachineName : localComputerName;

            remoteComputerName = string.Compare(remoteComputerName, "(local)", StringComparison.InvariantCultureIgnoreCase) == 0 ? Environment.MachineName : remoteComputerName;

            // Unlike InvokeOfficeServerToUser, the local layer's second flag is false here,
            // matching the remote one.
            using (IWmAdminDataAccessLayer localAdminDataAccessLayer = new SqlWmAdminDataAccessLayer(localComputerName, false, false))
            using (IWmAdminDataAccessLayer remoteAdminDataAccessLayer = new SqlWmAdminDataAccessLayer(remoteComputerName, false, false))
            {
                IEventWirer eventWirer = new EventWirer(new EventFactory(localAdminDataAccessLayer, remoteAdminDataAccessLayer));

                new FirmSyncProcess.Process(localAdminDataAccessLayer, remoteAdminDataAccessLayer, eventWirer, (FileRoomGuid)Guid.Empty, (FileRoomGuid)Guid.Empty).Execute();
            }

            return true;
        }
    }
}
