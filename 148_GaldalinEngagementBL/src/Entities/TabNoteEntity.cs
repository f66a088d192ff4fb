/*
 * Wraps a tab note data record as a read-only entity keyed by the note's guid, casting raw record
 * fields into typed guids or passing them through unchanged. The creator and clearer staff are not
 * read from the record directly; each comes from its own lazy holder, whose factory asks the
 * context for the staff entity.
 */
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;
using System;

namespace Galdalin.Engagement.BL.Entities
{
    public class TabNoteEntity : LazyEntity<TabNoteGuid>, ITabNoteEntity
    {
        private readonly TabNoteDataModel _dataModel;
        private readonly LazyProperty<IStaffEntity> _staff = new LazyProperty<IStaffEntity>();
        private readonly LazyProperty<IStaffEntity> _clearedByStaff = new LazyProperty<IStaffEntity>();
        private readonly IContext _context;

        /// <summary>
        /// The base identity and NoteGuid both read tabnoteguid, so the entity key always matches
        /// NoteGuid.
        /// </summary>
        public TabNoteEntity(TabNoteDataModel dataModel, IContext context) : base((TabNoteGuid)dataModel.tabnoteguid)
        {
            _dataModel = dataModel;
            _context = context;
        }

        private TabNoteDataModel DataModel => _dataModel;

        public TabNoteGuid NoteGuid => (TabNoteGuid)DataModel.tabnoteguid;

        public BinderGuid BinderGuid => (BinderGuid)DataModel.Bid;

        public FileRoomGuid FileRoomGuid => (FileRoomGuid)DataModel.LfrGuid;

        public TabGuid TabGuid => (TabGuid)DataModel.Tab;

        public TabNoteGuid ResponseToNoteGuid => (TabNoteGuid)DataModel.response;

        public short TabNoteTypeId => DataModel.tabnotetypeid;

        public string Subject => DataModel.subject;

        public string Note => DataModel.note;

        public DateTime CreatedDate => DataModel.dtcreated;

        public IStaffEntity CreatedBy
        {
            // The factory casts createdby to a StaffGuid and calls the context only when the
            // holder runs it.
            get { return _staff.Get(() => _context.GetStaff((StaffGuid)DataModel.createdby)); }
        }

        public Nullable<DateTime> ClearedDate => DataModel.dtcleared;


        public IStaffEntity ClearedBy
        {
            // A separate holder from CreatedBy keeps the clearer lookup apart from the creator
            // lookup.
            get { return _clearedByStaff.Get(() => _context.GetStaff((StaffGuid)DataModel.clearedby)); }
        }

        public Nullable<double> Version => DataModel.version;

        public short DbFlag => DataModel.dbflag;

        public Guid? LocationId => DataModel.location;

        public Nullable<DateTime> LastChangedDate => DataModel.lastchangeddate;
    }
}
