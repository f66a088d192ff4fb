/*
 * Holds a period record's type code, description and computed-from text. The number of periods per
 * year is derived from the type code when the object is built.
 */
namespace Galdalin.TrialBalance.BL.ImportExternal.Common
{
    /// <summary>
    /// Container class for records in the TB_PERIOD template.
    /// </summary>
    internal class PeriodInfo
    {
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned.
        /// </summary>
        internal string m_ComputedFrom;
        internal string m_Description;
        internal int m_NumPeriodsPerYear;
        internal string m_Type;

        internal PeriodInfo(string type, string description)
        {
            this.m_Type = type;
            this.m_NumPeriodsPerYear = GetNumPeriodsForSequence(type);
            this.m_Description = description;
        }

        /// <summary>
        /// Maps a one-letter code to a period count: Y 1, S 2, T 3, Q 4, B 6, M 12, F 13. Any other
        /// code, including null, falls through to the default of 1.
        /// </summary>
        internal static int GetNumPeriodsForSequence(string seq)
        {
            int periodsPerYear = 1;
            if (seq == "Y")
            {
                periodsPerYear = 1;
            }
            else if (seq == "S")
            {
                periodsPerYear = 2;
            }
            else if (seq == "T")
            {
                periodsPerYear = 3;
            }
            else if (seq == "Q")
            {
                periodsPerYear = 4;
            }
            else if (seq == "B")
            {
                periodsPerYear = 6;
            }
            else if (seq == "M")
            {
                periodsPerYear = 12;
            }
            else if (seq == "F")
            {
                periodsPerYear = 13;
            }
            return periodsPerYear;
        }
    }
}
