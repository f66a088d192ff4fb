/*
 * Turns a trial-balance link request into either a spreadsheet formula or display text. For
 * formulas, callers pass a formula string through ApplyOperatorOptions, ApplyRoundingOptions and
 * ApplySignOptions, each wrapping or prefixing it from the request's settings. For text,
 * FormatValue scales the numeric result by the truncate option, applies the sign option to the
 * number itself and writes it back into the request. It then picks a pattern: one based on
 * rounding outside Word, or one chosen by zero, negative and numeric style when the command
 * context is hosted by Word. The request object is shared state, since results are written into
 * its TbLinkResultValue and TbLinkResultValueText rather than returned.
 */
using System;
using System.Globalization;
using PostSharp.Patterns.Diagnostics;
using Galdalin.TrialBalance.Infrastructure;
using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;

namespace Galdalin.TrialBalance.BL.TBLink
{
    [Log]
    public class TBLinkOptions : ITBLinkOptions
    {
        /// <summary>
        /// Shared with the caller: FormatValue overwrites its TbLinkResultValue and
        /// TbLinkResultValueText, so each call truncates and re-signs whatever value is stored at
        /// that moment.
        /// </summary>
        protected TBLinkInsertRequest Request;
        protected ICommandContext CommandContext;

        /// <summary>
        /// Null when Request is a plain TBLinkInsertRequest; FormatTruncate accepts that, but
        /// ApplyOperatorOptions and GetOperator dereference it directly and so need a paste
        /// request.
        /// </summary>
        public TBLinkPasteRequest PasteRequest
        {
            get
            {
                return Request as TBLinkPasteRequest;
            }
        }
        public TBLinkOptions(TBLinkInsertRequest request, ICommandContext commandContext)
        {
            Request = request;
            CommandContext = commandContext;
        }

        /// <summary>
        /// Puts the existing cell content and an operator in front of the formula, so cellValue
        /// "100" with Add and formula "X" gives "100+X"; an empty cell value or
        /// OperatorOptions.None returns the formula unchanged.
        /// </summary>
        public string ApplyOperatorOptions(string cellValue, string formula)
        {
            if (!String.IsNullOrEmpty(cellValue) && PasteRequest.OperatorOption != OperatorOptions.None)
            {
                formula = String.Format("{0}{1}{2}", cellValue, GetOperator(), formula);
            }

            return formula;
        }

        /// <summary>
        /// With Rounding on and precision 2, formula "A1" becomes "ROUND(A1,2)"; the precision is
        /// inserted as it stands, including a negative value.
        /// </summary>
        public string ApplyRoundingOptions(string formula)
        {
            return Request.Rounding ? String.Format("ROUND({0},{1})", formula, Request.RoundingPrecision) : formula;
        }

        /// <summary>
        /// Wraps the whole formula, so "A1-B1" reversed becomes "-(A1-B1)"; any other sign option
        /// leaves the formula untouched.
        /// </summary>
        public string ApplySignOptions(string formula)
        {
            switch (Request.SignOption)
            {
                case SignOptions.Reverse:
                    return String.Format("-({0})", formula);
                case SignOptions.Absolute:
                    return String.Format("ABS({0})", formula);
                default:
                    return formula;
            }
        }

        /// <summary>
        /// The default branch covers None and any unlisted value; ApplyOperatorOptions never
        /// reaches it for None because it checks that first.
        /// </summary>
        private string GetOperator()
        {
            switch (PasteRequest.OperatorOption)
            {
                case OperatorOptions.Add:
                    return "+";
                case OperatorOptions.Subtract:
                    return "-";
                case OperatorOptions.Multiply:
                    return "*";
                case OperatorOptions.Divide:
                    return "/";
                default:
                    return string.Empty;
            }
        }

        public void FormatValue()
        {
            string thousandsCurrencyFormat;
            string defaultCurrencyWithDecimalPoint;
            // French-Canadian patterns put the symbol after the digits with a space, and others
            // put it first; both use parentheses for negatives, and these two strings are only
            // passed along on the Word path.
            if (Localizer.IsFrenchCanada)
            {
                thousandsCurrencyFormat = "{0:#,##0 " + Localizer.CurrencySymbol + ";(#,##0 " + Localizer.CurrencySymbol + ")}";
                defaultCurrencyWithDecimalPoint = "{0:#,##0.00 " + Localizer.CurrencySymbol + ";(#,##0.00 " + Localizer.CurrencySymbol + ")}";
            }
            else
            {
                thousandsCurrencyFormat = "{0:" + Localizer.CurrencySymbol + "#,##0;(" + Localizer.CurrencySymbol + "#,##0)}";
                defaultCurrencyWithDecimalPoint = "{0:" + Localizer.CurrencySymbol + "#,##0.00;(" + Localizer.CurrencySymbol + "#,##0.00)}";
            }
            // Example: Truncate3 with 1234567 gives 1235, and Reverse then stores -1235.
            var tbLinkResultVal = FormatTruncate(Request.TbLinkResultValue, PasteRequest);
            switch (Request.SignOption)
            {
                case SignOptions.Reverse:
                    tbLinkResultVal *= -1;
                    break;
                case SignOptions.Absolute:
                    tbLinkResultVal = Math.Abs(tbLinkResultVal);
                    break;
            }
            Request.TbLinkResultValue = tbLinkResultVal;
            // The invariant text written here stays in place on the Word path when a NegativeStyle
            // or NumericStyle matches no case below.
            Request.TbLinkResultValueText = Request.TbLinkResultValue.ToString(CultureInfo.InvariantCulture);

            // Word output follows the request's zero, negative and numeric styles; other hosts
            // only distinguish rounded from unrounded output.
            if (CommandContext.HostedByWord)
            {
                FormatValue(thousandsCurrencyFormat, defaultCurrencyWithDecimalPoint);
            }
            else
            {
                FormatValue(Request.Rounding);
            }
        }

        /// <summary>
        /// Unrounded output has two decimals with parentheses for negatives, so -1234.5 becomes
        /// "(1,234.50)"; group and decimal separators come from the current culture.
        /// </summary>
        private void FormatValue(bool rounding)
        {
            Request.TbLinkResultValueText = rounding
                ? FormatValue_RoundingPrecision()
                : string.Format("{0:#,##0.00;(#,##0.00)}", Request.TbLinkResultValue);
        }


        private void FormatValue(string defaultCurrency, string defaultCurrencyWithDecimalPoint)
        {
            // Zero is checked before NegativeStyle because ZeroStyle alone decides how a zero is
            // shown.
            if (Request.TbLinkResultValue == 0)
            {
                FormatValue_ZeroStyle(defaultCurrency, defaultCurrencyWithDecimalPoint);
                return;
            }
            switch (Request.NegativeStyle)
            {
                case NegativeStyle.Paranthesis:
                    FormatValue_NumericStyleForParanthesis(defaultCurrency, defaultCurrencyWithDecimalPoint);
                    break;
                case NegativeStyle.SignBeforeNumber:
                    FormatValue_NumericStyleForSignBeforeNumber(defaultCurrency, defaultCurrencyWithDecimalPoint);
                    break;
                case NegativeStyle.SignAfterNumber:
                    FormatValue_NumericStyleForSignAfterNumber(defaultCurrency, defaultCurrencyWithDecimalPoint);
                    break;
            }
        }

        /// <summary>
        /// The negative sign trails the digits: with Rounding off, -1234.5 formats through
        /// "{0:#,##0.00;#,##0.00-}" as "1,234.50-".
        /// </summary>
        private void FormatValue_NumericStyleForSignAfterNumber(string defaultCurrency, string defaultCurrencyWithDecimalPoint)
        {
            switch (Request.NumericStyle)
            {
                case NumericStyle.Thousands:
                    FormatValue_RoundOptions("#,##0", "", ";", "-}", "{0:#,##0;#,##0-}", "{0:#,##0.00;#,##0.00-}");
                    break;
                case NumericStyle.Currency:
                    FormatValue_RoundOptionsWithLocalizer("#,##0", ";", "-}",
                        defaultCurrency,
                        defaultCurrencyWithDecimalPoint);
                    break;
                case NumericStyle.Percent:
                    FormatValue_RoundOptions("#0", "%", ";", "-}", "{0:#0%;#0%-}", "{0:#0.00%;#0.00%-}");
                    break;
            }
        }

        /// <summary>
        /// Leading minus sign, so -1234.5 unrounded gives "-1,234.50"; the percent patterns scale
        /// by 100 as the .NET % specifier does, so -0.125 gives "-12.50%".
        /// </summary>
        private void FormatValue_NumericStyleForSignBeforeNumber(string defaultCurrency, string defaultCurrencyWithDecimalPoint)
        {
            switch (Request.NumericStyle)
            {
                case NumericStyle.Thousands:
                    FormatValue_RoundOptions("#,##0", "", ";-", "}", "{0:#,##0;-#,##0}", "{0:#,##0.00;-#,##0.00}");
                    break;
                case NumericStyle.Currency:
                    FormatValue_RoundOptionsWithLocalizer("#,##0", ";-", "}",
                        defaultCurrency,
                        defaultCurrencyWithDecimalPoint);
                    break;
                case NumericStyle.Percent:
                    FormatValue_RoundOptions("#0", "%", ";-", "}", "{0:#0%;-#0%}", "{0:#0.00%;-#0.00%}");
                    break;
            }
        }

        /// <summary>
        /// Parentheses replace the sign, so -1234.5 unrounded gives "(1,234.50)".
        /// </summary>
        private void FormatValue_NumericStyleForParanthesis(string defaultCurrency, string defaultCurrencyWithDecimalPoint)
        {
            switch (Request.NumericStyle)
            {
                case NumericStyle.Thousands:
                    FormatValue_RoundOptions("#,##0", "", ";(", ")}", "{0:#,##0;(#,##0)}", "{0:#,##0.00;(#,##0.00)}");
                    break;
                case NumericStyle.Currency:
                    FormatValue_RoundOptionsWithLocalizer("#,##0", ";(", ")}",
                        defaultCurrency,
                        defaultCurrencyWithDecimalPoint);
                    break;
                case NumericStyle.Percent:
                    FormatValue_RoundOptions("#0", "%", ";(", ")}", "{0:#0%;(#0%)}", "{0:#0.00%;(#0.00%)}");
                    break;
            }
        }

        /// <summary>
        /// Hyphen shows "-", Comma prints the zero as digits through the parenthesis patterns (for
        /// example "0.00" with Rounding off), and any other style shows nothing; a Percent numeric
        /// style falls through to the thousands pattern here.
        /// </summary>
        private void FormatValue_ZeroStyle(string defaultCurrency, string defaultCurrencyWithDecimalPoint)
        {
            switch (Request.ZeroStyle)
            {
                case ZeroStyle.Hyphen:
                    Request.TbLinkResultValueText = "-";
                    break;
                case ZeroStyle.Comma:
                    if (Request.NumericStyle == NumericStyle.Currency)
                    {
                        FormatValue_RoundOptionsWithLocalizer("#,##0", ";(", ")}", defaultCurrency,
                            defaultCurrencyWithDecimalPoint);
                        break;
                    }
                    FormatValue_RoundOptions("#,##0", "", ";(", ")}", "{0:#,##0;(#,##0)}", "{0:#,##0.00;(#,##0.00)}");
                    break;
                default:
                    Request.TbLinkResultValueText = "";
                    break;
            }
        }

        /// <summary>
        /// A non-negative precision builds the pattern from GetDecimalPlaces; a negative precision
        /// instead formats the result of TBLinkStaticFunctions.Round with no decimals.
        /// </summary>
        private string FormatValue_RoundingPrecision()
        {
            if (Request.RoundingPrecision >= 0)
            {
                var format = "#,##0" + TBLinkStaticFunctions.GetDecimalPlaces(Request.RoundingPrecision);
                format = "{0:" + format + ";(" + format + ")}";
                return String.Format(format, Request.TbLinkResultValue);
            }
            else
            {
                return String.Format("{0:#,##0;(#,##0)}", TBLinkStaticFunctions.Round(Request.TbLinkResultValue, Request.RoundingPrecision));
            }
        }

        /// <summary>
        /// Builds a two-section pattern: with D the GetDecimalPlaces result, Thousands with
        /// parentheses yields "{0:#,##0D;(#,##0D)}", so midfix and postfix carry the negative
        /// marker and the closing brace.
        /// </summary>
        private void FormatValue_RoundOptions(string numberFormat, string symbolAfterNumericStyle, string formatMidfix,
            string formatPostfix, string formatterString, string decimalFormatterString)
        {
            if (Request.Rounding)
            {
                if (Request.RoundingPrecision >= 0)
                {
                    var format = numberFormat + TBLinkStaticFunctions.GetDecimalPlaces(Request.RoundingPrecision) +
                                 symbolAfterNumericStyle;
                    format = "{0:" + format + formatMidfix + format + formatPostfix;
                    Request.TbLinkResultValueText = String.Format(format, Request.TbLinkResultValue);
                }
                else
                {
                    // A negative precision formats the result of TBLinkStaticFunctions.Round with
                    // the fixed pattern, which shows no decimal places.
                    Request.TbLinkResultValueText = String.Format(formatterString,
                        TBLinkStaticFunctions.Round(Request.TbLinkResultValue, Request.RoundingPrecision));
                }
            }
            else
            {
                // With Rounding off the precision is ignored and two decimals are shown.
                Request.TbLinkResultValueText = String.Format(decimalFormatterString, Request.TbLinkResultValue);
            }
        }

        private void FormatValue_RoundOptionsWithLocalizer(string numberFormat, string formatMidfix,
            string formatPostfix, string defaultCurrency, string defaultCurrencyWithDecimalPoint)
        {
            // Same branching as FormatValue_RoundOptions, but the pattern comes from
            // BuildCurrencyFormat, so the symbol is placed by locale.
            if (Request.Rounding)
            {
                if (Request.RoundingPrecision >= 0)
                {
                    Request.TbLinkResultValueText = String.Format(BuildCurrencyFormat(
                        numberFormat + TBLinkStaticFunctions.GetDecimalPlaces(Request.RoundingPrecision), formatMidfix, formatPostfix),
                        Request.TbLinkResultValue);
                }
                else
                {
                    // The zero-decimal currency pattern is built from the midfix and postfix, so
                    // negatives follow the chosen NegativeStyle.
                    Request.TbLinkResultValueText = String.Format(BuildCurrencyFormat(numberFormat, formatMidfix, formatPostfix),
                        TBLinkStaticFunctions.Round(Request.TbLinkResultValue, Request.RoundingPrecision));
                }
            }
            else
            {
                // Unrounded currency text appends ".00", so -1234.5 with parentheses and symbol S
                // before the digits gives "(S1,234.50)".
                Request.TbLinkResultValueText =
                    String.Format(BuildCurrencyFormat(numberFormat + ".00", formatMidfix, formatPostfix), Request.TbLinkResultValue);
            }
        }

        /// <summary>
        /// The symbol follows the digits for French-Canadian text, to match the placement used in
        /// FormatValue(), and comes before them otherwise.
        /// </summary>
        private string BuildCurrencyFormat(string numberFormat, string formatMidfix, string formatPostfix)
        {
            var format = Localizer.IsFrenchCanada
                ? numberFormat + " " + Localizer.CurrencySymbol
                : Localizer.CurrencySymbol + numberFormat;
            // Example: numberFormat "#,##0.00", midfix ";(" and postfix ")}" give
            // "{0:S#,##0.00;(S#,##0.00)}" outside French Canada, where S is the currency symbol.
            return "{0:" + format + formatMidfix + format + formatPostfix;
        }

        /// <summary>
        /// Divides by 10, 1,000, 10^6 or 10^9 and rounds to a whole number with the default to-even
        /// rule of Math.Round, so 2500 with Truncate3 gives 2 and 3500 gives 4; a null paste
        /// request or no truncate option returns the value unchanged.
        /// </summary>
        private double FormatTruncate(double val, TBLinkPasteRequest pasteRequest)
        {
            if (pasteRequest == null)
                return val;

            switch (pasteRequest.TruncateOption)
            {
                case TruncateOptions.Truncate1:
                    return Math.Round(val / 10, 0);

                case TruncateOptions.Truncate3:
                    return Math.Round(val / 1000, 0);

                case TruncateOptions.Truncate6:
                    return Math.Round(val / 1000000, 0);

                case TruncateOptions.Truncate9:
                    return Math.Round(val / 1000000000, 0);

                default:
                    return val;
            }
        }
    }
}
