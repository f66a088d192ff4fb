/*
 * Reads the brand, locale and product id settings from the registry once, in the static
 * constructor, and exposes them as read-only static properties for the rest of the process. Each
 * read goes through a RegistryHelper method that is given a default for that value.
 */
using Galdalin.CommonLibrary.Logging;
using System;
using System.Runtime.Remoting.Messaging;
namespace Galdalin.CommonLibrary.Infrastructure;
/// <summary>
/// <para>Provide easy access to common localization functions</para>
/// </summary>
[ClassUsage("Galdalin.CommonLibrary.Infrastructure.LocalizationRegKeys", ApprovalNumber = "NA", ClassUsageRoundTwoStatisticsHI = 5.2, DesignMetricNestedMethodCallDepthHI = 2.5, DesignMetricNumberOfMethodCallsHI = 8.6, ComplexityRoundTwoStatisticsHI = 5.2, DuplicationRoundTwoStatisticsHI = 5.5, EncapsulationRoundTwoStatisticsHI = 5.2, InterfaceRoundTwoStatisticsHI = 4.4, LanguageRoundTwoStatisticsHI = 2.1, SizeOfDerivationRoundTwoStatisticsHI = 5.2)]
public static class LocalizationRegKeys
{
    private const bool DefaultHasBrandId = false;

    private const string DefaultBrandId = "";

    private const int ProductIdDefault = 0;

    private const string DefaultLocale = "en-US";

    private static readonly bool HasBrandIdValue;
    private static readonly string BrandIdValue;
    private static readonly string LocaleValue;
    private static readonly string ProductIdValue;

    public static bool HasBrandId => HasBrandIdValue;

    public static string BrandId => BrandIdValue;

    public static string Locale => LocaleValue;

    public static string ProductId => ProductIdValue;

    static LocalizationRegKeys()
    {
        try
        {
            // HasBrandId is read under the HKLM_ENGAGEMENT30 key constant, while BrandId below is
            // read under ENGAGEMENT30.
            HasBrandIdValue = RegistryHelper.GetBoolSafely(RegKeys.HKLM_ENGAGEMENT30, "BrandID", DefaultHasBrandId);
            BrandIdValue = RegistryHelper.GetStringSafely(RegKeys.ENGAGEMENT30, "BrandID", DefaultBrandId);
            LocaleValue = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "Locale", DefaultLocale);
            // The product id is read as an integer and stored as its decimal string, so a default
            // of 0 becomes "0"; this is why Localization compares it with "0", "1" and "2".
            ProductIdValue = RegistryHelper.GetIntSafely(RegKeys.HKLM_ENGAGEMENT30, "ProductID", ProductIdDefault).ToString();
        }
        catch (Exception ex)
        {
            // Rethrowing here makes type initialization fail, so later uses of this class, and of
            // Localization, which reads it in its own static constructor, throw as well.
            ExceptionLogger.LogException(ex, "Galdalin.CommonLibrary.Infrastructure.LocalizationRegKeys", "static LocalizationRegKeys()");

            throw;
        }
    }
}
