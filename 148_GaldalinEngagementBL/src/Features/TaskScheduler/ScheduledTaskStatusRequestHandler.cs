/*
 * Reads the status of an installed scheduled task on a named server and writes it into the
 * request's Result: the start time as a UTC string and an enabled flag. Handle checks the server
 * name and then runs GetScheduledTaskStatus. That method calls GetSchTaskProperties twice, once
 * for the start time and once for the state. Each of those calls finds the task's name and file
 * room in Constants.ScheduledTasks and opens and disposes its own client from the factory.
 * Failures are logged and rethrown with a numeric prefix at each level.
 */
using Galdalin.CommonLibrary.Task_Scheduler;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.Engagement.BL.Features.TaskScheduler.Enums;
using Galdalin.Engagement.BL.Features.TaskScheduler.Models;
using Galdalin.Foundation.Services;
using System;
using System.Diagnostics;

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
    /// <summary>
    /// Handles the SchedulerCommand.
    /// </summary>
    public class ScheduledTaskStatusRequestHandler
    {
        /// <summary>
        /// Set only in the constructor and used to open a new client for every properties query.
        /// </summary>
        private readonly ITaskSchedulerClientFactory _taskSchedulerClientFactory;

        /// <summary>
        /// The parameterless constructor always uses the concrete TaskSchedulerClientFactory.
        /// </summary>
        public ScheduledTaskStatusRequestHandler()
        {
            _taskSchedulerClientFactory = new TaskSchedulerClientFactory();
        }

        /// <summary>
        /// Validate the given scheduler request and call the provider.
        /// </summary>
        /// <param name="request">The request.</param>
        public void Handle(ScheduledTaskStatusRequest request)
        {
            //Validate
            if (string.IsNullOrEmpty(request.ServerName))
                throw new ArgumentException("Server name cannot be null or empty.", nameof(request.ServerName));
            // Only the server name is checked here. An unmapped ScheduledTaskType throws
            // KeyNotFoundException from the lookup just above the try, so that error is not
            // prefixed.
            GetScheduledTaskStatus(request);
        }

        /// <summary>
        /// Gets the task information.
        /// </summary>
        /// <param name="request">The request.</param>
        public void GetScheduledTaskStatus(ScheduledTaskStatusRequest request)
        {
            //Map request to model
            var scheduledTask = Constants.ScheduledTasks[request.ScheduledTaskType];

            // The timer covers the whole query, including the exception path, because it is
            // disposed when the using block exits.
            using (new FunctionTimer(request.ServerName))
            {
                try
                {
                    //Get the scheduled start time of the task, if it is installed.
                    var schTimeDateTime = GetSchTaskProperties(request.ServerName, request.ScheduledTaskType).StartDateTime;
                    Trace.WriteLine("SchTime: " + schTimeDateTime);
                    // A null StartDateTime is treated as the task being absent, and SchTimeUTC
                    // keeps whatever value it had before.
                    if (schTimeDateTime == null)
                    {
                        Trace.WriteLine("Scheduled task BinMaintainenace is deleted or not installed.");
                    }
                    else
                    {
                        // ToUniversalTime treats an Unspecified kind as local time, and ToString
                        // uses the current culture, so the stored text format depends on the
                        // machine.
                        request.Result.SchTimeUTC = schTimeDateTime.Value.ToUniversalTime().ToString();
                        Trace.WriteLine("SchTimeUTC " + request.Result.SchTimeUTC);
                    }
                    // This second call queries the server again through a fresh client. Every
                    // state other than Disabled counts as enabled.
                    request.Result.bJobEnabled = !(GetSchTaskProperties(request.ServerName, request.ScheduledTaskType).State == State.Disabled);
                    Trace.WriteLine("GetTaskStatus complete");
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    // Only the message is kept, not the inner exception. A failure inside
                    // GetSchTaskProperties reaches the caller as "3 7 <original message>".
                    throw new Exception("3 "+e.Message);
                }
            }
        }

        private GaldalinTaskProperties GetSchTaskProperties(string strServerName, ScheduledTaskType scheduledTaskType)
        {
            using (new FunctionTimer())
            {
                var scheduledTask = Constants.ScheduledTasks[scheduledTaskType];
                GaldalinTaskProperties galdalinTaskProperties;
                try
                {
                    // Each query opens a client for the given server and disposes it before
                    // returning.
                    using (var taskSchedulerClient = _taskSchedulerClientFactory.TaskSchedulerClient(strServerName))
                    {
                        // The installed task is identified by the definition's Name and FileRoom,
                        // not by the enum value.
                        var command = new GetTaskPropertiesCommandModel()
                        {
                            ServerName = strServerName,
                            FileRoom = scheduledTask.FileRoom,
                            TaskName = scheduledTask.Name
                        };
                        galdalinTaskProperties = taskSchedulerClient.GetTaskProperties(command);
                    }
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                    // Prefix "7" marks failures from the properties query, and the caller adds its
                    // own "3" in front.
                    throw new Exception("7 " + e.Message);
                }
                return galdalinTaskProperties;
            }
        }
    }
}
