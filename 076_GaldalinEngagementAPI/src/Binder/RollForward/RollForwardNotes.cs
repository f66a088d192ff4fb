/*
 * Copies notes from a prior-period binder into its roll-forward binder, with one method for
 * workpaper notes and one for tab notes. Each method opens its own context and reads the
 * prior-period binder. It keeps only notes of type 50 that are not deleted and that sit on items
 * not in trash, builds add requests aimed at the roll-forward binder, and passes them to the
 * request sink as one bulk command. Workpaper notes get new ids and their reply links are
 * rewritten to match, while tab notes keep their prior-period ids.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.TabNote;
using Galdalin.Engagement.BL.Features.Workpaper;
using Galdalin.Engagement.BL.Features.WorkpaperNotes;
using Galdalin.Engagement.Infrastructure.Guids;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.Engagement.API.Binder.RollForward
{
    public class RollForwardNotes
    {
        public static void RollForwardWorkpaperNotes(IApiContext apiContext, RollForwardBinderRequestDto request)
        {
            using (IContext context = Context.Instance)
            {
                // Each copied note gets a fresh id, while OriginalNoteGUID keeps the prior-period
                // id so that replies can be relinked below; a missing location becomes Guid.Empty
                // and a missing creator falls back to the caller's staff id.
                List<WorkpaperNotesAddRequest> primaryRequest = context.GetBinder(request.FileRoomId, request.PriorPeriodBinderId)
                    .Workpapers.Where(wp => wp.RollForward != Galdalin.Engagement.BL.Entities.Enums.RollForward.DoNotIncludeInRollForward && !wp.IsTrash && !wp.IsEmptiedFromTrash)
                    .Where(wp => wp.Notes.Any())
                    .SelectMany(wp => wp.Notes)
                    .Where(n => n.NoteTypeId == 50 && !n.Deleted)
                    .Select(note => new WorkpaperNotesAddRequest
                    {
                        FileRoomGuid = request.FileRoomId,
                        BinderGuid = request.RollForwardBinderId,
                        WorkpaperGuid = note.Workpaper.WorkpaperGuid,
                        WorkpaperNoteGuid = (WorkpaperNoteGuid)Guid.NewGuid(),
                        DocNoteType = (short)1,
                        Subject = note.Subject,
                        Notes = note.Note,
                        OriginalNoteGUID = note.NoteGuid,
                        Response = note.ResponseToNoteGuid,
                        Location = note.LocationId.HasValue ? note.LocationId : Guid.Empty,
                        CreatedByGuid = note.CreatedBy != null ? note.CreatedBy.StaffGuid : apiContext.StaffGuid,
                        ClearedByGuid = Guid.Empty
                    }).ToList();

                // Replies still point at the prior-period note id, so each is remapped to the new
                // id of its parent. A reply whose parent was not copied, for example a deleted
                // parent, is kept with no parent.
                if (primaryRequest.Any())
                {
                    // The replies are copied into their own list with ToList, and only notes that
                    // are replies are visited; for example, if note a is copied as A' and reply b
                    // has Response a, then b's Response becomes A'.
                    foreach (var noteItem in primaryRequest.Where(n => n.Response != Guid.Empty).ToList())
                    {
                        var parentNote = primaryRequest.FirstOrDefault(i => i.OriginalNoteGUID == noteItem.Response);
                        if (parentNote != null)
                        {
                            noteItem.Response = parentNote.WorkpaperNoteGuid;
                        }
                        else
                        {
                            noteItem.Response = Guid.Empty;
                        }
                    }
                }
                var commandObj = new BulkWorkpaperNotesAddRequest()
                {
                    WorkpaperNotesDataList = primaryRequest
                };

                // The bulk command is sent even when no note qualified, in which case its list is
                // empty.
                context.RequestSink.Handle(commandObj);
            }
        }

        public static void RollForwardTabNotes(IApiContext apiContext, RollForwardBinderRequestDto request)
        {
            using (IContext context = Context.Instance)
            {
                var command = new BulkTabNoteAddRequest();
                // Despite its name, this variable holds the prior-period binder, which is the
                // source of the notes.
                var rollForwardBinder = context.GetBinder(request.FileRoomId, request.PriorPeriodBinderId);
                // Notes whose DbFlag has bit 1 set are skipped; unlike workpaper notes, tab notes
                // keep their prior-period NoteGuid and ResponseToNoteGuid, so reply links need no
                // rewriting, and the created date is sent as UTC.
                command.TabNoteAddRequests = rollForwardBinder.Tabs.Where(t => !t.IsTrash && !t.IsEmptiedFromTrash)
                    .SelectMany(t => t.Notes)
                    .Where(tn => tn.TabNoteTypeId == 50 && (tn.DbFlag & 1) != 1).Select(t =>
                    {
                        return new TabNoteAddRequest
                        {
                            BinderGuid = request.RollForwardBinderId,
                            CreatedBy = t.CreatedBy,
                            CreatedDate = t.CreatedDate.ToUniversalTime(),
                            FileRoomGuid = request.FileRoomId,
                            LocationId = t.LocationId,
                            Note = t.Note,
                            NoteGuid = t.NoteGuid,
                            ResponseToNoteGuid = t.ResponseToNoteGuid,
                            Subject = t.Subject,
                            TabGuid = t.TabGuid,
                            TabNoteTypeId = 1,
                            RequestCreatedBy = apiContext.StaffGuid,
                            LockBinder = false
                        };
                    }).ToList();
                context.RequestSink.Handle(command);
            }
        }
    }
}
