/*
 * Wraps one workpaper of a binder as an entity whose data and related records load on first use
 * and stay cached. Most properties read from the document row of a single data model. That model
 * is either handed to the constructor or fetched through the query object using the binder's file
 * room and binder ids. The tab, checkout owner, history, notes and signoffs are each cached
 * separately, and Handle clears some or all of those caches so that later reads reload them.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.BL.Requests;
using Galdalin.Engagement.Data.DataModels;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.Binder.Workpaper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Galdalin.Engagement.BL.Entities
{
    public class WorkpaperEntity : LazyEntity<WorkpaperGuid>, IWorkpaperEntity, IComparable
    {
        /// <summary>
        /// Holds the data model: the second constructor fills it up front, otherwise the first read
        /// of DataModel queries for it.
        /// </summary>
        private readonly SemiEagerProperty<WorkpaperDataModels> _dataModel = new SemiEagerProperty<WorkpaperDataModels>();
        
        private readonly LazyProperty<IStaffEntity> _checkedOutBy = new LazyProperty<IStaffEntity>();
        private readonly LazyProperty<ILocalFileRoomEntity> _checkedOutByFileRoom = new LazyProperty<ILocalFileRoomEntity>();
        private readonly IBinderEntity _binder;
        private readonly IContext _context;
        private readonly IWorkpaperEntityQueries _entityQueries;
        private readonly LazyProperty<List<IWorkpaperHistoryEntity>> _history = new LazyProperty<List<IWorkpaperHistoryEntity>>();
        private readonly LazyProperty<List<IWorkpaperNoteEntity>> _notes = new LazyProperty<List<IWorkpaperNoteEntity>>();
        private readonly LazyProperty<List<IWorkpaperSignOffEntity>> _signoffs = new LazyProperty<List<IWorkpaperSignOffEntity>>();
        private readonly LazyProperty<ITabEntity> _tab = new LazyProperty<ITabEntity>();

        public WorkpaperEntity(IBinderEntity binder, WorkpaperGuid workpaperGuid, IWorkpaperEntityQueries entityQueries, IContext context) : base(workpaperGuid)
        {
            _binder = binder;
            _entityQueries = entityQueries;
            _context = context;
        }

        /// <summary>
        /// Takes the workpaper id from the document's DocumentId, then seeds the cache so DataModel
        /// makes no query.
        /// </summary>
        public WorkpaperEntity(IBinderEntity binder, WorkpaperDataModels dataModels, IWorkpaperEntityQueries entityQueries, IContext context) : this(binder, dataModels.Doc.DocumentId, entityQueries, context)
        {
            _dataModel.Initialize(dataModels);
        }

        public WorkpaperDataModels DataModel => _dataModel.Get(() => _entityQueries.GetDataModel(_binder.FileRoom.FileRoomGuid, _binder.BinderGuid, Guid), null);

        public DateTime? ModifiedDate => DataModel.Doc.dtmodified;

        public RollForward RollForward => (RollForward)DataModel.Doc.rollforward;

        public string ReplaceFileWith => DataModel.Doc.ee_rffilepath;

        public WorkpaperGuid WorkpaperGuid => Guid;

        public IBinderEntity Binder => _binder;

        /// <summary>
        /// Picks the first binder tab whose TabGuid equals the document's TableId, or null if none
        /// matches.
        /// </summary>
        public ITabEntity Tab => _tab.Get(() => _binder.Tabs.FirstOrDefault(t => t.TabGuid == DataModel.Doc.TableId), null);
        public string Index => DataModel.Doc.IndexKey;

        public string Name => DataModel.Doc.name;

        public WorkpaperType WorkpaperType => (WorkpaperType)DataModel.Doc.doctype;

        /// <summary>
        /// Builds WorkpaperPath/BinderGuid/WorkpaperGuid and adds the stored extension when
        /// present, e.g. extension "xlsx" gives a file named {guid}.xlsx, while an empty or
        /// whitespace extension leaves the name bare.
        /// </summary>
        public string FilePath => !string.IsNullOrWhiteSpace(DataModel.Doc.ee_fileext) ? System.IO.Path.Combine(Binder.FileRoom.WorkpaperPath, Binder.BinderGuid, $"{WorkpaperGuid}.{DataModel.Doc.ee_fileext}") : System.IO.Path.Combine(Binder.FileRoom.WorkpaperPath, Binder.BinderGuid, WorkpaperGuid);

        public bool IsTrash => DataModel.Doc.deleted;

        /// <summary>
        /// True when the lowest bit of dbflag is set, whatever the other bits are, e.g. dbflag 3
        /// gives true and 2 gives false.
        /// </summary>
        public bool IsEmptiedFromTrash => (DataModel.Doc.dbflag & 1) == 1;

        public bool IsConflict => false;

        /// <summary>
        /// IsConflict is constant false, so this reduces to the two trash checks.
        /// </summary>
        public bool IsInTrashOrConflict => IsTrash || IsEmptiedFromTrash || IsConflict;

        public bool IsLocked => DataModel.Doc.locked;

        /// <summary>
        /// A null freeze value counts as not frozen.
        /// </summary>
        public bool IsFrozen => DataModel.Doc.freeze ?? false;

        public bool IsPublished => DataModel.Doc.TableId == new Guid("D0AFCF63-7D0E-11D2-BAA8-0020AF740601");


        /// <summary>
        /// Derived from CheckedOutByFileRoom, so it is null when no local file room comes back for
        /// the checkout location.
        /// </summary>
        public IStaffEntity CheckedOutBy => _checkedOutBy.Get(() => CheckedOutByFileRoom?.Staff, null);

        public ILocalFileRoomEntity CheckedOutByFileRoom => _checkedOutByFileRoom.Get(() => _context.GetLocalFileRoom(DataModel.Doc.checkoutlocation), null);

        public AlternateWorkpaperGuid AlternateWorkpaperId => DataModel.Doc.TableGuid;

        /// <summary>
        /// Null when the data model has no trial balance.
        /// </summary>
        public TrialBalanceGuid TrialBalanceId => DataModel.TrialBalance != null ? (TrialBalanceGuid)DataModel.TrialBalance.TrialBalanceGuid : null;

        public List<IWorkpaperHistoryEntity> History => _history.Get(() => _entityQueries.GetHistory(this), new List<IWorkpaperHistoryEntity>());

        public List<IWorkpaperNoteEntity> Notes => _notes.Get(() => _entityQueries.GetNotes(this), new List<IWorkpaperNoteEntity>());

        public List<IWorkpaperSignOffEntity> Signoffs => _signoffs.Get(() => _entityQueries.GetSignoffs(this), new List<IWorkpaperSignOffEntity>());
        public void Handle(Object request)
        {
            // Matches on the request's short type name only, not its namespace. Any other type
            // resets every cache, so all properties reload on their next read.
            switch (request.GetType().Name)
            {
                case nameof(Requests.FreezeUnFreezeRequest):
                    Handle(request as FreezeUnFreezeRequest);
                    break;
                case nameof(Features.Binder.Workpaper.UpdateWorkpaperRollForwardSettingsRequest):
                    Handle(request as UpdateWorkpaperRollForwardSettingsRequest);
                    break;
                default:
                    _dataModel.Reset();
                    _checkedOutBy.Reset();
                    _checkedOutByFileRoom.Reset();
                    _tab.Reset();
                    _history.Reset();
                    _notes.Reset();
                    _signoffs.Reset();
                    break;
            }
        }

        private void Handle(FreezeUnFreezeRequest request)
        {
            // Edits the cached document in place instead of reloading, so IsFrozen reflects the
            // request at once. Reading DataModel loads the model first if it is not yet cached.
            DataModel.Doc.freeze = request.Freeze;
        }

        private void Handle(UpdateWorkpaperRollForwardSettingsRequest request)
        {
            // Only history is cleared; RollForward and ReplaceFileWith still read the cached data
            // model.
            _history.Reset();
        }

        public int CompareTo(object obj)
        {
            // Orders by the text ToString gives, using culture-sensitive string comparison, so
            // workpapers sort by index and then by name.
            return ToString().CompareTo(obj.ToString());
        }

        public override string ToString()
        {
            // E.g. index "A1" and name "Cash" give "A1 - Cash"; a null or empty index gives just
            // the name.
            return !string.IsNullOrEmpty(Index) ? $"{Index} - {Name}" : Name;
        }
    }
}
