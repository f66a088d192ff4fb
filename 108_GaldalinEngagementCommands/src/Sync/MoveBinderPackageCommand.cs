/*
 * Creates and receives password-protected binder packages by running the move-binder sync process
 * between the local SQL-backed file room and a package directory on disk. Both entry points fill
 * shared parameters, build a local and a remote data access layer, build sync processes for the
 * knowledge-coach and trial-balance data, and build pattern and event factories. They hand all of
 * these to one Process and run it. Success is read back from the status sink: the package is
 * zipped only when the status equals StatusComplete. Any exception is turned into an error status
 * on the same sink and a false return.
 */
using System;
using System.Data;
using Galdalin.CommonLibrary;
using Galdalin.Engagement.BL.Features.Sync;
using Galdalin.Engagement.BL.Features.Sync.Binder;
using Galdalin.Engagement.BL.Features.Sync.Binder.Package;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.MoveBinder;
using Galdalin.Engagement.BL.Features.Sync.MoveBinder.Events;
using Galdalin.Engagement.BL.Features.Sync.MoveBinder.Package;
using Galdalin.Engagement.BL.Features.Sync.MoveBinder.Package.Patterns;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Infrastructure.Sync.Pattern;
using Galdalin.Engagement.Infrastructure.Guids;
using Parameters = Galdalin.Engagement.BL.Features.Sync.Binder.Package.Parameters;
using Process = Galdalin.Engagement.BL.Features.Sync.MoveBinder.Package.Process;
using EventFactory = Galdalin.Engagement.BL.Features.Sync.MoveBinder.Events.EventFactory;

namespace Galdalin.Engagement.Commands.Sync
{
    public class MoveBinderPackageCommand
    {
        /// <summary>
        /// One password shared by the zip and unzip helpers in this class. If it changes, packages
        /// written with the old value can no longer be opened by them.
        /// </summary>
        private const string PackagePassword = "LongTree";

        /// <summary>
        /// StatusComplete is the only status treated as success; StatusError is what the catch
        /// blocks write into the sink.
        /// </summary>
        private const int StatusComplete = 2;
        private const int StatusError = 4;

        #region InvokeCreateMoveBinderPackage
        /// <summary>
        /// Returns true only if the sink holds StatusComplete after the process runs. In that case
        /// the package file at PackagePath has been rewritten from RemoteBinderPath. On failure it
        /// returns false and leaves an error status.
        /// </summary>
        public static bool InvokeCreateMoveBinderPackage(Parameters parameters, IStatusSink statusSink,
            IOperationQueueContainer operationQueueContainer)
        {
            Localization.SetCulture();

            try
            {
                using (var selfDeletingWorkingDirectory = new SelfDeletingTempDirectory())
                {
                    // The shared defaults are applied first, and then the fields specific to
                    // creating a package are set on top of them.
                    FillPackageParameters(parameters);

                    // True marks this run as a create; the receive path sets it to false.
                    parameters.CreateOrReceive = true;
                    parameters.RemoteFileRoomPath = selfDeletingWorkingDirectory.Path;

                    IFileAccessLayerFactory fileAccessLayerFactory = new FileAccessLayerFactory();
                    IWmAdminDataAccessLayer localAdminDataAccessLayer =
                        new SqlWmAdminDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom, false);
                    IWmAdminDataAccessLayer remoteAdminDataAccessLayer =
                        new PackageWmAdminDataAccessLayer(parameters.RemoteBinderPath);
                    var localFileAccessLayer = fileAccessLayerFactory.CreateFileAccessLayer(parameters.LocalComputerName);
                    IFileAccessLayer remoteFileAccessLayer = new FileAccessLayer();
                    var knowledgeCoachSyncProcess = new Galdalin.KnowledgeCoach.Sync.SyncProcess();
                    var trialBalanceSyncProcess = new Galdalin.TrialBalance.Sync.SyncProcess();

                    // Each sync process reads local data by computer name and file-room flag, and
                    // remote data as XML under RemoteBinderPath. Both are built before they are
                    // passed to the Process.
                    trialBalanceSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
                    trialBalanceSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);
                    knowledgeCoachSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
                    knowledgeCoachSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);

                    // Build the pattern factory
                    var patternFactory = new PatternFactory(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters);

                    // Build the event factory
                    var eventFactory = new EventFactory(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters);
                    // The event factory built above is shared between this wirer and the Process.
                    var eventWirer = new EventWirer(eventFactory);

                    // Build the move binder process
                    using (var move = new Process(localAdminDataAccessLayer, remoteAdminDataAccessLayer, knowledgeCoachSyncProcess, trialBalanceSyncProcess,
                                           localFileAccessLayer, remoteFileAccessLayer,
                                           new Validation(), patternFactory, eventFactory, eventWirer,
                                           operationQueueContainer, statusSink, parameters))
                    {
                        // The remote binder directory is created before Execute so the process has
                        // a folder to write the package contents into.
                        remoteFileAccessLayer.CreateDirectory(parameters.RemoteBinderPath);
                        move.Execute();
                    }

                    // The zip happens inside the using block, before the working directory is
                    // disposed, so the directory contents are still there to pack.
                    if (statusSink.Status == StatusComplete)
                    {
                        ZipPackage(parameters.RemoteBinderPath, parameters.PackagePath);
                    }
                }

                // The status is read again here. If the process finished with any other status, no
                // zip is made and the method returns false.
                return (statusSink.Status == StatusComplete);
            }
            catch (DisplayableException exception)
            {
                // Both catch blocks do the same work: they set the status to StatusError, copy the
                // message, and set progress to 100 with no time remaining. They push the update to
                // the sink and return false, so callers see an error and never an exception.
                statusSink.Status = StatusError;
                statusSink.Description = exception.Message;
                statusSink.PercentComplete = 100;
                statusSink.TimeRemaining = 0;
                statusSink.UpdateStatus();
                return false;
            }
            catch (Exception exception)
            {
                statusSink.Status = StatusError;
                statusSink.Description = exception.Message;
                statusSink.PercentComplete = 100;
                statusSink.TimeRemaining = 0;
                statusSink.UpdateStatus();
                return false;
            }
        }
        #endregion

        #region InvokeReceiveMoveBinderPackage
        /// <summary>
        /// Reads the package header to learn the binder and destination file room, then unpacks the
        /// whole package and runs the process in receive mode. Returns true only when the sink ends
        /// with StatusComplete.
        /// </summary>
        public static bool InvokeReceiveMoveBinderPackage(Parameters parameters, IStatusSink statusSink,
            IOperationQueueContainer operationQueueContainer)
        {
            Localization.SetCulture();

            try
            {
                using (var selfDeletingWorkingDirectory = new SelfDeletingTempDirectory())
                {
                    FillPackageParameters(parameters);
                    // This needs PackagePath to point to an existing file. It fills BinderGuid and
                    // LocalFileRoomGuid from the package, and throws if the file is missing or its
                    // property table is empty.
                    FillReceivePackageParameters(parameters, statusSink);

                    parameters.CreateOrReceive = false;
                    parameters.RemoteFileRoomPath = selfDeletingWorkingDirectory.Path;

                    // The full package is unpacked into RemoteBinderPath before the data access
                    // layers and the process are built, so the remote side reads the received
                    // contents.
                    UnZipPackage(parameters.PackagePath, parameters.RemoteBinderPath);

                    IFileAccessLayerFactory fileAccessLayerFactory = new FileAccessLayerFactory();
                    IWmAdminDataAccessLayer localAdminDataAccessLayer =
                        new SqlWmAdminDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom, false);
                    IWmAdminDataAccessLayer remoteAdminDataAccessLayer =
                        new PackageWmAdminDataAccessLayer(parameters.RemoteBinderPath);
                    var localFileAccessLayer = fileAccessLayerFactory.CreateFileAccessLayer(parameters.LocalComputerName);
                    IFileAccessLayer remoteFileAccessLayer = new FileAccessLayer();
                    var knowledgeCoachSyncProcess = new Galdalin.KnowledgeCoach.Sync.SyncProcess();
                    var trialBalanceSyncProcess = new Galdalin.TrialBalance.Sync.SyncProcess();

                    trialBalanceSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
                    trialBalanceSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);
                    knowledgeCoachSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
                    knowledgeCoachSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);

                    // Build the pattern factory
                    var patternFactory = new PatternFactory(localAdminDataAccessLayer, remoteAdminDataAccessLayer,
                                                            parameters);

                    // Build the event factory
                    var eventFactory = new EventFactory(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters);
                    var eventWirer = new EventWirer(eventFactory);

                    // Build the move binder process
                    using (var move = new Process(localAdminDataAccessLayer, remoteAdminDataAccessLayer, knowledgeCoachSyncProcess, trialBalanceSyncProcess,
                                           localFileAccessLayer, remoteFileAccessLayer,
                                           new Validation(), patternFactory, eventFactory, eventWirer,
                                           operationQueueContainer, statusSink, parameters))
                    {
                        remoteFileAccessLayer.CreateDirectory(parameters.RemoteBinderPath);
                        move.Execute();
                    }

                    // When ReceiveOnly is set, the package file is left as it is. Otherwise it is
                    // rebuilt from RemoteBinderPath after a completed run, which overwrites the
                    // file that was unpacked.
                    if (!parameters.ReceiveOnly)
                    {
                        if ((statusSink.Status == StatusComplete) || (statusSink.Status == StatusComplete))
                        {
                            ZipPackage(parameters.RemoteBinderPath, parameters.PackagePath);
                        }
                    }
                }

                return (statusSink.Status == StatusComplete);
            }
            catch (DisplayableException exception)
            {
                statusSink.Status = StatusError;
                statusSink.Description = exception.Message;
                statusSink.PercentComplete = 100;
                statusSink.TimeRemaining = 0;
                statusSink.UpdateStatus();
                return false;
            }
            catch (Exception exception)
            {
                statusSink.Status = StatusError;
                statusSink.Description = exception.Message;
                statusSink.PercentComplete = 100;
                statusSink.TimeRemaining = 0;
                statusSink.UpdateStatus();
                return false;
            }
        }
        #endregion // InvokeReceiveMoveBinderPackage

        #region FillPackageParameters
        /// <summary>
        /// Sets a fixed remote computer name and selects all workpapers. It clears both explicit
        /// workpaper lists, so neither entry point acts on a set chosen by the caller.
        /// </summary>
        private static void FillPackageParameters(Parameters parameters)
        {
            parameters.RemoteComputerName = "XML";
            parameters.IsAllWorkpapersSelected = true;
            parameters.CheckInWorkpapers.Clear();
            parameters.CheckOutWorkpapers.Clear();
        }
        #endregion // FillPackageParameters

        #region FillReceivePackageParameters
        /// <summary>
        /// Extracts only property.srs from the package into its own temporary directory and reads
        /// the first row of the property table from it. That row gives the binder GUID and the
        /// destination file room GUID.
        /// </summary>
        private static void FillReceivePackageParameters(Parameters parameters, IStatusSink statusSink)
        {
            // Get the source FileRoomGuid that originated the package.
            using (var selfDeletingWorkingDirectory = new SelfDeletingTempDirectory())
            {
                using (IFileAccessLayer fileAccessLayer = new FileAccessLayer())
                {
                    using (var dataAccessLayer = new PackageWmAdminDataAccessLayer(selfDeletingWorkingDirectory.Path))
                    {
                        // A missing package raises a plain Exception with a localized message; the
                        // catch in the calling entry point turns it into an error status.
                        if (!fileAccessLayer.FileExists(parameters.PackagePath))
                        {
                            throw new Exception(Resources.BinderPackageDoesNotExist);
                        }

                        fileAccessLayer.FileUnZip(parameters.PackagePath, "property.srs", selfDeletingWorkingDirectory.Path,
                                                  PackagePassword, false);

                        // The data access layer was opened on the same temporary directory that
                        // property.srs was just unpacked into.
                        DataTable propertyDataTable = dataAccessLayer.GetData("property", null);

                        // Rows[0] throws if the table has no rows, and the Guid casts throw if a
                        // column holds DBNull or another type.
                        parameters.BinderGuid = (BinderGuid)(Guid)propertyDataTable.Rows[0]["binderguid"];
                        parameters.LocalFileRoomGuid = (FileRoomGuid)(Guid)propertyDataTable.Rows[0]["destcfr"];
                        // The binder GUID is also copied to the sink as a string, so status
                        // updates can identify the binder being received.
                        statusSink.BinderGuid = (string)(EntityGuid)parameters.BinderGuid;
                    }
                }
            }
        }
        #endregion // FillReceivePackageParameters

        #region UnZipPackage
        /// <summary>
        /// Extracts every entry ("*") from the password-protected package into directoryPath.
        /// </summary>
        private static void UnZipPackage(string packagePath, string directoryPath)
        {
            using (IFileAccessLayer fileAccessLayer = new FileAccessLayer())
            {
                fileAccessLayer.FileUnZip(packagePath, "*", directoryPath, PackagePassword, true);
            }
        }
        #endregion // UnZipPackage

        #region ZipPackage
        private static void ZipPackage(string directoryPathToZip, string packagePath)
        {
            using (IFileAccessLayer fileAccessLayer = new FileAccessLayer())
            {
                // Any existing package at packagePath is deleted first, so the zip writes a fresh
                // file rather than adding to an old one.
                fileAccessLayer.FileDelete(packagePath);
                fileAccessLayer.DirectoryZip(directoryPathToZip, packagePath, PackagePassword);
            }
        }
        #endregion // ZipPackage
    }
}
