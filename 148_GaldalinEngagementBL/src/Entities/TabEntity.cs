// The tab entity of a binder (ITabEntity and its class): EntityFactory.CreateTab builds it from a TabDataModel with the
// binder, ITabEntityQueries and the context, and the binder, workpaper, organizer and tab handlers read it. Its source
// is not in the tree; it is written after the neighbouring WorkpaperEntity and TabNoteEntity.
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.BL.Features.TabNote;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    /// <summary>A tab (folder) of a binder, with its sub-tabs, workpapers and notes.</summary>
    public interface ITabEntity : IComparable
    {
        TabDataModel DataModel { get; }
        TabGuid TabGuid { get; }
        IBinderEntity Binder { get; }
        ITabEntity ParentTab { get; }
        IStaffEntity CreatedBy { get; }
        string Name { get; }
        string Index { get; }
        bool IsTrash { get; }
        bool IsEmptiedFromTrash { get; }
        List<ITabEntity> Tabs { get; }
        List<IWorkpaperEntity> Workpapers { get; }
        List<ITabNoteEntity> Notes { get; }
        void Handle(object request);
    }

    public class TabEntity : LazyEntity<TabGuid>, ITabEntity
    {
        private readonly SemiEagerProperty<TabDataModel> _dataModel = new SemiEagerProperty<TabDataModel>();
        private readonly LazyProperty<List<ITabNoteEntity>> _notes = new LazyProperty<List<ITabNoteEntity>>();
        private readonly IBinderEntity _binder;
        private readonly ITabEntityQueries _entityQueries;
        private readonly IContext _context;

        public TabEntity(IBinderEntity binder, TabDataModel dataModel, ITabEntityQueries entityQueries, IContext context) : base((TabGuid)dataModel._Tab)
        {
            _binder = binder;
            _entityQueries = entityQueries;
            _context = context;
            _dataModel.Initialize(dataModel);
        }

        public TabDataModel DataModel => _dataModel.Get(() => _entityQueries.GetDataModel(_binder.FileRoom.FileRoomGuid, _binder.BinderGuid, Guid), null);

        public TabGuid TabGuid => Guid;

        public IBinderEntity Binder => _binder;

        /// <summary>Null for a tab at the top of the binder (its ParentTab guid names no tab of the binder).</summary>
        public ITabEntity ParentTab => _binder.Tabs.FirstOrDefault(t => t.TabGuid == DataModel.ParentTab);

        /// <summary>Null when the tab records no creator (076's roll forward then names the caller).</summary>
        public IStaffEntity CreatedBy => DataModel.createdby.HasValue ? _context.GetStaff((StaffGuid)DataModel.createdby.Value) : null;

        public string Name => DataModel.Name;

        public string Index => DataModel.TabIndex;

        public bool IsTrash => DataModel.deleted == true;

        /// <summary>Only the lowest bit of DBFlag is tested, as for workpapers.</summary>
        public bool IsEmptiedFromTrash => (DataModel.DBFlag & 1) == 1;

        public List<ITabEntity> Tabs => _binder.Tabs.Where(t => t.DataModel.ParentTab == (Guid)TabGuid).ToList();

        public List<IWorkpaperEntity> Workpapers => _binder.Workpapers.Where(w => w.DataModel.Doc.TableId == (Guid)TabGuid).ToList();

        public List<ITabNoteEntity> Notes => _notes.Get(() => _entityQueries.GetNotes(this), new List<ITabNoteEntity>());

        /// <summary>A note added to the tab (alone or in bulk) resets its cached notes.</summary>
        public void Handle(object request)
        {
            if (request is TabNoteAddRequest || request is BulkTabNoteAddRequest)
            {
                _notes.Reset();
            }
        }

        public int CompareTo(object obj)
        {
            return string.Compare(Index, (obj as ITabEntity)?.Index, StringComparison.CurrentCulture);
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
