// GetIntSafely on a string, as ReportEngineData calls it (value.GetIntSafely()); declared nowhere the part can see.
namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    internal static class StringExtensions
    {
        /// <summary>The string as an int, or defaultValue when it is null or not a number.</summary>
        public static int GetIntSafely(this string valueString, int defaultValue = 0)
        {
            int value;
            return int.TryParse(valueString, out value) ? value : defaultValue;
        }
    }
}
