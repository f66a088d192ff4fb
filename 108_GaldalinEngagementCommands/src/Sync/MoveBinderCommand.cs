/*
 * Moves a binder between two computers described by Parameters. It builds SQL and file access
 * layers for each side, TrialBalance and KnowledgeCoach sync processes, validation, a pattern
 * factory and an event factory. All of these go, with the caller's operation queue and status
 * sink, to the MoveBinder Process. Success is read back from the status sink after Execute rather
 * than from Execute itself. An inner catch reports any setup or execution exception through the
 * status sink, and an outer catch turns anything else, including a failure while reporting, into
 * false.
 */
using System;
using PostSharp.Aspects;
using System.Windows.Forms;
using Galdalin.Engagement.BL.Features.Sync;
using Galdalin.Engagement.BL.Features.Sync.Binder;
using Galdalin.Engagement.BL.Features.Sync.DataAccessLayer;
using Galdalin.Engagement.BL.Features.FileAccess;
using Galdalin.Engagement.BL.Features.Sync.Validation;
using Galdalin.Engagement.BL.Features.Sync.MoveBinder.Patterns;
using Galdalin.Engagement.BL.Features.Sync.MoveBinder.Events;
using Galdalin.Engagement.BL.Features.Sync.Operations;
using Galdalin.Engagement.BL.Features.Sync.Events;
using Galdalin.CommonLibrary.Infrastructure;

namespace Galdalin.Engagement.Commands.Sync
{  
    public class MoveBinderCommand
    {
        /// <summary>
        /// Move Binder operation.
        /// </summary>
        /// <param name="parameters">The parameters of the binder to move.</param>
        /// <param name="statusSink">Control to wire to receive status information.</param>
        /// <returns> 
        /// true if there indicates a successful completion;
        /// false if something bad happened to force an exception or Cancel.
        /// </returns>
        public static Boolean InvokeMoveBinder(Parameters parameters, IStatusSink statusSink, IOperationQueueContainer operationQueueContainer)
        {
            try
            {
                // SetCulture sits outside the inner try, so an exception here skips the
                // status-sink report and goes straight to the outer catch.
                Localization.SetCulture();

                try
                {
                    IFileAccessLayerFactory fileAccessLayerFactory = new FileAccessLayerFactory();
                    IWmAdminDataAccessLayer localDataAccessLayer = new SqlWmAdminDataAccessLayer(parameters.LocalComputerName, false, false);
                    // When both names are equal, one instance serves as both the local and the
                    // remote layer. The == test is ordinal and case-sensitive, so "SRV1" and
                    // "srv1" still produce two separate connections.
                    IWmAdminDataAccessLayer remoteDataAccessLayer = parameters.LocalComputerName == parameters.RemoteComputerName ?
                        localDataAccessLayer :
                        (IWmAdminDataAccessLayer)new SqlWmAdminDataAccessLayer(parameters.RemoteComputerName, parameters.RemoteIsLocalFileRoom, false);
                    // File access layers are created for both names even when they are equal,
                    // unlike the SQL layers above.
                    IFileAccessLayer localFileAccessLayer = fileAccessLayerFactory.CreateFileAccessLayer(parameters.LocalComputerName);
                    IFileAccessLayer remoteFileAccessLayer = fileAccessLayerFactory.CreateFileAccessLayer(parameters.RemoteComputerName);

                    // Connect to TB server
                    TrialBalance.Sync.SyncProcess tbSync = new TrialBalance.Sync.SyncProcess();
                    tbSync.CreateLocalDataAccessLayer(parameters.LocalComputerName, false);
                    tbSync.CreateRemoteDataAccessLayer(parameters.RemoteComputerName, false);

                    // Connect to KC server
                    KnowledgeCoach.Sync.SyncProcess kcSync = new KnowledgeCoach.Sync.SyncProcess();
                    kcSync.CreateLocalDataAccessLayer(parameters.LocalComputerName, false);
                    kcSync.CreateRemoteDataAccessLayer(parameters.RemoteComputerName, false);

                    // Setup validation
                    IValidation validation = new Validation();

                    // Setup pattern factory and create lookups
                    IPatternFactory patternFactory = new PatternFactory(localDataAccessLayer, remoteDataAccessLayer, parameters);

                    // Setup event factory and event wirer
                    BL.Features.Sync.MoveBinder.Events.IEventFactory eventFactory = new BL.Features.Sync.MoveBinder.Events.EventFactory(localDataAccessLayer, remoteDataAccessLayer, parameters);
                    // The same eventFactory instance is given to the wirer here and directly to
                    // the Process below.
                    IEventWirer eventWirer = new EventWirer(eventFactory);
                    // Setup and execute presentation model
                    using (BL.Features.Sync.MoveBinder.Process process =
                        new BL.Features.Sync.MoveBinder.Process(
                            localDataAccessLayer, remoteDataAccessLayer,
                            kcSync, tbSync,
                            localFileAccessLayer, remoteFileAccessLayer,
                            validation,
                            patternFactory,
                            eventFactory,
                            eventWirer,
                            operationQueueContainer,
                            statusSink,
                            parameters))
                    {
                        // Execute runs inside the using block, so the Process is disposed both
                        // after a normal return and when an exception leaves for the catch below.
                        process.Execute();
                        // Execute can return without the work having finished, so only a Finished
                        // status counts as success; any other status left on the sink yields
                        // false.
                        return statusSink.Status == Engagement.BL.Features.Sync.Status.Finished; // Completed successfully?
                    }
                }
                catch (Exception ex)
                {
                    // All four fields are set before UpdateStatus, so the sink is told of a
                    // complete failure state: the exception message, 100 percent complete and zero
                    // time remaining.
                    statusSink.Status = Engagement.BL.Features.Sync.Status.Failure;
                    statusSink.Description = ex.Message;
                    statusSink.PercentComplete = 100;
                    statusSink.TimeRemaining = 0;
                    statusSink.UpdateStatus();
                    return false;
                }
            }
            catch (Exception)
            {
                // Reached if SetCulture throws or if reporting to the sink throws inside the inner
                // catch; the exception is dropped and the sink gets no further update.
                return false;
            }
        }
    }
}
