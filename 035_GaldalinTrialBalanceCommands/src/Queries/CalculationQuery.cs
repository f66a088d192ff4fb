/*
 * Threshold-gated difference helpers: PDIFF and APDIFF give the relative change (val2 - val1) /
 * val1, DDIFF and ADDIFF the plain difference, signed or absolute, and each returns 0.0 unless
 * that magnitude exceeds the threshold.
 */
using Microsoft.VisualBasic;
using PostSharp;
using PostSharp.Aspects;
using System;

namespace Galdalin.TrialBalance.Commands.Queries
{
	public static class CalculationQuery
	{
		public static double PDIFF(double val1, double val2, double threshold = 0.0)
		{
			return (Math.Abs((val2 - val1) / val1) > Math.Abs(threshold)) ? ((val2 - val1) / val1) : 0.0;
		}

		public static double APDIFF(double val1, double val2, double threshold = 0.0)
		{
			return (Math.Abs((val2 - val1) / val1) > Math.Abs(threshold)) ? Math.Abs((val2 - val1) / val1) : 0.0;
		}

		public static double DDIFF(double val1, double val2, double threshold = 0.0)
		{
			return (Math.Abs(val2 - val1) > threshold) ? (val2 - val1) : 0.0;
		}

		public static double ADDIFF(double val1, double val2, double threshold = 0.0)
		{
			return (Math.Abs(val2 - val1) > threshold) ? Math.Abs(val2 - val1) : 0.0;
		}

		public static double AORAND(double lowerbound, double upperbound)
		{
			// Rnd is in [0, 1), so AORAND(1, 6) computes floor(6 * Rnd + 1), giving a whole number
			// from 1 to 6.
			return Math.Floor((upperbound - lowerbound + 1.0) * (double)VBMath.Rnd() + lowerbound);
		}
	}
}
