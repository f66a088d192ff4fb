/*
 * Creates and receives password-protected admin sync packages. Both public entry points map
 * "(local)" to the machine name and set CreateOrReceive. Each opens a temp directory and builds
 * local layers on the computer's SQL database and file store, and remote layers on that temp
 * directory. It also prepares the knowledge coach and trial balance sync processes, wires events
 * and runs the admin package Process. Create zips the temp directory into PackagePath afterwards.
 * Receive unzips PackagePath into it first and rezips it unless ReceiveOnly is set. The nested
 * usings dispose in reverse order, so the temp directory is disposed last, after any zipping.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Resources;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Admin.Package;
using Galdalin.Engagement.BL.Features.Sync.Admin.Events;
using Galdalin.Engagement.BL.Features.Sync.Events;
using EventFactory = Galdalin.Engagement.BL.Features.Sync.Admin.Events.EventFactory;
using Galdalin.Engagement.Data.Disposables;
using Galdalin.Engagement.Infrastructure;
using Galdalin.KnowledgeCoach.Sync;


namespace Galdalin.Engagement.Commands.Sync
{
    //========================================================================
    public static class AdminPackageCommand
    {
        /// <summary>
        /// The same constant is passed to both zipping and unzipping, so a received package must
        /// have been zipped with this value.
        /// </summary>
        private const string PackagePassword = "PACKAGE_PASSWORD_PLACEHOLDER";


        //========================================================================
        public static bool InvokeCreateAdminPackage(string localComputerName, Parameters parameters, IStatusSink statusSink)
        {
            Localization.SetCulture();
            // The comparison ignores case, so "(LOCAL)" also becomes Environment.MachineName; any
            // other name passes through unchanged.
            localComputerName = (string.Compare(localComputerName, "(local)", StringComparison.InvariantCultureIgnoreCase) == 0) ? Environment.MachineName : localComputerName;
            // Setting the flag on the caller's Parameters tells the Process it is creating a
            // package, and the change stays visible to the caller afterwards.
            parameters.CreateOrReceive = true;
            try
            {
                IFileAccessLayerFactory fileAccessLayerFactory = new FileAccessLayerFactory();
                // The temp directory is the shared working area: the package data access layer and
                // both sync processes' XML remote layers all point at its path.
                using (SelfDeletingTempDirectory tempDirectory = new SelfDeletingTempDirectory())
                using (IWmAdminDataAccessLayer localDataAccessLayer = new SqlWmAdminDataAccessLayer(localComputerName, false, false))
                using (IWmAdminDataAccessLayer remoteDataAccessLayer = new PackageWmAdminDataAccessLayer(tempDirectory.Path))
                using (IFileAccessLayer localFileAccessLayer = fileAccessLayerFactory.CreateFileAccessLayer(localComputerName))
                using (IFileAccessLayer remoteFileAccessLayer = new FileAccessLayer())
                using (SyncProcess knowledgeCoachSyncProcess = new SyncProcess())
                using (TrialBalance.Sync.SyncProcess trialBalanceSyncProcess = new TrialBalance.Sync.SyncProcess())
                {
                    // Both sync processes get their local and XML remote layers here, before they
                    // are handed to the EventFactory and the Process.
                    trialBalanceSyncProcess.CreateLocalDataAccessLayer(localComputerName, false);
                    trialBalanceSyncProcess.CreateRemoteDataAccessLayerXml(tempDirectory.Path);
                    knowledgeCoachSyncProcess.CreateLocalDataAccessLayer(localComputerName, false);
                    knowledgeCoachSyncProcess.CreateRemoteDataAccessLayerXml(tempDirectory.Path);
                    // EventFactory refers to the admin events factory through the alias above, not
                    // the general sync events one.
                    IEventWirer eventWirer = new EventWirer(new EventFactory(localDataAccessLayer, remoteDataAccessLayer, localFileAccessLayer, remoteFileAccessLayer, knowledgeCoachSyncProcess, trialBalanceSyncProcess));
                    Process process = new Galdalin.Engagement.BL.Features.Sync.Admin.Package.Process(localDataAccessLayer, remoteDataAccessLayer, localFileAccessLayer, remoteFileAccessLayer, knowledgeCoachSyncProcess, trialBalanceSyncProcess, eventWirer, statusSink, parameters);
                    process.Execute();
                    // Zipping runs inside the using block, after Execute and before the temp
                    // directory and layers are disposed.
                    ZipPackage(tempDirectory.Path, parameters.PackagePath);
                }
                // The method returns only after success; failures leave as exceptions, so no path
                // shown returns false.
                return true;
            }
            catch (DisplayableException ex)
            {
                // Only DisplayableException is shown to the user; it is then rethrown with its
                // original stack, while other exception types pass up without being shown.
                ExceptionDisplayer.DisplayException(ex, 0);
                throw;
            }
        }

        //========================================================================
        public static bool InvokeReceiveBinderPackage(string localComputerName, Parameters parameters, IStatusSink statusSink)
        {
            Localization.SetCulture();
            localComputerName = (string.Compare(localComputerName, "(local)", StringComparison.InvariantCultureIgnoreCase) == 0) ? Environment.MachineName : localComputerName;
            // False tells the Process it is receiving a package rather than creating one.
            parameters.CreateOrReceive = false;
            try
            {
                IFileAccessLayerFactory fileAccessLayerFactory = new FileAccessLayerFactory();
                using (SelfDeletingTempDirectory tempDirectory = new SelfDeletingTempDirectory())
                using (IWmAdminDataAccessLayer localDataAccessLayer = new SqlWmAdminDataAccessLayer(localComputerName, false, false))
                using (IWmAdminDataAccessLayer remoteDataAccessLayer = new PackageWmAdminDataAccessLayer(tempDirectory.Path))
                using (IFileAccessLayer localFileAccessLayer = fileAccessLayerFactory.CreateFileAccessLayer(localComputerName))
                using (IFileAccessLayer remoteFileAccessLayer = new FileAccessLayer())
                using (SyncProcess knowledgeCoachSyncProcess = new SyncProcess())
                using (TrialBalance.Sync.SyncProcess trialBalanceSyncProcess = new TrialBalance.Sync.SyncProcess())
                {
                    // Extraction comes before the sync processes build their XML remote layers and
                    // before Execute, so those steps see the package contents in the temp
                    // directory.
                    UnZipPackage(parameters.PackagePath, tempDirectory.Path);
                    trialBalanceSyncProcess.CreateLocalDataAccessLayer(localComputerName, false);
                    trialBalanceSyncProcess.CreateRemoteDataAccessLayerXml(tempDirectory.Path);
                    knowledgeCoachSyncProcess.CreateLocalDataAccessLayer(localComputerName, false);
                    knowledgeCoachSyncProcess.CreateRemoteDataAccessLayerXml(tempDirectory.Path);
                    IEventWirer eventWirer = new EventWirer(new EventFactory(localDataAccessLayer, remoteDataAccessLayer, localFileAccessLayer, remoteFileAccessLayer, knowledgeCoachSyncProcess, trialBalanceSyncProcess));
                    Process process = new Galdalin.Engagement.BL.Features.Sync.Admin.Package.Process(localDataAccessLayer, remoteDataAccessLayer, localFileAccessLayer, remoteFileAccessLayer, knowledgeCoachSyncProcess, trialBalanceSyncProcess, eventWirer, statusSink, parameters);
                    process.Execute();
                    // Unless ReceiveOnly is set, the processed temp directory is zipped back to
                    // the same PackagePath, replacing the package that was received.
                    if (!parameters.ReceiveOnly)
                    {
                        ZipPackage(tempDirectory.Path, parameters.PackagePath);
                    }
                }
                return true;
            }
            catch (DisplayableException ex)
            {
                ExceptionDisplayer.DisplayException(ex, 0);
                throw;
            }
        }

        //========================================================================
        private static void UnZipPackage(string packagePath, string directoryPath)
        {
            try
            {
                using (IFileAccessLayer remoteFileAccessLayer = new FileAccessLayer())
                {
                    // The "*" pattern is passed with the shared package password to extract into
                    // the given directory.
                    remoteFileAccessLayer.FileUnZip(packagePath, "*", directoryPath, PackagePassword, true);
                }
            }
            catch
            {
                throw;
            }
        }

        //========================================================================
        private static void ZipPackage(string directoryPathToZip, string packagePath)
        {
            try
            {
                using (IFileAccessLayer remoteFileAccessLayer = new FileAccessLayer())
                {
                    // Any file already at packagePath is deleted first, so in the receive flow the
                    // input package is removed before the directory is zipped back to that path.
                    remoteFileAccessLayer.FileDelete(packagePath);
                    remoteFileAccessLayer.DirectoryZip(directoryPathToZip, packagePath, PackagePassword);
                }
            }
            catch
            {
                throw;
            }
        }


    }
}
