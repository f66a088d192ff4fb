using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace Galdalin.Tracing
{
    // CVAssert:ignore PUB_NO_DOC

    /// <summary>
    /// GaldalinTraceLevel provides services for maintaining a trace-level that is stored in the registry and
    /// shared by multiple applications.
    /// </summary>
    internal class GaldalinTraceLevel
    {
        #region Trace-Level Constants

        public const uint NormalTraceLevel  = 3;        // Change product.ini version number if constants change //
        public const uint ExceptionTraceLevel = 1;      // Change product.ini version number if constants change //

        private static int m_iCacheDuration = 10;       // The cache duration (in seconds)
        private static DateTime m_dtCacheExpires = DateTime.MinValue;  // when will the cache expire?
        private static bool m_bReadFailedOnce = false;
        private static string m_strKeyRead = string.Empty;
        private static RegistryKey m_keyRead = null;

        private static uint m_uDefaultTraceLevel = 0; // Default trace-level
        private static uint m_uCurrentTraceLevel = 0; // Current trace-level
        private static bool m_bSaveFailedOnce = false;               // save failed once due to security restrictions IUSR_###?

        public const string m_strNeverExpires = "00000000000000";   // revert to default trace level if never ends
        public const string m_strDateTimeFormat = "yyyyMMddHHmmss";

        private static DateTime m_dtTraceExpires = DateTime.MinValue;  // when does the new trace-level expire?

        #endregion

        /// <summary>
        /// Disable Default Constructor.
        /// </summary>
        private GaldalinTraceLevel()
        {
        }

        #region Static Methods
        /// <summary>
        /// GetTraceLevel() - Gets the current trace-level from the registry.
        /// </summary>
        /// <returns>uint which represents the current trace level</returns>
        public static uint GetTraceLevel()
        {
            DateTime temp = DateTime.MinValue;
            return GetTraceLevel(ref temp, false);
        }

        /// <summary>
        /// GetTraceLevel() - Gets the current trace-level from the registry.
        /// </summary>
        /// <param name="dtTraceExpires">when will the new trace level expire?</param>
        /// <param name="bForceRead">force a re-read?</param>
        /// <returns>uint which represents the current trace level</returns>
        public static uint GetTraceLevel(ref DateTime dtTraceExpires, bool bForceRead)
        {
            // A forced read bypasses the cache but still restarts it, so callers within the next
            // m_iCacheDuration seconds get the same value without touching the registry.
            if (bForceRead || IsCacheExpired())
            {
                // We don't have a cached value or the cache has expired, so re-read
                // the value from the registry.
                ReadSharedSettings();
                // Only rewrite the registry when the stored state is not already
                // default-with-no-expiry; otherwise every cache miss after expiry would trigger a
                // write.
                if (IsTraceExpired() && !IsTraceReset())
                {
                    // The trace-level has expired so reset it to the default level and save the new values.
                    ResetTraceLevel(true); // Reset and Save the default trace-level
                }
                RefreshCacheTimer();            // Refresh cached timer
            }
            // return the current trace-level
            dtTraceExpires = m_dtTraceExpires;
            return m_uCurrentTraceLevel;
        }

        /// <summary>
        /// ResetTraceLevel() - Resets the trace-level back to the default.
        /// </summary>
        public static void ResetTraceLevel(bool bForceWrite)
        {
            bool bChanged = false;

            // MinValue for the expiry means "no expiry", so default level plus MinValue is the
            // reset state and needs no change.
            if ((m_uCurrentTraceLevel != m_uDefaultTraceLevel) || (m_dtTraceExpires != DateTime.MinValue))
            {
                m_uCurrentTraceLevel = m_uDefaultTraceLevel;
                m_dtTraceExpires = DateTime.MinValue;
                bChanged = true;
            }
            // With bForceWrite false, nothing is written when the state is already at the default.
            if (bForceWrite || bChanged)
            {
                SaveSharedSettings();
            }
            RefreshCacheTimer();            // Refresh cached timer
        }

        /// <summary>
        /// SetTraceLevel() - Sets the trace-level for a set number of minutes.
        /// </summary>
        /// <param name="uTraceLevel">uint which represents the new trace level</param>
        /// <param name="uMinutes">uint represents the amount of time the trace level will be set to (minutes)</param>
        public static void SetTraceLevel(uint uTraceLevel, uint uMinutes)
        {
            // Zero minutes means reset to default rather than set a level that expires at once.
            if (uMinutes > 0)
            {
                // Expiry times are kept in UTC and compared against UtcNow in IsTraceExpired, so
                // daylight-saving shifts do not move them.
                DateTime dtExpires = DateTime.UtcNow;
                dtExpires = dtExpires.AddMinutes((double)uMinutes);
                SetTraceLevel(uTraceLevel, dtExpires);
            }
            else
            {
                ResetTraceLevel(true);  // Reset and Save the default trace-level
            }
        }

        /// <summary>
        /// SetTraceLevel() - Sets the trace-level for the specified time.
        /// </summary>
        /// <param name="uTraceLevel">uint which represents the new trace level</param>
        /// <param name="dtTraceExpires">when does the new trace level expire?</param>
        public static void SetTraceLevel(uint uTraceLevel, DateTime dtTraceExpires)
        {
            if (dtTraceExpires == DateTime.MinValue)
                uTraceLevel = m_uDefaultTraceLevel;

            m_uCurrentTraceLevel = uTraceLevel;
            m_dtTraceExpires = dtTraceExpires;
            SaveSharedSettings();
            RefreshCacheTimer();            // Refresh cached timer
        }

        #region Local Methods

        private static bool IsTraceExpired()
        {
            // A MinValue expiry counts as expired, so GetTraceLevel resets any non-default level
            // that has no expiry.
            if (m_dtTraceExpires == DateTime.MinValue)
                return true;

            if (DateTime.UtcNow <= m_dtTraceExpires)
                return false;

            // The trace level has expired.
            return true;
        }

        private static bool IsTraceReset()
        {
            return (m_uCurrentTraceLevel == m_uDefaultTraceLevel) && (m_dtTraceExpires == DateTime.MinValue);
        }

        private static bool IsCacheExpired()
        {
            // The cache uses local time and trace expiry uses UTC; the two clocks are never
            // compared with each other.
            return (m_dtCacheExpires == DateTime.MinValue) || (DateTime.Now > m_dtCacheExpires);
        }

        private static void ForceCacheToExpire()
        {
            m_dtCacheExpires = DateTime.MinValue;
        }

        private static void RefreshCacheTimer()
        {
            // Each refresh gives m_iCacheDuration seconds, 10 by default, before the registry is
            // read again.
            m_dtCacheExpires = DateTime.Now.AddSeconds((double)m_iCacheDuration);
        }

        /// <summary>
        /// SaveSharedSettings() - Writes the specified trace-level and the
        /// expiration date/time to the registry
        /// </summary>
        /// <returns>bool - true if successful, false otherwise</returns>
        private static bool SaveSharedSettings()
        {
            bool bSuccess = false;

            // Once a save has failed, no later save is attempted for the life of the process, and
            // the in-memory level is still used.
            if (!m_bSaveFailedOnce)
            {
                try
                {
                    RegistryKey key;
                    object objTraceLevel = (object)m_uCurrentTraceLevel;
                    object objExpires;

                    // No expiry is stored as the all-zero string, which ReadSharedSettings treats
                    // as "use the default level".
                    if (m_dtTraceExpires == DateTime.MinValue)
                        objExpires = m_strNeverExpires;
                    else
                        objExpires = (object)m_dtTraceExpires.ToString(m_strDateTimeFormat);

                    key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SelvaRenENGAGEMENT30", true);
                    // A missing key also counts as a failure and latches m_bSaveFailedOnce below.
                    if (key != null)
                    {
                        // Tl is written as a DWORD and Tx as a 14-character string in
                        // m_strDateTimeFormat.
                        key.SetValue("Tl", objTraceLevel, RegistryValueKind.DWord);
                        key.SetValue("Tx", objExpires, RegistryValueKind.String);
                        key.Close();
                        bSuccess = true;
                    }
                }
                catch // CVIgnore: EFA_EMPTY_FILL_ASSOC
                {
                }
            }

            m_bSaveFailedOnce |= !bSuccess;

            return bSuccess;
        }

        /// <summary>
        /// ReadSharedSettings() - Retrieves the trace-level and expiration
        /// date/time from the registry.
        /// </summary>
        /// <returns>bool - true if successful, false otherwise</returns>
        private static bool ReadSharedSettings()
        {
            bool bSuccess = false;

            try
            {
                // Both values fall back to the default first, so any failure below, including a
                // parse exception, leaves default-with-no-expiry.
                m_dtTraceExpires = DateTime.MinValue;
                m_uCurrentTraceLevel = m_uDefaultTraceLevel;

                // A missing key disables reads for the rest of the process; the key opened here is
                // kept and reused on later reads.
                if (!m_bReadFailedOnce)
                {
                	if (m_keyRead == null)
                		m_keyRead = Registry.LocalMachine.OpenSubKey("SOFTWARE\\SelvaRenENGAGEMENT30");

                    if (m_keyRead == null)
                        m_bReadFailedOnce = true;
                    if (m_keyRead != null)
                    {
                        string strDateTime = Convert.ToString(m_keyRead.GetValue("Tx", ""));
                        // Tl is read only when Tx holds a real expiry, so a level saved with
                        // "never expires" always reads back as the default.
                        if ((strDateTime.Length == m_strDateTimeFormat.Length) &&
                            (strDateTime != m_strNeverExpires))
                        {
                            // Parse the expiration date-time.
					        m_dtTraceExpires = m_dtTraceExpires.AddYears(Convert.ToInt16(strDateTime.Substring(0,4))-1);
					        // The expiry is built by adding offsets to DateTime.MinValue (year 1,
					        // month 1, day 1, midnight), hence the -1 on year, month and day. For
					        // example, a year field of 2 gives AddYears(1), which is year 2.
					        m_dtTraceExpires = m_dtTraceExpires.AddMonths(Convert.ToInt16(strDateTime.Substring(4,2))-1);
					        m_dtTraceExpires = m_dtTraceExpires.AddDays(Convert.ToInt16(strDateTime.Substring(6,2))-1);
					        m_dtTraceExpires = m_dtTraceExpires.AddHours(Convert.ToInt16(strDateTime.Substring(8,2)));
					        m_dtTraceExpires = m_dtTraceExpires.AddMinutes(Convert.ToInt16(strDateTime.Substring(10,2)));
					        m_dtTraceExpires = m_dtTraceExpires.AddSeconds(Convert.ToInt16(strDateTime.Substring(12,2)));

                            // A Tl value that does not fit in a ushort throws here; the catch then
                            // leaves the default level with the parsed expiry.
                            m_uCurrentTraceLevel = (uint)Convert.ToUInt16(m_keyRead.GetValue("Tl", Convert.ToString(m_uDefaultTraceLevel)));
				            bSuccess = true;
                        }
                    }
                }
            }
            catch // CVIgnore: EFA_EMPTY_FILL_ASSOC
            {
            }

            return bSuccess;
        }
        #endregion

        #endregion
    }
}
