/*
 * Handles a bulk request to add workpaper notes. It checks each note's file room and binder, then
 * maps all notes into one data-layer request sent through the data context's request sink. The
 * object overload casts and forwards to the typed overload; a request of any other type becomes
 * null and is rejected there. Validation finishes for every note before anything is written, so
 * one bad note stops the whole batch. The context's cached binders are cleared on every successful
 * call, even when no notes were given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Workpaper;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.Services.Attributes;
using Galdalin.Engagement.Services.Contexts;
using Galdalin.Engagement.Services.EntityCache;

namespace Galdalin.Engagement.BL.Features.WorkpaperNotes
{
    public class BulkWorkpaperNotesAddRequest
    {
        public List<WorkpaperNotesAddRequest> WorkpaperNotesDataList { get; set; }
    }
    public class BulkWorkpaperNotesAddRequestHandler : IRequestHandler<BulkWorkpaperNotesAddRequest>
    {
        private readonly IContext _entityContext;
        /// <summary>
        /// Holds the file room of the note validated last; it is reassigned for each note and read
        /// only during validation.
        /// </summary>
        private IFileRoomEntity FileRoomEntity { get; set; }

        public BulkWorkpaperNotesAddRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException("request");
            }

            return Handle(request as BulkWorkpaperNotesAddRequest);
        }

        public RequestResult Handle(BulkWorkpaperNotesAddRequest requestNotes)
        {
            if (requestNotes == null)
            {
                throw new ArgumentNullException("requestNotes");
            }

            // A null or empty list skips validation and writing but still returns success.
            if (requestNotes.WorkpaperNotesDataList != null && requestNotes.WorkpaperNotesDataList.Any())
            {
                this.ValidateRequest(requestNotes);

                this.UpdateDatabase(requestNotes.WorkpaperNotesDataList
                    .ToList());
            }
            _entityContext.ClearCachedBinders();
            return RequestResult.Success;
        }

        private void ValidateRequest(BulkWorkpaperNotesAddRequest request)
        {
            var validationResults = new List<ValidationResult>();
            // TryValidateObject checks attributes on the bulk request's own properties; it does
            // not descend into the notes inside the list.
            if (!Validator.TryValidateObject(request, new ValidationContext(request), validationResults, true))
            {
                throw new ArgumentException(string.Join("\r\n", validationResults));
            }

            foreach (var note in request.WorkpaperNotesDataList)
            {
                // Retrieve File Room, or load it
                FileRoomEntity = (IFileRoomEntity)_entityContext.GetLocalFileRoom(note.FileRoomGuid) ?? _entityContext.GetCentralFileRoom(note.FileRoomGuid);

                if (FileRoomEntity == null)
                {
                    throw new Exception("File room does not exist.");
                }

                // Both names are uppercased, so "srv1" and "SRV1" match; the file room must be on
                // the same SQL computer as the data context.
                if (FileRoomEntity.ComputerName.ToUpper() != ((ISqlDataContext)_entityContext.DataContext).SqlComputerName.ToUpper())
                    throw new Exception("DataContext computer name must be the same as the fileroom's computername...");

                // Retrieve FileRoom binder
                var binder = _entityContext.GetBinder(this.FileRoomEntity.FileRoomGuid, note.BinderGuid);

                if (binder.DataModels == null)
                {
                    throw new Exception("Binder does not exist.");
                }
            }
        }

        private void UpdateDatabase(List<WorkpaperNotesAddRequest> requestNotes)
        {
            if (requestNotes != null && requestNotes.Any())
            {
                // Each note becomes one data request: a missing note guid gets a new random one, a
                // null Location becomes Guid.Empty, and Response is cast to a plain Guid.
                var workpaperNotesAddDataRequest = requestNotes.Select(note => new WorkpaperNoteAddDataRequest
                {
                    FileRoomGuid = note.FileRoomGuid,
                    BinderGuid = note.BinderGuid,
                    WorkpaperNoteGuid = note.WorkpaperNoteGuid ?? (WorkpaperNoteGuid)System.Guid.NewGuid(),
                    WorkpaperGuid = note.WorkpaperGuid,
                    Response = (Guid)note.Response,
                    DocNoteType = note.DocNoteType,
                    Subject = note.Subject,
                    Notes = note.Notes,
                    Location = note.Location != null ? note.Location : Guid.Empty,
                    CreatedByGuid = note.CreatedByGuid,
                    ClearedByGuid = note.ClearedByGuid
                }).ToList();
                var bulkWorkpaperNoteAddDataRequest = new BulkWorkpaperNoteAddDataRequest();
                bulkWorkpaperNoteAddDataRequest.WorkpaperNotesDataList = workpaperNotesAddDataRequest;
                // All notes go to the sink in a single request rather than one call per note.
                _entityContext.DataContext.RequestSink.Handle(bulkWorkpaperNoteAddDataRequest);
            }
        }
    }
}
