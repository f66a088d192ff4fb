/*
 * Base form storing a presenter of any type, set through AttachToPresenter and available to
 * subclasses as _presenter.
 */
using Galdalin.Engagement.BL;
using System.Windows.Forms;

namespace Galdalin.Engagement.UI
{
  public class GenericBaseFormView<TPresenter>: Form
  {
    protected TPresenter _presenter;

    public void AttachToPresenter(TPresenter presenter)
    {
      _presenter = presenter;
    }
  }
}
