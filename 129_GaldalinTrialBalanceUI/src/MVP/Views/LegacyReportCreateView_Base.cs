/*
 * A non-generic base form that ties the generic form view to LegacyReportCreatePresenter as its
 * presenter type.
 */
using PostSharp.Patterns.Diagnostics;
using System.Windows.Forms;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using Galdalin.TrialBalance.UI.MVP.Presenters;

namespace Galdalin.TrialBalance.UI.MVP.Views
{
    public class LegacyReportCreateView_Base
                : GenericBaseFormView<LegacyReportCreatePresenter>
    {
        public LegacyReportCreateView_Base()
            : base() { }
    }
}
