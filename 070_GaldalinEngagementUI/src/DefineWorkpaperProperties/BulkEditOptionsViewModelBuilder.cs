/*
 * Builds the bulk edit options view model from a request. It builds the tab tree for the request's
 * binder and looks up the request's tab in that tree by Guid. It then fills the captions, the
 * current roll-forward value, and an option list built from three fixed roll-forward values.
 */
using System.Collections.Generic;
using Galdalin.Engagement.BL.Entities.Enums;
using Galdalin.Engagement.UI.Shared;
using PostSharp.Patterns.Diagnostics;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    [Log]
    public class BulkEditOptionsViewModelBuilder : IBulkEditOptionsViewModelBuilder
    {
        private readonly ShowBulkEditOptionsRequest _request;
        private readonly IRollForwardOptionsBuilder _rollForwardOptionsBuilder;
        private readonly ISimpleTabTreeBuilder _tabsBuilder;

        public BulkEditOptionsViewModelBuilder(ShowBulkEditOptionsRequest request,
            ISimpleTabTreeBuilder tabsBuilder,
            IRollForwardOptionsBuilder rollForwardOptionsBuilder)
        {
            _request = request;
            _tabsBuilder = tabsBuilder;
            _rollForwardOptionsBuilder = rollForwardOptionsBuilder;
        }

        public BulkEditOptionsViewModel BuildFormViewModel()
        {
            var tab = _tabsBuilder.BuildTabsTree(_request.SelectedBinder);
            var selectedTab = tab.FindById(_request.Tab.Guid);
            // Only these three values are offered, handed to the options builder in this order.
            var options = new List<RollForward>
            {
                RollForward.Inherit,
                RollForward.DoNotIncludeInRollForward,
                RollForward.IncludeInRollForward
            };

            // The setters in this initializer raise PropertyChanged before any handler can be
            // attached, so nothing is notified. An ampersand in a label marks the letter after it
            // as that control's access key.
            var model = new BulkEditOptionsViewModel
            {
                FormText = "Bulk Edit Options",
                OkButtonText = "OK",
                CancelButtonText = "Cancel",
                HelpButtonText  = "&H",
                TabLocationLabelText = "&Tab Location:",
                RollForwardOptionsText = "&Roll forward option:",
                SelectedRollForward = _request.RollForward,
                TabRoot = tab,
                SelectedTab = selectedTab,
                RollForwardOptions = _rollForwardOptionsBuilder.GetRollForwardOptions(options, true)
            };

            return model;
        }
    }
}
