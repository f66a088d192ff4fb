/*
 * Holds the three inputs of a get-task-properties request; the socket command sends them in the
 * order FileRoom, ServerName, TaskName.
 */
using Galdalin.Engagement.Data.Enums;

namespace Galdalin.Engagement.BL.Features.TaskScheduler.Models
{
  public class GetTaskPropertiesCommandModel
  {
    #region Fields

    private string _serverName;
    private FileRoom _fileRoom;
    private string _taskName;
    #endregion //Fields

    #region Properties
    public string ServerName
    {
      get => _serverName;
      set => _serverName = value;
    }

    /// <summary>
    /// Goes on the wire as its integer value.
    /// </summary>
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
