/*
 * Holds the inputs of an update-start-time request, filled in by the caller and read both by the
 * socket command that sends it and by the service that applies it.
 */
using Galdalin.Engagement.Data.Enums;
using System;

namespace Galdalin.Engagement.BL.Features.TaskScheduler.Models
{
  public class UpdateStartTimeCommandModel
  {
    #region Fields
    private DateTime _newStartTime;
    private string _serverName;
    private FileRoom _fileRoom;
    private string _taskName;
    #endregion

    #region Properties
    /// <summary>
    /// Left at default(DateTime) it equals DateTime.MinValue, which TaskSchedulerService rejects.
    /// </summary>
    public DateTime NewStartTime
    {
      get => _newStartTime;
      set => _newStartTime = value;
    }
    public string ServerName
    {
      get => _serverName;
      set => _serverName = value;
    }
    
    public FileRoom FileRoom
    {
      get => _fileRoom;
      set => _fileRoom = value;
    }
    public string TaskName
    {
      get => _taskName;
      set => _taskName = value;
    }
    #endregion
  }

}
