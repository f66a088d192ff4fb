/*
 * Declares the options for pasting a TB link into Excel: rounding with an integer precision,
 * whether to use a range, and paste, sign and operator choices.
 */
namespace Galdalin.TrialBalance.UI.MVP.IViews
{
    using System;
    using static BL.Enums.TBLinkInsert;
    using Presenters;

    public interface ITBLinkPasteExcelView : IGenericBaseView<TBLinkPasteExcelPresenter>
    {
        Boolean Rounding { get; set; }
        /// <summary>
        /// Precision is an Int32 here, unlike the decimal RoundingPrecision of ITBLinkInsertView.
        /// </summary>
        Int32 RoundingPrecision { get; set; }
        Boolean RoundingPrecisionEnabled { set; }

        Boolean UseRange { get; set; }

        PasteOptions PasteOption { get; set; }
        SignOptions SignOption { get; set; }
        OperatorOptions OperatorOption { get; set; }
    }
}
