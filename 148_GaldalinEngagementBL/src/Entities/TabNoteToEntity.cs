/*
 * Wraps a tab-note data model for read-only use: the file room, binder and note identifiers come
 * straight from the model's fields, and the staff person is looked up through the context from the
 * model's staff guid only when Staff is read.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Features.Binder.ChangeDescription;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    public class TabNoteToEntity : ITabNoteToEntity
    {
        readonly TabNoteToDataModel _dataModel;
        /// <summary>
        /// Holds the staff entity so that the context lookup is deferred until Staff is first read.
        /// </summary>
        readonly LazyProperty<IStaffEntity> _staff = new LazyProperty<IStaffEntity>();
        readonly IContext _context;

        public TabNoteToEntity(TabNoteToDataModel dataModel, IContext context)
        {
            _dataModel = dataModel;
            _context = context;
        }
        TabNoteToDataModel DataModel
        {
            get { return _dataModel; }
        }
        /// <summary>
        /// Alphanumeric-9
        /// </summary>
        public FileRoomGuid FileRoomGuid
        {
            get { return DataModel.LfrGuid; }
        }
        /// <summary>
        /// GUID
        /// </summary>
        public BinderGuid BinderGuid
        {
            get { return DataModel.Bid; }
        }
        /// <summary>
        /// Alphanumeric-9
        /// </summary>
        public TabNoteGuid NoteGuid
        {
            get { return DataModel.tabnoteguid; }
        }
        /// <summary>
        /// The staff person of the entity in question
        /// </summary>
        public IStaffEntity Staff
        {
            // The factory passes the model's staffguid to the context's GetStaff; null is supplied
            // as the second argument to Get.
            get { return _staff.Get(() => _context.GetStaff(DataModel.staffguid), null); }
        }
    }
}
