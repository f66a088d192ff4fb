/*
 * Declares a disposable task scheduler that changes a task's start time and reads a task's
 * properties, each driven by a command model.
 */
using System;
using Galdalin.CommonLibrary.Task_Scheduler;
using Galdalin.Engagement.BL.Features.TaskScheduler.Models;

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
    public interface ITaskScheduler : IDisposable
    {
        void UpdateStartTime(UpdateStartTimeCommandModel model);
        GaldalinTaskProperties GetTaskProperties(GetTaskPropertiesCommandModel model);
    }
}
