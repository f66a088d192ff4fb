/*
 * Presents one conflict copy of a workpaper inside a binder, reading its fields from a
 * ConflictWorkpaperDataModels whose ConflictDoc supplies identity, name, type, flags and file
 * extension. The constructor seeds that model. The DataModel getter gives the semi-eager property
 * a loader keyed by file room, binder and Guid, and every document-based property reads through
 * that getter. Preparer and reviewer details come from the workpaper queries object, which is
 * handed this entity itself. Handle is the only write: it sets the freeze flag that IsFrozen later
 * reads.
 */
using System;
using PostSharp.Aspects;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.CommonLibrary.Utilities;
using Galdalin.TrialBalance.BL.EntityLists;
using Galdalin.TrialBalance.BL.Helpers;
using Galdalin.TrialBalance.BL.Queries;
using Galdalin.TrialBalance.BL.Requests;
using Galdalin.TrialBalance.Data.DataModels;
using Galdalin.TrialBalance.Infrastructure;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.BL.Entities
{
    public class ConflictWorkpaperEntity : LazyEntity<WorkpaperGuid>, IWorkpaperEntity, ILazyEntity
    {
        private readonly IBinderEntity _binder;
        private readonly IConflictWorkpaperEntityQueries _conflictEntityQueries;
        private readonly LazyProperty<string> _preparedDate = new LazyProperty<string>();
        private readonly LazyProperty<string> _preparer = new LazyProperty<string>();
        private readonly LazyProperty<string> _reviewDate = new LazyProperty<string>();
        private readonly LazyProperty<string> _reviewer = new LazyProperty<string>();
        private readonly IWorkpaperEntityQueries _workpaperEntityQueries;
        private readonly SemiEagerProperty<ConflictWorkpaperDataModels> _dataModel = new SemiEagerProperty<ConflictWorkpaperDataModels>();

        /// <summary>
        /// The entity's Guid is the conflict document's NewDocGuid, so dataModels must be non-null
        /// and carry a ConflictDoc; seeding _dataModel here hands the properties the model passed
        /// in.
        /// </summary>
        public ConflictWorkpaperEntity(IBinderEntity binder, ConflictWorkpaperDataModels dataModels, IConflictWorkpaperEntityQueries conflictEntityQueries, IWorkpaperEntityQueries workpaperEntityQueries) : base(dataModels.ConflictDoc.NewDocGuid)
        {
            _binder = binder;
            _conflictEntityQueries = conflictEntityQueries;
            _workpaperEntityQueries = workpaperEntityQueries;

            _dataModel.Initialize(dataModels);
        }

        private ConflictWorkpaperDataModels DataModel
        {
            get
            {
                // The loader looks the model up by the binder's local file room Guid, the binder
                // Guid and this entity's Guid, with null as the fallback passed to Get.
                return _dataModel.Get(() => _conflictEntityQueries.GetDataModel(_binder.LocalFileRoom.LocalFileRoomGuid, _binder.BinderGuid, Guid), null);
            }
        }

        public IBinderEntity Binder
        {
            get { return _binder; }
        }

        public WorkpaperGuid WorkpaperGuid
        {
            get { return DataModel.ConflictDoc.NewDocGuid; }
        }

        public BinderGuid BinderGuid
        {
            get { return _binder.BinderGuid; }
        }

        public string Index
        {
            get { return DataModel.ConflictDoc.IndexKey; }
        }

        public string Name
        {
            get { return DataModel.ConflictDoc.name; }
        }

        public WorkpaperType WorkpaperType
        {
            get
            {
                short doctype = DataModel.ConflictDoc.doctype;

                // Document types 22 through 25 are shifted down by 17 before the cast, so 22
                // becomes 5 and 25 becomes 8; any other value is cast unchanged.
                if (doctype >= 22 && doctype <= 25)
                    doctype -= 17;

                return (WorkpaperType)doctype;
            }
        }

        public bool IsTrialBalance
        {
            get
            {
                return WorkpaperTypeHelper.IsTrialBalance(WorkpaperType);
            }
        }

        public bool IsLSReport
        {
            get
            {
                return WorkpaperTypeHelper.IsLSReport(WorkpaperType);
            }
        }

        public bool IsKTWorkpaper
        {
            get
            {
                return WorkpaperTypeHelper.IsKTWorkpaper(WorkpaperType);
            }
        }

        public string FilePath
        {
            get
            {
                using (IContext context = Context.Instance)
                {
                    string path = context.WmDataContext.WorkpaperPath;

                    // With no extension the result is root\{binder}\{workpaper}; otherwise the
                    // extension is appended, so xls gives root\{binder}\{workpaper}.xls. The
                    // doubled braces emit literal braces around each Guid.
                    string finalPath = String.IsNullOrWhiteSpace(DataModel.ConflictDoc.ee_fileext) ? String.Format(@"{0}\{{{1}}}\{{{2}}}", path, BinderGuid, WorkpaperGuid) :
                        String.Format(@"{0}\{{{1}}}\{{{2}}}.{3}", path, BinderGuid, WorkpaperGuid, DataModel.ConflictDoc.ee_fileext);

                    return finalPath;
                }
            }
        }

        public string Preparer
        {
            // Each preparer and reviewer value hands the query a callback that receives this
            // entity, with string.Empty passed to the lazy property as the default.
            get { return _preparer.Get(() => _workpaperEntityQueries.GetPreparer(this), string.Empty); }
        }

        public string PreparedDate
        {
            get { return _preparedDate.Get(() => _workpaperEntityQueries.GetPreparedDate(this), string.Empty); }
        }

        public string Reviewer
        {
            get { return _reviewer.Get(() => _workpaperEntityQueries.GetReviewer(this), string.Empty); }
        }

        public string ReviewDate
        {
            get { return _reviewDate.Get(() => _workpaperEntityQueries.GetReviewedDate(this), string.Empty); }
        }

        public bool IsTrash
        {
            get { return DataModel.ConflictDoc.deleted; }
        }

        public bool IsConflict
        {
            // Every instance of this type reports a conflict, so IsInTrashOrConflict below is
            // always true whatever the deleted flag holds.
            get { return true; }
        }

        public bool IsInTrashOrConflict
        {
            get { return IsTrash || IsConflict; }
        }

        public bool IsLocked
        {
            get { return DataModel.ConflictDoc.locked; }
        }

        public bool IsReadOnly
        {
            // Read-only when locked, or when the checkout location differs from the document's own
            // local file room Guid.
            get { return IsLocked || DataModel.ConflictDoc.checkoutlocation != DataModel.ConflictDoc.LfrGuid; }
        }

        public bool IsFrozen
        {
            // A null freeze flag counts as not frozen.
            get { return DataModel.ConflictDoc.freeze ?? false; }
        }

        public bool IsEmptiedFromTrash
        {
            get { return DataModel.ConflictDoc.deleted; }
        }

        public bool IsPublished
        {
            get
            {
                Guid nonAdjustingTab = new Guid("D0AFCF63-7D0E-11D2-BAA8-0020AF740601");
                // Published means the document's tab identifier equals this one fixed Guid.
                return DataModel.ConflictDoc.TabIdentifier == nonAdjustingTab;
            }
        }

        public AlternateWorkpaperGuid AlternateWorkpaperGuid
        {
            get
            {
                return DataModel.ConflictDoc.TrialBalanceGuid;
            }
        }

        public TrialBalanceGuid TrialBalanceGuid
        {
            get
            {
                // Only trial-balance workpapers get a real trial balance Guid, which is the
                // workpaper Guid reinterpreted; other types get the value converted from an empty
                // string.
                if (!IsTrialBalance)
                {
                    return string.Empty;
                }
                return (TrialBalanceGuid)(Guid)WorkpaperGuid;
            }
        }

        public void Handle(FreezeUnFreezeRequest request)
        {
            // Only the freeze field on the loaded data model changes here; IsFrozen reads the new
            // value back.
            DataModel.ConflictDoc.freeze = request.Freeze;
        }
    }
}
