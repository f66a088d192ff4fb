namespace Galdalin.TrialBalance.BL.Enums
{
    /// <summary>
    /// Formatting and calculation options for inserted trial balance links.
    /// </summary>
    public static class TBLinkInsert
    {
        public enum FundLevelType
        {
            None,
            FundType,
            FundSubType,
            Fund,
        }

        /// <summary>
        /// Values are negative, and 0 means Undefined.
        /// </summary>
        public enum LinkType
        {
            AccountDetail = -12,
            RatioClass = -11,
            AccountClass = -10,
            AccountGroup = -8,
            AccountType = -7,
            Undefined = 0,
        }

        public enum NegativeStyle
        {
            Undefined = 0,
            Paranthesis = 1,
            SignBeforeNumber = 2,
            SignAfterNumber = 3,
            // Aliases by which 129's Word paste dialog and link insert presenter name the styles above:
            // "(123)", "-123" and "123-".
            Infix = Paranthesis,
            Prefix = SignBeforeNumber,
            Postfix = SignAfterNumber,
            SignBefore = SignBeforeNumber,
            SignAfter = SignAfterNumber,
        }

        public enum NumericStyle
        {
            Undefined = 0,
            Thousands = 1,
            Currency = 2,
            Percent = 3,
            // Named by 037's Excel link insert (the style of a link that is neither currency nor percent) and numbered
            // nowhere in the tree: 4 collides with no other.
            Normal = 4,
            // Aliases by which 129's Word paste dialog names the styles above.
            ThousandsComma = Thousands,
            CurrencyDollars = Currency,
            PercentSigns = Percent,
        }

        public enum OperatorOptions
        {
            None = 0,
            Add = 1,
            Subtract = 2,
            Multiply = 3,
            Divide = 4,
        }

        public enum PasteOptions
        {
            Undefined = 0,
            Paste = 1,
            PasteSum = 2,
            // Aliases by which 037's paste actions name the summed paste (Excel writes one summed formula per range).
            RemapRange = PasteSum,
            SUM = PasteSum,
            // Aliases by which 129's Word paste dialog names the plain and summed paste.
            SumFunction = PasteSum,
            TBLinkFormat = Paste,
        }

        public enum SignOptions
        {
            Undefined = 0,
            Actual = 1,
            Reverse = 2,
            Absolute = 3,
            // Aliases by which 129's Word paste dialog names the options above.
            ActualSign = Actual,
            ReverseSign = Reverse,
            AbsoluteValue = Absolute,
        }

        /// <summary>
        /// The value is the number of digits truncated, for example 3 for thousands; only 0, 1, 3,
        /// 6 and 9 are allowed.
        /// </summary>
        public enum TruncateOptions
        {
            Truncate0 = 0,
            Truncate1 = 1,
            Truncate3 = 3,
            Truncate6 = 6,
            Truncate9 = 9,
            // Aliases by which 129's Word paste dialog names the options above: it shows each as its divisor
            // (Thousands "10", Millions "1,000", Billions "1,000,000", Trillions "1,000,000,000"), i.e. 10^digits.
            NoTruncate = Truncate0,
            Thousands = Truncate1,
            Millions = Truncate3,
            Billions = Truncate6,
            Trillions = Truncate9,
        }

        public enum ZeroStyle
        {
            Undefined = 0,
            Hyphen = 1,
            Comma = 2,
            Blank = 3,
            // Aliases by which 129's dialogs name the "0, 0.00, etc." style.
            CommaZero = Comma,
            Default = Comma,
        }
    }
}
