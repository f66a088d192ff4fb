using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Tab;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.CommonLibrary.Infrastructure.Requests;

namespace Galdalin.Engagement.BL.Features.Tab
{
  using System;
  using System.ComponentModel.DataAnnotations;
  using System.Linq;

  /// <summary>
  ///   Represents a request to the TabAddRequestHandler.
  /// </summary>
  public class TabAddRequest
  {
    private FileRoomGuid fileRoomGuid;
    private BinderGuid binderGuid;

    /// <summary>
    /// Optional: null or Guid.Empty adds the tab with no parent and skips all parent checks in
    /// ValidateRequest.
    /// </summary>
    private TabGuid parentTabGuid;
    /// <summary>
    /// Optional: when null, UpdateDatabase generates a new GUID for the tab.
    /// </summary>
    private TabGuid tabGuid;
    private string index;
    private string name;

    private StaffGuid createdByGuid;
    private string machineName;

    private bool lockBinder;

    public TabAddRequest()
    {
      // LockBinder defaults to true, so a request that never sets it takes the binder lock before
      // the tab is stored.
      lockBinder = true;
    }

    /// <summary>
    ///   Gets or sets the fileRoomGuid.
    /// </summary>
    /// <value>The file room GUID.</value>
    [Required]
    public FileRoomGuid FileRoomGuid
    {
      get { return fileRoomGuid; }
      set { fileRoomGuid = value; }
    }

    /// <summary>
    ///   Gets or sets the binderGuid.
    /// </summary>
    /// <value>The binder GUID.</value>
    [Required]
    public BinderGuid BinderGuid
    {
      get { return binderGuid; }
      set { binderGuid = value; }
    }

    /// <summary>
    ///   Gets or sets the parentTabGuid.
    /// </summary>
    /// <value>The parent tab GUID.</value>
    public TabGuid ParentTabGuid
    {
      get { return parentTabGuid; }
      set { parentTabGuid = value; }
    }

    /// <summary>
    ///   Gets or sets the tabGuid.
    /// </summary>
    /// <value>The tab GUID.</value>
    public TabGuid TabGuid
    {
      get { return tabGuid; }
      set { tabGuid = value; }
    }

    /// <summary>
    ///   Gets or sets the index.
    /// </summary>
    /// <value>The index letter.</value>
    [Required(AllowEmptyStrings = true)]
    public string Index
    {
      get { return index; }
      set { index = value; }
    }

    /// <summary>
    ///   Gets or sets the name.
    /// </summary>
    /// <value>The name.</value>
    [Required]
    public string Name
    {
      get { return name; }
      set { name = value; }
    }

    /// <summary>
    ///   Gets or sets the createdByGuid.
    /// </summary>
    /// <value>The created by GUID.</value>
    [Required]
    public StaffGuid CreatedByGuid
    {
      get { return createdByGuid; }
      set { createdByGuid = value; }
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
    /// Not marked Required, so validation never rejects it; false skips the ResourceLock and writes
    /// directly.
    /// </summary>
    public bool LockBinder
    {
      get { return lockBinder; }
      set { lockBinder = value; }
    }
  }

  public class TabAddRequestHandler : IRequestHandler<TabAddRequest>
  {
    private readonly IContext _entityContext;

    /// <summary>
    /// Set by ValidateRequest and read by Handle afterwards, so validation must run before any
    /// binder access.
    /// </summary>
    private IFileRoomEntity FileRoomEntity { get; set; }

    public TabAddRequestHandler(IContext entityContext)
    {
      _entityContext = entityContext;
    }

    public RequestResult Handle(object request)
    {
      if (request == null)
      {
        throw new ArgumentNullException("request");
      }
      // A request of another type becomes null here and is rejected by the typed overload with
      // ArgumentNullException.
      return Handle(request as TabAddRequest);
    }

    /// <summary>
    /// Steps run in a fixed order: validate, lock if requested, write the tab row, then pass the
    /// request to the binder entity. Any failure throws rather than returning a failed result.
    /// </summary>
    public RequestResult Handle(TabAddRequest request)
    {
      if (request == null)
      {
        throw new ArgumentNullException("request");
      }

      ValidateRequest(request);

      if (request.LockBinder)
      {
        using (var locker = new CommonLibrary.ResourceLock())
        {
          var staffName = _entityContext.GetStaff(request.CreatedByGuid).ToString();

          // Both access arguments are ReadWrite; if the lock cannot be taken, the lock's own
          // exception is kept as the inner exception.
          if (
            !locker.LockBinder(request.MachineName, request.FileRoomGuid, request.BinderGuid, staffName,
              CommonLibrary.ResourceLockAccess.ReadWrite, CommonLibrary.ResourceLockAccess.ReadWrite))
          {
            throw new Exception("The binder is locked", locker.LockException);
          }

          // The database write and the binder update both run inside the using block, so the lock
          // is released only after both finish or throw.
          UpdateDatabase(request);
          _entityContext.GetBinder(FileRoomEntity.FileRoomGuid, request.BinderGuid).Handle(request);
          return RequestResult.Successful;
        }
      }
      else
      {
        UpdateDatabase(request);
        _entityContext.GetBinder(FileRoomEntity.FileRoomGuid, request.BinderGuid).Handle(request);
      }
      return RequestResult.Successful;
    }
    
    private void ValidateRequest(TabAddRequest request)
    {
      var results = new System.Collections.Generic.List<ValidationResult>();

      // The final true validates every property attribute, not only Required; all messages are
      // joined one per line.
      if (!Validator.TryValidateObject(request, new ValidationContext(request, null, null), results, true))
      {
        throw new ArgumentException(string.Join(Environment.NewLine, results));
      }

      var localFileRoom = _entityContext.GetLocalFileRoom(request.FileRoomGuid);
      // The local file room is preferred; the central one is looked up only when there is no local
      // match.
      FileRoomEntity = (IFileRoomEntity)localFileRoom ?? _entityContext.GetCentralFileRoom(request.FileRoomGuid);

      if (FileRoomEntity == null)
      {
        throw new Exception("File room does not exist.");
      }

      // The comparison ignores case by upper-casing both names; a null ComputerName would throw
      // here instead of failing the check.
      if (FileRoomEntity.ComputerName.ToUpper() != ((ISqlDataContext)_entityContext.DataContext).SqlComputerName.ToUpper())
      {
        throw new Exception("DataContext computer name must be the same as the fileroom's computername...");
      }

      var binder = _entityContext.GetBinder(FileRoomEntity.FileRoomGuid, request.BinderGuid);
      // The binder is treated as missing when DataModels is null, not when GetBinder returns null.
      if (binder.DataModels == null)
      {
        throw new Exception("Binder does not exist.");
      }

      if (binder.Finalized)
      {
        throw new Exception("You cannot add a tab to a finalized binder.");
      }

      if (request.ParentTabGuid != null && request.ParentTabGuid != Guid.Empty)
      {
        // The Unfiled Workpapers tab can never act as a parent.
        if (request.ParentTabGuid == Constants.UnfiledWorkpapersTab)
        {
          throw new Exception("You cannot add a tab to the Unfiled Workpapers.");
        }

        // The parent must be one of this binder's tabs; a GUID from another binder counts as not
        // found.
        ITabEntity parentTab = binder.Tabs.FirstOrDefault(t => t.TabGuid == request.ParentTabGuid);
        if (parentTab == null)
        {
          throw new Exception("Parent tab not found.");
        }

        if (parentTab.IsTrash)
        {
          throw new Exception("You cannot add a tab underneath a tab in the trash.");
        }
      }
    }

    /// <summary>
    /// Only the data fields are passed on; MachineName and LockBinder matter only for locking.
    /// </summary>
    private void UpdateDatabase(TabAddRequest request)
    {
      var dataRequest = new TabAddDataRequest
      {
        FileRoomGuid = request.FileRoomGuid,
        BinderGuid = request.BinderGuid,
        ParentTabGuid = request.ParentTabGuid,
        TabGuid = request.TabGuid ?? Guid.NewGuid(),
        Index = request.Index,
        Name = request.Name,
        CreatedByGuid = request.CreatedByGuid
      };

      _entityContext.DataContext.RequestSink.Handle(dataRequest);
    }
  }
}
