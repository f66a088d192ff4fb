/*
 * Runs an admin report browser. It builds a three-level tree of categories, reports and saved
 * custom views from the report definitions, loads the selected report's content on a background
 * worker and hands the result to the view. It also saves or removes custom views along with their
 * filters and grid layout. A load goes from HandleLoadReport through SetupReportFilters to DoWork,
 * which calls GetContent, and then to RunWorkerCompleted, which calls LoadView. Filters confirmed
 * in the filter dialog are kept in _savedFilters and reused when a bulk operation reloads the
 * report. The save handler reads _viewModels, so RefreshView must have built the tree first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Galdalin.CommonLibrary.Extensions;
using Galdalin.Engagement.BL;
using Galdalin.Engagement.BL.Entities;
using Galdalin.Engagement.BL.Extensions;
using Galdalin.Engagement.BL.Features.Reports;
using Galdalin.Engagement.Data;
using Galdalin.Engagement.UI.AdminView.BulkEdit;
using Galdalin.Engagement.UI.AdminView.BulkEdit.ViewModels;
using Galdalin.Engagement.UI.AdminView.BulkEdit.Operations;
using Galdalin.Engagement.UI.AdminView.Filters;
using Galdalin.Engagement.UI.AdminView.ViewModel;
using Galdalin.Engagement.UI.InputBoxes;

namespace Galdalin.Engagement.UI.AdminView
{
    public class AdminViewPresenter : IAdminViewPresenter
    {
        /// <summary>
        /// There is a single worker, and HandleLoadReport drops any request made while it is busy,
        /// so at most one load runs at a time and extra clicks are not queued.
        /// </summary>
        private readonly BackgroundWorker _reportBackgroundWorker;
        private readonly IAdminViewView _view;
        /// <summary>
        /// Stays null until a filter dialog is confirmed; afterwards it holds the last confirmed
        /// filters for loads made with displayFiltered false.
        /// </summary>
        private Dictionary<string, string> _savedFilters;
        /// <summary>
        /// A flat list of tree nodes linked by ID and ParentID; RefreshReportTypes replaces it
        /// wholesale and binds it to the view.
        /// </summary>
        private BindingList<AdminViewListItemViewModel> _viewModels;
        private readonly List<IReportDefinition> _reports;

        public AdminViewPresenter(AdminViewView view, List<IReportDefinition> reports)
        {
            _reportBackgroundWorker = new BackgroundWorker();
            _view = view;
            _reports = reports;

            // BackgroundWorker raises DoWork on a pool thread and, when started from the UI
            // thread, raises RunWorkerCompleted back on that thread.
            _reportBackgroundWorker.DoWork += _reportBackgroundWorker_DoWork;
            _reportBackgroundWorker.RunWorkerCompleted += _reportBackgroundWorker_RunWorkerCompleted;
        }

        private List<IReportDefinition> Reports
        {
            get { return _reports; }
        }

        public void RefreshView()
        {
            RefreshReportTypes();
        }

        #region Utility

        public void HandleLoadReport(AdminViewListItemViewModel viewModel, bool displayFiltered = true)
        {
            // Level 0 nodes are categories with no report behind them, so they load nothing.
            if (_reportBackgroundWorker.IsBusy || viewModel == null || viewModel.Level == 0) return;

            // Reports are matched by name, so a node whose Content names no report does nothing.
            IReportDefinition report = Reports.FirstOrDefault(r => r.Name == viewModel.Content);
            if (report == null) return;
            // A report node (Level 1) loads the view whose Name is empty. First throws if the
            // report has no view with the requested name.
            IReportViewDefinition view = report.Views.First(v => v.Name == (viewModel.Level == 1 ? string.Empty : viewModel.View));
            using (var context = Context.Instance)
            {
                ReportBackgroundThreadStartInfo threadStartInfo = new ReportBackgroundThreadStartInfo { Context = context, Report = report, View = view };

                // If the filter dialog is cancelled, no progress bar appears and no load starts.
                if (SetupReportFilters(viewModel, displayFiltered, report, view, threadStartInfo))
                {
                    _view.ShowProgressBar();
                    // Disposing this handle when the block ends only releases its count: the admin
                    // view's orchestrator holds the context for the whole session, so the worker can
                    // still use it from the start info.
                    _reportBackgroundWorker.RunWorkerAsync(threadStartInfo);
                }
            } // Context
        }

        /// <summary>
        /// Picks the filters for the load and writes them into threadStartInfo.Filters. It returns
        /// false only when the filter dialog is cancelled. The checks run in order: a report with
        /// no prefilters leaves Filters null, then a view's stored filters are used, then the saved
        /// filters, and only after that is the dialog shown.
        /// </summary>
        private bool SetupReportFilters(AdminViewListItemViewModel viewModel, bool displayFiltered, IReportDefinition report, IReportViewDefinition view, ReportBackgroundThreadStartInfo threadStartInfo)
        {
            if (!report.Content.PreFilters.HasFilters())
            {
                return true;
            }

            // A custom view saved with non-empty filters skips the dialog. A view saved with an
            // empty dictionary falls through to the later branches.
            if (view.PreFilters.Any())
            {
                threadStartInfo.Filters = view.PreFilters;
                return true;
            }

            if (!displayFiltered)
            {
                // This can be null if no dialog has been confirmed yet. HandleBulkOperation only
                // passes false when _savedFilters is already set.
                threadStartInfo.Filters = _savedFilters;
                viewModel.PreFilters = threadStartInfo.Filters;
                return true;
            }

            // The orchestrator fills the start info's Filters field directly through the out
            // argument.
            bool adminViewFirmChoice = new AdminViewFiltersOrchestrator().Run(report.Content, out threadStartInfo.Filters);
            if (!adminViewFirmChoice)
            {
                return false;
            }

            // The filters are kept for reuse and also stored on the node, so a custom view saved
            // from this node keeps them.
            _savedFilters = threadStartInfo.Filters;
            viewModel.PreFilters = threadStartInfo.Filters;
            return true;
        }

        public void HandleSaveCustomViewInputBox(AdminViewListItemViewModel viewModel, string gridXml)
        {
            if (viewModel == null || viewModel.Level == 0) return;
            using (var inputBox = new AddCustomViewInputBox(Reports, viewModel))
            {
                // Preselects the current custom view's name, or an empty name when a report node
                // is selected.
                inputBox.Selected = viewModel.Level == 1 ? string.Empty : viewModel.View;
                if (inputBox.ShowDialog() == DialogResult.OK)
                {
                    string viewName = inputBox.ViewNameTextBox.Text;

                    // The layout is saved before the duplicate check. Saving under an existing
                    // name, including the empty name of the default view, overwrites that view's
                    // filters and layout without adding a tree node.
                    HandleSaveViewLayout(viewModel, gridXml, viewName);

                    bool viewExists = _viewModels.Any(e => e.Content == viewModel.Content && e.View == viewName);

                    if (viewName != string.Empty && !viewExists)
                    {
                        // Max + 1 keeps the new ID unique within the list. The parent is always
                        // the report node, whether the dialog was opened from the report or from
                        // one of its custom views.
                        _viewModels.Add(new AdminViewListItemViewModel
                            {
                                ID = _viewModels.Max(vm => vm.ID) + 1,
                                ParentID = viewModel.Level == 1 ? viewModel.ID : viewModel.ParentID,
                                Level = 2,
                                Category = viewModel.Category,
                                Content = viewModel.Content,
                                PreFilters = viewModel.PreFilters,
                                View = viewName
                            });
                    }
                }
            }
        }

        public bool HandleRemoveCustomViewInputBox(AdminViewListItemViewModel viewModel)
        {
            if (viewModel == null || viewModel.Level != 2) return false;

            // Only Level 2 nodes can reach this prompt; the guard above rejects report and
            // category nodes.
            if (MessageBox.Show("Are you sure you want to delete the selected custom view?", "Delete Custom View", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes)
            {
                HandleRemoveViewLayout(viewModel);
                // The definition is removed and saved before the tree is rebuilt, so the rebuilt
                // list no longer contains the view.
                RefreshReportTypes();
                _viewModels.Remove(viewModel);
                return true;
            }

            return false;
        }

        public void HandleBulkOperation(DoBulkOperation doBulkAction, List<object> adminViewRows, AdminViewListItemViewModel selectedAdminView)
        {
            // Note that both HandleBulkEdit and HandleBulkAction return a bool which we shouldn't really rely on, (poor design decision).
            using (var context = Context.Instance)
            {
                // License and staff email operations require the main office server;
                // IsMainOfficeServer shows its own message before this returns. This context is
                // disposed before the bulk handlers open their own.
                if (((doBulkAction == DoBulkOperation.AssignLicense) || (doBulkAction == DoBulkOperation.UnAssignLicense) || (doBulkAction == DoBulkOperation.AssignStaffEmail)) && !IsMainOfficeServer(context))
                {
                    return;
                }
            }

            bool shouldRefreshView = false;

            // Edit operations open an input dialog through an orchestrator, while action
            // operations run directly. Any other value does nothing and causes no reload.
            switch (doBulkAction)
            {
                case DoBulkOperation.AssignStaff:
                case DoBulkOperation.AssignTeams:
                case DoBulkOperation.AssignLicense:
                    shouldRefreshView = HandleBulkEdit(doBulkAction, adminViewRows);
                    break;

                case DoBulkOperation.UnAssignStaff:
                case DoBulkOperation.UnAssignTeams:
                case DoBulkOperation.UnAssignLicense:
                case DoBulkOperation.AssignStaffEmail:
                case DoBulkOperation.UpdateClientIdName: 
                    shouldRefreshView = HandleBulkAction(doBulkAction, adminViewRows);
                    break;

                default:
                    break;
            }

            // The reload shows the filter dialog only if no filters were ever confirmed; otherwise
            // it reuses _savedFilters without asking.
            if (shouldRefreshView)
                HandleLoadReport(selectedAdminView, _savedFilters == null);
        }
        #endregion

        #region report tree helper functions
        /// <summary>
        /// IDs are assigned sequentially in insertion order, starting at 1, and categories have
        /// ParentID 0. For example, the first category gets ID 1, its first report ID 2, that
        /// report's first custom view ID 3, and the next report ID 4.
        /// </summary>
        private void RefreshReportTypes()
        {
            int id = 0;
            _viewModels = new BindingList<AdminViewListItemViewModel>();

            // Categories follow GetCategoryIndex order, reports keep their list order within a
            // category, and custom views are sorted by name.
            foreach (var category in Reports.Select(rd => rd.Category).Distinct().OrderBy(GetCategoryIndex))
            {
                _viewModels.Add(new AdminViewListItemViewModel { ID = ++id, ParentID = 0, Category = category, View = category, Level = 0 });
                int parentID = id;
                foreach (IReportDefinition report in Reports.Where(r => r.Category == category))
                {
                    _viewModels.Add(new AdminViewListItemViewModel { ID = ++id, ParentID = parentID, Category = category, Content = report.Name, View = report.Name, Level = 1 });
                    int grandparentID = id;
                    foreach (IReportViewDefinition view in
                        report.Views.Where(vd => vd.Name != string.Empty).OrderBy(n => n.Name))
                    {
                        _viewModels.Add(new AdminViewListItemViewModel { ID = ++id, ParentID = grandparentID, Category = category, Content = report.Name, View = view.Name, PreFilters = view.PreFilters, Level = 2 });
                    }
                }
            }

            _view.AdminViewList = _viewModels;
        }

        /// <summary>
        /// Unknown categories map to Int32.MaxValue and so sort after all known ones. OrderBy is
        /// stable, so unknown categories keep their first-appearance order among themselves.
        /// </summary>
        private int GetCategoryIndex(string category)
        {
            var indices = new Dictionary<string, int>
            {
                {"Staff Views", 1},
                {"Client Views", 2},
                {"Clients By Entity", 3},
                {"Binder Views", 4},
                {"Firm Views", 5},
                {"Workpaper Views", 6}
            };

            int index;

            return indices.TryGetValue(category, out index) ? index : Int32.MaxValue;

        }
        #endregion

        #region reports background worker
        /// <summary>
        /// Carries everything DoWork needs, so the worker thread reads only this object rather than
        /// presenter fields.
        /// </summary>
        private class ReportBackgroundThreadStartInfo
        {
            public IContext Context;
            public IReportDefinition Report;
            public IReportViewDefinition View;
            public Dictionary<string, string> Filters;
        }

        private class ReportBackgroundThreadResult
        {
            public object Content;
            public IReportDefinition Report;
            public IReportViewDefinition View;
        }

        private void _reportBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            ReportBackgroundThreadStartInfo startInfo = (ReportBackgroundThreadStartInfo)e.Argument;
            // GetContent runs on the worker thread using the context captured on the UI thread.
            // Any exception it throws comes back as e.Error.
            e.Result = new ReportBackgroundThreadResult { Content = startInfo.Report.Content.GetContent(startInfo.Context, startInfo.Filters), View = startInfo.View, Report = startInfo.Report };
        }

        /// <summary>
        /// When DoWork threw, e.Result is not read and an empty view is loaded.
        /// </summary>
        private void _reportBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Reading e.Result when Error is set would throw, which is why the cast is guarded.
            ReportBackgroundThreadResult result = e.Error == null ? (ReportBackgroundThreadResult)e.Result : null;

            object content = null;
            string gridXml = null;

            if (result != null)
            {
                content = result.Content;
                if (result.View != null)
                {
                    gridXml = result.View.GridXml;
                }
            }

            // With a null result every property is null. For a report's default view the title
            // falls back to the report name.
            AdminViewViewModel viewModel = new AdminViewViewModel
            {
                Content = content,
                CaptionOverrides = result?.Report.Content.CaptionOverrides,
                GridXml = gridXml,
                Title = string.IsNullOrWhiteSpace(result?.View?.Name) ? result?.Report.Name : result.View.Name,
                AddSelect = result?.Report.AddSelect,
                AddDropdownActions = result?.Report.AddDropdownActions
            };

            _view.LoadView(viewModel);
            // Runs on both success and failure, so the progress bar never stays visible.
            _view.HideProgressBar();
        }
        #endregion

        #region save view layout helpers

        /// <summary>
        /// Adds a view definition when none has this name and otherwise overwrites it. Null filters
        /// become an empty dictionary, which later still lets the filter dialog appear.
        /// </summary>
        private void HandleSaveViewLayout(AdminViewListItemViewModel viewModel, string gridXml, string viewName)
        {
            IReportDefinition report = Reports.FirstOrDefault(r => r.Name == viewModel.Content);
            if (report == null) return;
            IReportViewDefinition view = report.Views.FirstOrDefault(v => v.Name == viewName);
            if (view == null)
            {
                view = new ReportViewDefinition { Name = viewName };
                report.Views.Add(view);
            }
            view.PreFilters = viewModel.PreFilters ?? new Dictionary<string, string>();
            view.GridXml = gridXml;

            // Persists the whole report definition, not only this view.
            report.Save();
        }

        public void HandleRemoveViewLayout(AdminViewListItemViewModel viewModel)
        {
            IReportDefinition report = Reports.FirstOrDefault(r => r.Name == viewModel.Content);
            if (report == null) return;
            IReportViewDefinition view = report.Views.FirstOrDefault(v => v.Name == viewModel.View);
            if (view != null)
            {
                report.Views.Remove(view);
            }

            // The report is saved even when no view matched.
            report.Save();
        }
        #endregion

        #region Bulk Edit
        private bool HandleBulkEdit(DoBulkOperation doBulkAction, List<object> adminViewRows)
        {
            using (var context = Context.Instance)
            {
                IAdminViewBulkEditViewModel bulkEditInputViewModel =
                    new AdminViewBulkEditViewModelFactory(new AdminViewTranslator(context))
                        .CreateViewModel(doBulkAction, context, adminViewRows);

                // When the factory returns null, no dialog is shown and no reload follows.
                if (bulkEditInputViewModel == null) return false;

                return new AdminViewBulkEditOrchestrator().Run(bulkEditInputViewModel);
            }
        }

        private bool IsMainOfficeServer(IContext context)
        {
            // The cast assumes an SQL data context and throws for any other kind.
            bool isCentral = ((ISqlDataContext)context.DataContext).IsCentral;
            // Names are compared in upper case. Both a central database and a server flagged Main
            // whose name matches the SQL computer are required.
            IOfficeServerEntity mainOfficeServer = context.GetAllOfficeServers().FirstOrDefault(
                                 os => os.Main && os.ComputerName.ToUpper() == ((ISqlDataContext)context.DataContext).SqlComputerName.ToUpper());

            if (!isCentral || mainOfficeServer == null)
            {
                // The caption stays the same whichever bulk operation triggered the check.
                MessageBox.Show("This action can only be performed on the Main Office Server.", "Import Staff Work Email", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }
            return true;
        }

        private bool HandleBulkAction(DoBulkOperation doBulkAction, List<object> adminViewRows)
        {
            using (var context = Context.Instance)
            {
                IAdminViewBulkOperation bulkActionViewModel = new AdminViewBulkOperationFactory(new AdminViewTranslator(context)).CreateViewOperation(doBulkAction, context, adminViewRows);

                if (bulkActionViewModel == null) return false;

                // The operation runs with no input dialog, and its result alone decides whether
                // the report reloads.
                return bulkActionViewModel.ExecuteBulkAction();
            }
        }

        #endregion Bulk Edit
    }
}
