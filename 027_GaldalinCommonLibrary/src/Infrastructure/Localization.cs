/*
 * Derives region flags, date formats and a language code from the locale and product id held by
 * LocalizationRegKeys, and sets thread cultures to match. The static constructor computes every
 * flag once. The order matters: IsFrenchCanada depends on IsCanada, IsCorpSystem depends on
 * IsEnglishUS, and the date formats, computed last, fall back to DefaultLocalDateFormat, which
 * reads the flags. LanguageCode and DefaultLocalDateFormat are evaluated on each read; the other
 * static properties return the stored values.
 */
using Galdalin.CommonLibrary.Logging;
using System;
using System.Globalization;
using System.Threading;
namespace Galdalin.CommonLibrary.Infrastructure;
/// <summary>
/// <para>Provide easy access to common localization functions</para>
/// </summary>
[ClassUsage("Galdalin.CommonLibrary.Infrastructure.Localization", ApprovalNumber = "NA", ClassUsageRoundTwoStatisticsHI = 2.8, DesignMetricNestedMethodCallDepthHI = 3.8, DesignMetricNumberOfMethodCallsHI = 38.5, ComplexityRoundTwoStatisticsHI = 2.8, DuplicationRoundTwoStatisticsHI = 2.8, EncapsulationRoundTwoStatisticsHI = 2.8, InterfaceRoundTwoStatisticsHI = 2.8, LanguageRoundTwoStatisticsHI = 3.8, SizeOfDerivationRoundTwoStatisticsHI = 2.8)]
public class Localization : ILocalization
{
    public static class LocaleString
    {
        public const string EnglishUS = "en-US";
        public const string EnglishCanada = "en-CA";
        public const string EnglishAustralia = "en-AU";
    }

    private const int FrenchCanadaLocaleId = 3084;

    private static readonly string DateFormatLongDefault;
    private static readonly string DateFormatShortDefault;
    private static readonly bool IsCanadaValue;
    private static readonly bool IsCorpSystemValue;
    private static readonly bool IsEnglishAustraliaValue;
    private static readonly bool IsEnglishUSValue;
    private static readonly bool IsFrenchCanadaValue;

    private const string DefaultUsDateFormat = "MMMM d, yyyy";
    private const string DefaultCanadianDateFormat = "MMMM d, yyyy";
    private const string DefaultFrenchCanadianDateFomat = "M-d-yy";
    private const string DefaultAustralianDateFormat = "dd/MM/yyyy";
    private static readonly string CurrencySymbolValue;

    public static string DateFormatLong => DateFormatLongDefault;

    public static string DateFormatShort => DateFormatShortDefault;

    public static bool IsCanada => IsCanadaValue;

    public static bool IsCorpSystem => IsCorpSystemValue;

    public static bool IsEnglishAustralia => IsEnglishAustraliaValue;

    public static bool IsEnglishUS => IsEnglishUSValue;

    public static bool IsFrenchCanada => IsFrenchCanadaValue;

    public static string CurrencySymbol => CurrencySymbolValue;

    public static string Locale => LocalizationRegKeys.Locale;

    public static string ProductId => LocalizationRegKeys.ProductId;

    public static string BrandId => LocalizationRegKeys.BrandId;

    /// <summary>
    /// Explicit interface member that forwards to the static IsCanada, so callers using
    /// ILocalization see the same value.
    /// </summary>
    bool ILocalization.IsCanada => IsCanada;

    public static string LanguageCode => LookupLanguageCode(Locale);

    static Localization()
    {
        try
        {
            CurrencySymbolValue = "$";
            // A flag is set by either the locale string or the product id, so flags can overlap;
            // for example, locale "en-US" with product id "1" makes both IsCanada and IsEnglishUS
            // true.
            IsCanadaValue = Localization.Locale == "en-CA" || Localization.ProductId == "1";
            IsEnglishAustraliaValue = Localization.Locale == "en-AU" || Localization.ProductId == "2";
            IsEnglishUSValue = Localization.Locale == "en-US" || Localization.ProductId == "0";
            // Compares with the same value as FrenchCanadaLocaleId, using the culture of whichever
            // thread first touches this class.
            IsFrenchCanadaValue = IsCanada && Thread.CurrentThread.CurrentCulture.LCID == 3084;
            IsCorpSystemValue = IsEnglishUS && LocalizationRegKeys.HasBrandId;
            // GetLocalDateFormat replaces the current thread's culture object, so running this
            // constructor has that effect on the triggering thread.
            DateFormatLongDefault = GetLocalDateFormat(bShortDate: false);

            DateFormatShortDefault = GetLocalDateFormat(bShortDate: true);
        }
        catch (Exception ex)
        {
            ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.Localization", "static Localization()");

            throw;
        }
    }

    public static string LookupLanguageCode(string locale)
    {
        try
        {
            // Matching is case-insensitive through ToUpper, so "en-ca" gives "ENC". Every other
            // locale, including "fr-CA", gives "ENU", and a null locale throws, which is logged
            // and rethrown.
            switch (locale.ToUpper()) {
                case "EN-AU":
                    return "ENA";
                case "EN-CA":
                    return "ENC";
                default:
                    return "ENU";
            }
        }
        catch (Exception ex)
        {
            ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.Localization", "public static string LookupLanguageCode(string locale)");
            throw;
        }
    }

    /// <summary>
    /// The first matching flag wins, checked in the order US, Canada, French Canada, Australia;
    /// with no flag set the "MMMM d, yyyy" format is returned.
    /// </summary>
    public static string DefaultLocalDateFormat
    {
        get
        {
            try
            {
                if (IsEnglishUS)
                {
                    return "MMMM d, yyyy";
                }
                if (IsCanada)
                {
                    return "MMMM d, yyyy";
                }
                if (IsFrenchCanada)
                {
                    return "M-d-yy";
                }
                if (IsEnglishAustralia)
                {
                    return "dd/MM/yyyy";
                }
                return "MMMM d, yyyy";
            }
            catch (Exception ex)
            {
                ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.Localization", "public static string DefaultLocalDateFormat");
                throw;
            }
        }
    }

    private static string GetLocalDateFormat(bool bShortDate)
    {
        try
        {
            // Replaces the thread's culture with a new CultureInfo built from the current
            // culture's name, so the pattern below is read from that new object.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(Thread.CurrentThread.CurrentCulture.ToString());
            string text = (bShortDate ? CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern : CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern);

            // A null or empty pattern falls back to the flag-based default, which is why the flags
            // must be set before this runs.
            if (!string.IsNullOrEmpty(text))
            {
                return text;
            }

            return DefaultLocalDateFormat;
        }
        catch (Exception ex)
        {
            ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.Localization", "private static string GetLocalDateFormat(bool bShortDate)");
            throw;
        }
    }

    public static void SetCulture()
    {
        try
        {
            // Canada takes precedence over Australia, and any other installation gets en-US.
            CultureInfo cultureInfo = (IsCanada ? new CultureInfo("en-CA") : (IsEnglishAustralia ? new CultureInfo("en-AU") : new CultureInfo("en-US")));

            // The defaults apply to threads whose culture is not set explicitly, such as threads
            // created afterwards. For the calling thread only the UI culture is changed here, and
            // its CurrentCulture stays as it was.
            CultureInfo.DefaultThreadCurrentCulture = cultureInfo;

            CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;

            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }
        catch (Exception ex)
        {
            ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.Localization", "public static void SetCulture()");
            throw;
        }
    }
}
