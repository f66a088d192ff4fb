/*
 * Starts and tracks binder synchronisation runs between a local and a remote computer.
 * InvokeBinderSync builds the admin and file access layers, the KnowledgeCoach and TrialBalance
 * sync processes, and the pattern, event and conflict helpers. It wires them into one Process,
 * registers that Process in the shared ProcessContainer under the binder guid and executes it. The
 * other methods look up that registration to tell whether a run is active, report workpaper
 * progress, reprioritise a workpaper or stop the run. When no process is registered they do
 * nothing, or report 100.
 */
using System;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync;
using Galdalin.Engagement.BL.Features.Sync.Binder;
using Galdalin.Engagement.BL.Features.Sync.Binder.Events;
using Galdalin.Engagement.BL.Features.Sync.Binder.Exceptions;
using Galdalin.Engagement.BL.Features.Sync.Binder.Patterns;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.UI.Features.Sync;
using Galdalin.Engagement.UI.Features.Sync.Binder;
using Galdalin.Engagement.UI.Features.Sync.Explorer.Base.Windows.Base.MainViewProviders;
using Galdalin.CommonLibrary.CommonUI;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.KnowledgeCoach.Sync;
using Galdalin.TrialBalance.Sync;

namespace Galdalin.Engagement.Commands.Sync
{
    public class BinderSyncCommand
    {
        /// <summary>
        /// Returns true when Process.Execute completes and false after any other exception. On
        /// failure the sink is set to Failure, 100 percent and zero time remaining, then refreshed,
        /// and the registration is removed. A SyncRestartException instead removes the registration
        /// and loops, so every layer and process is rebuilt from scratch and executed again.
        /// </summary>
        public static bool InvokeBinderSync(Parameters parameters, IStatusSink statusSink, IOperationQueueContainer operationQueueContainer)
        {
            Galdalin.CommonLibrary.Infrastructure.Localization.SetCulture();
            while (true)
            {
                try
                {
                    FileAccessLayerFactory fileAccessLayerFactory = new FileAccessLayerFactory();

                    IWmAdminDataAccessLayer localAdminDataAccessLayer = new SqlWmAdminDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom, false);

                    IWmAdminDataAccessLayer remoteAdminDataAccessLayer;

                    // A separate remote connection is opened only when the computer name or the
                    // file-room flag differs. If both match, the local instance is reused as the
                    // remote layer, so both sides share one object.
                    if (parameters.LocalComputerName != parameters.RemoteComputerName || parameters.LocalIsLocalFileRoom != parameters.RemoteIsLocalFileRoom)
                        remoteAdminDataAccessLayer = new SqlWmAdminDataAccessLayer(parameters.RemoteComputerName, parameters.RemoteIsLocalFileRoom, false);
                    else
                        remoteAdminDataAccessLayer = localAdminDataAccessLayer;
                    
                    IFileAccessLayer localFileAccessLayer = fileAccessLayerFactory.CreateFileAccessLayer(parameters.LocalComputerName);

                    IFileAccessLayer remoteFileAccessLayer = fileAccessLayerFactory.CreateFileAccessLayer(parameters.RemoteComputerName);

                    Galdalin.KnowledgeCoach.Sync.SyncProcess kcSyncProcess = new Galdalin.KnowledgeCoach.Sync.SyncProcess();

                    Galdalin.TrialBalance.Sync.SyncProcess tbSyncProcess = new Galdalin.TrialBalance.Sync.SyncProcess();

                    // Each sync process creates its own local and remote data access layers from
                    // the same parameters before Process receives it.
                    tbSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);

                    tbSyncProcess.CreateRemoteDataAccessLayer(parameters.RemoteComputerName, parameters.RemoteIsLocalFileRoom);

                    kcSyncProcess.CreateLocalDataAccessLayer(parameters.LocalComputerName, parameters.LocalIsLocalFileRoom);

                    kcSyncProcess.CreateRemoteDataAccessLayer(parameters.RemoteComputerName, parameters.RemoteIsLocalFileRoom);

                    IPatternFactory patternFactory = new PatternFactory(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters);

                    Galdalin.Engagement.BL.Features.Sync.Binder.Events.IEventFactory eventFactory = new Galdalin.Engagement.BL.Features.Sync.Binder.Events.EventFactory(localAdminDataAccessLayer, remoteAdminDataAccessLayer, parameters);

                    // The binder event factory is cast to the sync-level IEventFactory. If it does
                    // not implement that interface, the cast throws InvalidCastException, which
                    // the general handler below reports as a failure.
                    IEventWirer eventWirer = new EventWirer((Galdalin.Engagement.BL.Features.Sync.Events.IEventFactory)eventFactory);

                    IConflictHandler conflictHandler = new ConflictOrchestrator(localAdminDataAccessLayer);

                    Process process = new Process(localAdminDataAccessLayer, remoteAdminDataAccessLayer, kcSyncProcess, tbSyncProcess, localFileAccessLayer, remoteFileAccessLayer, new Validation(), patternFactory, eventFactory, eventWirer, operationQueueContainer, statusSink, conflictHandler, parameters, ProcessContainer.Instance);

                    // Registration happens before Execute, so the query, prioritise and stop
                    // methods can find this run while Execute is still in progress.
                    ProcessContainer.Instance.Add(parameters.BinderGuid, process);

                    process.Execute();

                    return true;
                }
                catch (DisplayableException exception)
                {
                    // The exception is shown to the user only when the run executes in its own
                    // thread; the status sink receives it either way.
                    if (parameters.ExecutedInThread)
                        ExceptionDisplayer.DisplayException(exception);

                    statusSink.Status = Galdalin.Engagement.BL.Features.Sync.Status.Failure;
                    statusSink.Description = exception.Message;
                    statusSink.PercentComplete = 100;
                    statusSink.TimeRemaining = 0;

                    statusSink.UpdateStatus();

                    ProcessContainer.Instance.Remove(parameters.BinderGuid);

                    return false;
                }
                catch (SyncRestartException)
                {
                    // Unregisters the aborted run so the next pass can Add a new Process under the
                    // same binder guid. There is no return here, so the while loop retries.
                    ProcessContainer.Instance.Remove(parameters.BinderGuid);
                }
                catch (Exception exception)
                {
                    statusSink.Status = Galdalin.Engagement.BL.Features.Sync.Status.Failure;
                    statusSink.Description = exception.Message;
                    statusSink.PercentComplete = 100;
                    statusSink.TimeRemaining = 0;

                    statusSink.UpdateStatus();

                    ProcessContainer.Instance.Remove(parameters.BinderGuid);

                    return false;
                }
            }
        }

        /// <summary>
        /// Relies on the registration made in InvokeBinderSync; a null lookup means no run is held
        /// for this binder.
        /// </summary>
        public static bool InvokeIsBinderSyncRunning(BinderGuid binderGuid)
        {
            return ProcessContainer.Instance.Get(binderGuid) != null;
        }

        public static bool InvokeIsAnyBinderSyncRunning()
        {
            return !ProcessContainer.Instance.Empty();
        }

        public static void InvokePrioritizeWorkpaper(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            Process process = ProcessContainer.Instance.Get(binderGuid);

            if (process != null)
                process.PrioritizeWorkpaper(workpaperGuid);
        }

        /// <summary>
        /// Returns 100 when no process is registered for the binder, so an unknown or unregistered
        /// run reads as complete.
        /// </summary>
        public static int InvokeGetWorkpaperProgress(BinderGuid binderGuid, WorkpaperGuid workpaperGuid)
        {
            Process process = ProcessContainer.Instance.Get(binderGuid);

            if (process == null)
                return 100;

            return process.GetWorkpaperProgress(workpaperGuid);
        }

        /// <summary>
        /// Stop is forwarded only to a registered run; an unknown guid does nothing.
        /// </summary>
        public static void InvokeStopBinderSync(BinderGuid binderGuid)
        {
            Process process = ProcessContainer.Instance.Get(binderGuid);

            if (process != null)
                process.Stop();
        }
    }
}
