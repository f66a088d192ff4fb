/*
 * Supplies the bulk-edit options dialog. CreateView returns a new view, and CreatePresenter ties
 * that view and the request to a presenter whose view-model builder gets its own new tab-tree and
 * roll-forward builders.
 */
using Galdalin.Engagement.UI.Shared;

namespace Galdalin.Engagement.UI.DefineWorkpaperProperties
{
    public class BulkEditOptionsFactory : IBulkEditOptionsFactory
    {
        public IBulkEditOptionsPresenter CreatePresenter(IBulkEditOptionsView view, ShowBulkEditOptionsRequest request)
        {
            ISimpleTabTreeBuilder tabTreeBuilder = new SimpleTabTreeBuilder();
            IRollForwardOptionsBuilder rollForwardOptionsBuilder = new RollForwardOptionsBuilder();
            // Each call builds fresh helpers, so presenters share no builder state.
            IBulkEditOptionsViewModelBuilder viewModelBuilder = new BulkEditOptionsViewModelBuilder(request, tabTreeBuilder, rollForwardOptionsBuilder);

            return new BulkEditOptionsPresenter(view, request, viewModelBuilder);
        }

        public IBulkEditOptionsView CreateView()
        {
            return new BulkEditOptionsView();
        }
    }
}
