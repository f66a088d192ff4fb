/*
 * Windows Forms base form that keeps a presenter; _presenter stays at its default value until
 * AttachToPresenter is called.
 */
using System.Windows.Forms;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class GenericBaseFormView<TPresenter> : Form
    {
        #region Fields
        protected TPresenter _presenter;
        #endregion
        #region Functions
        public void AttachToPresenter(TPresenter presenter)
        {
            _presenter = presenter;
        }
        #endregion

        public GenericBaseFormView()
        {
        }
    }
}
