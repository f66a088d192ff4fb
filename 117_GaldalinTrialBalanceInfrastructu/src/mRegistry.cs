/*
 * Writes and reads single registry values through raw advapi32 calls: it opens a key under the
 * given root handle, acts on one value and closes the handle in a finally block. In a 64-bit
 * process, key paths containing the SelvaRenENGAGEMENT30 software key are rewritten to the
 * Wow6432Node branch. Only string (REG_SZ, type 1) and DWORD (REG_DWORD, type 4) values are
 * handled. Writes throw Win32Exception on a failed open or write, while reads return an empty
 * string when the read fails or the type is unhandled.
 */
using System;
using advapi32 = UpgradeHelpers.WinAPI.PInvoke.SafeNative.advapi32;
using Galdalin.CommonLibrary;

namespace Galdalin.TrialBalance.Infrastructure
{
    public static class mRegistry
    {
        /// <summary>
        /// An lType other than 1 or 4 writes nothing; lRet still holds the successful open result
        /// 0, so the method returns without error.
        /// </summary>
        public static void RegSetValue(int RootKey, string sKeyName, string sValueName, int vValue, int lType)
        {
            int hKey = 0;
            int lResult = 0;
            string sData = string.Empty;

            try
            {
                //Hack: if we are running on x64, mangle the registry key names of interest (i.e. those containing SOFTWARE\SelvaRenENGAGEMENT30)
                if (System.Environment.Is64BitProcess && sKeyName.Contains("SOFTWARE\\SelvaRenENGAGEMENT30"))
                {
                    // The match is case-sensitive, so "SOFTWARE\SelvaRenENGAGEMENT30\X" becomes
                    // "SOFTWARE\Wow6432Node\SelvaRenENGAGEMENT30\X", but other casings are left
                    // alone.
                    sKeyName = sKeyName.Replace("SOFTWARE\\SelvaRenENGAGEMENT30", "SOFTWARE\\Wow6432Node\\SelvaRenENGAGEMENT30");
                }

                // Access mask 2 is KEY_SET_VALUE. A failed open or write raises a Win32Exception
                // carrying the registry error code.
                int lRet = advapi32.RegOpenKeyEx(RootKey, ref sKeyName, 0, 2, ref hKey);
                if (lRet != 0) throw new System.ComponentModel.Win32Exception(lRet);

                switch (lType)
                {
                    case 1:
                        // The integer is stored as decimal text with a NUL terminator appended, so
                        // a vValue of 42 gives "42\0" with Length 3.
                        sData = $"{vValue}{(char)(0)}";
                        lRet = advapi32.RegSetValueExString(hKey, ref sValueName, 0, lType, ref sData, sData.Length);
                        break;
                    case 4:
                        lResult = vValue;
                        // Marshal.SizeOf of an int is 4, the size of a DWORD.
                        lRet = advapi32.RegSetValueExLong(hKey, ref sValueName, 0, lType, ref lResult, System.Runtime.InteropServices.Marshal.SizeOf(lResult));
                        break;
                }
                if (lRet != 0) throw new System.ComponentModel.Win32Exception(lRet);
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // hKey stays 0 when the open fails, so only a key that was actually opened is
                // closed.
                if (hKey != 0)
                {
                    advapi32.RegCloseKey(hKey);
                }
            }
        }

        public static string RegQueryValue(int RootKey, string sKeyName, string sValueName)
        {
            int hKey = 0;
            int lResult = 0;
            int lType = 0;
            int lBuffSize = 0;
            string sResult = string.Empty;
            int lDWORD = 0;
            string sBuff = string.Empty;
            try
            {

                //Hack: if we are running on x64, mangle the registry key names of interest (i.e. those containing SOFTWARE\SelvaRenENGAGEMENT30)
                if (System.Environment.Is64BitProcess && sKeyName.Contains("SOFTWARE\\SelvaRenENGAGEMENT30"))
                {
                    sKeyName = sKeyName.Replace("SOFTWARE\\SelvaRenENGAGEMENT30", "SOFTWARE\\Wow6432Node\\SelvaRenENGAGEMENT30");
                }


                lResult = advapi32.RegOpenKeyEx(RootKey, ref sKeyName, 0, 1/*KEY_QUERY_VALUE*/, ref hKey);

                // This first call passes no data buffer, so the API only reports the value's type
                // into lType and its size into lBuffSize for the real read below.
                lResult = advapi32.RegQueryValueExNULL(hKey, ref sValueName, 0, ref lType, 0, ref lBuffSize);
                if (lResult != 0)
                {
                    Microsoft.VisualBasic.Conversion.ErrorToString(5);
                }

                switch (lType)
                {
                    case 1:
                        // The buffer is pre-filled with NULs to the reported size so the API has
                        // room to write into it.
                        sBuff = new string((char)(0), lBuffSize);
                        lResult = advapi32.RegQueryValueExString(hKey, ref sValueName, 0, ref lType, ref sBuff, ref lBuffSize);
                        // The reported size counts the terminating NUL, so a size of 6 for "abcde"
                        // keeps the first 5 characters.
                        sResult = (lResult == 0) ? Microsoft.VisualBasic.Strings.Left(sBuff, lBuffSize - 1) : string.Empty;
                        break;
                    case 4:
                        lResult = advapi32.RegQueryValueExLong(hKey, ref sValueName, 0, ref lType, ref lDWORD, ref lBuffSize);
                        if (lResult == 0)
                        {
                            // The DWORD is returned as its decimal text, so callers always get a
                            // string.
                            sResult = lDWORD.ToString();
                        }
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                if (hKey != 0)
                {
                    advapi32.RegCloseKey(hKey);
                }
            }

            return sResult;
        }
    }
}
