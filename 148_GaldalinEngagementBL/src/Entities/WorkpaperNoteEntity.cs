/*
 * Wraps one workpaper note row as a read-only entity: plain fields are passed straight through
 * from the data model, while staff, recipients and reply links are looked up only when their
 * properties are read. Staff come from the shared context, recipients from the note queries, and
 * reply links by searching the notes of the owning workpaper. Each lookup is passed as a factory
 * to its own LazyProperty, so building the entity costs no lookups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure;
using Galdalin.Engagement.BL.Entities.Queries;
using Galdalin.Engagement.Data.DataModels.WmBin;
using Galdalin.Engagement.Infrastructure.Guids;

namespace Galdalin.Engagement.BL.Entities
{
    /// <summary>
    /// The entity's Guid, and so NoteGuid, comes from the note row's docnoteguid.
    /// </summary>
    public class WorkpaperNoteEntity : LazyEntity<WorkpaperNoteGuid>, IWorkpaperNoteEntity
    {
        private readonly IWorkpaperEntity _workpaper;
        private readonly DocNoteDataModel _dataModel;
        private readonly LazyProperty<IStaffEntity> _createdBy;
        private readonly LazyProperty<IStaffEntity> _clearedBy;
        private readonly LazyProperty<IWorkpaperNoteEntity> _responseTo;
        private readonly LazyProperty<List<IWorkpaperNoteEntity>> _responses;
        private readonly LazyProperty<List<IStaffEntity>> _notesTo;
        private readonly IContext _context;
        private readonly IWorkpaperNoteEntityQueries _queries;

        /// <summary>
        /// The dataModel argument is dereferenced in the base call, so it must not be null. The
        /// workpaper is kept so that ResponseTo and Responses can search its other notes.
        /// </summary>
        public WorkpaperNoteEntity(IWorkpaperEntity workpaper, DocNoteDataModel dataModel, IWorkpaperNoteEntityQueries queries, IContext context) : base(dataModel.docnoteguid)
        {
            _workpaper = workpaper;
            _dataModel = dataModel;
            _context = context;
            _queries = queries;
            // Each related property gets its own LazyProperty, so resolving one never triggers
            // another's lookup.
            _createdBy = new LazyProperty<IStaffEntity>();
            _clearedBy = new LazyProperty<IStaffEntity>();
            _responseTo = new LazyProperty<IWorkpaperNoteEntity>();
            _responses = new LazyProperty<List<IWorkpaperNoteEntity>>();
            _notesTo = new LazyProperty<List<IStaffEntity>>();
        }

        private DocNoteDataModel DataModel
        {
            get { return _dataModel; }
        }

        public WorkpaperNoteGuid NoteGuid
        {
            get { return Guid; }
        }

        public IWorkpaperEntity Workpaper
        {
            get { return _workpaper; }
        }

        public WorkpaperNoteGuid ResponseToNoteGuid
        {
            get { return DataModel.response; }
        }

        public short NoteTypeId
        {
            get { return DataModel.docnotetypeid; }
        }

        public string Subject
        {
            get { return DataModel.subject; }
        }

        public string Note
        {
            get { return DataModel.note; }
        }

        public DateTime CreatedDate
        {
            get { return DataModel.dtcreated; }
        }

        public IStaffEntity CreatedBy
        {
            get { return _createdBy.Get(() => _context.GetStaff(DataModel.createdby)); }
        }

        public List<IStaffEntity> To
        {
            get 
            {
                // Recipient rows whose staff cannot be resolved are dropped here, so To may hold
                // fewer entries than the stored recipient rows.
                return _notesTo.Get(() => _queries.GetNotesTo(this).Select(s => s.Staff).Where(s => s != null).ToList());
            }
        }

        public bool ToAll
        {
            // True when To is empty. Because unresolved recipients are filtered out, a note whose
            // recipients all fail to resolve also reads as sent to everyone.
            get { return !To.Any(); }
        }

        public DateTime? ClearedDate
        {
            // The cleared date is reported only when the clearing staff member resolves. If
            // ClearedBy is null the result is null even if dtcleared holds a value.
            get { return ClearedBy == null ? (DateTime?) null : DataModel.dtcleared; }
        }

        public IStaffEntity ClearedBy
        {
            get { return _clearedBy.Get(() => _context.GetStaff(DataModel.clearedby)); }
        }

        public bool Deleted
        {
            // Only the lowest bit of dbflag marks deletion: dbflag 3 gives 3 & 1 = 1, so the note
            // is deleted, while dbflag 2 gives 0, so it is not.
            get { return (DataModel.dbflag & 1) == 1; }
        }

        public double? Version
        {
            get { return DataModel.version; }
        }

        public short DbFlag
        {
            get { return DataModel.dbflag; }
        }

        public Guid? LocationId
        {
            get { return DataModel.location; }
        }

        public DateTime? LastChangedDate
        {
            get { return DataModel.lastchangeddate; }
        }

        public IWorkpaperNoteEntity ResponseTo
        {
            // Finds the parent among the workpaper's notes by guid. FirstOrDefault yields null
            // when no note there matches, such as for a top-level note.
            get { return _responseTo.Get(() => _workpaper.Notes.FirstOrDefault(n => n.NoteGuid == ResponseToNoteGuid)); }
        }

        public List<IWorkpaperNoteEntity> Responses
        {
            // Replies are the workpaper's notes whose ResponseToNoteGuid equals this note's guid.
            // The list is empty when nothing replies.
            get { return _responses.Get(() => _workpaper.Notes.Where(n => n.ResponseToNoteGuid == NoteGuid).ToList()); }
        }
    }
}
