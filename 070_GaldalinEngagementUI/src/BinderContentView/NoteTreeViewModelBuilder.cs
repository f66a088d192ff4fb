/*
 * Flattens a workpaper's notes into a BindingList of rows linked by ID and ParentID, the
 * parent-child form a tree control can bind to. Roots are non-deleted notes that answer no other
 * note. Each note and its non-deleted responses are added depth-first, with uncleared notes ahead
 * of cleared ones and, within each group, older notes ahead of newer. Every note yields two rows:
 * a header carrying its details and a child row holding the note text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Galdalin.Engagement.BL.Entities;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.UI.BinderContentView
{
    /// <summary>
    /// The note tree view model builder.
    /// </summary>
    [Log(AttributeExclude = true)]
    public class NoteTreeViewModelBuilder : INoteTreeViewModelBuilder
    {
        /// <summary>
        /// A new list is created on every call, so IDs always start at 0.
        /// </summary>
        public BindingList<NotesContentViewModel> BuildNoteTree(List<IWorkpaperNoteEntity> workpaperNotes)
        {
            var viewModels = new BindingList<NotesContentViewModel>();
            var roots = from n in workpaperNotes
                        where n.Deleted == false && n.ResponseTo == null
                        orderby n.ClearedBy != null ? 1 : 0, n.CreatedDate
                        select n;
            foreach (var note in roots)
            {
                BuildNoteTree(note, null, viewModels);
            }
            return viewModels;
        }

        private void BuildNoteTree(IWorkpaperNoteEntity workpaperNote, NotesContentViewModel parentViewModel, BindingList<NotesContentViewModel> viewModels)
        {
            // IDs equal positions in the flat list: the header takes Count and the body takes
            // Count+1 before both are added. For example, a root note takes 0 with its body at 1,
            // its first response takes 2 with ParentID 0 and its body at 3, and the next root
            // continues after all of these descendants.
            var noteViewModel = new NotesContentViewModel
            {
                ID = viewModels.Count,
                ParentID = parentViewModel != null ? parentViewModel.ID : -1,
                TypeId = workpaperNote.NoteTypeId,
                NoteGuid = workpaperNote.NoteGuid,
                Subject = workpaperNote.Subject,
                Replies = workpaperNote.Responses.Count,
                CreatedBy = $"{workpaperNote.CreatedBy.LastName}, {workpaperNote.CreatedBy.FirstName}",
                CreatedDate = workpaperNote.CreatedDate,
                ClearedBy = workpaperNote.ClearedBy != null
                    ? $"{workpaperNote.ClearedBy.LastName}, {workpaperNote.ClearedBy.FirstName}"
                    : null,
                ClearedDate = workpaperNote.ClearedDate,
                To = BuildNoteTo(workpaperNote)
            };
            // The body row is a child of the header and sets only Subject, which holds the note
            // text.
            var viewModel = new NotesContentViewModel
            {
                ID = noteViewModel.ID + 1,
                ParentID = noteViewModel.ID,
                Subject = workpaperNote.Note
            };
            viewModels.Add(noteViewModel);
            viewModels.Add(viewModel);

            var responses = from n in workpaperNote.Responses
                            where n.Deleted == false
                            orderby n.ClearedBy != null ? 1 : 0, n.CreatedDate
                            select n;
            foreach (var response in responses)
            {
                BuildNoteTree(response, noteViewModel, viewModels);
            }
        }

        /// <summary>
        /// Returns All when ToAll is set; otherwise it returns the recipients' names, each as last
        /// name, comma, first name, in the order of To.
        /// </summary>
        private string BuildNoteTo(IWorkpaperNoteEntity workpaperNote)
        {
            if (workpaperNote.ToAll) return @"All";

            var to = new System.Text.StringBuilder();
            foreach (var staff in workpaperNote.To)
            {
                to.Append(staff.LastName).Append(", ").Append(staff.FirstName);
            }
            return to.ToString();
        }
    }
}
