/*
 * Runs a package-based binder sync in two directions: building a password-protected package from a
 * local binder, and receiving such a package back into the local file room. Both public entry
 * points reset the shared parameters, point the remote side at a temporary directory, wire local
 * SQL and package-file data access layers into a Package.Process, register it in ProcessContainer
 * under the binder guid and execute it. The outcome is read from the status sink, and a successful
 * run zips the working directory to PackagePath. Receiving first reads the binder guid and the
 * workpaper selection from single entries of the package, then extracts it fully. Any exception
 * becomes a Failed status, and the process is removed from the container.
 */
namespace Galdalin.Engagement.Commands.Sync
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using CommonLibrary;
	using CommonLibrary.Attributes;
	using CommonLibrary.CommonUI;
	using CommonLibrary.Infrastructure;
	using CommonLibrary.Infrastructure.Sync.Pattern;
	using Engagement.BL.Features.FileAccess;
	using Engagement.BL.Features.Sync;
	using Engagement.BL.Features.Sync.Binder;
	using Engagement.BL.Features.Sync.Binder.Package.Events;
	using Engagement.BL.Features.Sync.Binder.Package.Patterns;
	using Engagement.BL.Features.Sync.DataAccessLayer;
	using Engagement.BL.Features.Sync.Events;
	using Engagement.BL.Features.Sync.Operations;
	using Engagement.BL.Features.Sync.Validation;
	using Engagement.Infrastructure;
	using Engagement.Infrastructure.Guids;
	using Engagement.UI.Features.Sync.Binder;
	using Package = Engagement.BL.Features.Sync.Binder.Package;
	using EventFactory = Engagement.BL.Features.Sync.Binder.Package.Events.EventFactory;

	[TraceAspect]
	public class BinderPackageSyncCommand
	{
		#region Constants and Fields

		/// <summary>
		/// Used by every zip and unzip call in this class, so a package written by the create path
		/// can be opened by the receive path.
		/// </summary>
		private const string PackagePassword = "MagicRun";

		#endregion

		#region Public Methods and Operators

		/// <summary>
		/// Exports a local binder into a package file. The process writes into RemoteBinderPath
		/// under a temporary directory, and only a Completed status causes that directory to be
		/// zipped to PackagePath, so a Conflict or Failed run leaves any existing file at that path
		/// untouched.
		/// </summary>
		public static void InvokeCreateBinderPackage(Package.Parameters parameters, IStatusSink statusSink, IOperationQueueContainer operationQueueContainer)
		{
			Localization.SetCulture();

			try
			{
				// Go ahead and create the parameters for the binder for the exported package
				using (var temporaryLocation = new SelfDeletingTempDirectory())
				{
					// The parameters object comes from the caller and may carry earlier values, so
					// the remote identity and the check-in and check-out lists are reset first.
					FillPackageParameters(parameters);

					// force the package to receive credentials for the remote (Provider) server
					parameters.CreateOrReceive = true;

					// set the remote location to a unique temp location
					parameters.RemoteFileRoomPath = temporaryLocation.Path;

					// Build the DataAccessLayers needed for syncing
					IFileAccessLayerFactory localFileAccessLayerFactory = new FileAccessLayerFactory();

					// The local side reads the SQL store on LocalComputerName, while the remote
					// side is a package data layer over RemoteBinderPath, which the process fills.
					IWmAdminDataAccessLayer localWmDataAccessLayer = new SqlWmAdminDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom, false);
					IWmAdminDataAccessLayer remoteWmDataAccessLayer = new PackageWmAdminDataAccessLayer(parameters.RemoteBinderPath);

					IFileAccessLayer localFileAccessLayer = localFileAccessLayerFactory.CreateFileAccessLayer(parameters.LocalComputerName);
					IFileAccessLayer remoteFileAccessLayer = new FileAccessLayer();

					var knowledgeCoachSyncProcess = new KnowledgeCoach.Sync.SyncProcess();
					var trialBalanceSyncProcess = new TrialBalance.Sync.SyncProcess();

					// Both sub-sync processes must have their local and XML remote layers created
					// before they are handed to the Process below.
					trialBalanceSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
					trialBalanceSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);

					knowledgeCoachSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
					knowledgeCoachSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);

					IPatternFactory patternFactory = new PatternFactory(localWmDataAccessLayer, remoteWmDataAccessLayer, parameters);

					Package.Events.IEventFactory eventFactory = new EventFactory(localWmDataAccessLayer, remoteWmDataAccessLayer, parameters);

					var eventWirer = new EventWirer(eventFactory);

					var validation = new Validation();
					IConflictHandler conflictHandler = new ConflictOrchestrator(localWmDataAccessLayer);

					Package.Process binderProcess = new Package.Process(
						localWmDataAccessLayer,
						remoteWmDataAccessLayer,
						knowledgeCoachSyncProcess,
						trialBalanceSyncProcess,
						localFileAccessLayer,
						remoteFileAccessLayer,
						validation,
						patternFactory,
						eventFactory,
						eventWirer,
						operationQueueContainer,
						statusSink,
						conflictHandler,
						parameters,
						ProcessContainer.Instance);

					// Registered before Execute and also passed into the process; the catch blocks
					// remove this entry when the run throws.
					ProcessContainer.Instance.Add(parameters.BinderGuid, binderProcess);

					// The package data layer and the process work inside this directory, so it
					// must exist before Execute.
					remoteFileAccessLayer.CreateDirectory(parameters.RemoteBinderPath);
					binderProcess.Execute();

					// if the package is successful, dismantle the file and zip it up
					if (statusSink.Status == StatusType.Completed)
					{
						// Runs inside the using block, before the temporary directory is disposed.
						ZipPackage(parameters.RemoteBinderPath, parameters.PackagePath);
					}
				}
			}
			catch (DisplayableException ex)
			{
				// Setting 100 percent and zero time remaining puts the sink into a finished state,
				// not a stalled one.
				statusSink.Status = StatusType.Failed;
				statusSink.Description = ex.Message;
				statusSink.PercentComplete = 100;
				statusSink.TimeRemaining = 0;
				statusSink.UpdateStatus();

				ProcessContainer.Instance.Remove(parameters.BinderGuid);
			}
			catch (Exception ex)
			{
				statusSink.Status = StatusType.Failed;
				statusSink.Description = ex.Message;
				statusSink.PercentComplete = 100;
				statusSink.TimeRemaining = 0;
				statusSink.UpdateStatus();

				ProcessContainer.Instance.Remove(parameters.BinderGuid);
			}
		}

		/// <summary>
		/// Imports a package. It reads the header entries, extracts everything into
		/// RemoteBinderPath, runs the process, and then rezips the result for the return trip
		/// unless ReceiveOnly or SampleBinderPackage is set. A Conflict status is also zipped back.
		/// </summary>
		public static void InvokeReceiveBinderPackage(Package.Parameters parameters, IStatusSink statusSink, IOperationQueueContainer operationQueueContainer)
		{
			Localization.SetCulture();

			try
			{
				// Go ahead and create the parameters for the binder for the exported package
				using (var temporaryLocation = new SelfDeletingTempDirectory())
				{
					FillPackageParameters(parameters);

					// Sets BinderGuid, which the registration below and the status sink depend on;
					// a missing package file throws here, before anything is extracted.
					FillReceivePackageParameters(parameters, statusSink);

					// force the package to send credentials for the remote (Provider) server
					parameters.CreateOrReceive = false;

					// set the remote location to a unique temp location
					parameters.RemoteFileRoomPath = temporaryLocation.Path;

					// Extracts every entry of the package, so the remote data layers created next
					// see the full binder contents.
					UnZipPackage(parameters.PackagePath, parameters.RemoteBinderPath);

					// Build the DataAccessLayers needed for syncing
					IFileAccessLayerFactory localFileAccessLayerFactory = new FileAccessLayerFactory();

					IWmAdminDataAccessLayer localWmDataAccessLayer = new SqlWmAdminDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom, false);
					IWmAdminDataAccessLayer remoteWmDataAccessLayer = new PackageWmAdminDataAccessLayer(parameters.RemoteBinderPath);

					IFileAccessLayer localFileAccessLayer = localFileAccessLayerFactory.CreateFileAccessLayer(parameters.LocalComputerName);
					IFileAccessLayer remoteFileAccessLayer = new FileAccessLayer();

					var knowledgeCoachSyncProcess = new KnowledgeCoach.Sync.SyncProcess();
					var trialBalanceSyncProcess = new TrialBalance.Sync.SyncProcess();

					trialBalanceSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
					trialBalanceSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);
					knowledgeCoachSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);
					knowledgeCoachSyncProcess.CreateRemoteDataAccessLayerXml(parameters.RemoteBinderPath);

					IPatternFactory patternFactory = new PatternFactory(localWmDataAccessLayer, remoteWmDataAccessLayer, parameters);

					Package.Events.IEventFactory eventFactory = new EventFactory(localWmDataAccessLayer, remoteWmDataAccessLayer, parameters);

					var eventWirer = new EventWirer(eventFactory);

					var validation = new Validation();
					IConflictHandler conflictHandler = new ConflictOrchestrator(localWmDataAccessLayer);

					Package.Process binderProcess = new Package.Process(
						localWmDataAccessLayer,
						remoteWmDataAccessLayer,
						knowledgeCoachSyncProcess,
						trialBalanceSyncProcess,
						localFileAccessLayer,
						remoteFileAccessLayer,
						validation,
						patternFactory,
						eventFactory,
						eventWirer,
						operationQueueContainer,
						statusSink,
						conflictHandler,
						parameters,
						ProcessContainer.Instance);

					ProcessContainer.Instance.Add(parameters.BinderGuid, binderProcess);

					remoteFileAccessLayer.CreateDirectory(parameters.RemoteBinderPath);
					binderProcess.Execute();

					// if the package is successful, dismantle the file and zip it up
					if (!parameters.ReceiveOnly && !parameters.SampleBinderPackage)
					{
						// if the binder has conflicts
						if (statusSink.Status == StatusType.Completed || statusSink.Status == StatusType.Conflict)
						{
							// Overwrites the received package in place, because ZipPackage deletes
							// the old file before zipping.
							ZipPackage(parameters.RemoteBinderPath, parameters.PackagePath);
						}
					}
				}
			}
			catch (DisplayableException ex)
			{
				// Only this catch also shows the error to the user, on top of reporting it through
				// the sink.
				ExceptionDisplayer.DisplayException(ex);

				statusSink.Status = StatusType.Failed;
				statusSink.Description = ex.Message;
				statusSink.PercentComplete = 100;
				statusSink.TimeRemaining = 0;
				statusSink.UpdateStatus();

				ProcessContainer.Instance.Remove(parameters.BinderGuid);
			}
			catch (Exception ex)
			{
				statusSink.Status = StatusType.Failed;
				statusSink.Description = ex.Message;
				statusSink.PercentComplete = 100;
				statusSink.TimeRemaining = 0;
				statusSink.UpdateStatus();

				ProcessContainer.Instance.Remove(parameters.BinderGuid);
			}
		}

		#endregion

		#region Methods

		private static void FillPackageParameters(Package.Parameters parameters)
		{
			// Package runs have no remote server or file room, so the remote computer name is a
			// fixed literal and the remote file room guid is empty.
			parameters.RemoteComputerName = "XML";
			parameters.RemoteFileRoomGuid = (FileRoomGuid)Guid.Empty;
			parameters.CheckInWorkpapers.Clear();
			parameters.CheckOutWorkpapers.Clear();
		}

		/// <summary>
		/// Reads only the property.srs entry into its own temporary directory and takes its values
		/// from the first row of the property table. An empty table makes Rows[0] throw, which the
		/// caller's generic catch reports as Failed.
		/// </summary>
		private static void FillReceivePackageParameters(Package.Parameters parameters, IStatusSink statusSink)
		{
			using (var localFileAccessLayerTemp = new SelfDeletingTempDirectory())
			{
				using (IFileAccessLayer localFileAccessLayer = new FileAccessLayer())
				{
					using (var remoteWmDataAccessLayerTemp = new PackageWmAdminDataAccessLayer(localFileAccessLayerTemp.Path))
					{
						// Check that the package exists
						if (!localFileAccessLayer.FileExists(parameters.PackagePath))
						{
							throw new Exception(Resources.BinderPackageDoesNotExist);
						}

						localFileAccessLayer.FileUnZip(parameters.PackagePath, "property.srs", localFileAccessLayerTemp.Path, PackagePassword, false);

						var dtBinder = remoteWmDataAccessLayerTemp.GetData("property");

						parameters.BinderGuid = (BinderGuid)(Guid)dtBinder.Rows[0]["binderguid"];
						statusSink.BinderGuid = (string)(EntityGuid)parameters.BinderGuid;
						// Only a value of exactly 1 means all workpapers; any other value switches
						// to the explicit list read from wp.srs.
						parameters.IsAllWorkpapersSelected = (int)dtBinder.Rows[0]["selected_all"] == 1;
						FillReceivePackageParameters_SelectedWorkpapers(parameters, localFileAccessLayer, localFileAccessLayerTemp.Path);
					}
				}
			}
		}

		/// <summary>
		/// Builds SelectedWorkpapers from the package's Doc table. If any of those rows has docType
		/// 2000 and the binder already exists locally, every local docType 2000 workpaper of that
		/// binder is added as well. In every other case the package list stands alone.
		/// </summary>
		private static void FillReceivePackageParameters_SelectedWorkpapers(Package.Parameters parameters, IFileAccessLayer fileAccessLayer, string tempDirectory)
		{
			if (!parameters.IsAllWorkpapersSelected)
			{
				using (var packageWmBinDataAccessLayer = new PackageWmBinDataAccessLayer(tempDirectory))
				{
					fileAccessLayer.FileUnZip(parameters.PackagePath, "wp.srs", tempDirectory, PackagePassword, false);

					var dtWorkpapers = packageWmBinDataAccessLayer.GetData("Doc");

					parameters.SelectedWorkpapers = dtWorkpapers.Rows.OfType<DataRow>().Select(dr => (WorkpaperGuid)(Guid)dr["did"]).ToList();

					// When no package row has docType 2000, the list read from the package is
					// final and the local database is not opened.
					if (dtWorkpapers.Rows.OfType<DataRow>().All(dr => (short)dr["docType"] != 2000))
					{
						return;
					}
				}

				using (IWmAdminDataAccessLayer localWmDataAccessLayer = new SqlWmAdminDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom, false))
				{
					localWmDataAccessLayer.Connect();

					// If the binder is not in the local file room, or no bin layer is found for
					// it, the package list is kept unchanged.
					if (localWmDataAccessLayer.GetBinder(parameters.BinderGuid, parameters.LocalFileRoomGuid) == null)
					{
						return;
					}

					using (var localWmBinDataAccessLayer = localWmDataAccessLayer.GetBinDataAccessLayer(parameters.LocalFileRoomGuid, parameters.BinderGuid))
					{
						if (localWmBinDataAccessLayer == null)
						{
							return;
						}

						localWmBinDataAccessLayer.Connect();

						// Limits the Doc query to the current local file room, this binder and
						// docType 2000.
						var subsetPattern = new SubsetPattern();
						subsetPattern.AddColumnValue("lfrguid", (Guid)(EntityGuid)parameters.LocalFileRoomGuid);
						subsetPattern.AddColumnValue("bid", (Guid)(EntityGuid)parameters.BinderGuid);
						subsetPattern.AddColumnValue("doctype", (short)2000);

						var dtAllWorkpapers = localWmBinDataAccessLayer.GetData("Doc", subsetPattern);

						parameters.SelectedWorkpapers.AddRange(dtAllWorkpapers.Rows.OfType<DataRow>().Select(dr => (WorkpaperGuid)(Guid)dr["did"]));
						// Removes repeats between the two sources: package rows A and B plus local
						// rows B and C give A, B, B, C, which becomes A, B, C.
						parameters.SelectedWorkpapers = parameters.SelectedWorkpapers.Distinct().ToList();
					}
				}
			}
		}

		private static void UnZipPackage(string packagePath, string directoryPath)
		{
			using (IFileAccessLayer packageFileAccessLayer = new FileAccessLayer())
			{
				// The "*" pattern extracts every entry into directoryPath, unlike the single-entry
				// reads above.
				packageFileAccessLayer.FileUnZip(packagePath, "*", directoryPath, PackagePassword, true);
			}
		}

		private static void ZipPackage(string directoryPathToZip, string packagePath)
		{
			using (IFileAccessLayer packageFileAccessLayer = new FileAccessLayer())
			{
				// The old package is deleted first, so the zip does not start from an existing
				// file.
				packageFileAccessLayer.FileDelete(packagePath);
				packageFileAccessLayer.DirectoryZip(directoryPathToZip, packagePath, PackagePassword);
			}
		}

		#endregion
	}
}
