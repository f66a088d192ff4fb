/*
 * Wraps one binder workpaper conflict record so it can be used as a workpaper entity. The
 * constructor seeds a semi-eager cache with the given data model, and every property reads through
 * DataModel, whose factory fetches the model again through the queries object. Tab, checked-out
 * staff and checked-out file room are resolved on first use and cached. Handle either sets the
 * freeze flag on the cached model or resets all four caches so that later reads reload. Display
 * text and sort order both come from Index and Name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Entities.Helpers;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.BL.Requests;
using Galdalin.Engagement.Data.DataModels;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
  public class ConflictWorkpaperEntity : LazyEntity<WorkpaperGuid>, IWorkpaperEntity, IComparable
  {
    # region Private Member Variables

    /// <summary>
    /// Seeded by the constructor; Handle's reset path clears it so the next DataModel read goes
    /// through the queries factory.
    /// </summary>
    private readonly SemiEagerProperty<DocConflictDataModel> _dataModel = new SemiEagerProperty<DocConflictDataModel>();
    private readonly IBinderEntity _binder;
    private readonly IConflictWorkpaperEntityQueries _entityQueries;
    private readonly IContext _context;
    private readonly LazyProperty<ITabEntity> _tab = new LazyProperty<ITabEntity>();
    private readonly LazyProperty<IStaffEntity> _checkedOutBy = new LazyProperty<IStaffEntity>();
    private readonly LazyProperty<ILocalFileRoomEntity> _checkedOutByFileRoom = new LazyProperty<ILocalFileRoomEntity>();

    # endregion

    # region Constructors

    /// <summary>
    /// The base entity id comes from dataModel.newdocguid, so dataModel must be non-null; it is
    /// also the model served until a reset.
    /// </summary>
    public ConflictWorkpaperEntity(IBinderEntity binder, DocConflictDataModel dataModel,
      IConflictWorkpaperEntityQueries entityQueries, IContext context) : base(dataModel.newdocguid)
    {
      _binder = binder;
      _entityQueries = entityQueries;
      _context = context;
      _dataModel.Initialize(dataModel);
    }

    # endregion

    #region Implementation of IWorkpaperEntity

    WorkpaperDataModels IWorkpaperEntity.DataModel
    {
      get { return null; }
    }

    private DocConflictDataModel DataModel
    {
      get
      {
        // The reload is keyed by the binder's file room guid, the binder guid and this entity's
        // base Guid.
        return _dataModel.Get(
          () => _entityQueries.GetDataModel(_binder.FileRoom.FileRoomGuid, _binder.BinderGuid, Guid));
      }
    }

    public WorkpaperGuid WorkpaperGuid
    {
      get
      {
        return DataModel.newdocguid;
      }
    }

    public IBinderEntity Binder
    {
      get { return _binder;}
    }

    public ITabEntity Tab
    {
      // Matches binder tabs on the model's tab guid; yields null when no tab of the binder
      // matches.
      get { return _tab.Get(() => _binder.Tabs.FirstOrDefault(t => t.TabGuid == DataModel.tab)); }
    }

    public string Index
    {
      get { return DataModel.indx; }
    }

    public string Name
    {
      get { return DataModel.name; }
    }

    public WorkpaperType WorkpaperType
    {
      get { return (WorkpaperType)DataModel.doctype; }
    }

    public string FilePath
    {
      get
      {
        // With extension "docx" the path is WorkpaperPath, BinderGuid, then "<workpaper
        // guid>.docx"; a blank or whitespace extension leaves the bare guid as file name.
        if (!string.IsNullOrWhiteSpace(DataModel.ee_fileext))
        {
          return Path.Combine(Binder.FileRoom.WorkpaperPath, Binder.BinderGuid, string.Format("{0}.{1}", WorkpaperGuid, DataModel.ee_fileext));
        }

        return Path.Combine(Binder.FileRoom.WorkpaperPath, Binder.BinderGuid, WorkpaperGuid);
      }
    }

    public bool IsTrash
    {
      get { return DataModel.deleted; }
    }

    public bool IsConflict
    {
      // Every instance of this class reports a conflict, so IsInTrashOrConflict is always true.
      get { return true; }
    }

    public bool IsInTrashOrConflict
    {
      get { return IsTrash || IsConflict; }
    }

    public bool IsLocked
    {
      get { return DataModel.locked; }
    }

    public bool IsFrozen
    {
      // A null freeze value reads as not frozen.
      get { return DataModel.freeze ?? false; }
    }

    public bool IsEmptiedFromTrash
    {
      get { return DataModel.deleted; }
    }

    public DateTime? ModifiedDate
    {
      get { return DataModel.dtmodified; }
    }

    public RollForward RollForward
    {
      get { return (RollForward)DataModel.rollforward; }
    }

    public string ReplaceFileWith
    {
      get { return DataModel.ee_rffilepath; }
    }

    public List<IWorkpaperHistoryEntity> History
    {
      // Each read builds a new empty list, so items added to it are not kept.
      get { return new List<IWorkpaperHistoryEntity>(); }
    }

    public List<IWorkpaperNoteEntity> Notes
    {
      get { return new List<IWorkpaperNoteEntity>(); }
    }

    public List<IWorkpaperSignOffEntity> Signoffs
    {
      get { return new List<IWorkpaperSignOffEntity>(); }
    }

    public bool IsPublished
    {
      // Published means the model's tab equals this fixed tab guid.
      get { return DataModel.tab == new Guid("D0AFCF63-7D0E-11D2-BAA8-0020AF740601"); }
    }

    public IStaffEntity CheckedOutBy
    {
      // Staff is taken from the checked-out file room; null when no local file room is resolved.
      get { return _checkedOutBy.Get(() => CheckedOutByFileRoom == null ? null : CheckedOutByFileRoom.Staff); }
    }

    public ILocalFileRoomEntity CheckedOutByFileRoom
    {
      // The context maps the model's checkoutlocation to a local file room.
      get { return _checkedOutByFileRoom.Get(() => _context.GetLocalFileRoom(DataModel.checkoutlocation)); }
    }

    public AlternateWorkpaperGuid AlternateWorkpaperId
    {
      get { return DataModel.ee_tbguid; }
    }

    public TrialBalanceGuid TrialBalanceId
    {
      // Trial balance workpaper types reuse the workpaper guid as the trial balance id; all other
      // types get Guid.Empty.
      get { return WorkpaperTypeHelper.IsTrialBalance(WorkpaperType) ? DataModel.newdocguid : System.Guid.Empty; }
    }
    # endregion

    /// <summary>
    /// Dispatch is by the runtime type name only; any other request clears every cached value so
    /// later reads reload from the queries and context.
    /// </summary>
    public void Handle(object request)
    {
      if (request.GetType().Name == "FreezeUnFreezeRequest")
      {
        Handle(request as FreezeUnFreezeRequest);
      }
		else
		{
		  _dataModel.Reset();
		  _checkedOutBy.Reset();
		  _checkedOutByFileRoom.Reset();
		  _tab.Reset();
		}
    }

    public override string ToString()
    {
      // Index "A1" and Name "Cash" give "A1 - Cash"; a null or empty Index gives just the Name.
      return string.IsNullOrEmpty(Index) ? Name : string.Format("{0} - {1}", Index, Name);
    }

    public int CompareTo(object obj)
    {
      // Compares the display text of both objects, so ordering follows Index first, then Name.
      return ToString().CompareTo(obj.ToString());
    }

    private void Handle(FreezeUnFreezeRequest request)
    {
      // Changes only the cached model in memory; nothing here saves it, and a later reset reloads
      // the model from the queries.
      DataModel.freeze = request.Freeze;
    }
  }
}
