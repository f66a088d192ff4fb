/*
 * Builds a display tree of a binder's tabs and workpapers from the shared data context.
 * BuildBinderTree loads the binder, fills the header fields and walks the top-level tabs in sorted
 * order. AddTab adds each tab node, attaches its workpapers through AddWorkpaperViewModels, then
 * recurses into its child tabs. One sequence counter, passed by reference, numbers tabs
 * depth-first across the whole tree. Trashed and emptied tabs and workpapers are skipped at every
 * level, and SignoffInitials supplies the sign-off text on each workpaper row.
 */
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.BinderContentView;


namespace Galdalin.Engagement.UI.BinderContentView
{
    public class BinderTreeViewModelBuilder : IBinderTreeViewModelBuilder
    {
        public BinderContentViewModel BuildBinderTree(SelectedBinder selectedBinder)
        { 
            try
            {
                // The context is disposed when this block exits, so every entity read below is
                // read before the return.
                using (var context = Context.Instance)
                {
                    var binder = context.GetBinder(selectedBinder.FileRoomId, selectedBinder.BinderId);
                    // The cast yields null when the file room is not a central one; then
                    // FileRoomName falls back to "LFR Name" and OfficeServerName becomes a single
                    // space.
                    var fileRoom = binder.FileRoom as ICentralFileRoomEntity;
                    binder.Reset();
                    var client = binder.Client;
                    // CpeDate.Value throws InvalidOperationException when the binder has no period
                    // end date.
                    var dataViewModel = new BinderContentViewModel
                    {
                        OfficeServerName = $"{fileRoom?.OfficeServer.ComputerName} {fileRoom?.OfficeServer.Description}",
                        FileRoomName = fileRoom != null ? fileRoom.Name : "LFR Name",
                        ClientIndex = client.ClientId,
                        ClientName = client.Name,
                        BinderIndex = binder.BinderId,
                        BinderName = binder.BinderName,
                        PeriodEndDate = binder.CpeDate.Value.ToShortDateString()
                    };

                    // Only root tabs are taken here. OrderBy on a bool puts false first, so the
                    // unfiled workpapers tab sorts after all others. Index is compared as an
                    // ordinal ignore-case string, so "10" sorts before "2".
                    var tabs = binder.Tabs.Where(t => t.ParentTab == null && !t.IsTrash && !t.IsEmptiedFromTrash)
                        .OrderBy(t => t.TabGuid == BL.Entities.Constants.UnfiledWorkpapersTab)
                        .ThenBy(t => t.Index, StringComparer.OrdinalIgnoreCase)
                        .ThenBy(t => t.Name, StringComparer.OrdinalIgnoreCase);

                    // This node is only a container. Top-level tabs take their ParentId from its
                    // Id, and only its children are copied into the result.
                    var tvm = new TabViewModel();
                    // Each top-level tab increments the counter, and because AddTab takes it by
                    // ref, the increments for children carry back. Top-level A with children A1
                    // and A2, then B, gives A=1, A1=2, A2=3, B=4.
                    var tabposition = 0;
                    foreach (var tab in tabs)
                    {
                        tabposition++;
                        AddTab(tab, tvm, ref tabposition);
                    }

                    dataViewModel.Tabs.AddRange(tvm.Tabs);

                    return dataViewModel;
                }
            }
            catch
            {
                // Rethrows the same exception with its stack trace intact, so the result is the
                // same as having no handler.
                throw;
            }
        }

        private void AddTab(ITabEntity tab, TabViewModel parentTabViewModel, ref int sequence)
        {
            try
            {
                // The last changed date is converted to local time when present and stays null
                // otherwise.
                var node = new TabViewModel
                {
                    ParentId = parentTabViewModel.Id,
                    Id = tab.TabGuid,
                    Name = tab.Name,
                    Index = tab.Index,
                    ModifiedDate = tab.DataModel.lastchangeddate.HasValue ? tab.DataModel.lastchangeddate.Value.ToLocalTime() : tab.DataModel.lastchangeddate,
                    Sequence = sequence
                };
                // The node is added before its workpapers and children are built, so siblings keep
                // the order of the caller's loop.
                parentTabViewModel.Tabs.Add(node);

                AddWorkpaperViewModels(tab, node);

                // Child tabs are sorted by Index, then Name, with no special place for the unfiled
                // tab.
                var childtabs = tab.Tabs.Where(t => !t.IsTrash && !t.IsEmptiedFromTrash)
                    .OrderBy(t => t.Index, StringComparer.OrdinalIgnoreCase)
                    .ThenBy(t => t.Name, StringComparer.OrdinalIgnoreCase);
                foreach (var x in childtabs)
                {
                    sequence++;
                    AddTab(x, node, ref sequence);
                }
            }
            catch
            {
                throw;
            }
        }

        private static void AddWorkpaperViewModels(ITabEntity tab, TabViewModel tabViewModel)
        {
            try
            {
                if (tab == null) throw new ArgumentNullException(nameof(tab));
                if (tabViewModel == null) throw new ArgumentNullException(nameof(tabViewModel));

                // A tab whose Workpapers is null or empty gets no workpaper rows.
                if (tab.Workpapers != null && tab.Workpapers.Any())
                {
                    var workpapers = tab.Workpapers
                        .Where(w => !w.IsTrash && !w.IsEmptiedFromTrash)
                        .OrderBy(w => w.Index, StringComparer.OrdinalIgnoreCase)
                        .ThenBy(w => w.Name, StringComparer.OrdinalIgnoreCase);

                    foreach (var workpaper in workpapers)
                    {
                        string prepared, reviewed, reviewed2, reviewed3, reviewed4;
                        // Each level gets the latest active sign-off of its type, or an empty
                        // string.
                        prepared = SignoffInitials(workpaper, (short)SignOffType.Prepared);
                        reviewed = SignoffInitials(workpaper, (short)SignOffType.Reviewed);
                        reviewed2 = SignoffInitials(workpaper, (short)SignOffType.SecondReviewed);
                        reviewed3 = SignoffInitials(workpaper, (short)SignOffType.ThirdReviewed);
                        reviewed4 = SignoffInitials(workpaper, (short)SignOffType.FourthReviewed);

                        // This produces "Last, First : Computer" for a checked-out workpaper and
                        // null otherwise.
                        var currentEditor = workpaper.CheckedOutBy != null
                            ? $"{workpaper.CheckedOutBy.LastName}, {workpaper.CheckedOutBy.FirstName} : {workpaper.CheckedOutByFileRoom.ComputerName}"
                            : null;

                        string typeString;
                        switch (workpaper.WorkpaperType)
                        {
                            case WorkpaperType.Document:
                            case WorkpaperType.Spreadsheet:
                                // A file with an extension shows it with its dot, so ".xlsx"
                                // becomes ".XLSX" after ToUpper. Without an extension, the type
                                // name is used instead.
                                typeString = string.IsNullOrWhiteSpace(Path.GetExtension(workpaper.FilePath))
                                    ? workpaper.WorkpaperType.ToString(): Path.GetExtension(workpaper.FilePath);
                                break;
                            case WorkpaperType.WorkpaperTemplate:
                                // Every dot is removed from the extension, so a ".xltx" template
                                // becomes "WORKPAPERTEMPLATE-XLTX".
                                typeString = $"{workpaper.WorkpaperType.ToString()}-{Path.GetExtension(workpaper.FilePath).Replace(".", string.Empty)}";
                                break;
                            default:
                                typeString = workpaper.WorkpaperType.ToString();
                                break;
                        }
                        // Notes is true when at least one note is not deleted, and NoteEntries
                        // holds exactly those notes.
                        var wvm = new WorkpaperViewModel
                        {
                            ParentId = tabViewModel.Id,
                            Tab = tabViewModel,
                            Id = workpaper.WorkpaperGuid,
                            Index = workpaper.Index,
                            Name = workpaper.Name,
                            Locked = workpaper.IsLocked,
                            Frozen = workpaper.IsFrozen,
                            Notes = workpaper.Notes.Any(n => !n.Deleted),
                            NoteEntries = workpaper.Notes.Where(n => !n.Deleted).ToList(),
                            Prepared = prepared,
                            Reviewed = reviewed,
                            SecondReviewed = reviewed2,
                            ThirdReviewed = reviewed3,
                            ForthReviewed = reviewed4,
                            ModifiedDate = workpaper.ModifiedDate?.ToLocalTime(),
                            CurrentEditor = currentEditor,
                            IconType = typeString.ToUpper()
                        };
                        tabViewModel.Workpapers.Add(wvm);
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        private static string SignoffInitials(IWorkpaperEntity workpaper, short signOffType)
        {
            try
            {
                // A null workpaper gives an empty string instead of an exception, unlike the
                // argument checks in AddWorkpaperViewModels.
                if (workpaper == null)
                    return string.Empty;

                // This picks the newest sign-off that is not disabled and matches the requested
                // type id.
                var signOffEntity = workpaper.Signoffs.Where(s => !s.Disabled && s.SignoffTypeId == signOffType)
                    .OrderByDescending(s => s.SignoffDate).FirstOrDefault();

                // An empty string is returned when no such sign-off exists or it has no signer.
                if (signOffEntity == null || signOffEntity.SignoffBy == null)
                    return string.Empty;

                string initials = string.Empty;
                if (signOffEntity.SignoffBy != null)
                    initials = signOffEntity.SignoffBy.Initials;

                // Returns the initials, a space, then the local short date formatted by the
                // current culture.
                return $"{initials} {signOffEntity.SignoffDate.ToLocalTime().ToShortDateString()}";
            }
            catch
            {
                throw;
            }
        }
    }
}
