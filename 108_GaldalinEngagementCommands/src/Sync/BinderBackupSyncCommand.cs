/*
 * Backs up a binder into a password-protected zip package and restores a binder from such a
 * package, using a temporary directory as the remote side of a sync. Both public entry points fill
 * the shared PackageParameters, build SQL-backed local and package-backed remote admin data access
 * layers, file access layers and trial balance and knowledge coach sync processes, then register a
 * BackupProcess in ProcessContainer under the binder guid and run it. Backup runs the process
 * first and zips the result afterwards. Restore reads the binder guid from the package and unzips
 * it before running the process. Exceptions inside the work become a Failure status on the sink,
 * and the binder's process entry is removed.
 */
using System;
using System.Data;
using System.IO;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync;
using Galdalin.Engagement.BL.Features.Sync.Binder;
using Galdalin.Engagement.BL.Features.Sync.Binder.Package;
using Galdalin.Engagement.BL.Features.Sync.Binder.Package.Events;
using Galdalin.Engagement.BL.Features.Sync.Binder.Package.Patterns;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.UI.Features.Sync.Binder;
using PackageParameters = Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters;
using EventFactory = Galdalin.Engagement.BL.Features.Sync.Binder.Package.Events.EventFactory;

namespace Galdalin.Engagement.Commands.Sync
{
    public class BinderBackupSyncCommand
    {
        /// <summary>
        /// Used by ZipPackage to write packages and by FillRestoreBackupParameters and UnZipPackage
        /// to read them, so packages written with one value cannot be opened once it changes.
        /// </summary>
        private const string PackagePassword = "<package-password>";

        /// <summary>
        /// Errors raised inside the try block are not rethrown; the caller learns the outcome only
        /// through statusSink.
        /// </summary>
        public static void InvokeBackupBinderToFile(
            PackageParameters parameters,
            IStatusSink statusSink,
            IOperationQueueContainer operationQueueContainer)
        {
            Localization.SetCulture();

            try
            {
                using (var selfDeletingTempDirectory = new SelfDeletingTempDirectory())
                {
                    // The defaults must be in place before the layers and factories below are
                    // built, because several of them are handed the same parameters object.
                    FillPackageParameters(parameters);

                    // The only direction-specific setting: backup uses true, restore uses false,
                    // and the rest of the pipeline is built the same way.
                    parameters.CreateOrReceive = true;
                    // The remote file room is the temporary directory, which lives only as long as
                    // this using block.
                    parameters.RemoteFileRoomPath = selfDeletingTempDirectory.Path;

                    var fileAccessLayerFactory = new FileAccessLayerFactory();
                    var localWmAdminDataAccessLayer =
                        new SqlWmAdminDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
                    var remoteWmAdminDataAccessLayer =
                        new PackageWmAdminDataAccessLayer(parameters.RemoteBinderPath);

                    var localFileAccessLayer =
                        fileAccessLayerFactory.CreateFileAccessLayer(parameters.LocalComputerName);

                    var remoteFileAccessLayer = new FileAccessLayer();

                    // Each sync process gets a local data access layer for the same computer and
                    // file room, plus an XML remote layer over RemoteBinderPath.
                    var knowledgeCoachSyncProcess = new Galdalin.KnowledgeCoach.Sync.SyncProcess();

                    var trialBalanceSyncProcess = new Galdalin.TrialBalance.Sync.SyncProcess();
                    trialBalanceSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName,
                        parameters.LocalIsLocalFileRoom);
                    trialBalanceSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);

                    knowledgeCoachSyncProcess.CreateLocalDataAccessLayer(
                        parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
                    knowledgeCoachSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);

                    var patternFactory =
                        new PatternFactory(localWmAdminDataAccessLayer, remoteWmAdminDataAccessLayer, parameters);
                    var eventFactory =
                        new EventFactory(localWmAdminDataAccessLayer, remoteWmAdminDataAccessLayer, parameters);
                    var eventWirer = new EventWirer(eventFactory);
                    var conflictHandler = new ConflictOrchestrator(localWmAdminDataAccessLayer);
                    var backupProcess = new BackupProcess(localWmAdminDataAccessLayer, remoteWmAdminDataAccessLayer,
                        knowledgeCoachSyncProcess, trialBalanceSyncProcess, localFileAccessLayer,
                        remoteFileAccessLayer, new Validation(), patternFactory, eventFactory, eventWirer,
                        operationQueueContainer, statusSink, conflictHandler, parameters,
                        ProcessContainer.Instance);

                    // Registered under BinderGuid before Execute runs; both catch blocks remove
                    // the entry under the same key.
                    ProcessContainer.Instance.Add(parameters.BinderGuid, backupProcess);

                    // The remote binder directory has to exist before Execute writes the backup
                    // into it.
                    remoteFileAccessLayer.CreateDirectory(parameters.RemoteBinderPath);

                    backupProcess.Execute();

                    // Only a run that ends with Finished is zipped; any other status leaves
                    // without writing a package, keeping whatever the process already reported.
                    if (statusSink.Status != Status.Finished)
                    {
                        return;
                    }

                    // Zipping happens inside the using block so the temporary content still exists
                    // when it is packed.
                    ZipPackage(parameters.RemoteBinderPath, parameters.PackagePath);
                }
            }
            catch (DisplayableException e)
            {
                // Failure with 100 percent and zero time remaining makes the sink show a completed
                // but failed operation; UpdateStatus publishes these values.
                statusSink.Status = Status.Failure;
                statusSink.Description = e.Message;
                statusSink.PercentComplete = 100;
                statusSink.TimeRemaining = 0;
                statusSink.UpdateStatus();

                ProcessContainer.Instance.Remove(parameters.BinderGuid);
            }
            catch (Exception e)
            {
                statusSink.Status = Status.Failure;
                statusSink.Description = e.Message;
                statusSink.PercentComplete = 100;
                statusSink.TimeRemaining = 0;
                statusSink.UpdateStatus();

                ProcessContainer.Instance.Remove(parameters.BinderGuid);
            }
        }

        /// <summary>
        /// Mirror of the backup path: the package is read and unpacked first, then the same
        /// BackupProcess pipeline runs with CreateOrReceive set to false.
        /// </summary>
        public static void InvokeRestoreBinderFromFile(
            PackageParameters parameters,
            IStatusSink statusSink,
            IOperationQueueContainer operationQueueContainer)
        {
            Localization.SetCulture();

            try
            {
                using (var selfDeletingTempDirectory = new SelfDeletingTempDirectory())
                {
                    FillPackageParameters(parameters);
                    // Sets BinderGuid from the package, so it must run before ProcessContainer.Add
                    // and before any catch block removes by that key. A missing package throws
                    // here and ends as a Failure status.
                    FillRestoreBackupParameters(parameters, statusSink);

                    parameters.CreateOrReceive = false;
                    parameters.RemoteFileRoomPath = selfDeletingTempDirectory.Path;

                    // The package is unpacked before the data access layers open RemoteBinderPath,
                    // so they read the restored content.
                    UnZipPackage(parameters.PackagePath, parameters.RemoteBinderPath);

                    var fileAccessLayerFactory = new FileAccessLayerFactory();
                    var localWmAdminDataAccessLayer =
                        new SqlWmAdminDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
                    var remoteWmAdminDataAccessLayer =
                        new PackageWmAdminDataAccessLayer(parameters.RemoteBinderPath);

                    var localFileAccessLayer =
                        fileAccessLayerFactory.CreateFileAccessLayer(parameters.LocalComputerName);

                    var remoteFileAccessLayer = new FileAccessLayer();

                    var knowledgeCoachSyncProcess = new Galdalin.KnowledgeCoach.Sync.SyncProcess();

                    var trialBalanceSyncProcess = new Galdalin.TrialBalance.Sync.SyncProcess();
                    trialBalanceSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName,
                        parameters.LocalIsLocalFileRoom);
                    trialBalanceSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);

                    knowledgeCoachSyncProcess.CreateLocalDataAccessLayer(
                        parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
                    knowledgeCoachSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);

                    var patternFactory =
                        new PatternFactory(localWmAdminDataAccessLayer, remoteWmAdminDataAccessLayer, parameters);
                    var eventFactory =
                        new EventFactory(localWmAdminDataAccessLayer, remoteWmAdminDataAccessLayer, parameters);
                    var eventWirer = new EventWirer(eventFactory);
                    var conflictHandler = new ConflictOrchestrator(localWmAdminDataAccessLayer);
                    var backupProcess = new BackupProcess(localWmAdminDataAccessLayer, remoteWmAdminDataAccessLayer,
                        knowledgeCoachSyncProcess, trialBalanceSyncProcess, localFileAccessLayer,
                        remoteFileAccessLayer, new Validation(), patternFactory, eventFactory, eventWirer,
                        operationQueueContainer, statusSink, conflictHandler, parameters,
                        ProcessContainer.Instance);

                    ProcessContainer.Instance.Add(parameters.BinderGuid, backupProcess);

                    remoteFileAccessLayer.CreateDirectory(parameters.RemoteBinderPath);

                    backupProcess.Execute();
                }
            }
            catch (DisplayableException e)
            {
                // During restore, displayable exceptions are also shown to the user; other
                // exceptions reach only the sink.
                ExceptionDisplayer.DisplayException(e);

                statusSink.Status = Status.Failure;
                statusSink.Description = e.Message;
                statusSink.PercentComplete = 100;
                statusSink.TimeRemaining = 0;
                statusSink.UpdateStatus();

                ProcessContainer.Instance.Remove(parameters.BinderGuid);
            }
            catch (Exception e)
            {
                statusSink.Status = Status.Failure;
                statusSink.Description = e.Message;
                statusSink.PercentComplete = 100;
                statusSink.TimeRemaining = 0;
                statusSink.UpdateStatus();

                ProcessContainer.Instance.Remove(parameters.BinderGuid);
            }
        }

        /// <summary>
        /// Shared by backup and restore: selects every workpaper, marks the remote side as "XML"
        /// with an empty file room guid, and clears both check-in and check-out lists so earlier
        /// selections cannot carry over.
        /// </summary>
        private static void FillPackageParameters(PackageParameters parameters)
        {
            parameters.IsAllWorkpapersSelected = true;
            parameters.RemoteComputerName = "XML";
            parameters.RemoteFileRoomGuid = (FileRoomGuid) Guid.Empty;
            parameters.CheckInWorkpapers.Clear();
            parameters.CheckOutWorkpapers.Clear();
        }

        private static void FillRestoreBackupParameters(PackageParameters parameters, IStatusSink statusSink)
        {
            // Uses its own temporary directory, separate from the caller's, only to read the
            // package's property data.
            using (var selfDeletingTempDirectory = new SelfDeletingTempDirectory())
            using (IFileAccessLayer fileAccessLayer = new FileAccessLayer())
            using (var remoteWmAdminDataAccessLayer =
                   new PackageWmAdminDataAccessLayer(selfDeletingTempDirectory.Path))
            {
                if (!fileAccessLayer.FileExists(parameters.PackagePath))
                    throw new Exception(Resources.BinderPackageDoesNotExist);

                // Extracts just property.srs, not the whole package, which is enough to learn
                // which binder it holds.
                fileAccessLayer.FileUnZip(parameters.PackagePath, "property.srs", selfDeletingTempDirectory.Path,
                    PackagePassword, false);

                var property = remoteWmAdminDataAccessLayer.GetData("property", null);

                // Takes the first row of the property table; an empty table throws here, which the
                // caller turns into a Failure status.
                parameters.BinderGuid = (BinderGuid) (Guid) property.Rows[0]["binderguid"];
                // The guid is cast to EntityGuid and then to string so the sink is tagged with the
                // restored binder.
                statusSink.BinderGuid = (string) (EntityGuid) parameters.BinderGuid;
            }
        }

        private static void UnZipPackage(string packagePath, string directoryPath)
        {
            using (IFileAccessLayer fileAccessLayer = new FileAccessLayer())
            {
                fileAccessLayer.FileUnZip(packagePath, "*", directoryPath, PackagePassword, true);
            }
        }

        private static void ZipPackage(string directoryPathToZip, string packagePath)
        {
            using (IFileAccessLayer fileAccessLayer = new FileAccessLayer())
            {
                // Removes any earlier package at the target path before the directory is zipped
                // into it.
                fileAccessLayer.FileDelete(packagePath);
                fileAccessLayer.DirectoryZip(directoryPathToZip, packagePath, PackagePassword);
            }
        }
    }
}
