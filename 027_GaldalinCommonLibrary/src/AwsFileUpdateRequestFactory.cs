/*
 * Builds preset AwsFileUpdateRequest objects for four downloadable files. All four share the same
 * S3 base URL, the same bucket, the same 23-hour default interval and the same common HKLM and
 * HKCU registry keys. Each preset differs only in its S3 key, its local file name and the names of
 * its override and timestamp registry entries. Every call returns a new object, so a caller can
 * change a result without affecting later ones.
 */
using System.IO;
using Galdalin.CommonLibrary.Support;
using Galdalin.Engagement.Common;

namespace Galdalin.CommonLibrary
{
    public class AwsFileUpdateRequestFactory
    {
        public const string DefaultAwsBaseUrl = "https://s3.amazonaws.com";
        public const string DefaultAwsBucket = "galdalin_engagement";
        /// <summary>
        /// This evaluates to 1380 minutes, which is copied into each request's IntervalMinutes.
        /// </summary>
        private const int DefaultIntervalMinutes = 23 * 60;  // 23 hours

        /// <summary>
        /// The local copy goes into CommonRegistryLocalMachine.CommonPath, the same folder the two
        /// app checker zips use.
        /// </summary>
        public static AwsFileUpdateRequest CreateForWebUrlXml()
        {
            return new AwsFileUpdateRequest
            {
                AwsBaseUrl = DefaultAwsBaseUrl,
                AwsBucket = DefaultAwsBucket,
                AwsKey = "download/weburl/weburl.xml",
                LocalTargetFilePath = Path.Combine(CommonRegistryLocalMachine.CommonPath, "weburl.xml"),
                IntervalMinutes = DefaultIntervalMinutes,
                HklmRegistryKey = RegKeys.HKLM_COMMON,
                HkcuRegistryKey = RegKeys.HKCU_COMMON,
                AwsKeyOverrideRegistryEntry = "WebUrlXmlAwsKey",
                IntervalMinutesOverrideRegistryEntry = "WebUrlXmlIntervalMinutes",
                TimestampRegistryEntry = "WebUrlXmlTimestamp"
            };
        }

        /// <summary>
        /// The local copy sits next to SupportXmlLoader.LocalFilePath. If that path has no
        /// directory part, GetDirectoryName returns null and the ?? falls back to the user's temp
        /// folder.
        /// </summary>
        public static AwsFileUpdateRequest CreateForEngagementSupportXml()
        {
            return new AwsFileUpdateRequest
            {
                AwsBaseUrl = DefaultAwsBaseUrl,
                AwsBucket = DefaultAwsBucket,
                AwsKey = "download/Galdalin.Engagement.Support.xml/Galdalin.Engagement.Support.13e.xml",
                LocalTargetFilePath = Path.Combine(Path.GetDirectoryName(SupportXmlLoader.LocalFilePath) ?? Path.GetTempPath(), "Galdalin.Engagement.Support.13e.xml"),
                IntervalMinutes = DefaultIntervalMinutes,
                HklmRegistryKey = RegKeys.HKLM_COMMON,
                HkcuRegistryKey = RegKeys.HKCU_COMMON,
                AwsKeyOverrideRegistryEntry = "GaldalinEngagementSupportXmlAwsKey",
                IntervalMinutesOverrideRegistryEntry = "GaldalinEngagementSupportXmlIntervalMinutes",
                TimestampRegistryEntry = "GaldalinEngagementSupportXmlTimestamp"
            };
        }

        /// <summary>
        /// The version in the S3 key matches the version in the local file name, so a new release
        /// means changing both strings together.
        /// </summary>
        public static AwsFileUpdateRequest CreateForGaldalinAppCheckerZip()
        {
            return new AwsFileUpdateRequest
            {
                AwsBaseUrl = DefaultAwsBaseUrl,
                AwsBucket = DefaultAwsBucket,
                AwsKey = "download/galdalin.appchecker/galdalin.appchecker.2017.1.1.zip",
                LocalTargetFilePath = Path.Combine(CommonRegistryLocalMachine.CommonPath, "galdalin.appchecker.2017.1.1.zip"),
                IntervalMinutes = DefaultIntervalMinutes,
                HklmRegistryKey = RegKeys.HKLM_COMMON,
                HkcuRegistryKey = RegKeys.HKCU_COMMON,
                AwsKeyOverrideRegistryEntry = "GaldalinAppCheckerZipAwsKey",
                IntervalMinutesOverrideRegistryEntry = "GaldalinAppCheckerZipIntervalMinutes",
                TimestampRegistryEntry = "GaldalinAppCheckerZipTimestamp"
            };
        }

        /// <summary>
        /// This is the same layout as the zip above, with the console build's key, file name and
        /// registry entry names.
        /// </summary>
        public static AwsFileUpdateRequest CreateForGaldalinAppCheckerConsoleZip()
        {
            return new AwsFileUpdateRequest
            {
                AwsBaseUrl = DefaultAwsBaseUrl,
                AwsBucket = DefaultAwsBucket,
                AwsKey = "download/galdalin.appchecker/galdalin.appchecker.console.2017.1.1.zip",
                LocalTargetFilePath = Path.Combine(CommonRegistryLocalMachine.CommonPath, "galdalin.appchecker.console.2017.1.1.zip"),
                IntervalMinutes = DefaultIntervalMinutes,
                HklmRegistryKey = RegKeys.HKLM_COMMON,
                HkcuRegistryKey = RegKeys.HKCU_COMMON,
                AwsKeyOverrideRegistryEntry = "GaldalinAppCheckerConsoleAwsKey",
                IntervalMinutesOverrideRegistryEntry = "GaldalinAppCheckerConsoleZipIntervalMinutes",
                TimestampRegistryEntry = "GaldalinAppCheckerConsoleZipTimestamp"
            };
        }
    }
}
