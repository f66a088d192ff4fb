/*
 * Runs one admin synchronization between two computers and returns true when it finishes. It first
 * resolves the "(local)" alias for both names, then opens SQL admin data access layers and file
 * access layers for each side. It also prepares the SyncProcess from the KnowledgeCoach.Sync
 * namespace and the TrialBalance.Sync one with local and remote data access layers. All of these,
 * plus an event wirer built over an EventFactory with the same dependencies, go to
 * Process.Execute. Nested using blocks release every disposable in reverse order of creation,
 * whether Execute returns or throws.
 */
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync;
using Galdalin.Engagement.BL.Features.Sync.Admin;
using Galdalin.Engagement.BL.Features.Sync.Admin.Events;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using EventFactory = Galdalin.Engagement.BL.Features.Sync.Admin.Events.EventFactory;
using Galdalin.Engagement.Infrastructure;
using Galdalin.KnowledgeCoach.Sync;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Backends.MicrosoftLogging;
using System;

namespace Galdalin.Engagement.Commands.Sync
{
    /// <summary>
    /// Command for invoking admin synchronization.
    /// </summary>
    [Log(AttributeExclude = true)]
    public class AdminSyncCommand
    {
        /// <summary>
        /// Invokes the command.
        /// </summary>
        /// <param name="localComputerName">The name of the local computer.</param>
        /// <param name="remoteComputerName">The name of the remote computer.</param>
        /// <param name="statusSink">The status sink.</param>
        /// <param name="scheduled">Whether the process was triggered by a schedule or by a manual action.</param>
        /// <returns>Whether the command succeeded or failed.</returns>
        public static bool Invoke(string localComputerName, string remoteComputerName, IStatusSink statusSink, bool scheduled)
        {
            // Called before any layer is built, so everything after it runs under the culture it
            // sets.
            Localization.SetCulture();
            // The literal "(local)", compared ignoring case, names this machine: "(LOCAL)" becomes
            // Environment.MachineName, and any other name passes through unchanged. The two names
            // are resolved independently, so both may end up as this machine.
            localComputerName = string.Compare(localComputerName, "(local)", StringComparison.InvariantCultureIgnoreCase) == 0 ? Environment.MachineName : localComputerName;
            remoteComputerName = string.Compare(remoteComputerName, "(local)", StringComparison.InvariantCultureIgnoreCase) == 0 ? Environment.MachineName : remoteComputerName;
            try
            {
                // One factory serves both sides, producing a file access layer for whichever
                // computer name it is given.
                IFileAccessLayerFactory fileAccessLayerFactory = new FileAccessLayerFactory();
                using (IWmAdminDataAccessLayer localAdminDataAccessLayer = new SqlWmAdminDataAccessLayer(localComputerName, false, false))
                using (IWmAdminDataAccessLayer remoteAdminDataAccessLayer = new SqlWmAdminDataAccessLayer(remoteComputerName, false, false))
                using (IFileAccessLayer localFileAccessLayer = fileAccessLayerFactory.CreateFileAccessLayer(localComputerName))
                using (IFileAccessLayer remoteFileAccessLayer = fileAccessLayerFactory.CreateFileAccessLayer(remoteComputerName))
                using (SyncProcess kcSyncProcess = new SyncProcess())
                using (TrialBalance.Sync.SyncProcess tbSyncProcess = new TrialBalance.Sync.SyncProcess())
                {
                    // Both sync processes need their local and remote data access layers created
                    // here, before they are handed to EventFactory and Process below.
                    tbSyncProcess.CreateLocalDataAccessLayer(localComputerName, false);
                    tbSyncProcess.CreateRemoteDataAccessLayer(remoteComputerName, false);
                    kcSyncProcess.CreateLocalDataAccessLayer(localComputerName, false);
                    kcSyncProcess.CreateRemoteDataAccessLayer(remoteComputerName, false);
                    // The factory gets the same six instances that Process receives next.
                    IEventWirer eventWirer = new EventWirer(new EventFactory(localAdminDataAccessLayer, remoteAdminDataAccessLayer, localFileAccessLayer, remoteFileAccessLayer, kcSyncProcess, tbSyncProcess));
                    new Process(localAdminDataAccessLayer, remoteAdminDataAccessLayer, localFileAccessLayer, remoteFileAccessLayer, kcSyncProcess, tbSyncProcess, eventWirer, statusSink, scheduled).Execute();
                }

                // Reached only when Execute returns without throwing, so this method never returns
                // false; failures surface as exceptions.
                return true;
            }
            catch (DisplayableException ex)
            {
                // Only a DisplayableException is shown to the user, and it is rethrown afterwards
                // so the caller still sees the failure; any other exception propagates without
                // being displayed.
                ExceptionDisplayer.DisplayException(ex);
                throw;
            }
        }
    }
}
