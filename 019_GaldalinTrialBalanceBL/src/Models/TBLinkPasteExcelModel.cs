/*
 * Holds the options for a TBLink paste into Excel as plain settable properties; the constructor
 * fills in defaults, so a new instance can be used without further setup.
 */
#region Used Namespaces

using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;
using Galdalin.TrialBalance.Infrastructure;

#endregion

namespace Galdalin.TrialBalance.BL.Models
{
    public class TBLinkPasteExcelModel
    {
        public TBLinkPasteExcelModel()
        {
            PasteOption = PasteOptions.Paste;
            OperatorOption = OperatorOptions.None;
            SignOption = SignOptions.Actual;
            UseRange = true;
            Rounding = true;
            // The precision is read once from the configured TBLink decimal places when the object
            // is built, so later changes to that setting don't reach existing instances.
            RoundingPrecision = TBSettings.GetiTBLinkDecimalPlaces();
        }

        #region Properties

        public PasteOptions PasteOption { get; set; }

        public OperatorOptions OperatorOption { get; set; }

        public SignOptions SignOption { get; set; }

        public bool UseRange { get; set; }

        public bool Rounding { get; set; }

        public int RoundingPrecision { get; set; }

        #endregion
    }
}
