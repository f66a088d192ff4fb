/*
 * Holds the number-formatting and paste options for a TBLink paste into Word as settable
 * properties; the constructor sets the defaults, such as thousands grouping, parenthesised
 * negatives and a hyphen for zero.
 */
#region Used Namespaces

using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;
using Galdalin.TrialBalance.Infrastructure;

#endregion

namespace Galdalin.TrialBalance.BL.Models
{
    public class TBLinkPasteWordModel
    {
        public TBLinkPasteWordModel()
        {
            NumericStyle = NumericStyle.Thousands;
            SignOption = SignOptions.Actual;
            NegativeStyle = NegativeStyle.Paranthesis;
            ZeroStyle = ZeroStyle.Hyphen;
            Truncate = TruncateOptions.Truncate0;
            // Decimal places are read once from the configured TBLink setting when the object is
            // built; unlike the Excel model, range use starts switched off here.
            DecimalPlaces = TBSettings.GetiTBLinkDecimalPlaces();
            PasteOption = PasteOptions.Paste;
            UseRange = false;
        }

        #region Properties

        public NumericStyle NumericStyle { get; set; }

        public SignOptions SignOption { get; set; }

        public NegativeStyle NegativeStyle { get; set; }

        public ZeroStyle ZeroStyle { get; set; }

        public TruncateOptions Truncate { get; set; }

        public PasteOptions PasteOption { get; set; }

        public int DecimalPlaces { get; set; }

        public bool UseRange { get; set; }

        #endregion
    }
}
