using System;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// Comparison of stored times kept as doubles (declared nowhere in the tree; the VSTO facade, 012, compares a
    /// workpaper's sync times with it): equal within a millionth, so rounding in the stored value does not count as a
    /// change.
    /// </summary>
    public static class DoubleExtensions
    {
        public static bool AlmostEqualTo(this double value, double other)
        {
            return Math.Abs(value - other) <= 1e-6 * Math.Max(1.0, Math.Max(Math.Abs(value), Math.Abs(other)));
        }
    }
}
