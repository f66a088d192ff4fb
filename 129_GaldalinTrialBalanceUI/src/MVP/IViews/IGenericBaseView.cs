// The view side of GenericBasePresenter/GenericBaseFormView: a view that takes its presenter after construction.
// Its source is not in the tree; GenericBaseFormView<TPresenter> holds the one member every view implements.
namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    public interface IGenericBaseView<TPresenter>
    {
        void AttachToPresenter(TPresenter presenter);
    }
}
