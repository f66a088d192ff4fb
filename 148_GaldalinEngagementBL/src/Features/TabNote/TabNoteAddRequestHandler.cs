/*
 * Adds a tab note in three ordered steps: validation, a write through the data context's request
 * sink, then passing the request to the binder's own handler. Validation looks up the file room
 * and stores it in a property that the final binder lookup in Handle reads, so Handle must keep
 * ValidateRequest first. Any failed check throws before the write.
 */
using Galdalin.CommonLibrary.Infrastructure.Requests;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.Data.Commands.Tab;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace Galdalin.Engagement.BL.Features.TabNote
{
    public class TabNoteAddRequestHandler : IRequestHandler<TabNoteAddRequest>
    {
        readonly IContext _entityContext;
        IFileRoomEntity FileRoomEntity { get; set; }

        public TabNoteAddRequestHandler(IContext entityContext)
        {
            _entityContext = entityContext;
        }

        /// <summary>
        /// A non-null object of another type becomes null through the as cast and then fails the
        /// typed overload's null check with ArgumentNullException.
        /// </summary>
        public RequestResult Handle(object request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }
            return Handle(request as TabNoteAddRequest);
        }

        public RequestResult Handle(TabNoteAddRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }
            ValidateRequest(request);
            UpdateDatabase(request);
           // This relies on the FileRoomEntity set during validation and runs only after the
           // database write has been handled.
           _entityContext.GetBinder(FileRoomEntity.FileRoomGuid, request.BinderGuid).Handle(request); 

            return RequestResult.SuccessWithAction;
        }

        private void UpdateDatabase(TabNoteAddRequest request)
        {
            // LastChangedDate is stamped with local time at handling, while CreatedDate comes from
            // the request. CreatedBy keeps only the creator's staff guid.
            TabNoteAddDataRequest dataRequest = new TabNoteAddDataRequest
            {
                BinderGuid = request.BinderGuid,
                CreatedBy= request.CreatedBy.StaffGuid,
                FileRoomGuid = request.FileRoomGuid,
                CreatedDate = request.CreatedDate,
                LastChangedDate = DateTime.Now,
                LocationId = request.FileRoomGuid,
                Note = request.Note,
                NoteGuid = request.NoteGuid,
                ResponseToNoteGuid = request.ResponseToNoteGuid,
                Subject = request.Subject,
                TabGuid = request.TabGuid,
                TabNoteTypeId = request.TabNoteTypeId
            };
            _entityContext.DataContext.RequestSink.Handle(dataRequest);
        }

        private void ValidateRequest(TabNoteAddRequest request)
        {
            List<ValidationResult> results = new List<ValidationResult>();
            // Collects every failing attribute and joins the messages with CRLF into a single
            // ArgumentException.
            if (!Validator.TryValidateObject(request,
                        new ValidationContext(request, null, null),
                        results, true))
            {
                throw new ArgumentException(string.Join("\r\n", results));
            }
            // The central file room is queried only when the local lookup returns null. The cast
            // gives both ?? operands a common type.
            FileRoomEntity = (IFileRoomEntity)_entityContext.GetLocalFileRoom(request.FileRoomGuid)
                ?? _entityContext.GetCentralFileRoom(request.FileRoomGuid);
            if (FileRoomEntity == null)
            {
                throw new Exception("File room does not exist.");
            }
            // Both names are upper-cased, so "srv01" and "SRV01" match. The request sink must
            // point at the SQL server that holds the file room.
            if (FileRoomEntity.ComputerName.ToUpper() != ((ISqlDataContext)_entityContext.DataContext).SqlComputerName.ToUpper())
            {
                throw new Exception("DataContext computer name must be the same as the fileroom's computername...");
            }
            var binder = _entityContext.GetBinder(FileRoomEntity.FileRoomGuid, request.BinderGuid);
            // A binder whose DataModels is null counts as nonexistent.
            if (binder.DataModels == null)
            {
                throw new Exception("Binder does not exist.");
            }
            if (binder.Finalized)
            {
                throw new Exception("You cannot add a tab note to a finalized binder.");
            }
            // A missing or empty tab is rejected before the two reserved-tab checks.
            if (request.TabGuid == null || request.TabGuid == Guid.Empty)
            {
                throw new Exception("Tab does not exist.");
            }
            if (request.TabGuid == Constants.UnfiledWorkpapersTab)
            {
                throw new Exception("You cannot add a tab note to the Unfiled Workpapers tab.");
            }
            if (request.TabGuid == Constants.PublishedTab)
            {
                throw new Exception("You cannot add a tab note to the Published Workpapers tab.");
            }
            // This refuses every request that leaves LockBinder at its default of true.
            if (request.LockBinder)
            {
                throw new Exception("Lock binder at this level for Tab Notes is only allowed for Roll Forward feature.");
            }
        }
    }
}
