/*
 * Keeps the process's trace level and its expiry time, shared through the Tl and Tx values of a
 * registry key under HKEY_LOCAL_MACHINE named by RegKeys.ENGAGEMENT30. GetTraceLevel answers from
 * static fields and rereads the registry only when the ten-second cache has run out or a read is
 * forced. Each read starts from the default level and takes Tl only when Tx holds a real
 * timestamp. When the stored expiry has passed, the read writes the default back to the key.
 * SetTraceLevel and ResetTraceLevel change the fields, save them and restart the cache timer, so
 * reads for the next ten seconds return the new values without touching the registry.
 */
using Galdalin.CommonLibrary.Attributes;
using Galdalin.CommonLibrary.Utility.ResultSetInternalObjects;
using System;
using System.Data;
using System.Diagnostics;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Win32;

namespace Galdalin.CommonLibrary.Tracing
{
    ///---------------------------------------------------------------------
    /// Module      : GaldalinTraceLevel.cs
    ///
    /// Description : This module methods that read and write the GaldalinTrace
    ///               output level to the tracing registry value in which the 
    ///               TraceLevel value is persisted for a specified period.
    ///---------------------------------------------------------------------

    [DebuggerStepThrough()]
    class GaldalinTraceLevel
    {
        /// <summary>
        /// Through IsActive, normal-level writers need a current level of at least 3, while
        /// exception output needs at least 1.
        /// </summary>
        public const uint NormalTraceLevel = 3; // subroutine calls
        public const uint ExceptionTraceLevel = 1;
        /// <summary>
        /// This is stored in Tx when there is no expiry. It has the same length as DateTimeFormat,
        /// so ReadSharedSettings must test for it explicitly.
        /// </summary>
        public const string NeverExpires = "00000000000000";
        public const string DateTimeFormat = "yyyyMMddHHmmss";
        static readonly int _cacheDuration = 10; // seconds to cache registry values
        /// <summary>
        /// _cacheExpires is compared with local time (DateTime.Now), whereas _traceExpires holds
        /// UTC and is compared with DateTime.UtcNow. MinValue in either field means unset.
        /// </summary>
        static DateTime _cacheExpires = DateTime.MinValue;
        static DateTime _traceExpires = DateTime.MinValue;
        /// <summary>
        /// Set only when the key cannot be opened. After that, reads leave the default level in
        /// place without touching the registry.
        /// </summary>
        static bool _readFailedOnce = false;
        /// <summary>
        /// Opened read-only once and kept for later reads.
        /// </summary>
        static RegistryKey _keyRead = null;
        /// <summary>
        /// Because this starts at 0, IsActive reports no level as active until a level is read from
        /// the registry or set.
        /// </summary>
        static uint _defaultTraceLevel = 0;
        static uint _currentTraceLevel = 0;
        /// <summary>
        /// Set after the first failed save. Later saves are skipped, although callers still change
        /// the in-memory fields.
        /// </summary>
        static bool _saveFailedOnce = false;

        [DebuggerHidden]
        private GaldalinTraceLevel()
        { }

        [DebuggerHidden]
        public static uint GetTraceLevel()
        {
            if (IsCacheExpired())
            {
                ReadRegistryAndRefreshCache();
            }
            return _currentTraceLevel;
        }

        [DebuggerHidden]
        public static uint GetTraceLevel(bool bForceRead)
        {
            // bForceRead bypasses the cache, so a level just written to the registry is seen at
            // once.
            if (bForceRead || IsCacheExpired())
            {
                ReadRegistryAndRefreshCache();
            }
            return _currentTraceLevel;
        }

        [DebuggerHidden]
        public static uint GetTraceLevel(ref DateTime dtTraceExpires, bool bForceRead)
        {
            if (bForceRead || IsCacheExpired())
            {
                ReadRegistryAndRefreshCache();
            }
            // The expiry is returned in UTC, or as MinValue when there is none.
            dtTraceExpires = _traceExpires;
            return _currentTraceLevel;
        }

        [DebuggerHidden]
        private static void ReadRegistryAndRefreshCache()
        {
            ReadSharedSettings();
            // A past expiry while the fields differ from the default means a raised level has
            // lapsed, so the default is written back. A missing expiry leaves the fields at the
            // default, and then no write happens.
            if (IsTraceExpired() && !IsTraceReset())
            {
                ResetTraceLevel(true);
            }
            RefreshCacheTimer();
        }

        [DebuggerHidden]
        public static void ResetTraceLevel(bool bForceWrite)
        {
            bool bSave = false;

            // The fields change, and a save is needed, only if they differ from the default state.
            // bForceWrite saves even when they already match.
            if (_currentTraceLevel != _defaultTraceLevel ||
                _traceExpires != DateTime.MinValue)
            {
                _currentTraceLevel = _defaultTraceLevel;
                _traceExpires = DateTime.MinValue;
                bSave = true;
            }
            if (bForceWrite || bSave)
            {
                SaveSharedSettings();
            }
            RefreshCacheTimer();
        }

        [DebuggerHidden]
        public static void SetTraceLevel(uint uTraceLevel, uint uMinutes)
        {
            if (uMinutes > 0)
            {
                // Expiry is measured in UTC, so 30 minutes gives UtcNow plus 30 minutes.
                DateTime dtcTraceExpires = DateTime.UtcNow;
                dtcTraceExpires = dtcTraceExpires.AddMinutes(uMinutes);
                SetTraceLevel(uTraceLevel, dtcTraceExpires);
            }
            else
            {
                ResetTraceLevel(true);
            }
        }

        [DebuggerHidden]
        public static void SetTraceLevel(uint uTraceLevel, DateTime dtTraceExpires)
        {
            // With no expiry (MinValue), the requested level is replaced by the default level.
            if (dtTraceExpires == DateTime.MinValue)
            {
                uTraceLevel = _defaultTraceLevel;
            }
            // dtTraceExpires is later compared with DateTime.UtcNow, so it should be a UTC time. A
            // time already past is saved and then reset on the first registry read after the cache
            // expires.
            _currentTraceLevel = uTraceLevel;
            _traceExpires = dtTraceExpires;

            SaveSharedSettings();
            RefreshCacheTimer();
        }

        [DebuggerHidden]
        private static bool IsTraceExpired()
        {
            return _traceExpires == DateTime.MinValue ? true : DateTime.UtcNow > _traceExpires;
        }

        [DebuggerHidden]
        private static bool IsTraceReset()
        {
            return (_currentTraceLevel == _defaultTraceLevel && _traceExpires == DateTime.MinValue);
        }

        [DebuggerHidden]
        private static bool IsCacheExpired()
        {
            // MinValue means no read has happened yet, so the cache counts as expired.
            return _cacheExpires != DateTime.MinValue ? DateTime.Now > _cacheExpires : true;
        }

        [DebuggerHidden]
        private static void ForceCacheToExpire()
        {
            // The next GetTraceLevel call then rereads the registry.
            _cacheExpires = DateTime.MinValue;
        }

        [DebuggerHidden]
        private static void RefreshCacheTimer()
        {
            _cacheExpires = DateTime.Now.AddSeconds(_cacheDuration);
        }

        [DebuggerHidden]
        private static void SaveSharedSettings()
        {
            bool bSaved = false;

            if (!_saveFailedOnce)
            {
                try
                {
                    object oTl = (object)_currentTraceLevel;
                    // The level is written as a DWord and the expiry as a 14-character string in
                    // DateTimeFormat, or as NeverExpires.
                    object oTx = (object)(_traceExpires == DateTime.MinValue ? NeverExpires : _traceExpires.ToString(DateTimeFormat));
                    // Opening a key under HKEY_LOCAL_MACHINE for writing needs write access. A
                    // missing key or any exception leaves bSaved false.
                    using (RegistryKey keyEngagement =
                        Registry.LocalMachine.OpenSubKey(RegKeys.ENGAGEMENT30, true))
                    {
                        if (keyEngagement != null)
                        {
                            keyEngagement.SetValue("Tl", oTl, RegistryValueKind.DWord);
                            keyEngagement.SetValue("Tx", oTx, RegistryValueKind.String);
                            keyEngagement.Close();
                            bSaved = true;
                        }
                    }
                }
                catch { }
            }

            _saveFailedOnce |= !bSaved;
        }

        [DebuggerHidden]
        private static void ReadSharedSettings()
        {
            try
            {
                // The fields start at the default, so a missing key, or a Tx that is missing, the
                // wrong length or NeverExpires, leaves the default level with no expiry.
                _traceExpires = DateTime.MinValue;
                _currentTraceLevel = _defaultTraceLevel;

                if (!_readFailedOnce)
                {
                    if (_keyRead == null)
                    {
                        _keyRead = Registry.LocalMachine.OpenSubKey(RegKeys.ENGAGEMENT30);
                    }
                    if (_keyRead == null)
                    {
                        _readFailedOnce = true;
                    }
                    if (_keyRead != null)
                    {
                        // A missing Tx reads as the empty string, which fails the length check.
                        string sTimeString = Convert.ToString(_keyRead.GetValue("Tx", ""));
                        if (sTimeString.Length == DateTimeFormat.Length && sTimeString != NeverExpires)
                        {
                            // The 14 digits are read as year (4), then month, day, hour, minute
                            // and second (2 each). They are added to MinValue (year 1, month 1,
                            // day 1, midnight), so year, month and day each have 1 subtracted
                            // first.
                            _traceExpires = _traceExpires.AddYears(GaldalinConvert.ToInt16(sTimeString.Substring(0, 4)) - 1);
                            _traceExpires = _traceExpires.AddMonths(GaldalinConvert.ToInt16(sTimeString.Substring(4, 2)) - 1);
                            _traceExpires = _traceExpires.AddDays(GaldalinConvert.ToInt16(sTimeString.Substring(6, 2)) - 1);
                            _traceExpires = _traceExpires.AddHours(GaldalinConvert.ToInt16(sTimeString.Substring(8, 2)));
                            _traceExpires = _traceExpires.AddMinutes(GaldalinConvert.ToInt16(sTimeString.Substring(10, 2)));
                            _traceExpires = _traceExpires.AddSeconds(GaldalinConvert.ToInt16(sTimeString.Substring(12, 2)));
                            // Tl is read only alongside a valid expiry. If Tl is missing, the
                            // default level's string form is converted instead.
                            _currentTraceLevel = Convert.ToUInt16(_keyRead.GetValue("Tl", Convert.ToString(_defaultTraceLevel)));
                        }
                    }
                }
            }
            catch { }
        }
    }
}
