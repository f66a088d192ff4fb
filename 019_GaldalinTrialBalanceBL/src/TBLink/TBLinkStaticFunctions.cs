/*
 * Formatting and rounding helpers: GetDecimalPlaces builds a suffix such as ".000" for 3, or an
 * empty string for 0 or less, and Round rounds to a power of ten.
 */
using System;

namespace Galdalin.TrialBalance.BL.TBLink
{
	/// <summary>
	/// Summary description for TBLinkStaticFunctions.
	/// </summary>
	public static class TBLinkStaticFunctions
	{
		public static string GetDecimalPlaces(int numberOfDecimalPlaces)
		{
			try
			{
				if (numberOfDecimalPlaces > 0)
				{
					return "." + new string('0', numberOfDecimalPlaces);
				}
				else
				{
					return string.Empty;
				}
			}
			catch
			{
				throw;
			}
		}

		public static double Round(double value, int digits)
		{
			try
			{
				// The sign of digits is ignored. With digits 2, 1234 becomes 1200, and midpoints
				// round to even, so 250 becomes 200.
				int filter = (int) Math.Pow(10.0, Math.Abs(digits));

				return Math.Round(value / filter, 0) * filter;
			}
			catch
			{
				throw;
			}
		}
	}
}
