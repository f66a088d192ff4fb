/*
 * Carries the settings and computed result for inserting a TB link value: font, sign, negative,
 * numeric and zero styles, rounding, truncation, number format, both formulas, the result as a
 * number and as text, and the owning window. A request can be built empty, filled from a
 * TBLinkInsertModel, or copied from another request. The properties are plain read-write wrappers
 * over private fields with no validation, so any value can be changed after construction.
 */
using System.Windows.Forms;
using Galdalin.TrialBalance.BL.Enums;
using Galdalin.TrialBalance.BL.Models;
using PostSharp.Aspects;

namespace Galdalin.TrialBalance.BL.TBLink
{
    public class TBLinkInsertRequest
    {
        #region Member Variables
        private FontInformation _fontInfo;
        private bool _formatValue;
        private IWin32Window _window;
        private bool _rounding;
        private int _roundingPrecision;
        private string _roundedTbLinkFormula;
        private string _tbLinkFormula;
        private double _tbLinkResultvalue;
        private string _tbLinkResultValueText;
        private string _numberFormat;

        private TBLinkInsert.SignOptions _signOption;
        private TBLinkInsert.NegativeStyle _negativeStyle;
        private TBLinkInsert.NumericStyle _numericStyle;
        private TBLinkInsert.ZeroStyle _zeroStyle;
        private TBLinkInsert.TruncateOptions _truncateOptions;

        #endregion

        #region Constructors
        /// <summary>
        /// Strings start empty rather than null, so text properties can be read without null
        /// checks. The booleans, RoundingPrecision and TbLinkResultValue stay false or 0, and the
        /// style enums keep their zero value.
        /// </summary>
        public TBLinkInsertRequest()
        {
            RoundedTbLinkFormula = string.Empty;
            TbLinkFormula = string.Empty;
            TbLinkResultValueText = string.Empty;
            TruncateOption = TBLinkInsert.TruncateOptions.Truncate0;
            NumberFormat = string.Empty;
        }

        //Set the Request object input parameters from the TBLinkInsertModel and IWin32Window
        public TBLinkInsertRequest(TBLinkInsertModel model, IWin32Window window)
        {
            // Every formatting field comes from the model. NumberFormat has no source here and
            // starts empty, and TruncateOption is set to Truncate0 instead of being taken from the
            // model.
            Window = window;
            FontInfo = model.FontInfo;
            FormatValue = model.Format;
            NegativeStyle = model.NegativeStyle;
            NumericStyle = model.NumericStyle;
            Rounding = model.Rounding;
            RoundingPrecision = model.RoundingPrecision;
            RoundedTbLinkFormula = model.RoundedTbLinkFormula;
            SignOption = model.SignOption;
            TbLinkFormula = model.TbLinkFormula;
            TbLinkResultValue = model.TbLinkResultvalue;
            TbLinkResultValueText = model.TbLinkResultValueText;
            ZeroStyle = model.ZeroStyle;
            TruncateOption = TBLinkInsert.TruncateOptions.Truncate0;
            NumberFormat = string.Empty;
        }

        //Set the Request object input parameters from the another TBLinkInsertRequest
        public TBLinkInsertRequest(TBLinkInsertRequest request)
        {
            // Window is an interface reference, so the copy refers to the same window object as
            // the source.
            Window = request.Window;
            FontInfo = request.FontInfo;
            FormatValue = request.FormatValue;
            NegativeStyle = request.NegativeStyle;
            NumericStyle = request.NumericStyle;
            Rounding = request.Rounding;
            RoundingPrecision = request.RoundingPrecision;
            RoundedTbLinkFormula = request.RoundedTbLinkFormula;
            SignOption = request.SignOption;
            TbLinkFormula = request.TbLinkFormula;
            TbLinkResultValue = request.TbLinkResultValue;
            TbLinkResultValueText = request.TbLinkResultValueText;
            ZeroStyle = request.ZeroStyle;
            // TruncateOption is not copied: the new request starts at Truncate0 whatever the
            // source held.
            TruncateOption = TBLinkInsert.TruncateOptions.Truncate0;
            // NumberFormat is carried over here, whereas the model constructor leaves it empty.
            NumberFormat = request.NumberFormat;
        }
        #endregion

        #region Properties
        public FontInformation FontInfo { get => _fontInfo; set => _fontInfo = value; }
        public bool FormatValue { get => _formatValue; set => _formatValue = value; }
        public IWin32Window Window { get => _window; set => _window = value; }
        public bool Rounding { get => _rounding; set => _rounding = value; }
        /// <summary>
        /// The precision is stored as given, with no range check.
        /// </summary>
        public int RoundingPrecision { get => _roundingPrecision; set => _roundingPrecision = value; }
        public string RoundedTbLinkFormula { get => _roundedTbLinkFormula; set => _roundedTbLinkFormula = value; }
        public string TbLinkFormula { get => _tbLinkFormula; set => _tbLinkFormula = value; }
        /// <summary>
        /// The numeric result and its text form are stored separately, and setting one does not
        /// update the other.
        /// </summary>
        public double TbLinkResultValue { get => _tbLinkResultvalue; set => _tbLinkResultvalue = value; }
        public string TbLinkResultValueText { get => _tbLinkResultValueText; set => _tbLinkResultValueText = value; }
        public string NumberFormat { get => _numberFormat; set => _numberFormat = value; }
        public TBLinkInsert.SignOptions SignOption { get => _signOption; set => _signOption = value; }
        public TBLinkInsert.NegativeStyle NegativeStyle { get => _negativeStyle; set => _negativeStyle = value; }
        public TBLinkInsert.NumericStyle NumericStyle { get => _numericStyle; set => _numericStyle = value; }
        public TBLinkInsert.ZeroStyle ZeroStyle { get => _zeroStyle; set => _zeroStyle = value; }
        public TBLinkInsert.TruncateOptions TruncateOption { get => _truncateOptions; set => _truncateOptions = value; }
        #endregion
    }
}
