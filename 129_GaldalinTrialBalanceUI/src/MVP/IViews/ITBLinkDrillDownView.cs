/*
 * Declares a drill-down window that shows a DataTable of rows behind a TB link, with settable link
 * text and window title.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using Presenters;

    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
        MessageId = "Classifications")]
    public interface ITBLinkDrillDownView : IGenericBaseView<TBLinkDrillDownPresenter>
    {
        DataTable TBLinkDrillDownDataSource { set; }
        string TBLinkText { get; set; }
        string FormTitle { get; set; }
    }
}
