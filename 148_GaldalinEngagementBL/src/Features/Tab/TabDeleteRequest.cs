using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Features.Tab
{
  using System.ComponentModel.DataAnnotations;

  /// <summary>
  ///   Represents a request to the TabDeleteRequestHandler.
  /// </summary>
  public class TabDeleteRequest
  {
    private FileRoomGuid fileRoomGuid;
    private BinderGuid binderGuid;

    private TabGuid tabGuid;

    private string machineName;

    private StaffGuid deletedByGuid;

    /// <summary>
    /// Unlike TabAddRequest there is no LockBinder flag, so this request has no option to skip
    /// locking.
    /// </summary>
    public TabDeleteRequest()
    {
    }

    /// <summary>
    ///   Gets or sets the file room GUID.
    /// </summary>
    /// <value>The file room GUID.</value>
    [Required]
    public FileRoomGuid FileRoomGuid
    {
      get { return fileRoomGuid; }
      set { fileRoomGuid = value; }
    }

    /// <summary>
    ///   Gets or sets the binder GUID.
    /// </summary>
    /// <value>The binder GUID.</value>
    [Required]
    public BinderGuid BinderGuid
    {
      get { return binderGuid; }
      set { binderGuid = value; }
    }

    /// <summary>
    ///   Gets or sets the tab GUID.
    /// </summary>
    /// <value>The tab GUID.</value>
    [Required]
    public TabGuid TabGuid
    {
      get { return tabGuid; }
      set { tabGuid = value; }
    }

    /// <summary>
    ///   Gets or sets the name of the machine.
    /// </summary>
    /// <value>
    ///   The name of the machine to unlock. This value will be locked via machine
    ///   name (rather than GUID) because GUID seemed to be 'overwritten' somewhat randomly and without
    ///   reason -- reusing the existing LockItemController code that requires a machine name.
    /// </value>
    [Required]
    public string MachineName
    {
      get { return machineName; }
      set { machineName = value; }
    }

    /// <summary>
    ///   Gets or sets the deletedByGuid.
    /// </summary>
    /// <value>The deleted by GUID.</value>
    [Required]
    public StaffGuid DeletedByGuid
    {
      get { return deletedByGuid; }
      set { deletedByGuid = value; }
    }
  }
}
