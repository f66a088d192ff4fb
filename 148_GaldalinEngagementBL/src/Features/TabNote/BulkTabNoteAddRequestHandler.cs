/*
 * Validates a batch of tab notes, saves it and then passes the whole batch to a binder. Handle
 * rejects null, returns success for a missing or empty list, runs ValidateRequest, writes every
 * note in one bulk data request in UpdateDatabase, and only then hands the request to the binder
 * of the first note. The checks on file room, binder and binder locking look only at the first
 * note. ValidateRequest also sets FileRoomEntity as it goes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Tab;

namespace Galdalin.Engagement.BL.Features.TabNote
{
    public class BulkTabNoteAddRequestHandler : IRequestHandler<BulkTabNoteAddRequest>, IRequestHandler
    {
        private readonly IContext _entityContext;
        private IFileRoomEntity FileRoomEntity { get; set; }

        public BulkTabNoteAddRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        public RequestResult Handle(object request)
        {
            if (request == null) { throw new ArgumentNullException(nameof(request)); }
            // A request of any other type becomes null through the as cast, so the typed overload
            // throws ArgumentNullException for it.
            return Handle(request as BulkTabNoteAddRequest);
        }

        public RequestResult Handle(BulkTabNoteAddRequest request)
        {
            if (request == null) { throw new ArgumentNullException(nameof(request)); }
            if (request.TabNoteAddRequests == null || !request.TabNoteAddRequests.Any())
            {
                // Nothing to do.
                return RequestResult.Success;
            }

            // Validation runs before any write, so a batch that fails it throws before anything is
            // saved.
            ValidateRequest(request);

            UpdateDatabase(request.TabNoteAddRequests);

            // The binder is looked up from the first note's file room and binder guids. The other
            // notes' guids are not consulted here.
            var temp = _entityContext.GetBinder(request.TabNoteAddRequests.First().FileRoomGuid, request.TabNoteAddRequests.First().BinderGuid);
            temp.Handle(request);

            return RequestResult.Success;
        }
        
        private void UpdateDatabase(List<TabNoteAddRequest> noteRequests)
        {
            if (noteRequests == null || !noteRequests.Any())
            {
                // Nothing to do.
                return;
            }
            var addRequest = new BulkTabNoteAddDataRequest();
            // Each note is copied field for field with two exceptions: CreatedBy keeps only the
            // staff guid, and LastChangedDate is stamped with the current UTC time as the note is
            // mapped.
            addRequest.TabNoteDataRequests = noteRequests.Select(n => new TabNoteAddDataRequest
            {
                FileRoomGuid = n.FileRoomGuid,
                BinderGuid = n.BinderGuid,
                TabGuid = n.TabGuid,
                CreatedBy = n.CreatedBy.StaffGuid,
                CreatedDate = n.CreatedDate,
                LastChangedDate = DateTime.UtcNow,
                LocationId = n.LocationId,
                Note = n.Note,
                NoteGuid = n.NoteGuid,
                ResponseToNoteGuid = n.ResponseToNoteGuid,
                Subject = n.Subject,
                TabNoteTypeId = n.TabNoteTypeId
            }).ToList();
            // All notes reach the data layer in a single bulk call rather than one call per note.
            _entityContext.DataContext.RequestSink.Handle<BulkTabNoteAddDataRequest>(addRequest);
        }

        private void ValidateRequest(BulkTabNoteAddRequest request)
        {
            var validationResults = new List<ValidationResult>();
            // Passing true validates all properties, not only required ones. The shared list
            // collects messages from the batch object and from every item.
            bool valid = Validator.TryValidateObject(request, new ValidationContext(request), validationResults, true);
            foreach (var item in request.TabNoteAddRequests)
            {
                // The &= keeps the result false once any item fails, but the remaining items are
                // still validated so all their messages are gathered.
                valid &= Validator.TryValidateObject(item, new ValidationContext(item), validationResults, true);
            }
            if (!valid)
            {
                // The messages are joined one per line into a single exception.
                throw new ArgumentException(string.Join("\r\n", validationResults));
            }
            var firstRequest = request.TabNoteAddRequests.First();
            // The local file room is tried first, and the central one is used only when the local
            // lookup returns null.
            FileRoomEntity = (IFileRoomEntity)_entityContext.GetLocalFileRoom(firstRequest.FileRoomGuid) ?? _entityContext.GetCentralFileRoom(firstRequest.FileRoomGuid);
            if (FileRoomEntity == null) { throw new Exception("File room does not exist."); }
            // The ToUpper on both sides makes the computer name comparison case insensitive.
            if (FileRoomEntity.ComputerName.ToUpper() != ((ISqlDataContext)_entityContext.DataContext).SqlComputerName.ToUpper()) { throw new Exception("DataContext computer name must be the same as the fileroom's computername..."); }
            var binder = _entityContext.GetBinder(FileRoomEntity.FileRoomGuid, firstRequest.BinderGuid);
            // A binder whose DataModels is null is treated as not existing.
            if (binder.DataModels == null) { throw new Exception("Binder does not exist."); }
            if (binder.Finalized) { throw new Exception("You cannot add a tab note to a finalized binder."); }
            // LockBinder set on the first note rejects the whole batch.
            if (firstRequest.LockBinder) { throw new Exception("Lock binder at this level for Tab Notes is only allowed for Roll Forward feature."); }
        }
    }
}
