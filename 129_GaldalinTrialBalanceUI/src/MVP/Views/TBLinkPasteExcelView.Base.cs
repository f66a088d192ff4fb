/*
 * Gives the paste-to-Excel dialog form a base class bound to its presenter type.
 */
using Galdalin.CommonLibrary.Tracing;

using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class TBLinkPasteExcelView_Base : GenericBaseFormView<TBLinkPasteExcelPresenter>
    {

    }
}
