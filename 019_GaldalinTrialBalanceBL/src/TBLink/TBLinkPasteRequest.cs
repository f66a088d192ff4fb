/*
 * Carries paste settings for a trial-balance link, built from a Word paste model, an Excel paste
 * model or another paste request. The Word constructor always turns on FormatValue and Rounding
 * and takes its styles and truncate option from the model. The Excel constructor turns FormatValue
 * off, takes Rounding from the model and adds an operator option, and TargetExcel records which of
 * the two was used.
 */
using PostSharp.Patterns.Diagnostics;
using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;
using Galdalin.TrialBalance.BL.Models;
using Galdalin.TrialBalance.Infrastructure;

namespace Galdalin.TrialBalance.BL.TBLink
{
    [Log]
    public class TBLinkPasteRequest : TBLinkInsertRequest
    {
        public TBLinkPasteRequest(TBLinkPasteWordModel model)
        {
            FormatValue = true;
            Rounding = true;
            TruncateOption = model.Truncate;
            // DecimalPlaces becomes RoundingPrecision, which TBLinkOptions uses to build or round
            // the display pattern.
            RoundingPrecision = model.DecimalPlaces;
            UseRange = model.UseRange;
            SignOption = model.SignOption;
            NegativeStyle = model.NegativeStyle;
            ZeroStyle = model.ZeroStyle;
            NumericStyle = model.NumericStyle;
            PasteOption = model.PasteOption;
            TargetExcel = false;
            TbLinkResultValue = 0;
            NumberFormat = string.Empty;
        }

        public TBLinkPasteRequest(TBLinkPasteExcelModel model)
        {
            FormatValue = false;
            Rounding = model.Rounding;
            RoundingPrecision = model.RoundingPrecision;
            SignOption = model.SignOption;
            PasteOption = model.PasteOption;
            OperatorOption = model.OperatorOption;
            UseRange = model.UseRange;
            TargetExcel = true;
            NumberFormat = string.Empty;
        }

        /// <summary>
        /// After base(request) runs, rounding, sign and the paste-only fields are reassigned from
        /// request; styles and the truncate option are not set in this constructor.
        /// </summary>
        public TBLinkPasteRequest(TBLinkPasteRequest request) : base(request)
        {
            Rounding = request.Rounding;
            RoundingPrecision = request.RoundingPrecision;
            SignOption = request.SignOption;
            PasteOption = request.PasteOption;
            OperatorOption = request.OperatorOption;
            UseRange = request.UseRange;
            TargetExcel = request.TargetExcel;
        }

        private PasteOptions pasteOption;
        public PasteOptions PasteOption
        {
            get { return pasteOption; }
            set { pasteOption = value; }
        }

        private OperatorOptions operatorOption;
        /// <summary>
        /// Set only by the Excel and copy constructors; TBLinkOptions uses it to join an existing
        /// cell value to the formula.
        /// </summary>
        public OperatorOptions OperatorOption
        {
            get { return operatorOption; }
            set { operatorOption = value; }
        }

        private bool useRange;
        public bool UseRange
        {
            get { return useRange; }
            set { useRange = value; }
        }

        private bool targetExcel;
        public bool TargetExcel
        {
            get { return targetExcel; }
            set { targetExcel = value; }
        }
    }
}
