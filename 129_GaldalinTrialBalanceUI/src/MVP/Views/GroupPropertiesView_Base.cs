/*
 * Closes the generic base form view over the group properties presenter and adds nothing of its
 * own.
 */
namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class GroupPropertiesView_Base : GenericBaseFormView<Presenters.GroupPropertiesPresenter>
    {
        public GroupPropertiesView_Base()
            : base()
        {
        }
    }
}
