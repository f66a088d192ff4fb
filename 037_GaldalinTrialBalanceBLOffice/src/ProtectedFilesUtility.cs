/*
 * Reads a scrambled password for a key from an INI-style file and unscrambles it. GetPassword
 * chains the steps: take the file path from the registry or the application folder, read the key
 * from section "SECTION", then reverse a position-dependent character shift. It returns null when
 * no entry is found or decoding fails; an empty entry also counts as missing.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Web;
using Galdalin.CommonLibrary.Web.Connectivity;
using Galdalin.CommonLibrary.Win32Api;
using Galdalin.TrialBalance.Infrastructure;

using PostSharp.Patterns.Diagnostics;
using Math = System.Math;

namespace Galdalin.TrialBalance.BL.Office
{
    static class ProtectedFilesUtility
    {
        /// <summary>
        /// Used in the application folder when the registry names no file.
        /// </summary>
        const string FileName = "hc.arf";
        private const string IniSection = "SECTION";
        /// <summary>
        /// Only the sum of this key's character codes matters; it sets the shift size.
        /// </summary>
        const string EncryptionKey = "ENCRYPTION_KEY_PLACEHOLDER";

        [Trace]
        public static String GetPassword(string key)
        {
            string iniFilePath = GetEncryptedFilePath();
            if (string.IsNullOrEmpty(iniFilePath))
                return null;

            string encryptedPassword = GetEncryptedPassword(key, iniFilePath);
            if (string.IsNullOrEmpty(encryptedPassword))
                return null;
            else
                return DecryptPassword(encryptedPassword);
        }

        [Trace]
        static string GetEncryptedFilePath()
        {
            // A non-empty "PRF" registry value overrides the default location.
            var eEtbFilePath = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "PRF", string.Empty);
            if (!string.IsNullOrEmpty(eEtbFilePath))
                return eEtbFilePath;
            return System.IO.Path.Combine(GlobalPaths.AppPath, FileName);
        }


        [Trace]
        static string GetEncryptedPassword(string key, string iniFilePath)
        {
            try
            {
                var resultBuilder = new StringBuilder(4096);
                // GetPrivateProfileString returns the count of characters copied, and the empty
                // default makes a missing key return 0.
                int found = Kernel32.GetPrivateProfileString(IniSection, key, string.Empty, resultBuilder,
                    4096, iniFilePath);
                if (found < 1)
                    return null;
                return resultBuilder.ToString();
            }
            catch (Exception)
            {
                return null;
            }
        }

        [Trace]
        static string DecryptPassword(string encryptedPassword)
        {
            try
            {
                var sb = new StringBuilder();
                double i, j = 0;
                string strString = EncryptionKey;
                for (i = 1; i <= strString.Length; i++)
                {
                    j = j + Strings.Asc(Strings.Mid(strString, (int)i, 1)[0]);
                }
                // Multiplying by 0.1 and dividing by 6 is division by 60, floored, giving the base
                // shift n.
                j = (Math.Floor((Double)(j * 0.1 / 6)));
                var n = j;
                var str1 = encryptedPassword;

                var k = 0;
                // Strings.Mid is 1-based; k runs 1,2,3,4,5,0 for positions 1 to 6 and repeats,
                // choosing each character's shift. Output length equals input length.
                for (i = 1; i <= str1.Length; i++)
                {
                    j = Strings.Asc(Strings.Mid(str1, (int)i, 1)[0]);
                    k = k + 1;
                    if (k == 6)
                    {
                        k = 0;
                    }

                    j = 0;
                    if (k == 0)
                    {
                        // Each case adds or subtracts an n-based offset, then k is subtracted
                        // below; position 3 (k=3) turns code c into c-(n-2)-3 = c-n-1, position 6
                        // (k=0) into c+n-2.
                        j = j + (Strings.Asc(Strings.Mid(str1, (int)i, 1)[0]) + (n - 2));
                    }

                    if (k == 1)
                    {
                        j = j + (Strings.Asc(Strings.Mid(str1, (int)i, 1)[0]) - (n - 5));
                    }

                    if (k == 2)
                    {
                        j = j + (Strings.Asc(Strings.Mid(str1, (int)i, 1)[0]) + (n - 4));
                    }

                    if (k == 3)
                    {
                        j = j + (Strings.Asc(Strings.Mid(str1, (int)i, 1)[0]) - (n - 2));
                    }

                    if (k == 4)
                    {
                        j = j + (Strings.Asc(Strings.Mid(str1, (int)i, 1)[0]) + (n - 3));
                    }

                    if (k == 5)
                    {
                        j = j + (Strings.Asc(Strings.Mid(str1, (int)i, 1)[0]) - (n - 5));
                    }

                    j = j - k;
                    // A code outside what Strings.Chr accepts throws, and the catch turns that
                    // into null.
                    sb.Append(Strings.Chr(Convert.ToInt32(j)));
                }

                return sb.ToString();

            }
            catch (Exception)
            {
                return null;
            }

        }

        
    }

}
