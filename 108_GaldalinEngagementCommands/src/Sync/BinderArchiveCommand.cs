/*
 * Archives a binder into a package or restores one from a package, and both directions build the
 * same object graph around ArchiveProcess. The local side uses a SQL admin layer and the machine's
 * file access layer. The remote side is a package-backed admin layer and a plain FileAccessLayer
 * rooted at parameters.RemoteBinderPath, and both sync processes get Xml remote data access layers
 * on that same path. The shared Parameters object is rewritten before the graph is built. For
 * unarchive, DownloadArchivePackage may repoint PackagePath before FillUnarchiveParameters and
 * UnZipPackage read it. Results go through the status sink, and any exception becomes a Failed
 * status and a false return.
 */
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Infrastructure;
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
using Galdalin.Engagement.UI.Features.Sync.Binder;
using Galdalin.KnowledgeCoach.Sync;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Backends.MicrosoftLogging;
using System;
using System.IO;
using IEventFactory = Galdalin.Engagement.BL.Features.Sync.Binder.Package.Events.IEventFactory;
using EventFactory = Galdalin.Engagement.BL.Features.Sync.Binder.Package.Events.EventFactory;
using Parameters = Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters;

namespace Galdalin.Engagement.Commands.Sync
{
    /// <summary>
    /// Command for archiving and unarchiving a binder.
    /// </summary>
    [Log(AttributeExclude = true)]
    public class BinderArchiveCommand
    {
        /// <summary>
        /// The password used when zipping and unzipping.
        /// </summary>
        private const string PackagePassword = "PACKAGE_PASSWORD_PLACEHOLDER";

        /// <summary>
        /// Invokes the archiving of a binder.
        /// </summary>
        /// <param name="parameters">The package parameters.</param>
        /// <param name="statusSink">The status sink.</param>
        /// <param name="operationQueueContainer">A container of queued operations.</param>
        /// <returns>Whether the archive succeeded or failed.</returns>
        public static bool InvokeArchiveBinder(Parameters parameters, IStatusSink statusSink, IOperationQueueContainer operationQueueContainer)
        {
            Localization.SetCulture();
            try
            {
                // The temp directory serves as the remote file room path for this run and is
                // disposed when the block ends, after Execute has returned.
                using (var tempDirectory = new SelfDeletingTempDirectory())
                {
                    // CreateOrReceive is true here and false in the unarchive path, which is the
                    // only setting that differs between the two directions. The remote file room
                    // takes the local file room guid.
                    FillPackageParameters(parameters);
                    parameters.CreateOrReceive = true;
                    parameters.RemoteFileRoomGuid = parameters.LocalFileRoomGuid;
                    parameters.RemoteFileRoomPath = tempDirectory.Path;

                    var fileAccessLayerFactory = new FileAccessLayerFactory();
                    // Only the local side talks to SQL; the remote admin layer works on package
                    // files under RemoteBinderPath.
                    IWmAdminDataAccessLayer localAdminDataAccessLayer = new SqlWmAdminDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom, false);
                    IWmAdminDataAccessLayer remoteAdminDataAccessLayer = new PackageWmAdminDataAccessLayer(parameters.RemoteBinderPath);
                    IFileAccessLayer localFileAccessLayer = fileAccessLayerFactory.CreateFileAccessLayer(parameters.LocalComputerName);
                    IFileAccessLayer remoteFileAccessLayer = new FileAccessLayer();
                    var kcSyncProcess = new SyncProcess();
                    var tbSyncProcess = new TrialBalance.Sync.SyncProcess();
                    // The remote layers of both sync processes are the Xml variants over
                    // RemoteBinderPath, the same path the package admin layer uses.
                    tbSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
                    tbSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);
                    kcSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
                    kcSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);
                    IPatternFactory patternFactory = new PatternFactory(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters);
                    IEventFactory eventFactory = new EventFactory(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters);
                    IEventWirer eventWirer = new EventWirer(eventFactory);
                    IConflictHandler conflictHandler = new ConflictOrchestrator(localAdminDataAccessLayer);
                    var archiveProcess = new ArchiveProcess(
                        localAdminDataAccessLayer,
                        remoteAdminDataAccessLayer,
                        kcSyncProcess,
                        tbSyncProcess,
                        localFileAccessLayer,
                        remoteFileAccessLayer,
                        new Validation(),
                        patternFactory,
                        eventFactory,
                        eventWirer,
                        operationQueueContainer,
                        statusSink,
                        conflictHandler,
                        parameters,
                        ProcessContainer.Instance);
                    // The process is registered under the binder guid before Execute, so the
                    // container holds it while it runs; the catch below removes that entry on
                    // failure.
                    ProcessContainer.Instance.Add(parameters.BinderGuid, archiveProcess);
                    // The destination directory is created before Execute starts.
                    remoteFileAccessLayer.CreateDirectory(parameters.RemoteBinderPath);
                    archiveProcess.Execute();
                }
                // A run that returns without throwing still yields false unless the process left
                // the sink at Completed.
                return statusSink.Status == StatusType.Completed;
            }
            catch (Exception ex)
            {
                // Any exception ends with the sink at Failed, 100 percent and zero time remaining,
                // with the exception message as the description, so the status shows as finished.
                statusSink.Status = StatusType.Failed;
                statusSink.Description = ex.Message;
                statusSink.PercentComplete = 100;
                statusSink.TimeRemaining = 0;
                statusSink.UpdateStatus();
                // This undoes the registration made before Execute. If the failure happened before
                // Add, no entry was made for this guid.
                ProcessContainer.Instance.Remove(parameters.BinderGuid);
                return false;
            }
        }

        /// <summary>
        /// Invokes the unarchiving of a binder.
        /// </summary>
        /// <param name="parameters">The package parameters.</param>
        /// <param name="statusSink">The status sink.</param>
        /// <param name="operationQueueContainer">A container of queued operations.</param>
        /// <returns>Whether the unarchive succeeded or failed.</returns>
        public static bool InvokeUnarchiveBinder(Parameters parameters, IStatusSink statusSink, IOperationQueueContainer operationQueueContainer)
        {
            Localization.SetCulture();
            try
            {
                using (var tempDirectory = new SelfDeletingTempDirectory())
                {
                    // When this machine is not the local computer (names compared ignoring case,
                    // so "HOST01" and "host01" match), the package is first copied into the temp
                    // directory and PackagePath is repointed there.
                    if (string.Compare(Environment.MachineName, parameters.LocalComputerName, StringComparison.CurrentCultureIgnoreCase) != 0)
                    {
                        DownloadArchivePackage(parameters, tempDirectory.Path);
                    }

                    FillPackageParameters(parameters);
                    // This must follow the download because it reads PackagePath. It sets
                    // BinderGuid and, if still invalid, LocalFileRoomGuid, and the next lines copy
                    // that guid to the remote file room.
                    FillUnarchiveParameters(parameters, statusSink);
                    parameters.CreateOrReceive = false;
                    parameters.RemoteFileRoomGuid = parameters.LocalFileRoomGuid;
                    parameters.RemoteFileRoomPath = tempDirectory.Path;
                    // Extracts every entry of the package into RemoteBinderPath, the directory the
                    // package admin layer and the Xml sync layers below are built over.
                    UnZipPackage(parameters.PackagePath, parameters.RemoteBinderPath);

                    var fileAccessLayerFactory = new FileAccessLayerFactory();
                    IWmAdminDataAccessLayer localAdminDataAccessLayer = new SqlWmAdminDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom, false);
                    IWmAdminDataAccessLayer remoteAdminDataAccessLayer = new PackageWmAdminDataAccessLayer(parameters.RemoteBinderPath);
                    IFileAccessLayer localFileAccessLayer = fileAccessLayerFactory.CreateFileAccessLayer(parameters.LocalComputerName);
                    IFileAccessLayer remoteFileAccessLayer = new FileAccessLayer();
                    var kcSyncProcess = new SyncProcess();
                    var tbSyncProcess = new TrialBalance.Sync.SyncProcess();
                    tbSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
                    tbSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);
                    kcSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
                    kcSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);
                    IPatternFactory patternFactory = new PatternFactory(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters);
                    IEventFactory eventFactory = new EventFactory(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters);
                    IEventWirer eventWirer = new EventWirer(eventFactory);
                    IConflictHandler conflictHandler = new ConflictOrchestrator(localAdminDataAccessLayer);
                    var archiveProcess = new ArchiveProcess(
                        localAdminDataAccessLayer,
                        remoteAdminDataAccessLayer,
                        kcSyncProcess,
                        tbSyncProcess,
                        localFileAccessLayer,
                        remoteFileAccessLayer,
                        new Validation(),
                        patternFactory,
                        eventFactory,
                        eventWirer,
                        operationQueueContainer,
                        statusSink,
                        conflictHandler,
                        parameters,
                        ProcessContainer.Instance);
                    // The registration key is the binder guid that FillUnarchiveParameters read
                    // from the package.
                    ProcessContainer.Instance.Add(parameters.BinderGuid, archiveProcess);
                    remoteFileAccessLayer.CreateDirectory(parameters.RemoteBinderPath);
                    archiveProcess.Execute();
                }
                // As in the archive path, only a Completed status counts as success.
                return statusSink.Status == StatusType.Completed;
            }
            catch (Exception ex)
            {
                // A ValidationError set for a missing package is overwritten here with Failed, and
                // the localized message becomes the description.
                statusSink.Status = StatusType.Failed;
                statusSink.Description = ex.Message;
                statusSink.PercentComplete = 100;
                statusSink.TimeRemaining = 0;
                statusSink.UpdateStatus();
                ProcessContainer.Instance.Remove(parameters.BinderGuid);
                return false;
            }
        }

        /// <summary>
        /// Fills in the arcive and unarchive package parameters.
        /// </summary>
        /// <param name="parameters">The archive parameters.</param>
        private static void FillPackageParameters(Parameters parameters)
        {
            try
            {
                // Both directions get these settings: the remote computer name becomes "XML",
                // every workpaper counts as selected, and any check-in or check-out lists from the
                // caller are emptied.
                parameters.RemoteComputerName = "XML";
                parameters.IsAllWorkpapersSelected = true;
                parameters.CheckInWorkpapers.Clear();
                parameters.CheckOutWorkpapers.Clear();
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Fills in unarchive parameters.
        /// </summary>
        /// <param name="parameters">The package operation parameters.</param>
        /// <param name="statusSink">The status sink.</param>
        private static void FillUnarchiveParameters(Parameters parameters, IStatusSink statusSink)
        {
            try
            {
                // This uses its own temp directory, separate from the caller's, and only the two
                // entries extracted below are placed in it for the package admin layer to read.
                using (var tempDirectory = new SelfDeletingTempDirectory())
                using (IFileAccessLayer fileAccessLayer = new FileAccessLayer())
                using (var archiveDataAccessLayer = new PackageWmAdminDataAccessLayer(tempDirectory.Path))
                {
                    // A missing package sets the sink to ValidationError and throws the localized
                    // message for the caller's catch to report.
                    if (!fileAccessLayer.FileExists(parameters.PackagePath))
                    {
                        statusSink.Status = StatusType.ValidationError;
                        throw new Exception(Resources.ArchivePackageDoesNotExist);
                    }

                    // Each entry is extracted before GetData reads its table. The property table
                    // must have at least one row, and the first row's binderguid becomes the
                    // binder guid, which is also copied to the sink as a string.
                    fileAccessLayer.FileUnZip(parameters.PackagePath, "property.srs", tempDirectory.Path, PackagePassword, false);
                    var dataTable = archiveDataAccessLayer.GetData("property");
                    parameters.BinderGuid = (Infrastructure.Guids.BinderGuid)(Guid)dataTable.Rows[0]["binderguid"];
                    statusSink.BinderGuid = (string)(EntityGuid)parameters.BinderGuid;

                    fileAccessLayer.FileUnZip(parameters.PackagePath, "LocalAdmin_binder.srs", tempDirectory.Path, PackagePassword, false);
                    dataTable = archiveDataAccessLayer.GetData("Binder");

                    // This only fills a local file room guid that is not yet valid. Exactly one
                    // Binder row supplies its lfrguid, while zero rows or two rows give
                    // Guid.Empty.
                    if (!parameters.LocalFileRoomGuid.IsValid)
                    {
                        parameters.LocalFileRoomGuid = (Infrastructure.Guids.FileRoomGuid)(dataTable.Rows.Count == 1 ? (Guid)dataTable.Rows[0]["lfrguid"] : Guid.Empty);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Unzips an archive package to a directory.
        /// </summary>
        /// <param name="packagePath">The archive package path.</param>
        /// <param name="directoryPath">The destination directory path.</param>
        private static void UnZipPackage(string packagePath, string directoryPath)
        {
            try
            {
                using (IFileAccessLayer fileAccessLayer = new FileAccessLayer())
                {
                    // The "*" pattern extracts all entries, with true as the last argument,
                    // whereas the single-entry extractions in FillUnarchiveParameters pass false.
                    fileAccessLayer.FileUnZip(packagePath, "*", directoryPath, PackagePassword, true);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Downloads an arcive package to a temp directory.
        /// </summary>
        /// <param name="parameters">The package parameters.</param>
        /// <param name="tempDirectoryPath">The destination temp directory.</param>
        private static void DownloadArchivePackage(Parameters parameters, string tempDirectoryPath)
        {
            try
            {
                // The layer is created for the local computer named in the parameters, not for
                // this machine, so the package is read from that computer.
                using (var localAccess = new FileAccessLayerFactory().CreateFileAccessLayer(parameters.LocalComputerName))
                {
                    // The target keeps only the file name: a package path ending in b1.pkg maps to
                    // b1.pkg inside the temp directory.
                    var newArchivePath = Path.Combine(tempDirectoryPath, Path.GetFileName(parameters.PackagePath));
                    // If the source does not exist, nothing is copied, but PackagePath is still
                    // repointed. FillUnarchiveParameters then finds no file at the temp path and
                    // reports the package as missing.
                    if (localAccess.FileExists(parameters.PackagePath))
                    {
                        localAccess.FileDownload(parameters.PackagePath, newArchivePath, false);
                    }

                    parameters.PackagePath = newArchivePath;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
