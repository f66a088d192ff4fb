/*
 * Reads and writes registry values, turning failures into defaults. Most getters come as a pair:
 * one takes a full key path and goes through Registry.GetValue, the other takes an opened
 * RegistryKey. Every getter catches exceptions, so a missing key, a wrong value type or a null
 * RegistryKey yields the default instead of throwing. The path getters build on the string getters
 * and append a backslash through AddTrailingBackslash, and the GUID getters reformat what they
 * read. SetStringSafely writes through Registry.SetValue and only traces failures.
 */
using System;
using System.Globalization;
using Microsoft.Win32;
using Galdalin.CommonLibrary.Aspects;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary
{
    /// <summary>
    /// Summary description for RegistryHelper.
    /// </summary>
    public static class RegistryHelper
    {
        public static bool GetBoolSafely(string strKeyName, string strValueName, bool bDefaultValue)
        {
            var l_bRetValue = bDefaultValue;

            try
            {
                // The default goes to GetValue as 1 or 0, so a missing value converts back to
                // bDefaultValue; any nonzero DWORD, such as 5, reads as true. A missing key
                // returns null, and a string value fails the cast; both throw and keep the
                // default.
                l_bRetValue = 0 != (int)Registry.GetValue(strKeyName, strValueName, bDefaultValue ? (int)1 : (int)0);
            }
            catch
            {
                // Don't complain, just default
            }

            return (l_bRetValue);
        }

        public static bool GetBoolSafely(this RegistryKey regKey, string strValueName, bool bDefaultValue = false)
        {
            var l_bRetValue = bDefaultValue;

            try
            {
                // As an extension on an opened key, a null regKey throws inside the try, so the
                // default is returned.
                l_bRetValue = 0 != (int)regKey.GetValue(strValueName,
                bDefaultValue ? (int)1 : (int)0);
            }
            catch
            {
                // Don't complain, just default
            }

            return (l_bRetValue);
        }

        public static int GetIntSafely(string strKeyName, string strValueName, int defaultValue)
        {
            int l_nRetValue = defaultValue;

            try
            {
                // A missing key makes GetValue return null, and unboxing null to int throws; the
                // catch turns that, or a string or QWORD value, into the default.
                l_nRetValue = (int)Registry.GetValue(strKeyName, strValueName, defaultValue);
            }
            catch
            {
                l_nRetValue = defaultValue;
            }

            return l_nRetValue;
        }

        public static int GetIntSafely(RegistryKey regKey, string strValueName, int defaultValue)
        {
            int l_nRetValue;

            try
            {
                l_nRetValue = (int)regKey.GetValue(strValueName, defaultValue);
            }
            catch
            {
                l_nRetValue = defaultValue;
            }

            return l_nRetValue;
        }

        public static string GetStringSafely(string strKeyName, string strValueName, string strDefaultValue)
        {
            var l_strRetValue = strDefaultValue;

            try
            {
                // A present but empty value comes back as string.Empty, not as the default. Only a
                // missing value, a missing or unreadable key, or a non-string type yields the default.
                string l_strTmp = (string)Registry.GetValue(strKeyName, strValueName, strDefaultValue);

                // A missing key gives a null result, which takes the default too.
                l_strRetValue = l_strTmp ?? strDefaultValue;
            }
            catch
            {
                // Don't complain, just default
            }

            return l_strRetValue;
        }

        /// <summary>
        /// Gives the same results as the path-based GetStringSafely, returning straight from the
        /// try and the catch.
        /// </summary>
        public static string GetStringSafelyTheRightWay(string strKeyName, string strValueName, string strDefaultValue)
        {
            try
            {
                return (string)Registry.GetValue(strKeyName, strValueName, strDefaultValue) ?? strDefaultValue;
            }
            catch
            {
                return strDefaultValue;
            }
        }

        public static string GetStringSafely(this RegistryKey regKey, string strValueName, string strDefaultValue = "")
        {
            var l_strRetValue = strDefaultValue;

            try
            {
                string l_strTmp = (string)regKey.GetValue(strValueName, strDefaultValue);

                // Unlike the path-based overload, a null or empty read becomes string.Empty, not
                // the default: a present empty value gives "", and with a null default a missing
                // value also gives "".
                l_strRetValue = (!String.IsNullOrEmpty(l_strTmp)) ? l_strTmp : string.Empty;
            }
            catch
            {
                // Don't complain, just default
            }

            return l_strRetValue;
        }

        public static string GetPathSafely(string strKeyName, string strValueName, string strDefaultValue)
        {
            // Example: with the value missing and default C:\Data the result is C:\Data\; an empty
            // result stays empty, not a lone backslash.
            string l_strRetValue = GetStringSafely(strKeyName, strValueName, strDefaultValue);

            try
            {
                if (!string.IsNullOrEmpty(l_strRetValue))
                {
                    l_strRetValue = l_strRetValue.AddTrailingBackslash();
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return l_strRetValue;
        }

        public static string GetPathSafely(this RegistryKey regKey, string strValueName, string strDefaultValue = "")
        {
            // Reads through the key-based GetStringSafely, so a null or empty value comes back as
            // string.Empty before the backslash step.
            string l_strRetValue = GetStringSafely(regKey, strValueName, strDefaultValue);

            try
            {
                if (!string.IsNullOrEmpty(l_strRetValue))
                {
                    l_strRetValue = l_strRetValue.AddTrailingBackslash();
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

            return l_strRetValue;
        }

        public static string GetGuidStringSafely(string strKeyName, string strValueName, string strValueDefault)
        {
            string l_strTmp;
            string l_strRetValue = strValueDefault;

            try
            {
                // A missing value makes GetValue return the default, so a non-empty default is
                // parsed and reformatted too; text that is not a GUID throws and leaves the
                // default as given.
                l_strTmp = (string)Registry.GetValue(strKeyName, strValueName, strValueDefault);
                if (!String.IsNullOrEmpty(l_strTmp))
                {
                    Guid l_Guid = new Guid(l_strTmp); // <-- Do NOT localize
                    // Guid.ToString() gives the lowercase hyphenated form without braces, so
                    // braced or uppercase input is normalized.
                    l_strRetValue = l_Guid.ToString();
                }
            }
            catch { }

            return l_strRetValue;
        }

        public static string GetGuidStringSafely(RegistryKey regKey, string strValueName, string strValueDefault)
        {
            string l_strTmp;
            string l_strRetValue = strValueDefault;

            try
            {
                // Same parse-and-reformat as the path-based overload; a null regKey or non-string
                // value returns the default.
                l_strTmp = (string)regKey.GetValue(strValueName, strValueDefault);
                if (!String.IsNullOrEmpty(l_strTmp))
                {
                    Guid l_Guid = new Guid(l_strTmp); // <-- Do NOT localize
                    l_strRetValue = l_Guid.ToString();
                }
            }
            catch { }

            return l_strRetValue;
        }

        public static string SetStringSafely(string strKeyName, string strValueName, string strValue)
        {
            string l_strRetValue;

            using (new FunctionTimer(string.Format(CultureInfo.CurrentCulture, "{0}{1} : '{2}'", strKeyName, strValueName, strValue)))
            {
                try
                {
                    Registry.SetValue(strKeyName, strValueName, strValue);
                }
                catch (Exception e)
                {
                    GaldalinTrace.WriteException(e);
                }

                // The input value is returned whether or not the write succeeded; a failure is
                // only traced.
                l_strRetValue = strValue;
            }

            return l_strRetValue;
        }
    }
}
