/*
 * Form base class that fixes the presenter type to ClassificationsPresenter.
 */
namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class ClassificationView_Base : GenericBaseFormView<Presenters.ClassificationsPresenter>
    {
        #region Constructor
        public ClassificationView_Base()
        {
        }
        #endregion
    }
}
