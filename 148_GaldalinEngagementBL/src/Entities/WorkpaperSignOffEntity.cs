/*
 * Wraps one workpaper sign-off row as a read-only entity. The type, date and disabled values come
 * straight from the row. The signing staff member is resolved through the shared context only when
 * SignoffBy is read. The owning workpaper is held so that callers can move from a sign-off back to
 * its workpaper.
 */
using System;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Data.DataModels.WmBin;

namespace Galdalin.Engagement.BL.Entities
{
    public class WorkpaperSignOffEntity : IWorkpaperSignOffEntity
    {
        private readonly DocSignOffDataModel _dataModel;
        private readonly IWorkpaperEntity _workpaper;
        private readonly LazyProperty<IStaffEntity> _staff = new LazyProperty<IStaffEntity>();
        private readonly IContext _context;

        /// <summary>
        /// The data model is only read through the property getters, so a null row fails on first
        /// access rather than here.
        /// </summary>
        public WorkpaperSignOffEntity(IWorkpaperEntity workpaper, DocSignOffDataModel dataModel, IContext context)
        {
            _workpaper = workpaper;
            _dataModel = dataModel;
            _context = context;
        }

        private DocSignOffDataModel DataModel
        {
            get { return _dataModel; }
        }

        public IWorkpaperEntity Workpaper
        {
            get { return _workpaper; }
        }

        public short SignoffTypeId
        {
            get { return DataModel.signofftypeid; }
        }

        public IStaffEntity SignoffBy
        {
            // The signoffby value from the row is passed to the context's GetStaff inside the
            // LazyProperty factory, so construction triggers no staff lookup.
            get { return _staff.Get(() => _context.GetStaff(DataModel.signoffby)); }
        }

        public DateTime SignoffDate
        {
            get { return DataModel.dtsignoff; }
        }

        public bool Disabled
        {
            get { return DataModel.disabled; }
        }

        public DateTime? LastChangedDate
        {
            get { return DataModel.lastchangeddate; }
        }
    }
}
