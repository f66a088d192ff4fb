/*
 * Wraps one workpaper document record and derives workpaper state from that record's fields: type,
 * file path, trash, lock, freeze and publish status. The record comes from one of two places.
 * Built from a guid, it is fetched through IWorkpaperEntityQueries on first access, keyed by the
 * binder's file room guid, the binder guid and this workpaper's guid. Built from
 * WorkpaperDataModels, it is used directly. Preparer and reviewer details are queried separately
 * and lazily. Handle changes the freeze flag on the loaded record.
 */
using System;
using System.Dynamic;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.TrialBalance.BL.Helpers;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.Contracts;
using Galdalin.TrialBalance.Data.DataAccessLayer;
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.BL.EntityLists;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;
using Galdalin.TrialBalance.Infrastructure.Error;
using Galdalin.TrialBalance.Infrastructure.Logging;
using Galdalin.TrialBalance.Infrastructure.Tracing;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class WorkpaperEntity : LazyEntity<WorkpaperGuid>, IWorkpaperEntity, ILazyEntity
    {
        private readonly IBinderEntity _binder;
        /// <summary>
        /// Set up front by the data-model constructor; otherwise filled by the loader in DataModel
        /// on first read.
        /// </summary>
        private readonly SemiEagerProperty<WorkpaperDataModels> _dataModel = new SemiEagerProperty<WorkpaperDataModels>();
        private readonly IWorkpaperEntityQueries _entityQueries;
        private readonly LazyProperty<string> _preparedDate = new LazyProperty<string>();
        private readonly LazyProperty<string> _preparer = new LazyProperty<string>();
        private readonly LazyProperty<string> _reviewDate = new LazyProperty<string>();
        private readonly LazyProperty<string> _reviewer = new LazyProperty<string>();

        public WorkpaperEntity(IBinderEntity binder, WorkpaperGuid workpaperGuid, IWorkpaperEntityQueries entityQueries) : base(workpaperGuid)
        {
            _binder = binder;
            _entityQueries = entityQueries;
        }

        /// <summary>
        /// Reads the guid from dataModels.Doc.DocumentId, so dataModels and its Doc must not be
        /// null here.
        /// </summary>
        public WorkpaperEntity(IBinderEntity binder, WorkpaperDataModels dataModels, IWorkpaperEntityQueries entityQueries) : base((WorkpaperGuid)dataModels.Doc.DocumentId)
        {
            _binder = binder;
            _entityQueries = entityQueries;
            _dataModel.Initialize(dataModels);
        }

        /// <summary>
        /// Every property below that reads DataModel triggers the query on first use when the
        /// instance was created from a guid only.
        /// </summary>
        private WorkpaperDataModels DataModel => _dataModel.Get(() => _entityQueries.GetDataModel(_binder.LocalFileRoom.LocalFileRoomGuid, _binder.BinderGuid, Guid), null);
        public IBinderEntity Binder => _binder;
        public WorkpaperGuid WorkpaperGuid => Guid;
        public BinderGuid BinderGuid => _binder.BinderGuid;
        public string Index => DataModel.Doc.IndexKey;
        public string Name => DataModel.Doc.name;

        public WorkpaperType WorkpaperType
        {
            get
            {
                // Doctype values 22 to 25 are shifted down by 17 onto 5 to 8 before the cast; for
                // example, 23 becomes 6. Any other value is cast unchanged.
                var typeId = DataModel.Doc.doctype;
                if (typeId >= 22 && typeId <= 25)
                {
                    typeId -= 17;
                }
                return (WorkpaperType)typeId;
            }
        }

        public bool IsTrialBalance => WorkpaperTypeHelper.IsTrialBalance(WorkpaperType);

        public bool IsLSReport => WorkpaperTypeHelper.IsLSReport(WorkpaperType);

        public bool IsKTWorkpaper => WorkpaperTypeHelper.IsKTWorkpaper(WorkpaperType);
        public string FilePath
        {
            get
            {
                string path;
                // The context is disposed once the path string is built, so the path is read and
                // used inside the using block.
                using (var ctx = Context.Instance)
                {
                    path = ctx.WmDataContext.WorkpaperPath;
                    // With no extension the result is path\binderGuid\workpaperGuid; with
                    // extension "xls" it becomes path\binderGuid\workpaperGuid.xls. Backslash
                    // separators are fixed.
                    return string.IsNullOrWhiteSpace(DataModel.Doc.ee_fileext)
                        ? string.Format("{0}\\{1}\\{2}", path, BinderGuid, WorkpaperGuid)
                        : string.Format("{0}\\{1}\\{2}.{3}", path, BinderGuid, WorkpaperGuid, DataModel.Doc.ee_fileext);
                }
            }
        }

        /// <summary>
        /// Each of these four passes this entity to its query and gives string.Empty to the lazy
        /// property as its default value.
        /// </summary>
        public string Preparer => _preparer.Get(() => _entityQueries.GetPreparer(this), string.Empty);

        public string PreparedDate => _preparedDate.Get(() => _entityQueries.GetPreparedDate(this), string.Empty);

        public string Reviewer => _reviewer.Get(() => _entityQueries.GetReviewer(this), string.Empty);

        public string ReviewDate => _reviewDate.Get(() => _entityQueries.GetReviewedDate(this), string.Empty);

        public bool IsTrash => DataModel.Doc.deleted;

        /// <summary>
        /// Only the lowest bit of dbflag is tested: for example, dbflag 3 gives true and dbflag 2
        /// gives false.
        /// </summary>
        public bool IsEmptiedFromTrash => (DataModel.Doc.dbflag & 1) == 1;

        /// <summary>
        /// Always false, so IsInTrashOrConflict depends only on IsTrash and IsEmptiedFromTrash.
        /// </summary>
        public bool IsConflict => false;

        public bool IsInTrashOrConflict => IsTrash || IsEmptiedFromTrash || IsConflict;
        public bool IsLocked => DataModel.Doc.locked;

        /// <summary>
        /// Read-only when locked, or when checkoutlocation differs from the record's LfrGuid, even
        /// if it is unlocked.
        /// </summary>
        public bool IsReadOnly => IsLocked || DataModel.Doc.checkoutlocation != DataModel.Doc.LfrGuid;
        /// <summary>
        /// A null freeze value counts as not frozen.
        /// </summary>
        public bool IsFrozen => DataModel.Doc.freeze ?? false;
        /// <summary>
        /// Published only when TabId equals this fixed GUID.
        /// </summary>
        public bool IsPublished => DataModel.Doc.TabId == new System.Guid("D0AFCF63-7D0E-11D2-BAA8-0020AF740601");
        public AlternateWorkpaperGuid AlternateWorkpaperGuid => (AlternateWorkpaperGuid)DataModel.Doc.TrialBalanceGuid;
        /// <summary>
        /// Null when the data model has no TrialBalance record. AlternateWorkpaperGuid above reads
        /// Doc.TrialBalanceGuid instead.
        /// </summary>
        public TrialBalanceGuid TrialBalanceGuid => DataModel.TrialBalance != null ? (TrialBalanceGuid)DataModel.TrialBalance.TrialBalanceGuid : null;

        public void Handle(FreezeUnFreezeRequest request)
        {
            // Writes to the loaded Doc, loading it first if needed, so IsFrozen returns the new
            // value at once.
            DataModel.Doc.freeze = request.Freeze;
        }
    }
}
