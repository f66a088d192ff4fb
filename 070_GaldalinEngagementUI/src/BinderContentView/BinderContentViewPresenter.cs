/*
 * Drives the binder content dialog. RefreshView asks the request sink whether workpapers may be
 * added, builds the binder tree, binds the resulting view model and restores the expanded tabs.
 * Files dragged in from outside can be dropped on tree nodes: SetDropEffect offers Copy only when
 * adding is allowed, and Drop resolves the target tab and starts the workpaper properties flow
 * through the orchestrator. AddWorkpapers runs the same flow for files the caller supplies. After
 * the flow returns, failures are reported and the whole view is rebuilt, expanding each tab that
 * received a workpaper.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Enums;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.BL.Features.BinderContentView;
using Galdalin.Engagement.BL.Features.Reviewers;
using Galdalin.Engagement.UI.Properties;
using PostSharp.Patterns.Diagnostics;
using DragDropEffects = System.Windows.Forms.DragDropEffects;

namespace Galdalin.Engagement.UI.BinderContentView
{
    /// <summary>
    /// The binder content view presenter.
    /// </summary>
    [Log(AttributeExclude = true)]
    public class BinderContentViewPresenter : IBinderContentViewPresenter
    {
        readonly IBinderContentViewOrchestrator _binderContentViewOrchestrator;
        readonly IBinderTreeViewModelBuilder _binderTreeViewModelBuilder;
        readonly INoteTreeViewModelBuilder _noteTreeViewModelBuilder;
        readonly SelectedBinder _selectedBinder;
        IBinderContentViewerView _view;
        /// <summary>
        /// Null until the first RefreshView, and replaced by a new instance on every refresh; the
        /// drag handlers read CanAddWorkpapers from it, so ShowView must have run before any drag
        /// event arrives.
        /// </summary>
        BinderContentViewerViewModel _viewModel;

        public BinderContentViewPresenter(
            BinderContentViewOrchestrator binderContentViewOrchestrator,
            IBinderContentViewerView view,
            SelectedBinder selectedBinder,
            IBinderTreeViewModelBuilder binderTreeViewModelBuilder, 
            INoteTreeViewModelBuilder noteTreeViewModelBuilder)
        {
            _binderContentViewOrchestrator = binderContentViewOrchestrator;
            _view = view;
            _selectedBinder = selectedBinder;
            _binderTreeViewModelBuilder = binderTreeViewModelBuilder;
            _noteTreeViewModelBuilder = noteTreeViewModelBuilder;
        }

        /// <summary>
        /// Refreshes without passing any tabs to re-expand.
        /// </summary>
        public void RefreshView()
        {
            RefreshView(null);
        }

        /// <summary>
        /// Rebuilds the view model from scratch each time. expandedTabs is passed to the view after
        /// BindViewModel so that it applies to the freshly bound tree.
        /// </summary>
        public void RefreshView(List<TabViewModel> expandedTabs)
        {
            var canAdd = new CanAddWorkpaperRequest
            {
                FileRoomId = _selectedBinder.FileRoomId,
                BinderId = _selectedBinder.BinderId,
                StaffId = _selectedBinder.StaffId
            };
            // The handler writes its answer into canAdd.Results, which is read after the context
            // has been disposed.
            using (var context = Context.Instance)
            {
                context.RequestSink.Handle(canAdd);
            }
            _viewModel = new BinderContentViewerViewModel
            {
                BinderContent = _binderTreeViewModelBuilder.BuildBinderTree(_selectedBinder),
                CanAddWorkpapers = canAdd.Results.Allowed,
                NumberOfReviewers = Reviewers.GetNumberOfReviewers()
            };
            _view.BindViewModel(_viewModel);
            _view.SetExpandedTabs(expandedTabs);
        }

        /// <summary>
        /// The note tree is rebuilt from the workpaper's NoteEntries on every call and is not
        /// cached.
        /// </summary>
        public BindingList<NotesContentViewModel> RefreshNotesView(WorkpaperViewModel workpaperViewModel)
        {
            return _noteTreeViewModelBuilder.BuildNoteTree(workpaperViewModel.NoteEntries);
        }

        public void ShowView()
        {
            // Refreshing before ShowDialog gives _viewModel a value before any drag event can
            // fire. ShowDialog blocks until the user closes the dialog.
            RefreshView();
            _view.ShowDialog();
        }

        public void SetDropEffect(DevExpress.XtraTreeList.DXDragEventArgs dxe)
        {
            // The effect is reset first so that every early return refuses the drop.
            dxe.Effect = DragDropEffects.None;
            // Only handle drops from non-DevExpress controls (outside DevExpress).
            if (!IsFileDrop(dxe)) return;
            if (dxe.TargetNode == null) return;

            // Only the permission captured at the last refresh decides the effect here; resolving
            // the target tab is left to Drop.
            if (_viewModel.CanAddWorkpapers)
            {
                dxe.Effect = DragDropEffects.Copy;
            }
            else
            {
                dxe.Effect = DragDropEffects.None;
            }
        }

        public void Drop(DevExpress.XtraTreeList.DXDragEventArgs dxe)
        {
            dxe.Effect = DragDropEffects.None;
            // Only handle drops from non-DevExpress controls (outside DevExpress).
            if (!IsFileDrop(dxe)) return;
            if (dxe.TargetNode == null) return;

            // A null tab means the node maps to no tab, such as the binder root when no
            // Unclassified tab exists, and the drop is ignored.
            var tab = FindTabFrom(dxe.TargetNode);
            if (tab == null) return;

            if (_viewModel.CanAddWorkpapers)
            {
                // Handle multiple files dropped in
                var files = (string[])dxe.Data.GetData(DataFormats.FileDrop);
                ShowDefineWorkpaperPropertiesView(tab, files);
            }
            else
            {
                dxe.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Runs the properties flow modally, owned by this dialog's window handle, then reports any
        /// failures and refreshes. SelectedTabBeforeLaunchAddWorkpaper is set on the current view
        /// model, which RefreshView later replaces.
        /// </summary>
        private void ShowDefineWorkpaperPropertiesView(TabViewModel tab, string[] fileNames)
        {
            var defineWorkpaperPropertiesRequest = new ShowDefineWorkpaperPropertiesRequest
            {
                OwnerHandle = _view.GetHandle(),
                SelectedBinder = _selectedBinder,
                TabId = tab.Id,
                Files = new List<string>(fileNames)
            };
            _viewModel.SelectedTabBeforeLaunchAddWorkpaper = tab.Id;
            _binderContentViewOrchestrator.ShowDefineWorkpaperProperties(defineWorkpaperPropertiesRequest);

            DisplayAddResults(defineWorkpaperPropertiesRequest);

            // When add workpaper final returns, we need to refresh the binder content view.
            // We'll also consider the tab where the workpaper was added, so we expand that
            // particular folder.  We don't try and save the settings from the previous
            // view bc that may have gotten invalidated by what we did on the workpaper properties screen.
            var expandedTabs = _view.GetExpandedTabs();
            foreach (var wpInfo in defineWorkpaperPropertiesRequest.Results.WorkpaperInfos)
            {
                expandedTabs.Add(new TabViewModel {Id = wpInfo.InTab});
            }
            RefreshView(expandedTabs);
        }

        /// <summary>
        /// Only entries whose Succeeded is false are collected. The failures form is shown modally
        /// only when there is at least one, so an add that fully succeeds shows nothing.
        /// </summary>
        private static void DisplayAddResults(ShowDefineWorkpaperPropertiesRequest defineWorkpaperPropertiesRequest)
        {
            var workpaperInfoFailures = new List<WorkpapersAddedInfo>();
            foreach (var info in defineWorkpaperPropertiesRequest.Results.WorkpaperInfos)
            {
                if (!info.Succeeded) workpaperInfoFailures.Add(info);
            }
            if (workpaperInfoFailures.Count > 0)
            {
                var failuresForm = new AddWorkpaperFailures
                {
                    AddFailures = workpaperInfoFailures
                };
                failuresForm.ShowDialog();
            }
        }

        /// <summary>
        /// Runs the same add flow as a file drop, but for a tab and files the caller has already
        /// chosen.
        /// </summary>
        public void AddWorkpapers(AddWorkpaperModel addWorkpapers)
        {
            var defineWorkpaperPropertiesRequest = new ShowDefineWorkpaperPropertiesRequest
            {
                SelectedBinder = _selectedBinder,
                TabId = addWorkpapers.TabId,
                Files = new List<string>(addWorkpapers.Files)
            };
            _binderContentViewOrchestrator.ShowDefineWorkpaperProperties(defineWorkpaperPropertiesRequest);

            DisplayAddResults(defineWorkpaperPropertiesRequest);

            // When add workpaper final returns, we need to refresh the binder content view.
            // We'll also consider the tab where the workpaper was added, so we expand that
            // particular folder.  We don't try and save the settings from the previous
            // view bc that may have gotten invalidated by what we did on the workpaper properties screen.
            var expandedTabs = _view.GetExpandedTabs();
            foreach (var wpInfo in defineWorkpaperPropertiesRequest.Results.WorkpaperInfos)
            {
                expandedTabs.Add(new TabViewModel { Id = wpInfo.InTab });
            }
            RefreshView(expandedTabs);
        }

        /// <summary>
        /// Maps the node under the drop to the tab that should receive the files. The binder root
        /// maps to the first tab whose name is exactly Unclassified, or null if there is none. A
        /// tab maps to itself, a workpaper maps to its containing tab, and anything else maps to
        /// null.
        /// </summary>
        private TabViewModel FindTabFrom(DevExpress.XtraTreeList.Nodes.TreeListNode node)
        {
            var vm = _view.GetViewModelFrom(node);
            if (vm is BinderContentViewModel)
            {
                return _viewModel.BinderContent.Tabs.FirstOrDefault(t => t.Name == @"Unclassified");
            }
            if (vm is TabViewModel)
            {
                return vm as TabViewModel;
            }
            if (vm is WorkpaperViewModel)
            {
                var workpaper = (WorkpaperViewModel) vm;
                return workpaper.Tab;
            }
            // The only valid response would be TabViewModel, but put something here in case we missed something
            return null;
        }


        /// <summary>
        /// Replaces the view given to the constructor; the orchestrator passes the same view
        /// instance to both.
        /// </summary>
        public void Attach(IBinderContentViewerView view)
        {
            _view = view;
        }

        /// <summary>
        /// True when the drag data offers a list of file paths in the standard Windows file-drop
        /// format.
        /// </summary>
        private static bool IsFileDrop(DragEventArgs dragEventArgs)
        {
            return dragEventArgs.Data.GetDataPresent(DataFormats.FileDrop);
        }

        /// <summary>
        /// Returns one small icon for each extension, in the array's order, found by looking up a
        /// placeholder file name with that extension. Where no icon is found, the unfiled workpaper
        /// resource takes its place, so the list always has exactly one image per array entry and
        /// positions stay aligned.
        /// </summary>
        public List<Image> GetSystemIcons()
        {
            string[] fileExtensions =
            {
                "docx", "xlsx", "pptx", // Office 12 and later
                "doc", "xls", "ppt", // Office 11
                "pdf", // Adobe PDF
                "csv", "txt",
                "png", "jpg", "bmp", "png"
            };
            var icons = new List<Image>();
            foreach (string extension in fileExtensions)
            {
                var foundIcon = FileExtensionHelper.GetIcon($"foo.{extension}", IconSize.Small);
                if (foundIcon == null)
                {
                    icons.Add(Resources.unfiled_workpaper);
                }
                else
                {
                    icons.Add(foundIcon.ToBitmap());
                }
            }

            return icons;
        }
    }
}
