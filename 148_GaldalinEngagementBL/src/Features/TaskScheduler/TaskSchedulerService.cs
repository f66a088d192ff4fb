/*
 * Carries out task scheduler requests through GaldalinTaskScheduler after checking that the
 * required model fields are set. A new GaldalinTaskScheduler is created on each call, so no state
 * is kept between requests and Dispose has nothing to release.
 */
using Galdalin.CommonLibrary.Task_Scheduler;
using Galdalin.Engagement.BL.Features.TaskScheduler.Models;
using System;

namespace Galdalin.Engagement.BL.Features.TaskScheduler
{
  public class TaskSchedulerService : ITaskSchedulerService
  {
    #region IDisposable Members

    public void Dispose()
    {
      Dispose(true);

      // Take yourself off the FinalizerQueue ...
      GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool ignored)
    {
    }

    #endregion //IDisposable

    #region ITaskScheduler Members
    public void UpdateStartTime(UpdateStartTimeCommandModel model)
    {
      if(string.IsNullOrWhiteSpace(model.TaskName))
      {
        throw new ArgumentException($@"TaskSchedulerService: TaskName cannot be blank.");
      }
      // An unset NewStartTime stays at DateTime.MinValue, which is how a missing value is
      // detected.
      if (model.NewStartTime == DateTime.MinValue)
      {
        throw new ArgumentException($@"TaskSchedulerService: NewStartTime must be set.");
      }

      var taskScheduler = new GaldalinTaskScheduler();
      
      taskScheduler.UpdateTaskStartTime( model.TaskName, "", model.NewStartTime );
    }
    public GaldalinTaskProperties GetTaskProperties(GetTaskPropertiesCommandModel model)
    {
      // ServerName is required here, but only TaskName is passed to the scheduler, and neither
      // method checks FileRoom.
      if (string.IsNullOrWhiteSpace(model.ServerName))
      {
        throw new ArgumentException($@"TaskSchedulerService: ServerName cannot be blank.");
      }
      if (string.IsNullOrWhiteSpace(model.TaskName))
      {
        throw new ArgumentException($@"TaskSchedulerService: TaskName must be set.");
      }

      var taskScheduler = new GaldalinTaskScheduler();

      return taskScheduler.GetTaskProperties(model.TaskName, "");
    }
    #endregion
  }
}
