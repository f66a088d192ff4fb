/*
 * Declares the options for pasting a TB link into Word. It covers numeric, sign, negative and zero
 * styles, a truncate choice taken from a view-model list, and decimal places. The paste option and
 * range flag can only be read.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Presenters;
    using static BL.Enums.TBLinkInsert;
    using MVP.PasteTBLink;

    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords",
        MessageId = "Classifications")]
    public interface ITBLinkPasteWordView : IGenericBaseView<TBLinkPasteWordPresenter>
    {
        NumericStyle NumericStyle { get; set; }

        SignOptions SignOption { get; set; }
        NegativeStyle NegativeStyle { get; set; }
        ZeroStyle ZeroStyle { get; set; }

        IList<TBLinkTruncateOptionsViewModel> TruncateDataSource { set; }
        TBLinkTruncateOptionsViewModel Truncate { get; set; }
        /// <summary>
        /// Set-only and takes a TruncateOptions value to reset the choice, while Truncate reads and
        /// writes the selected view-model item.
        /// </summary>
        TruncateOptions TruncateOptionReset { set; }
        /// <summary>
        /// PasteOption and UseRange are read-only here, unlike in ITBLinkPasteExcelView.
        /// </summary>
        PasteOptions PasteOption { get; }

        int DecimalPlaces { get; set; }
        bool UseRange { get; }
    }
}
