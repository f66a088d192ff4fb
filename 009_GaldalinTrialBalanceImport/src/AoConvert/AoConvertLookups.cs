/*
 * Maps vendor indexes from Syvofen, CSA and Galdalin files onto one shared TaxVendorType, then
 * turns that type into names of tax grouping and converter tables. The GetTaxVendorType overloads
 * run first, and their result feeds the table-name methods. An unmapped index becomes None, which
 * each table-name method turns into an empty string.
 */
using Galdalin.TrialBalance.Import.Enums;
using Galdalin.TrialBalance.Infrastructure.Enums;

namespace Galdalin.TrialBalance.Import.AoConvert
{
	/// <summary>
	/// Turns vendor settings from Syvofen, CSA and Galdalin files into one vendor type, then
	/// builds conversion table names from it.
	/// </summary>
	class AoConvertLookups
	{
		internal const int GifiTaxYear = 2006;

		/// <summary>
		/// Appends the two-digit year with no padding, so year 5 gives "cwus_pro5". The other
		/// vendors share one table for all years.
		/// </summary>
		internal static string GetSyvofenTaxGroupingConversionTable(TaxVendorType taxVendorType, int twoDigitTaxYear)
		{
			switch (taxVendorType)
			{
				case TaxVendorType.Melrilix2:
					return "cwus_pro" + twoDigitTaxYear.ToString();
				case TaxVendorType.GoSystem3:
					return "cwus_gos";
				case TaxVendorType.Lacerte1:
					return "cwus_lac";
				case TaxVendorType.Gifi4:
					return "cwus_others";
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Unlike the Syvofen lookup, GoSystem3 and Gifi4 reach the default here and get an empty
		/// name.
		/// </summary>
		internal static string GetCsaTaxGroupingConversionTable(TaxVendorType taxVendorType, int twoDigitTaxYear)
		{
			switch (taxVendorType)
			{
				case TaxVendorType.Melrilix2:
					return "CSAus_pro" + twoDigitTaxYear.ToString();
				case TaxVendorType.Lacerte1:
					return "CSAus_lac";
				// CSA has tables only for Melrilix2 and Lacerte1.
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// Each file format numbers its vendors differently, so each format has its own overload.
		/// Of the three overloads, only this one yields Gifi4.
		/// </summary>
		internal static TaxVendorType GetTaxVendorType(SyvofenTaxVendorIndex index)
		{
			switch (index)
			{
				case SyvofenTaxVendorIndex.Melrilix1:
					return TaxVendorType.Melrilix2;
				case SyvofenTaxVendorIndex.GoSystem2:
					return TaxVendorType.GoSystem3;
				case SyvofenTaxVendorIndex.Lacerte3:
					return TaxVendorType.Lacerte1;
				case SyvofenTaxVendorIndex.Gifi4:
					return TaxVendorType.Gifi4;
				default:
					return TaxVendorType.None;
			}
		}

		internal static TaxVendorType GetTaxVendorType(CsaTaxVendorIndex taxVendorIndex)
		{
			switch (taxVendorIndex)
			{
				case CsaTaxVendorIndex.Melrilix1:
					return TaxVendorType.Melrilix2;
				case CsaTaxVendorIndex.Lacerte2:
					return TaxVendorType.Lacerte1;
				default:
					return TaxVendorType.None;
			}
		}

		internal static TaxVendorType GetTaxVendorType(GaldalinTbTaxVendorIndex taxVendorIndex)
		{
			switch (taxVendorIndex)
			{
				case GaldalinTbTaxVendorIndex.Melrilix5:
					return TaxVendorType.Melrilix2;
				case GaldalinTbTaxVendorIndex.GoSystem6:
					return TaxVendorType.GoSystem3;
				case GaldalinTbTaxVendorIndex.Lacerte7:
					return TaxVendorType.Lacerte1;
				default:
					return TaxVendorType.None;
			}
		}

		/// <summary>
		/// Clamps a four-digit year to the latest year that has a table. With latest 15, the year
		/// 2012 gives "12" and 2020 gives "15". Years before 2001 give an empty string.
		/// </summary>
		internal static string GetSpecificTaxYear_INCOHERENT(int latestTaxYearWithTable, int fourDigitYear)
		{
			var taxYear = string.Empty;

			if (fourDigitYear >= 2001)
			{
				// Taking the remainder by 2000 drops the century, so 2012 becomes 12.
				var twoDigitYear = fourDigitYear % 2000;
				if (twoDigitYear < latestTaxYearWithTable)
				{
					taxYear = twoDigitYear.ToString();
				}
				else if (twoDigitYear >= latestTaxYearWithTable)
				{
					// A year at or past the latest table reuses the newest table instead of naming
					// one that is not listed.
					taxYear = latestTaxYearWithTable.ToString();
				}
			}
			return taxYear;
		}

		internal static string GetTaxConverterTable(int requestedTaxYear, TaxVendorType taxVendorType, int latestTaxYear)
		{
			switch (taxVendorType)
			{
				case TaxVendorType.Melrilix2:
					// Only the Melrilix2 table name carries a year; a year before 2001 yields the bare
					// prefix "converterpro".
					return "converterpro" + GetSpecificTaxYear_INCOHERENT(latestTaxYear, requestedTaxYear);
				case TaxVendorType.GoSystem3:
					return "convertergos";
				case TaxVendorType.Lacerte1:
					return "converterlac";
				case TaxVendorType.Gifi4:
					return "converterothers";
				default:
					return string.Empty;
			}
		}
	}
}
