/*
 * Pairs a TruncateOptions value with the label shown for it. Digit groups are separated by spaces
 * when Localizer.IsFrenchCanada is true and by commas otherwise.
 */
using static Galdalin.TrialBalance.BL.Enums.TBLinkInsert;
using Galdalin.TrialBalance.Infrastructure;

using PostSharp.Patterns.Diagnostics;

namespace Galdalin.TrialBalance.UI.MVP.PasteTBLink
{
    /// <summary>
    /// PostSharp logging is switched off for this class.
    /// </summary>
    [Log(AttributeExclude = true)]
    public class TBLinkTruncateOptionsViewModel
    {
        #region -- Constructors and Destructors --

        public TBLinkTruncateOptionsViewModel(TruncateOptions truncateOptions)
        {
            Value = truncateOptions;
        }

        #endregion

        #region -- Public Properties --

        /// <summary>
        /// Both branches give the same four options the same digits, and only the group separator
        /// differs: Millions shows "1 000" in French Canada and "1,000" elsewhere. Any other value
        /// shows "[None]".
        /// </summary>
        public string Display
        {
            get
            {
                if (Localizer.IsFrenchCanada)
                {
                    switch (Value)
                    {
                        case TruncateOptions.Thousands:
                            return "10";
                        case TruncateOptions.Millions:
                            return "1 000";
                        case TruncateOptions.Billions:
                            return "1 000 000";
                        case TruncateOptions.Trillions:
                            return "1 000 000 000";
                        default:
                            return "[None]";
                    }
                }
                switch (Value)
                {
                    case TruncateOptions.Thousands:
                        return "10";
                    case TruncateOptions.Millions:
                        return "1,000";
                    case TruncateOptions.Billions:
                        return "1,000,000";
                    case TruncateOptions.Trillions:
                        return "1,000,000,000";
                    default:
                        return "[None]";
                }
            }
        }

        /// <summary>
        /// Only the constructor sets this, so each instance always describes one option.
        /// </summary>
        public TruncateOptions Value { get; private set; }

        #endregion
    }
}
