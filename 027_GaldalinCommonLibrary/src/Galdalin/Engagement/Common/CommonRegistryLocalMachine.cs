/*
 * Reads four product version records from a common registry key under the local machine hive once,
 * when the class is first used, and turns each non-empty stored JSON string into a
 * ProductVersionInfo. Errors are traced and swallowed, so any record not read stays null.
 * CommonPath is not stored here; each read takes it from WmRegistryLocalMachine and falls back to
 * AdminRegistryLocalMachine.
 */
using System;
using Microsoft.Win32;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.Engagement.Common
{
    public static class CommonRegistryLocalMachine
    {
        private const string REGVALUE_COMMON_WMVERSIONINFO = "WMVersionInfo";
        private const string REGVALUE_COMMON_KCVERSIONINFO = "KCVersionInfo";
        private const string REGVALUE_COMMON_TBVERSIONINFO = "TBVersionInfo";
        private const string REGVALUE_COMMON_TGUWVERSIONINFO = "TGUWVersionInfo";

        /// <summary>
        /// Runs once, on first access to any member. Read's exceptions are caught here, so a
        /// failure leaves the properties null for the rest of the process rather than making every
        /// later access throw a TypeInitializationException.
        /// </summary>
        static CommonRegistryLocalMachine ()
        {
            try
            {
                Read ();
            }
            catch (Exception exception)
            {
                GaldalinTrace.WriteException (exception);
            }
        }

        #region • Properties •

        public static ProductVersionInfo WMVersionInfo { get; private set; }
        public static ProductVersionInfo TBVersionInfo { get; private set; }
        public static ProductVersionInfo TGUWVersionInfo { get; private set; }
        public static ProductVersionInfo KCVersionInfo { get; private set; }

        /// <summary>
        /// Recomputed on every get, and the first get runs the static constructors of both classes
        /// it reads. An empty WM path counts as missing. The result is still null when both are
        /// unset, for example when the admin key is absent or AppPath is a drive root.
        /// </summary>
        public static string CommonPath 
        { 
            get
            {
                string commonPath = WmRegistryLocalMachine.CommonPath;

                if (string.IsNullOrEmpty(commonPath))
	            {
		             commonPath = AdminRegistryLocalMachine.CommonPath;
	            }
 
                return commonPath;
            }
        }
        #endregion

        #region • Private methods •

        private static void Read ()
        {
            string tempWMVersionInfo;
            string tempTBVersionInfo;
            string tempTGUWVersionInfo;
            string tempKCVersionInfo;

            try
            {
                // Empty defaults mean a missing key or missing value skips deserialization below,
                // leaving that property null.
                tempWMVersionInfo = string.Empty;
                tempTBVersionInfo = string.Empty;
                tempTGUWVersionInfo = string.Empty;
                tempKCVersionInfo = string.Empty;

                // Opened read-only; the key is null when absent, and the four values then keep
                // their empty defaults.
                using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey (RegKeys.COMMON, false))
                {
                    if (registryKey != null)
                    {
                        tempWMVersionInfo = RegistryHelper.GetStringSafely (registryKey, REGVALUE_COMMON_WMVERSIONINFO, string.Empty);
                        tempTBVersionInfo = RegistryHelper.GetStringSafely (registryKey, REGVALUE_COMMON_TBVERSIONINFO, string.Empty);
                        tempTGUWVersionInfo = RegistryHelper.GetStringSafely (registryKey, REGVALUE_COMMON_TGUWVERSIONINFO, string.Empty);
                        tempKCVersionInfo = RegistryHelper.GetStringSafely (registryKey, REGVALUE_COMMON_KCVERSIONINFO, string.Empty);

                        registryKey.Close ();
                    }
                }

                // If one deserialization throws, the later ones are skipped and stay null. The
                // finally block still traces all four, and the constructor then catches the
                // exception.
                if (!string.IsNullOrEmpty (tempWMVersionInfo))
                {
                    WMVersionInfo = ProductVersionInfo.DeserializeFromJson (tempWMVersionInfo);
                }

                if (!string.IsNullOrEmpty (tempTBVersionInfo))
                {
                    TBVersionInfo = ProductVersionInfo.DeserializeFromJson (tempTBVersionInfo);
                }

                if (!string.IsNullOrEmpty (tempTGUWVersionInfo))
                {
                    TGUWVersionInfo = ProductVersionInfo.DeserializeFromJson (tempTGUWVersionInfo);
                }

                if (!string.IsNullOrEmpty (tempKCVersionInfo))
                {
                    KCVersionInfo = ProductVersionInfo.DeserializeFromJson (tempKCVersionInfo);
                }
            }
            finally
            {
                // Trace all values.
                GaldalinTrace.WriteLine (TraceLevel.MinimumDebug, string.Format ("{0}: {1}", REGVALUE_COMMON_WMVERSIONINFO, WMVersionInfo));
                GaldalinTrace.WriteLine (TraceLevel.MinimumDebug, string.Format ("{0}: {1}", REGVALUE_COMMON_TBVERSIONINFO, TBVersionInfo));
                GaldalinTrace.WriteLine (TraceLevel.MinimumDebug, string.Format ("{0}: {1}", REGVALUE_COMMON_TGUWVERSIONINFO, TGUWVersionInfo));
                GaldalinTrace.WriteLine (TraceLevel.MinimumDebug, string.Format ("{0}: {1}", REGVALUE_COMMON_KCVERSIONINFO, KCVersionInfo));
            }
        }
        #endregion
    }
}
