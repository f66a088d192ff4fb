/*
 * Runs a login synchronization between a local and a remote computer. It first maps "(local)" to
 * the machine name, then opens SQL data access layers to both sides and a KnowledgeCoach sync
 * process with its own local and remote layers. These are handed, with an event wirer built over
 * the two SQL layers, to the login Process. All three resources sit in nested using blocks, so
 * they are disposed even when Execute throws, and any exception is either swallowed or shown to
 * the user depending on ignoreError.
 */
using System;
using PostSharp.Aspects;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Login;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.BL.Features.Sync.MoveBinder.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.CommonLibrary.CommonInfrastructure;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.KnowledgeCoach;
using Galdalin.Engagement.UI;

namespace Galdalin.Engagement.Commands.Sync
{
    public class LoginSyncCommand
    {
        /// <summary>
        /// Login synchronization operation.
        /// </summary>
        /// <param name="localComputerName">Name of the local computer.</param>
        /// <param name="remoteComputerName">Name of the remote computer.</param>
        /// <returns> 
        /// true if there is not a hard error;
        /// false if something bad happened to force an exception.
        /// </returns>
        public static bool Invoke(String localComputerName, String remoteComputerName, Boolean skipKcContentLibrary, Boolean shortConnectionTimeout, Boolean ignoreError)
        {
            try
            {
                Localization.SetCulture();
                // The comparison ignores case, so "(LOCAL)" also becomes Environment.MachineName;
                // any other value, including null, passes through unchanged.
                String localComputerDisplayName = String.Compare(localComputerName, "(local)", StringComparison.InvariantCultureIgnoreCase) == 0 ? Environment.MachineName : localComputerName;
                String remoteComputerDisplayName = String.Compare(remoteComputerName, "(local)", StringComparison.InvariantCultureIgnoreCase) == 0 ? Environment.MachineName : remoteComputerName;

                using (IWmAdminDataAccessLayer localDataAccessLayer = new SqlWmAdminDataAccessLayer(localComputerDisplayName, true, false))
                {
                    // Only the remote layer receives shortConnectionTimeout; the local layer is
                    // always built with false in that position.
                    using (IWmAdminDataAccessLayer remoteDataAccessLayer = new SqlWmAdminDataAccessLayer(remoteComputerDisplayName, false, shortConnectionTimeout))
                    {
                        // Disposal runs in reverse order of creation: this KnowledgeCoach process
                        // first, then the remote layer, then the local layer.
                        using (KnowledgeCoach.Sync.SyncProcess kcSyncProcess = new KnowledgeCoach.Sync.SyncProcess())
                        {
                            kcSyncProcess.CreateLocalDataAccessLayer(localComputerDisplayName, true);
                            kcSyncProcess.CreateRemoteDataAccessLayer(remoteComputerDisplayName, false);
                            IEventWirer eventWirer = new EventWirer(new EventFactory(localDataAccessLayer, remoteDataAccessLayer));
                            // The flag skipKcContentLibrary goes only to the Process; the data
                            // access layers and the KnowledgeCoach connections are opened the same
                            // way whatever its value.
                            new Engagement.BL.Features.Sync.Login.Process(localDataAccessLayer, remoteDataAccessLayer, kcSyncProcess, eventWirer, skipKcContentLibrary).Execute();
                        }
                    }
                }
                // Reached only after Execute returns and all three using blocks have disposed
                // their resources.
                return true;
            }
            catch (Exception ex)
            {
                // With ignoreError set, a failure returns true and nothing is displayed, so the
                // return value alone cannot tell it apart from a success.
                if (ignoreError)
                {
                    return true;
                }
                ExceptionDisplayer.DisplayException(ex);
                return false;
            }
        }
    }
}
