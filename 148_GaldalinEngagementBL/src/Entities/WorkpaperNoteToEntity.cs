/*
 * Wraps one note-recipient row, which ties a note to a staff member within a binder and file room.
 * The identifiers are read straight from the row, while the staff member is resolved through the
 * context when Staff is first read.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public class WorkpaperNoteToEntity : IWorkpaperNoteToEntity
    {
        private readonly NoteToDataModel _dataModel;
        private readonly LazyProperty<IStaffEntity> _staff = new LazyProperty<IStaffEntity>();
        private readonly IContext _context;

        public WorkpaperNoteToEntity(NoteToDataModel dataModel, IContext context)
        {
            _dataModel = dataModel;
            _context = context;
        }

        private NoteToDataModel DataModel
        {
            get { return _dataModel; }
        }

        public BinderGuid BinderGuid
        {
            get { return DataModel.Bid; }
        }

        public FileRoomGuid FileRoomGuid
        {
            get { return DataModel.LfrGuid; }
        }

        public WorkpaperNoteGuid NoteGuid
        {
            get { return DataModel.docnoteguid; }
        }

        /// <summary>
        /// The staffguid is handed to the context's GetStaff inside the LazyProperty factory, so no
        /// staff lookup happens until this property is read.
        /// </summary>
        public IStaffEntity Staff
        {
            get { return _staff.Get(() => _context.GetStaff(DataModel.staffguid)); }
        }
    }
}
