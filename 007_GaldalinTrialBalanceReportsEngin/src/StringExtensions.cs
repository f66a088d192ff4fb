// GetIntSafely on a string, as ReportEngineData calls it (value.GetIntSafely()); the rule is 114's CommonFunctions.GetIntSafely.
namespace Galdalin.TrialBalance.Reports.Engine.Data
{
    internal static class StringExtensions
    {
        /// <summary>The string as an int, or defaultValue when it is null or not a number.</summary>
        public static int GetIntSafely(this string valueString, int defaultValue = 0)
        {
            return Galdalin.TrialBalance.Reports.CommonLibrary.CommonFunctions.GetIntSafely(valueString, defaultValue);
        }
    }
}
