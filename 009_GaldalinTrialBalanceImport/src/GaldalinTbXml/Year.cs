/*
 * Holds one year entry: the period element it came from, its index, and its label, all set once in
 * the constructor.
 */
namespace Galdalin.TrialBalance.Import.GaldalinTbXml
{
    public class Year
    {
        public Year(PeriodElement periodElement, int yearIndex, string yearLabel)
        {
            PeriodElement = periodElement;
            YearIndex = yearIndex;
            YearLabel = yearLabel;
        }
        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        public PeriodElement PeriodElement { get; private set; }
        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        public int YearIndex { get; private set; }
        // ReSharper disable once UnusedAutoPropertyAccessor.Local
        public string YearLabel { get; private set; }
        /// <summary>
        /// Shows the period element's YearString, not the stored YearLabel; a null period element
        /// makes this call throw.
        /// </summary>
        public override string ToString()
        {
            return PeriodElement.YearString;
        }
    }
}
