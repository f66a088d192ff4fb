/*
 * Runs a bulk edit of tab and roll-forward settings for a set of selected workpaper rows. Run
 * works out defaults common to all rows and puts them in a request. It passes that request to a
 * view and presenter from the factory and shows the view. After the view is disposed,
 * ApplyBulkEditChanges reads the outcome from the same request's Results, writes it to each row
 * and validates the row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.BL.Features.AddWorkpapers;
using Galdalin.Engagement.Infrastructure.Enums;
using Galdalin.Engagement.Infrastructure.Guids;
using Galdalin.Engagement.UI.Shared;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    public class BulkEditOptionsOrchestrator : IBulkEditOptionsOrchestrator
    {
        private readonly IBulkEditOptionsFactory _bulkEditFactory;
        private readonly IValidationAdapter _validator;

        public BulkEditOptionsOrchestrator(IBulkEditOptionsFactory factory, IValidationAdapter validator)
        {
            _bulkEditFactory = factory;
            _validator = validator;
        }

        public void Run(nint ownerHandle, ShowDefineWorkpaperPropertiesRequest request, SimpleTabViewModel tabRoot, List<DefineWorkpaperViewModel> selected)
        {
            // A default tab is set only when every selected row has the same tab; mixed tabs or an
            // empty selection leave Guid.Empty.
            Guid defaultTabId = GetDefaultTabId(selected.Select(s => s.Tab.Id).Distinct().ToList());
            RollForward rollforwardId = GetDefaultRollForwardId(selected);

            var bulkEditRequest = new ShowBulkEditOptionsRequest
            {
                Owner = ownerHandle,
                SelectedBinder = request.SelectedBinder,
                Tab = new TabGuid(defaultTabId),
                RollForward = rollforwardId
            };

            // Attach runs before ShowView, so the view already has its presenter when shown.
            using (IBulkEditOptionsView view = _bulkEditFactory.CreateView())
            {
                IBulkEditOptionsPresenter presenter = _bulkEditFactory.CreatePresenter(view, bulkEditRequest);
                view.Attach(presenter);
                presenter.ShowView();
            }

            ApplyBulkEditChanges(bulkEditRequest, tabRoot, selected);
        }

        private static RollForward GetDefaultRollForwardId(List<DefineWorkpaperViewModel> selected)
        {
            List<RollForward> rollforwardIds = selected.Select(s => s.RollforwardId).Distinct().ToList();

            // Cast of -1, which is not a named RollForward value, stands for no common
            // roll-forward; for example, rows holding two different values give a two-item list,
            // so -1 is kept.
            RollForward rollforwardId = (RollForward)(-1);
            if (rollforwardIds.Any() && rollforwardIds.Count() == 1)
            {
                rollforwardId = rollforwardIds.First();
            }

            return rollforwardId;
        }

        private static Guid GetDefaultTabId(List<Guid> tabIds)
        {
            Guid defaultTabId = Guid.Empty;
            if (tabIds.Any() && tabIds.Count() == 1)
            {
                defaultTabId = tabIds.First();
            }

            return defaultTabId;
        }

        private void ApplyBulkEditChanges(ShowBulkEditOptionsRequest request, SimpleTabViewModel tabRoot, List<DefineWorkpaperViewModel> selected)
        {
            var results = request.Results;

            // If the changes were not applied, no row is changed or validated.
            if (!results.ApplyChanges)
            {
                return;
            }

            if (selected == null || !selected.Any())
            {
                return;
            }

            foreach (DefineWorkpaperViewModel s in selected)
            {
                // null/empty guid means don't set
                if (!results.Tab.IsEmptyGuid)
                {
                    // FindById returns null when no node in the tree has this id, and that null is
                    // then assigned to the row.
                    SimpleTabViewModel actualTab = tabRoot.FindById(results.Tab);
                    s.Tab = actualTab;
                }

                // -1 value means don't set
                if (results.Rollforward.IsDefined())
                {
                    s.RollforwardId = results.Rollforward;
                }

                // Validation runs inside the loop with the whole selection, so rows later in the
                // list still hold their old values while earlier rows are checked.
                _validator.ValidateEntry(request.SelectedBinder, selected, s);
            }
        }
    }
}
