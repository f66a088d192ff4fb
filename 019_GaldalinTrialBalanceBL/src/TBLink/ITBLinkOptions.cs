/*
 * Applies operator, rounding and sign options to formula text, with each call returning the
 * adjusted formula, and exposes the paste request.
 */
namespace Galdalin.TrialBalance.BL.TBLink
{
    public interface ITBLinkOptions
    {
        string ApplyOperatorOptions(string cellValue, string formula);

        string ApplyRoundingOptions(string formula);

        string ApplySignOptions(string formula);

        void FormatValue();

        TBLinkPasteRequest PasteRequest { get; }
    }
}
