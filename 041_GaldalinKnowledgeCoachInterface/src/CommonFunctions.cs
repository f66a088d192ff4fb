/*
 * Static helper class shared across the interface layer. It provides string conversions for comma-
 * and separator-joined lists, comparison of plain, OpenXML-wrapped and keyword-tagged text,
 * parsing with defaults, path and key builders for data objects, and registry, tooltip, download
 * and log-file helpers. Many helpers catch exceptions, write them to GaldalinTrace and return a
 * neutral value, while the list and floatie-string converters near the top rethrow instead. Static
 * fields hold process-wide state: settings flags filled by ReadGlobalRegistrySettings and
 * ReadGlobalRegistrySettingsAtSharedService, cached application path, locale and Office version,
 * one shared tooltip, and the key-value store behind SetInfo and GetInfo. Text comparison runs
 * through GetCompareText, which routes to BringActualTextFromOpenXMLText, MakeComparableToOpenXML
 * or GetActualTextFromWpRefText depending on which side starts with the "OPENXML#" marker.
 */
using System;
using System.IO;
using System.Xml;
using System.Linq;
using System.Text;
using System.Collections;
using System.ServiceModel;
using Galdalin.CommonLibrary;
using Galdalin.CommonLibrary.Tracing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Reflection;

namespace Galdalin.KnowledgeCoach.Interface
{
    /// <summary>
    /// All members are static, so the flags, caches, shared tooltip and info dictionary below live
    /// for the whole process and are shared by every caller.
    /// </summary>
    public class CommonFunctions
    {
        /// <summary>
        /// Characters stripped from free-text input; RemoveInvalidInputChar removes the same two
        /// characters, though it lists them itself rather than reading this array.
        /// </summary>
        public static char[] InvalidInputChar = new char[] { '#', '|' };
        /// <summary>
        /// Strings removed by ReplaceInvalidCharForRuleTemplate, which iterates this array, so
        /// adding an entry here changes what that method strips.
        /// </summary>
        public static string[] InvalidInputCharInRuleTemplate = new string[] { "#", "|", "," };

       

        /// <summary>
        /// Set from the machine-wide value "showdebugmessage" by
        /// ReadGlobalRegistrySettingsAtSharedService; stays false until that method runs.
        /// </summary>
        public static bool ShowDebugMessages = false;

        /// <summary>
        /// Reset to false each time ReadGlobalRegistrySettings runs.
        /// </summary>
        public static bool NeedInfoForKT = false;
        public static bool IsKTToKCConversionAvailable = false;

        /// <summary>
        /// Overwritten from the per-user registry value "KCConsiderRule" (default true) by
        /// ReadGlobalRegistrySettings.
        /// </summary>
        public static bool ConsiderRules = true;

        /// <summary>
        /// Filled from the per-user value "KCLogBinderEvents" with a default of false.
        /// </summary>
        public static bool LogSessionEvents = false;
        /// <summary>
        /// Starts as false, but ReadGlobalRegistrySettings reads the machine-wide "SaveInNewFormat"
        /// value with a default of true, so after that call it is false only when the registry says
        /// so.
        /// </summary>
        public static bool RegistrySettingToSaveInNewFormat = false;

       

        #region ConvertListToString

        /// <summary>
        /// Joins the non-blank items with ", " and returns an empty string for a null or empty
        /// list. Null entries and whitespace-only entries are skipped, but kept entries are not
        /// trimmed. Example: ["a", " ", null, "b"] builds "a, b, ", Trim gives "a, b," and
        /// TrimEnd(',') gives "a, b". Exceptions are rethrown to the caller.
        /// </summary>
        public static string ConvertListToString(List<string> listData)
        {
            try
            {
                if ((null == listData) || (0 == listData.Count))
                {
                    return string.Empty;
                }
                string convertedString = string.Empty;
                foreach (string eachString in listData)
                {
                    if (null != (eachString))
                    {
                        if (string.Empty != (eachString.Trim()))
                        {
                            convertedString += eachString + ", ";
                        }
                    }
                }
                // Trim must run first: the appended separator ends in a space, so TrimEnd(',')
                // alone would stop at that space and leave the comma.
                convertedString = convertedString.Trim();
                convertedString = convertedString.TrimEnd(',');
                return convertedString;
            }
            catch (Exception EXPtoStr)
            {
                throw (EXPtoStr);
            }
        }
        #endregion


        /// <summary>
        /// This method converts a Listdata to a Floatie String
        /// </summary>
        /// <param name="listData"></param>
        /// <returns></returns>
        public static string ConvertListToFloatieString(List<string> listData)
        {
            try
            {
                if ((null == listData) || (0 == listData.Count))
                {
                    return string.Empty;
                }
                string convertedString = string.Empty;
                foreach (string eachString in listData)
                {
                    if (null != (eachString))
                    {
                        if (string.Empty != (eachString.Trim()))
                        {
                            // Each kept item is followed by Constants.FloatieSeparator, so the
                            // built string ends with one separator that the trimming steps below
                            // cut off.
                            convertedString += eachString + Constants.FloatieSeparator;
                        }
                    }
                }
                convertedString = convertedString.Trim();
                convertedString = convertedString.TrimEnd(';');

                return convertedString;
            }
            catch (Exception EXPtoStr)
            {
                throw (EXPtoStr);
            }
            finally
            {

            }
        }


        /// <summary>
        /// Re-joins a separator-delimited string with formatChar instead. Pieces are trimmed and
        /// empty pieces dropped; a piece of only spaces is not empty, so it stays and leaves an
        /// empty slot. Example with formatChar ',': pieces " a ", "", "b" give "a,b," and the final
        /// TrimEnd gives "a,b". Null or empty input returns an empty string.
        /// </summary>
        public static string FormatFloatieString(string floatieString, char formatChar)
        {
            try
            {
                if (string.IsNullOrEmpty(floatieString))
                {
                    return string.Empty;
                }
                // Starts as null; string concatenation treats null as empty, so the first append
                // still yields a normal string.
                string formatedString = null;


                string[] eachStrings = floatieString.Split(Constants.FloatieSeparator);

                foreach (string eachString in eachStrings)
                {
                    if (string.IsNullOrEmpty(eachString) == false)
                    {
                        formatedString += eachString.Trim() + formatChar;
                    }
                }

                formatedString = formatedString.Trim();
                formatedString = formatedString.TrimEnd(formatChar);



                return formatedString;

            }
            catch (Exception EXPtoStr)
            {
                throw (EXPtoStr);
            }
            finally
            {

            }
        }

        /// <summary>
        /// Removes only line-feed characters; carriage returns and tabs are kept, whereas
        /// ReplaceInvalidChar below strips all three. Null or empty input returns an empty string.
        /// </summary>
        public static string ReplaceInValidChar(string strData)
        {
            try
            {
                if (string.IsNullOrEmpty(strData))
                {
                    return string.Empty;
                }
                strData = strData.Replace("\n", "");
                return strData;
            }
            catch (Exception EXPReInvalChar)
            {
                GaldalinTrace.WriteException(EXPReInvalChar);
            }

            return strData;
        }


        /// <summary>
        /// Doubles every '&amp;'. In Windows Forms control text a single '&amp;' marks an access
        /// key, so "&amp;&amp;" is needed to display one ampersand; RemoveChar reverses this.
        /// Example: "R&amp;D" becomes "R&amp;&amp;D", and RemoveChar turns it back into "R&amp;D".
        /// Null or empty input returns an empty string.
        /// </summary>
        public static string ReplaceCharForFlotie(string strData)
        {
            try
            {
                if (string.IsNullOrEmpty(strData))
                {
                    return string.Empty;
                }
                if (strData.Contains("&"))
                {
                    strData = strData.Replace("&", "&&");
                }
                return strData;
            }
            catch (Exception EXPReplaceCharForFlotie)
            {
                GaldalinTrace.WriteException(EXPReplaceCharForFlotie);
            }

            return strData;
        }

        /// <summary>
        /// Collapses each "&amp;&amp;" pair into one '&amp;'. Replace scans left to right without
        /// overlap, so "&amp;&amp;&amp;" becomes "&amp;&amp;" and "&amp;&amp;&amp;&amp;" becomes
        /// "&amp;&amp;". Null or empty input returns an empty string.
        /// </summary>
        public static string RemoveChar(string strData)
        {
            try
            {
                if (string.IsNullOrEmpty(strData))
                {
                    return string.Empty;
                }
                if (strData.Contains("&&"))
                {
                    strData = strData.Replace("&&", "&");
                }
                return strData;
            }
            catch (Exception EXPRemoveChar)
            {
                GaldalinTrace.WriteException(EXPRemoveChar);
            }

            return strData;
        }

        #region ConvertListToString

        /// <summary>
        /// This method converts the List data to a Floatie string
        /// </summary>
        /// <param name="listData"></param>
        /// <returns></returns>
        public static string ConvertListToFloatieString(string[] listData)
        {
            try
            {
                if ((null == listData) || (0 == listData.Length))
                {
                    return string.Empty;
                }
                string convertedString = string.Empty;
                foreach (string eachString in listData)
                {
                    if (null != (eachString))
                    {
                        if (string.Empty != (eachString.Trim()))
                        {
                            convertedString += eachString + Constants.FloatieSeparator;
                        }
                    }
                }
                convertedString = convertedString.Trim();
                // Removes every trailing Constants.FloatieSeparator character left by the loop, so
                // separators remain only between kept items; null and whitespace-only entries were
                // skipped and never produce empty slots.
                convertedString = convertedString.TrimEnd(Constants.FloatieSeparator);

                return convertedString;
            }
            catch (Exception EXPtoStr)
            {
                throw (EXPtoStr);
            }
        }
        #endregion

        #region Convert String to List
        /// <summary>
        /// This method transforms the passed floatie string to list data by splitting
        /// each item based on the Floatie seperator
        /// </summary>
        /// <param name="floatieString"></param>
        /// <returns></returns>
        public static string[] ConvertFloatieStringToList(string floatieString)
        {
            try
            {
                if (string.IsNullOrEmpty(floatieString))
                {
                    // Null or empty input yields null rather than an empty array, so callers must
                    // check before indexing.
                    return null;
                }
                // Every piece is kept, including empty ones from adjacent or trailing separators;
                // the loop only trims them in place, so the array length is the separator count
                // plus one.
                string[] arrStrData = floatieString.Split(Constants.FloatieSeparator);

                for (int iTem = 0; iTem < arrStrData.Length; iTem++)
                {
                    arrStrData[iTem] = arrStrData[iTem].Trim();
                }

                return arrStrData;
            }
            catch (Exception EXPtoList)
            {
                throw (EXPtoList);
            }
        }
        #endregion

        /// <summary>
        /// This method returns true if the passed value is available in the floatie string
        /// </summary>
        /// <param name="floatieString"></param>
        /// <param name="valueCompare"></param>
        /// <returns></returns>
        public static bool CompareValueInFloatieString(string floatieString, string valueCompare)
        {
            try
            {
                if (string.IsNullOrEmpty(floatieString))
                {
                    return false;
                }
                // Pieces are compared as split, without trimming, and the first match returns
                // true; null or empty floatie text returns false without comparing.
                string[] arrStrData = floatieString.Split(Constants.FloatieSeparator);

                foreach (string eachStrData in arrStrData)
                {
                    if (eachStrData.IsStringEqual(valueCompare))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception EXPtoList)
            {
                throw (EXPtoList);
            }
        }

        #region Convert String to List

        /// <summary>
        /// This method converts the passed data of comma seperated values to a List
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static List<string> ConvertStringToList(string data)
        {
            try
            {
                // Always returns a list, never null: null or blank input gives an empty list.
                // Every comma-separated piece is trimmed and kept, empty ones included, so "a, ,b"
                // gives ["a", "", "b"].
                List<string> listData = new List<string>();
                if (((null != data)) && (string.Empty != (data.Trim())))
                {
                    string[] arrStrData = data.Split(',');

                    foreach (string s in arrStrData)
                    {
                        listData.Add(s.Trim());
                    }
                }
                return listData;
            }
            catch (Exception EXPtoList)
            {
                throw (EXPtoList);
            }
        }
        #endregion


        #region Convert String to List
        /// <summary>
        /// This method converts the passed data of floatie seperated values to a List
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static List<string> ConvertStringValueToList(string data)
        {
            try
            {
                // Unlike ConvertStringToList, blank input returns null, and pieces are neither
                // trimmed nor filtered, so empty pieces between adjacent separators stay in the
                // list.
                List<string> listData = null;

                //use the floatiseperator instead of ',' to split the each string
                if (((null != data)) && (string.Empty != (data.Trim())))
                {
                    listData = ((data.Split(Constants.FloatieSeparator)).ToList<string>());
                }
                return listData;
            }
            catch (Exception EXPtoList)
            {
                throw (EXPtoList);
            }
        }

        /// <summary>
        /// Replaces the data that contains find value with replaceWith.
        /// </summary>
        /// <param name="data"></param>
        /// <param name="find"></param>
        /// <param name="replaceWith"></param>
        /// <returns></returns>
        public static string StringReplaceWith(string data, string find, string replaceWith)
        {
            // A null find or replaceWith returns data unchanged, which may itself be null; only a
            // null data is turned into an empty string. An empty find string makes String.Replace
            // throw ArgumentException, which is not caught here.
            if (null == find || null == replaceWith) { return data; }
            if (null == data) { data = string.Empty; }
            return data.Replace(find, replaceWith);


        }

        #endregion
        /// <summary>
        /// This method is used to remove the entries from the binder history
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string RemoveString(string data, string strRemoveString)
        {
            try
            {
                String strValue = string.Empty;


                // For null or blank data this list is null, so the Count access below throws; the
                // exception is traced and the method returns an empty string.
                List<string> listData = ConvertStringValueToList(data);

                // Walks from the end and stops after the first match, so only the last entry equal
                // to strRemoveString is removed and earlier duplicates stay. Example: entries A,
                // B, A with strRemoveString A leave A, B.
                for (int i = listData.Count; i > 0; i--)
                {

                    strValue = listData[i - 1];
                    if (string.IsNullOrEmpty(strValue) == false)
                    {
                        if (strValue.IsStringEqual(strRemoveString))
                        {
                            listData.RemoveAt(i - 1);
                            break;
                        }
                    }



                }

                if (listData != null)
                {
                    // The remaining entries are re-joined with ConvertListToFloatieString, which
                    // also drops blank entries, so empty slots in the input disappear from the
                    // result even when nothing matched.
                    return ConvertListToFloatieString(listData);
                }

            }
            catch (Exception EXPtoList)
            {
                GaldalinTrace.WriteException(EXPtoList);
            }

            return string.Empty;

        }

        /// <summary>
        /// This method is to remove the invalid char in the text
        /// </summary>
        /// <param name="strData"></param>
        /// <returns></returns>
        public static string ReplaceInvalidChar(string strData)
        {
            try
            {

                // Null input makes Replace throw; the exception is traced and null is returned,
                // unlike ReplaceInValidChar, which returns an empty string for null.
                strData = strData.Replace("\n", "");
                strData = strData.Replace("\t", "");
                strData = strData.Replace("\r", "");

            }
            catch (Exception EXP)
            {
                GaldalinTrace.WriteException(EXP);
            }
            return strData;
        }

        /// <summary>
        /// This method is to replace any value if the value is available in value list
        /// </summary>
        /// <param name="strData"></param>
        /// <param name="arrValue"></param>
        public static bool ReplaceValueIfPresent(string strData, List<string> arrValue, string strReplaceValue)
        {
            try
            {
                if (null != arrValue)
                {
                    if (string.IsNullOrEmpty(strData) == false)
                    {
                        // The search value is trimmed and upper-cased before comparison; list
                        // entries are compared as stored, through IsStringEqual.
                        strData = strData.Trim().ToUpper();
                    }

                    for (int i = 0; i < arrValue.Count; i++)
                    {
                        string eachValue = arrValue[i];
                        if ((null != eachValue) && (eachValue.IsStringEqual(strData)))
                        {
                            // Only the first matching slot is overwritten, in place in the
                            // caller's list, and true is returned; later duplicates keep their old
                            // value. A null list or no match returns false.
                            arrValue[i] = strReplaceValue;
                            return true;
                        }
                    }
                }
            }
            catch (Exception EXPCVal)
            {
                GaldalinTrace.WriteException(EXPCVal);
            }
            return false;


        }


        /// <summary>
        /// This method is used to check whether the data is available in the value list
        /// </summary>
        /// <param name="strData"></param>
        /// <param name="arrValue"></param>
        /// <returns></returns>
        public static bool ContainsValue(string strData, string[] arrValue)
        {
            try
            {
                if (null != arrValue)
                {
                    if (string.IsNullOrEmpty(strData) == false)
                    {
                        strData = strData.Trim().ToUpper();
                    }

                    // Null entries in the array are skipped and a null array returns false. A
                    // non-empty search value was trimmed and upper-cased above, while a null or
                    // empty one is passed to IsStringEqual unchanged.
                    foreach (string eachValue in arrValue)
                    {
                        if ((null != eachValue) && (eachValue.IsStringEqual(strData)))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception EXPCVal)
            {
                GaldalinTrace.WriteException(EXPCVal);
            }
            return false;


        }

        /// <summary>
        /// This method is used to check whether the data is available in the value list
        /// </summary>
        /// <param name="strData"></param>
        /// <param name="arrValue"></param>
        /// <returns></returns>
        public static bool ContainsValue(string strData, List<string> arrValue)
        {
            try
            {
                if (null != arrValue)
                {
                    if (string.IsNullOrEmpty(strData) == false)
                    {
                        strData = strData.Trim().ToUpper();
                    }

                    // Applies the same rules as the array overload to a List, including the
                    // trimming and upper-casing of the search value.
                    foreach (string eachValue in arrValue)
                    {
                        if ((null != eachValue) && (eachValue.IsStringEqual(strData)))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception EXPCVal)
            {
                GaldalinTrace.WriteException(EXPCVal);
            }
            return false;


        }

        /// <summary>
        /// Returns true when any item of the left array is found in the right array, using the
        /// single-value overload, so each left item is trimmed and upper-cased before matching. A
        /// null on either side returns false.
        /// </summary>
        public static bool ContainsValue(string[] arrValueLHS, string[] arrValueRHS)
        {
            try
            {
                if ((null != arrValueLHS) && (null != arrValueRHS))
                {
                    foreach (string eachValueLHS in arrValueLHS)
                    {
                        if (ContainsValue(eachValueLHS, arrValueRHS))
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception EXPVal)
            {
                GaldalinTrace.WriteException(EXPVal);
            }
            return false;


        }

        #region Convert To Binary

        /// <summary>
        /// Builds the base-2 digits by repeated division, prepending each remainder. Example: 6
        /// gives remainders 0, 1, 1, producing "110". Zero skips the loop and returns an empty
        /// string, not "0".
        /// </summary>
        public static string ConvertToBinary(int number)
        {

            string binary = string.Empty;
            try
            {

                int rem = 0;
                while (number != 0)
                {
                    rem = number % 2;
                    binary = rem.ToString() + binary;
                    number = number / 2;
                }
                return binary;

            }
            catch (Exception EXPtoBinary)
            {
                GaldalinTrace.WriteException(EXPtoBinary);
            }
            return binary;
        }
        #endregion

        #region Convert To Decimal

        /// <summary>
        /// Reads the string as base-2 digits recursively: the last character adds 1 only if it is
        /// '1', any other character counts as 0, and the value of the prefix is doubled. Example:
        /// "101" is 2 * ConvertToDecimal("10") + 1, where "10" is 2 * 1 + 0 = 2, giving 5. Null or
        /// empty input throws on indexing; the exception is traced and 0 is returned.
        /// </summary>
        public static int ConvertToDecimal(string s)
        {
            int number = 0;
            try
            {


                number = s[s.Length - 1] == '1' ? 1 : 0;
                if (s.Length > 1)
                {
                    return 2 * ConvertToDecimal(s.Substring(0, s.Length - 1)) + number;
                }

            }
            catch (Exception EXPtoDecimal)
            {
                GaldalinTrace.WriteException(EXPtoDecimal);
            }
            return number;
        }
        #endregion


        #region GetAppPath
        /// <summary>
        /// Cache for GetAppPath; filled on the first call that finds it blank and reused
        /// afterwards.
        /// </summary>
        private static string m_AppPath = string.Empty;

        /// <summary>
        /// This method gets the application path from the registry and sends it
        /// back to the calling method
        /// </summary>
        /// <returns></returns>
        public static string GetAppPath()
        {
            try
            {
                // The registry value "AppPath" under RegKeys.HKLM_WM wins, with the startup folder
                // as fallback; the registry is read again only while the cached value is blank.
                if (m_AppPath.Trim() == string.Empty)
                {
                    m_AppPath = System.Windows.Forms.Application.StartupPath;
                    m_AppPath = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "AppPath", Application.StartupPath);
                    GaldalinTrace.WriteLine("Application path from registry : " + m_AppPath);
                }
            }
            catch (Exception EXPToolAppPath)
            {
                GaldalinTrace.WriteException(EXPToolAppPath);
            }
            return m_AppPath;

        }
        #endregion


        #region GetLocalDBServerPath
        private static string m_LocalDBPath = string.Empty;

        /// <summary>
        /// This method gets the local database server from the logged computer name or
        /// the registry and sends it back to the calling method
        /// </summary>
        /// <returns></returns>
        public static string GetLocalDBServerPath()
        {
            try
            {
                // Not cached: every call recomputes the value. A non-empty LoggedComputerName
                // takes precedence over the "LocalDBServer" registry value, and "(local)" is the
                // fallback both for a missing registry value and for an empty result.
                if (string.IsNullOrEmpty(LoggedComputerName))
                {
                    m_LocalDBPath = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "LocalDBServer", "(local)");
                    GaldalinTrace.WriteLine("Application path from registry : " + m_LocalDBPath);
                }
                else
                {
                    m_LocalDBPath = LoggedComputerName;
                }

                if (string.IsNullOrEmpty(m_LocalDBPath))
                {
                    m_LocalDBPath = "(local)";
                }
            }
            catch (Exception EXPToolAppPath)
            {
                GaldalinTrace.WriteException(EXPToolAppPath);
            }
            return m_LocalDBPath;

        }
        #endregion


        /// <summary>
        /// When non-empty, GetLocalDBServerPath uses this as the database server name instead of
        /// reading the registry.
        /// </summary>
        public static string LoggedComputerName = string.Empty;
        public static string LoggedInUserID = string.Empty;

        /// <summary>
        /// This method is used to check whether both the floatie strings are matching or not
        /// </summary>
        /// <param name="strTextLHS"></param>
        /// <param name="strTextRHS"></param>
        /// <returns></returns>
        public static bool EqualsValue(string strTextLHS, string strTextRHS)
        {
            try
            {
                string[] arrStrDataLHS = strTextLHS.Split(Constants.FloatieSeparator);
                string[] arrStrDataRHS = strTextRHS.Split(Constants.FloatieSeparator);
                // Checks that both sides have the same number of pieces and that every right-hand
                // piece occurs somewhere on the left, ignoring order. Duplicates are not counted:
                // left A, B against right A, A is true, while left A, A against right A, B is
                // false. A null argument throws on Split; the exception is traced and false is
                // returned.
                if (arrStrDataRHS.Length != arrStrDataLHS.Length)
                {
                    return false;
                }
                foreach (string eachStrRHS in arrStrDataRHS)
                {
                    // ContainsValue trims and upper-cases the right-hand piece before comparing it
                    // with each left-hand piece.
                    if (CommonFunctions.ContainsValue(eachStrRHS, arrStrDataLHS) == false)
                    {
                        return false;
                    }
                }

                return true;
            }
            catch (Exception EXPVal)
            {
                GaldalinTrace.WriteException(EXPVal);
            }
            return false;
        }

        #region Verify Text equal ( new )
        /// <summary>
        /// VerifyValueEqualsInFlotie
        /// </summary>
        /// <param name="strText"></param>
        /// <param name="strFloatieText"></param>
        /// <returns></returns>
        public static bool VerifyValueEqualsInFloatie(string strText, string strFloatieText)
        {
            try
            {
                if (null == strText)
                {
                    strText = string.Empty;
                }

                if (null == strFloatieText)
                {
                    strFloatieText = string.Empty;
                }

                string[] strArrayText = strText.Split(Constants.FloatieSeparator);
                string[] strArrayFloatieText = strFloatieText.Split(Constants.FloatieSeparator);
                string floatieText = string.Empty;
                string text = string.Empty;
                if ((null == strArrayText) && (null == strArrayFloatieText))
                {
                    return true;
                }
                // Unlike EqualsValue, pieces are compared position by position, so order matters:
                // A, B against B, A is false. Null arguments are treated as empty strings, so null
                // against an empty string compares equal.
                if (strArrayText.Length != strArrayFloatieText.Length)
                {
                    return false;
                }
                for (int index = 0; index < strArrayText.Length; index++)
                {
                    text = strArrayText[index];
                    floatieText = strArrayFloatieText[index];
                    if (text.IsStringEqual(floatieText) == false)
                    {
                        return false;
                    }
                }
                return true;
            }
            catch (Exception EXPVerfValEqflt)
            {
                GaldalinTrace.WriteException(EXPVerfValEqflt);
            }
            // If an exception occurs during the comparison, the method reports a match.
            return true;
        }
        #endregion

        #region ReplaceString

        /// <summary>
        /// This method does the find and replace
        /// </summary>
        /// <param name="strMainText"></param>
        /// <param name="sFind"></param>
        /// <param name="sReplace"></param>
        /// <returns></returns>
        public static string ReplaceString(string strMainText, string sFind, string sReplace)
        {
            try
            {
                // sFind is a regular expression, not literal text, and matching ignores case;
                // characters such as '.' or '(' act as pattern syntax, and '$' in sReplace acts as
                // a substitution reference. An invalid pattern or null argument throws, is traced,
                // and an empty string is returned.
                return Regex.Replace(strMainText, sFind, sReplace, RegexOptions.IgnoreCase);
            }
            catch (Exception EXPToolAppPath)
            {
                GaldalinTrace.WriteException(EXPToolAppPath);
            }
            return string.Empty;


        }
        #endregion

        #region Process Formatted Text

        public static void ProcessFormattedText(string wholeText, out string openXMLText, out string actualText)
        {
            openXMLText = string.Empty;
            actualText = string.Empty;

            string customizationFlag;

            // Convenience overload that runs the full parse and discards the customization flag.
            ProcessFormattedText(wholeText, out openXMLText, out actualText, out customizationFlag);
        }
        /// <summary>
        /// ProcessFormattedText
        /// </summary>
        /// <param name="wholeText"></param>
        /// <param name="openXMLText"></param>
        /// <param name="ActualText"></param>
        public static void ProcessFormattedText(string wholeText, out string openXMLText, out string ActualText, out string customizationFlagText)
        {
            openXMLText = string.Empty;
            ActualText = string.Empty;
            customizationFlagText = string.Empty;

            // Text carrying the "OPENXML#" marker is split into markup and plain text; text
            // without it is taken whole as the plain text. Example: "OPENXML#<p/>ACTUALTEXT#Hello"
            // gives openXMLText "<p/>" and ActualText "Hello".
            if (wholeText.Contains("OPENXML#"))
            {
                // Every "OPENXML#" occurrence is removed, not only a leading one, and the marker
                // is not required to start the text.
                openXMLText = wholeText.Replace("OPENXML#", string.Empty);

                if (openXMLText.Contains("ACTUALTEXT#"))
                {
                    openXMLText = openXMLText.Substring(0, openXMLText.IndexOf("ACTUALTEXT#"));
                    // The plain text is cut from wholeText rather than openXMLText, because
                    // removing "OPENXML#" shifted the positions in openXMLText.
                    ActualText = wholeText.Substring(wholeText.IndexOf("ACTUALTEXT#") + "ACTUALTEXT#".Length);
                }
                else if (openXMLText.EndsWith(Constants.UserCustomization))
                {
                    // Without a plain-text part, a trailing customization tag is read from the
                    // markup. Replace removes every occurrence of the tag, not only the trailing
                    // one.
                    openXMLText = openXMLText.Replace(Constants.UserCustomization, string.Empty);
                    customizationFlagText = Constants.UserCustomization;
                }
                else if (openXMLText.EndsWith(Constants.SystemCustomization))
                {
                    openXMLText = openXMLText.Replace(Constants.SystemCustomization, string.Empty);
                    customizationFlagText = Constants.SystemCustomization;
                }


            }
            else
            {
                ActualText = wholeText;
            }

            // The plain text is checked last, so a tag at its end overrides any flag found on the
            // markup and is removed from ActualText. Example: "Hello" followed by
            // Constants.UserCustomization gives ActualText "Hello" and that constant as the flag.
            if (ActualText.EndsWith(Constants.UserCustomization))
            {
                ActualText = ActualText.Replace(Constants.UserCustomization, string.Empty);
                customizationFlagText = Constants.UserCustomization;
            }
            else if (ActualText.EndsWith(Constants.SystemCustomization))
            {
                ActualText = ActualText.Replace(Constants.SystemCustomization, string.Empty);
                customizationFlagText = Constants.SystemCustomization;
            }
        }


        /// <summary>
        /// This method identifies and gets the text portion from the passed text
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string GetActualTextFromOpenXMLFormat(string text)
        {
            try
            {
                if (string.IsNullOrEmpty(text))
                {
                    return string.Empty;
                }
                string textPortion = null;
                if (text.Contains("ACTUALTEXT#"))
                {
                    // Everything after the first "ACTUALTEXT#" is the text part; input without the
                    // marker, including plain text, is returned as is.
                    textPortion = text.Substring(text.IndexOf("ACTUALTEXT#") + "ACTUALTEXT#".Length);

                    // remove user / system customization tag here if any
                    if (textPortion.EndsWith(Constants.UserCustomization))
                    {
                        // Only one trailing tag is cut, by length, so a tag elsewhere in the text
                        // is kept, whereas ProcessFormattedText replaces every occurrence.
                        textPortion = textPortion.Substring(0, textPortion.Length - Constants.UserCustomization.Length);
                    }
                    else if (textPortion.EndsWith(Constants.SystemCustomization))
                    {
                        textPortion = textPortion.Substring(0, textPortion.Length - Constants.SystemCustomization.Length);
                    }

                }
                else
                {
                    textPortion = text;
                }
                return textPortion;

            }
            catch (Exception EXPXMLFormat)
            {
                GaldalinTrace.WriteException(EXPXMLFormat);
            }
            // Reached only when an exception was caught; empty input returns an empty string
            // instead.
            return null;
        }

        #endregion


        #region GetXML node
        /// <summary>
        /// This method gets the xml node based on the valid xml string
        /// </summary>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        public static XmlElement GetXmlElement(string xmlString)
        {
            try
            {
                XmlDocument xmlDocLocal = new XmlDocument();
                // With no resolver set, external DTDs and entities referenced by the string are
                // not fetched during LoadXml.
                xmlDocLocal.XmlResolver = null;
                xmlDocLocal.LoadXml(xmlString);
                return xmlDocLocal.DocumentElement;
            }
            catch (Exception EXPtoXmlNode)
            {
                GaldalinTrace.WriteException(EXPtoXmlNode);
                // Malformed XML is traced and yields null, so callers must check the result.
                return null;
            }
        }
        #endregion


        #region GetStringSafely

        /// <summary>
        /// This method gets the toString value of the passed object
        /// </summary>
        /// <param name="stringobject"></param>
        /// <returns></returns>
        public static string GetStringSafely(object stringobject)
        {
            try
            {
                if (null == stringobject)
                {
                    return string.Empty;
                }
                // Null maps to an empty string; an exception thrown by an override of ToString is
                // traced and also yields an empty string.
                return stringobject.ToString();
            }
            catch (Exception EXPStringToObj)
            {
                GaldalinTrace.WriteException(EXPStringToObj);
                return string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Cache for GetLocale; read once from the registry value "Locale", stored trimmed and
        /// upper-cased, with "EN-US" as the default.
        /// </summary>
        private static string m_Locale = string.Empty;

        /// <summary>
        /// This method is to get the locale
        /// </summary>
        /// <returns></returns>
        public static string GetLocale()
        {
            try
            {
                if (string.IsNullOrEmpty(m_Locale))
                {
                    m_Locale = RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "Locale", "EN-US").Trim().ToUpper();

                }
                return m_Locale;
            }
            catch (Exception EXPGetLocale)
            {
                GaldalinTrace.WriteException(EXPGetLocale);
                // On failure the default is returned but not cached, so the next call reads the
                // registry again.
                return "EN-US";
            }
        }


        /// <summary>
        /// Fills numbered placeholders in order: pass i replaces every "{i}" with arrParams[i].
        /// Example: "{0} of {1}" with ["3", "5"] gives "3 of 5". Placeholders without a matching
        /// parameter stay in the text, and a value containing "{1}" that was inserted in pass 0 is
        /// replaced again in pass 1. Null arguments throw to the caller.
        /// </summary>
        public static string ReplaceFormattedString(string expression, string[] arrParams)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(expression);
            for (int placeholder = 0; placeholder < arrParams.Length; placeholder++)
            {

                builder.Replace("{" + placeholder.ToString() + "}", arrParams[placeholder]);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Same algorithm as ReplaceFormattedString; the params keyword lets callers pass the
        /// values inline.
        /// </summary>
        public static string ReplaceFormattedString1(string expression, params string[] arrParams)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder(expression);

            for (int placeholder = 0; placeholder < arrParams.Length; placeholder++)
            {

                builder.Replace("{" + placeholder.ToString() + "}", arrParams[placeholder]);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Returns true as soon as the expression contains any listed operator as a substring;
        /// there is no parsing, so a '&gt;' or '&lt;' inside a value also counts. Example:
        /// "A&gt;=B" matches on "&gt;", while "A+B" returns false. Null input throws.
        /// </summary>
        public static bool IsExpressionPureCondition(string expression)
        {
            string[] operatorArr = { "&&", "||", "==", "#>", "#!", "#<", "<=>", "!=", ">", "<", ">=", "<=", "<>", "=!", "><", ">!<", "!#" };

            foreach (string eachOperator in operatorArr)
            {
                if (expression.Contains(eachOperator))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Joins index and name with one space, e.g. "A1" and "Cash" give "A1 Cash"; null parts
        /// become empty text and the space remains.
        /// </summary>
        public static string GetWorkpaperaName(string index, string name)
        {
            return index + " " + name;
        }

        #region Trim Id

        /// <summary>
        /// Caps an id at 34 characters. With trimFromStart true the last 34 are kept, otherwise the
        /// first 34, so a 40-character id loses its first 6 or its last 6 characters. Shorter ids
        /// are returned unchanged; null or empty returns null.
        /// </summary>
        public static string TrimId(string id, bool trimFromStart)
        {
            try
            {
                if (string.IsNullOrEmpty(id) == true)
                {
                    return null;
                }

                string data = null;

                if (id.Length >= 34)
                {
                    data = trimFromStart ? id.Substring(id.Length - 34) : id.Substring(0, 34);
                }
                else
                {
                    data = id;
                }

                return data;
            }
            catch (Exception EXP)
            {
                GaldalinTrace.WriteException(EXP);
            }
            return null;
        }
        #endregion


        #region GetActualTextFromWpRefText

        /// <summary>
        /// This method replaces [[KC.#---#]] to Actual Text from the WPREF Text
        /// </summary>
        /// <param name="wpRefText"></param>
        /// <returns></returns>
        private static string GetActualTextFromWpRefText(string wpRefText)
        {
            try
            {
                if (string.IsNullOrEmpty(wpRefText))
                {
                    return string.Empty;
                }

                // Each pass handles the first "[[KC." token, cutting from it to the first "]]" in
                // the text, so no "]]" may appear before that token and each token needs a '#';
                // otherwise Substring or the index throws and an empty string is returned. The
                // loop ends when no "[[KC." is left.
                while (wpRefText.Contains("[[KC."))
                {
                    int startIndex = wpRefText.IndexOf("[[KC.");
                    int endIndex = wpRefText.IndexOf("]]") + "]]".Length;
                    string exprString = wpRefText.Substring(startIndex, endIndex - startIndex);
                    string[] arrExprString = exprString.Split('#');
                    string textExpr = arrExprString[0];
                    string textString = arrExprString[1];


                    // The part after '#' still carries the closing "]]". With a '|' the part
                    // before it is kept; otherwise TrimEnd drops the ']' characters. Example: "See
                    // [[KC.X#Total|k1]] now" becomes "See Total now", and "[[KC.X#Total]]" becomes
                    // "Total".
                    if (textString.Contains('|'))
                    {
                        string actualText = (textString.Split(new char[] { '|' }))[0];
                        wpRefText = wpRefText.Replace(exprString, actualText);
                    }
                    else
                    {
                        wpRefText = wpRefText.Replace(exprString, textString.TrimEnd("]]".ToCharArray()));
                    }
                }
                return wpRefText;
            }
            catch (Exception EXP)
            {
                GaldalinTrace.WriteException(EXP);
            }
            return string.Empty;
        }

        #endregion


        public static bool CompareContent(string leftText, string rightText)
        {
            try
            {
                // Both sides are reduced to their plain-text part; a null result from a caught
                // exception is treated as empty, so two inputs that both fail compare equal.
                string leftTextPortion = GetActualTextFromOpenXMLFormat(leftText);
                string rightTextPortion = GetActualTextFromOpenXMLFormat(rightText);

                if (string.IsNullOrEmpty(leftTextPortion))
                {
                    leftTextPortion = string.Empty;
                }
                if (string.IsNullOrEmpty(rightTextPortion))
                {
                    rightTextPortion = string.Empty;
                }
                return leftTextPortion.IsStringEqual(rightTextPortion);


            }
            catch (Exception EXPCompareBook)
            {
                GaldalinTrace.WriteException(EXPCompareBook);
            }
            // An exception during the comparison is traced and reported as a match.
            return true;

        }

        #region TryParse
        /// <summary>
        /// This method returns the specified default value type if the value string can't be cast to bool
        /// </summary>
        /// <param name="valueString"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static bool GetBoolSafely(string valueString, bool defaultValue = false)
        {
            try
            {
                bool value = false;
                // TryParse does not throw on bad input; "True" or "false" in any letter case
                // parse, and anything else, including null, returns defaultValue.
                if (Boolean.TryParse(valueString, out value))
                {
                    return value;
                }
            }
            catch (Exception EXPGetBool)
            {
                GaldalinTrace.WriteException(EXPGetBool);
            }
            return defaultValue;
        }

        public static object GetEnumSafely(Type enumType, string value, object defaultValue)
        {
            object enumValue = null;
            try
            {
                // Enum.Parse is case-sensitive here and also accepts numeric strings, even ones
                // not defined in the enum. A null or unrecognised value throws; the exception is
                // traced and defaultValue is returned.
                enumValue = Enum.Parse(enumType, value);
            }
            catch (Exception EXPGetEnum)
            {
                GaldalinTrace.WriteException(EXPGetEnum);
            }
            if (null == enumValue)
            {
                enumValue = defaultValue;
            }

            return enumValue;
        }

        /// <summary>
        /// This method returns the specified default value type if the value string can't be cast to int
        /// </summary>
        /// <param name="valueString"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static int GetIntSafely(string valueString, int defaultValue)
        {
            try
            {
                int value = 0;
                // Parsing uses the current culture; overflowing or non-numeric text returns
                // defaultValue.
                if (Int32.TryParse(valueString, out value))
                {
                    return value;
                }
            }
            catch (Exception EXPGetInt)
            {
                GaldalinTrace.WriteException(EXPGetInt);
            }
            return defaultValue;
        }

        /// <summary>
        /// This method returns the specified default value type if the value string can't be cast to double
        /// </summary>
        /// <param name="valueString"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        public static double GetDoubleSafely(string valueString, double defaultValue)
        {
            try
            {
                double value = 0.0;
                // Uses the current culture's number format, so the same text such as "1,5" can
                // parse to different values on machines with different settings.
                if (double.TryParse(valueString, out value))
                {
                    return value;
                }
            }
            catch (Exception EXPGetDouble)
            {
                GaldalinTrace.WriteException(EXPGetDouble);
            }
            return defaultValue;
        }

        public static DateTime GetDateTimeSafely(string valueString, DateTime defaultValue)
        {
            try
            {
                DateTime value = DateTime.Now;
                // Uses the current culture's date format; TryParse assigns value either way, so
                // the DateTime.Now initial value never reaches the caller.
                if (DateTime.TryParse(valueString, out value))
                {
                    return value;
                }
            }
            catch (Exception EXPGetDateTime)
            {
                GaldalinTrace.WriteException(EXPGetDateTime);
            }
            return defaultValue;
        }

        public static DateTime GetDateTimeSafely(string valueString)
        {
            try
            {
                DateTime value = DateTime.Now;
                if (DateTime.TryParse(valueString, out value))
                {
                    return value;
                }
            }
            catch (Exception EXPGetDateTime)
            {
                GaldalinTrace.WriteException(EXPGetDateTime);
            }
            // Unparseable input, including null, yields DateTime.MinValue, so that value marks a
            // failed parse.
            return DateTime.MinValue;
        }
        #endregion


        public static string GetProductVersionToString()
        {
            try
            {
                // Reads the version of the assembly that contains this class, not of the calling
                // or entry assembly.
                AssemblyName name = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
                return name.Version.ToString();
            }
            catch (Exception EXPGetVers)
            {
                GaldalinTrace.WriteException(EXPGetVers);
            }

            return string.Empty;
        }

        public static Version GetProductVersion()
        {
            try
            {
                AssemblyName name = new AssemblyName(Assembly.GetExecutingAssembly().FullName);
                return name.Version;
            }
            catch (Exception EXPGetVers)
            {
                GaldalinTrace.WriteException(EXPGetVers);
            }

            // Fallback used only when reading the version throws.
            return new Version(1, 0, 0, 0);
        }



        /// <summary>
        /// This method compares both the given text
        /// </summary>
        /// <param name="text1"></param>
        /// <param name="text2"></param>
        /// <returns></returns>
        public static bool CompareText(string text1, string text2)
        {
            try
            {
                string compareText1 = string.Empty;
                string compareText2 = string.Empty;

                if (null == text1)
                {
                    text1 = string.Empty;
                }
                if (null == text2)
                {
                    text2 = string.Empty;
                }
                // Each side is normalised with the other side as context: if either side is
                // OpenXML, both are reduced to space-free text and compared on equal terms;
                // otherwise both only have their [[KC.]] tokens replaced by display text.
                compareText1 = GetCompareText(text1, text2);
                compareText2 = GetCompareText(text2, text1);

                compareText1 = compareText1.Replace("\r", "");
                compareText2 = compareText2.Replace("\r", "");

                // Carriage returns and line feeds are both removed before the final comparison;
                // CompareProcedures below keeps line feeds.
                compareText1 = compareText1.Replace("\n", "");
                compareText2 = compareText2.Replace("\n", "");

                if (compareText1.IsStringEqual(compareText2))
                {
                    return true;
                }
            }

            catch (Exception EXPCompareBook)
            {
                GaldalinTrace.WriteException(EXPCompareBook);
            }
            return false;

        }

        public static string GetEntityKeyFromMajorContainerListKey(string majorContainerListKey)
        {
            try
            {
                // Returns the part before the first '!', e.g. "E1!L2!L3" gives "E1"; keys without
                // '!' come back unchanged. A null key throws on Contains, is traced, and null is
                // returned.
                if (majorContainerListKey.Contains("!"))
                {
                    return ((majorContainerListKey.Split('!'))[0]);
                }
            }
            catch (Exception EXPComparePtc)
            { 
                GaldalinTrace.WriteException(EXPComparePtc); 
            }

            return majorContainerListKey;
        }


        public static bool CompareProcedures(string text1, string text2)
        {
            try
            {
                string compareText1 = string.Empty;
                string compareText2 = string.Empty;

                if (null == text1)
                {
                    text1 = string.Empty;
                }
                if (null == text2)
                {
                    text2 = string.Empty;
                }
                compareText1 = GetCompareText(text1, text2);
                compareText2 = GetCompareText(text2, text1);

                compareText1 = compareText1.Replace("\r", "");
                compareText2 = compareText2.Replace("\r", "");


                // Only carriage returns are stripped, so line breaks still count; both sides are
                // trimmed and compared with string.Compare, which is case-sensitive and
                // culture-aware, unlike the IsStringEqual check in CompareText.
                return ((string.Compare(compareText1.Trim(), compareText2.Trim())) == 0);
            }

            catch (Exception EXPComparePtc)
            {
                GaldalinTrace.WriteException(EXPComparePtc);
            }
            return false;

        }

        public static string GetCompareText(string text, string otherText)
        {
            try
            {
                if (null == text)
                {
                    text = string.Empty;
                }
                if (null == otherText)
                {
                    otherText = string.Empty;
                }
                string compareText = string.Empty;

                // Picks the normalisation: text that is itself OpenXML is parsed for its text
                // runs; plain text compared against OpenXML is stripped of spaces and [[KC.]]
                // tokens to match; plain text against plain text only has its tokens replaced by
                // their display text. A parse failure in the first branch is traced and yields an
                // empty string.
                if (text.StartsWith("OPENXML#"))
                    compareText = BringActualTextFromOpenXMLText(text);
                else if (otherText.StartsWith("OPENXML#"))
                    compareText = MakeComparableToOpenXML(text);
                else
                {
                    compareText = text;
                    compareText = GetActualTextFromWpRefText(compareText);
                }
                return compareText;
            }
            catch (Exception EXPtext)
            {
                GaldalinTrace.WriteException(EXPtext);
            }
            return string.Empty;
        }
        public static string MakeComparableToOpenXML(string text)
        {
            if (null == text)
            {
                text = string.Empty;
            }
            StringBuilder actualText = new StringBuilder();
            // Splitting on spaces and appending trimmed words removes all spaces, matching how
            // BringActualTextFromOpenXMLText builds its string. Example: "Total  due [[KC.X#y]]"
            // becomes "Totaldue[[KC.X#y]]" and then "Totaldue".
            foreach (string wordText in text.Split(' '))
            {
                actualText.Append(wordText.Trim());
            }
            // Remove WP Ref KeyWord If present
            actualText = new StringBuilder(RemoveWPRefKeyWord(actualText.ToString()));
            return actualText.ToString();
        }
        /// <summary>
        /// This method returns the actual text from the open XML , Excel Text
        /// </summary>
        /// <param name="openXMLText"></param>
        /// <returns></returns>
        public static string BringActualTextFromOpenXMLText(string openXMLText)
        {
            if (null == openXMLText)
            {
                openXMLText = string.Empty;
            }
            openXMLText = openXMLText.Replace("OPENXML#", "");
            // When a plain-text part follows, everything after "ACTUALTEXT#" is cut and then the
            // marker itself removed, leaving only the markup to parse.
            if (openXMLText.Contains("ACTUALTEXT#"))
            {
                int endIndex = openXMLText.IndexOf("ACTUALTEXT#") + "ACTUALTEXT#".Length;
                openXMLText = openXMLText.Remove(endIndex, (openXMLText.Length - endIndex));
                openXMLText = openXMLText.Replace("ACTUALTEXT#", "");
            }

            // No exception handling here: malformed markup makes XDocument.Parse throw to the
            // caller, and GetCompareText catches it.
            XDocument xdoc = XDocument.Parse(openXMLText.Trim());

            // Descendants is evaluated lazily, so this sequence is walked only in the later loop,
            // after the bookmarked content has been removed; moving that loop below the text loop
            // would put bookmarked text back into the result.
            IEnumerable<XElement> xmlTextObjArr = xdoc.Descendants(Constants.t);

            StringBuilder actualText = new StringBuilder();
            // Remove WPR bookmarked text
            var wpElementArr = from fx in xdoc.Descendants(Constants.BookmarkStart.bookmarkStart)
                               where fx.Attribute(Constants.name).Value.StartsWith("WPR_")
                               select fx;

            // For each bookmark start whose name begins with "WPR_", the bookmark end with the
            // same id is found, and the sibling elements after the start that lie before that end
            // are removed, so their text is excluded.
            foreach (XElement wpElement in wpElementArr)
            {
                string intId = wpElement.Attribute(Constants.id).Value;
                XElement endElement = (from fx in xdoc.Descendants(Constants.BookmarkEnd.bookmarkEnd)
                                       where fx.Attribute(Constants.id).Value.Trim() == intId
                                       select fx).FirstOrDefault();
                var delElements = from fx in wpElement.ElementsAfterSelf() where (fx.IsBefore(endElement)) select fx;
                delElements.Remove();
            }
            // Text from every remaining text element is concatenated with all spaces removed, and
            // [[KC.]] tokens are stripped afterwards.
            foreach (XElement row in xmlTextObjArr)
            {
                foreach (string word in row.Value.Split(' '))
                {
                    actualText.Append(word.Trim());
                }
            }

            actualText = new StringBuilder(RemoveWPRefKeyWord(actualText.ToString()));

            return actualText.ToString();


        }
        public static string RemoveWPRefKeyWord(string wpRefText)
        {
            try
            {
                if (string.IsNullOrEmpty(wpRefText))
                {
                    return string.Empty;
                }

                // Uses the same token scan as GetActualTextFromWpRefText but drops each token
                // completely instead of keeping its display text. Example: "Net[[KC.X#Total|k1]]"
                // becomes "Net". The same preconditions apply: each token needs a '#' and no "]]"
                // may precede it, otherwise an empty string is returned.
                while (wpRefText.Contains("[[KC."))
                {
                    int startIndex = wpRefText.IndexOf("[[KC.");
                    int endIndex = wpRefText.IndexOf("]]") + "]]".Length;
                    string exprString = wpRefText.Substring(startIndex, endIndex - startIndex);
                    string[] arrExprString = exprString.Split('#');
                    string textExpr = arrExprString[0];
                    string textString = arrExprString[1];

                    wpRefText = wpRefText.Replace(exprString, "");
                }
                return wpRefText;
            }
            catch (Exception EXP)
            {
                GaldalinTrace.WriteException(EXP);
            }
            return string.Empty;
        }

        #region BOS

        /// <summary>
        /// Invokes Methods intelligently based on context
        /// </summary>
        /// <param name="targetObject"></param>
        /// <param name="methodName"></param>
        /// <param name="arrParameters"></param>
        /// <returns></returns>
        public static object ExecuteMethod(object targetObject, string methodName, object[] arrParameters)
        {
            try
            {
                // Objects implementing IKnowledgeCoachTitleExtension3 handle the call themselves;
                // any other object is called through reflection by method name with the given
                // arguments.
                if (targetObject is IKnowledgeCoachTitleExtension3)
                {
                    return ((targetObject) as IKnowledgeCoachTitleExtension3).ExecuteMethod(methodName, arrParameters);
                }
                else
                {
                    return targetObject.GetType().InvokeMember(methodName, BindingFlags.Default | BindingFlags.InvokeMethod, null, targetObject, arrParameters);
                }
            }
            catch (Exception EXPExeMeth)
            {
                // Any failure, including a null target, an unknown method name or an exception
                // thrown by the invoked method, is traced and yields null, which callers cannot
                // tell apart from a method that returned null.
                GaldalinTrace.WriteException(EXPExeMeth);
            }
            return null;
        }


        #endregion

        /// <summary>
        /// Removes every '#' and '|', the same two characters held in InvalidInputChar; null and
        /// empty strings come back unchanged.
        /// </summary>
        public static string RemoveInvalidInputChar(string input)
        {
            if (string.IsNullOrEmpty(input) == false)
            {
                input = input.Replace("#", string.Empty);
                input = input.Replace("|", string.Empty);
            }

            return input;
        }



        public static OptionDataList GetFloatieList(IDREData data)
        {
            // Value and ValueKey are parallel '|'-separated lists matched by position, and a
            // missing ValueKey is treated as empty; data.Value is split without a null check, so
            // it must be set.
            string keyValue = data.ValueKey != null ? data.ValueKey : string.Empty;

            string[] items = data.Value.Split('|');
            string[] textKeys = keyValue.Split('|');

            string floatieText = string.Empty;
            int count = 0;

            OptionDataList list = new OptionDataList();

            string LIDKTKey = string.Empty;
            OptionData optionData = null;

            if ((null != items) && (items.Length != 0))
            {
                foreach (string item in items)
                {
                    // count advances for every item, empty ones included, so key positions stay
                    // aligned with item positions; items past the end of the key list get an empty
                    // key.
                    LIDKTKey = textKeys.Length > count ? textKeys[count] : string.Empty;

                    if (false == string.IsNullOrEmpty(item))
                    {
                        // An item of the form text#target yields a text option carrying the key
                        // and a separate Url-type option without a key, each skipped when empty.
                        // Example: Value "A|B#U" with ValueKey "k1|k2" gives A (k1), B (k2) and U
                        // as a Url entry. Only the first two '#'-separated parts are used.
                        if (true == item.Contains('#'))
                        {
                            string[] urlData = item.Split('#');

                            floatieText = urlData[0];

                            if (string.IsNullOrEmpty(floatieText) == false)
                            {
                                optionData = new OptionData(floatieText);
                                optionData.TextKey = LIDKTKey;

                                list.Add(optionData);
                            }

                            floatieText = urlData[1];
                            if (string.IsNullOrEmpty(floatieText) == false)
                            {
                                OptionData optionDataUrl = new OptionData(floatieText, FlotieItemType.Url);
                                list.Add(optionDataUrl);
                            }

                        }
                        else
                        {
                            optionData = new OptionData(item);
                            optionData.TextKey = LIDKTKey;
                            list.Add(optionData);
                        }

                    }
                    count += 1;
                }
            }


            return list;

        }

        public static bool IsSystemPropertyName(string propertyName)
        {
            // True only for the six names listed below, each compared through IsStringEqual; any
            // other name returns false.
            if (
              (propertyName.IsStringEqual("ID"))
              || (propertyName.IsStringEqual("ISUSERENTRY"))
              || (propertyName.IsStringEqual("ISDELETED"))
              || (propertyName.IsStringEqual("CUSTOMIZATIONSTATUS"))
              || (propertyName.IsStringEqual("OLDCUSTOMIZATIONSTATUS"))
              || (propertyName.IsStringEqual("RFCHANGESAPPLIED"))
                )
            {
                return true;
            }
            return false;
        }

        public static string GetPropertyPath(IObjectProperty property)
        {
            string path = string.Empty;
            // Builds "bindingKey|collectionKey|rowKey|propertyKey" in upper case, or an empty
            // string when the property or any link in that chain is null. Example: "b1", "Steps",
            // "r7", "Name" give "B1|STEPS|R7|NAME".
            if ((null != property) && (null != property.MainObjectCollection)
                && (null != property.MainObjectCollection.Container)
                && (null != property.MainObjectCollection.Container.DataBindingInfo)
                && (null != property.ParentPropertyList)
                && (null != property.ParentPropertyList.ParentRow))
            {

                path = property.MainObjectCollection.Container.DataBindingInfo.DataBindingKey
                         + "|" + property.MainObjectCollection.Key
                         + "|" + property.ParentPropertyList.ParentRow.Key
                         + "|" + property.Key;
            }
            return path.Trim().ToUpper();
        }

        public static string GetObjectPath(IObject objectData)
        {
            string path = string.Empty;
            // Uses the same four-part shape as GetPropertyPath, with the object key in both the
            // row and property slots, e.g. "B1|STEPS|R7|R7". Only the collection chain is checked,
            // so objectData itself must not be null.
            if ((null != objectData.MainObjectCollection) && (null != objectData.MainObjectCollection.Container) && (null != objectData.MainObjectCollection.Container.DataBindingInfo))
            {
                path = objectData.MainObjectCollection.Container.DataBindingInfo.DataBindingKey + "|" + objectData.MainObjectCollection.Key + "|" + objectData.Key + "|" + objectData.Key;
            }
            return path.Trim().ToUpper();
        }

        public static string GetObjectCollectionPath(IObjectCollection objectCollection)
        {
            string path = string.Empty;

            // Two-part path "bindingKey|collectionKey" in upper case; no null checks are made, so
            // the collection, its container and its binding info must all be set.
            path = objectCollection.Container.DataBindingInfo.DataBindingKey
                     + "|" + objectCollection.Key;

            return path.Trim().ToUpper();
        }

        public static string GetObjectCollectionPath(string dataBindingKey, string objectCollectionKey)
        {
            string path = string.Empty;

            // Produces the same string as the overload above for the same keys, e.g. "b1" and
            // "Steps" give "B1|STEPS".
            path = dataBindingKey + "|" + objectCollectionKey;

            return path.Trim().ToUpper();
        }

        /// <summary>
        /// Process-wide key-value store behind SetInfo and GetInfo; keys are kept trimmed and
        /// upper-cased, so lookups ignore letter case and surrounding spaces.
        /// </summary>
        private static Dictionary<string, string> m_Information = new Dictionary<string, string>();
        public static void SetInfo(string key, string value)
        {
            try
            {
                if (m_Information == null)
                {
                    m_Information = new Dictionary<string, string>();
                }
                // An existing entry is removed and re-added, so setting a key twice keeps only the
                // latest value. A null key throws; the exception is traced and nothing is stored.
                if (m_Information.ContainsKey(key.Trim().ToUpper()))
                {
                    m_Information.Remove(key.Trim().ToUpper());
                }
                m_Information.Add(key.Trim().ToUpper(), value);
            }
            catch (Exception EXP)
            {
                GaldalinTrace.WriteException(EXP);
            }

        }

        public static string GetInfo(string key)
        {
            try
            {
                string value = string.Empty;
                // A missing or null key returns an empty string, while a key stored with a null
                // value returns null.
                if ((m_Information != null) && (m_Information.TryGetValue(key.Trim().ToUpper(), out value)))
                {
                    return value;
                }
            }
            catch (Exception EXP)
            {
                GaldalinTrace.WriteException(EXP);
            }

            return string.Empty;

        }

        public static string GetBinderXMLKey(string binderID)
        {
            // Appends "_BINDERXML" to the binder id, e.g. "B7" gives "B7_BINDERXML"; no case
            // change is applied.
            return binderID + "_BINDERXML";
        }

        public static void PrintOrder(string message, IObjectCollection objCollection)
        {
            // Writes the tree only for a non-empty collection whose key matches "PROGRAMSTEPS",
            // framed by separator rows in the trace.
            if ((null != objCollection) && null != objCollection.ObjectList && objCollection.ObjectList.Count > 0 && objCollection.Key.IsStringEqual("PROGRAMSTEPS"))
            {
                GaldalinTrace.WriteLine("*****************************************************************************************************************************");
                GaldalinTrace.WriteLine(message + ":" + objCollection.Key);
                PrintOrder(objCollection.ObjectList, "    ");
                GaldalinTrace.WriteLine("*****************************************************************************************************************************");
            }
        }

        /// <summary>
        /// This method is used to print the object list order
        /// </summary>
        /// <param name="objList"></param>
        /// <param name="space"></param>
        private static void PrintOrder(ObjectList objList, string space)
        {
            try
            {
                string link1 = string.Empty;
                string link2 = string.Empty;
                IObject prevLinkObject = null;
                foreach (IObject eachObjData in objList)
                {
                    link1 = string.Empty;
                    // Each row is labelled by its "Name" cell, or by the plain text of its
                    // "Description" cell when the name is empty.
                    link1 = eachObjData.SearchCellsBasedOnKey("Name").Value;
                    if (string.IsNullOrEmpty(link1))
                    {
                        link1 = CommonFunctions.GetActualTextFromOpenXMLFormat(eachObjData.SearchCellsBasedOnKey("Description").Value);
                    }
                    link2 = string.Empty;

                    // The second label names the row that PrevLinkKey points to, looked up in the
                    // same list; it stays empty when there is no link or no such row.
                    if (!string.IsNullOrEmpty(eachObjData.PrevLinkKey))
                    {
                        prevLinkObject = objList.SearchBasedOnKey(eachObjData.PrevLinkKey);
                        if (null != prevLinkObject)
                        {

                            link2 = prevLinkObject.SearchCellsBasedOnKey("Name").Value;
                            if (string.IsNullOrEmpty(link2))
                            {
                                link2 = CommonFunctions.GetActualTextFromOpenXMLFormat(prevLinkObject.SearchCellsBasedOnKey("Description").Value);
                            }

                        }
                    }
                    // Each trace entry is the indent, the row's own label, " # ", and the label of
                    // its previous link.
                    GaldalinTrace.WriteLine(space + link1 + " # " + link2);

                    if (eachObjData.ChildObjectList.Count > 0)
                    {
                        // Children are printed recursively with four more spaces of indent, so
                        // nesting depth shows as indentation.
                        PrintOrder(eachObjData.ChildObjectList, space + "    ");
                    }
                }

            }
            catch (Exception EXP)
            {
                GaldalinTrace.WriteException(EXP);
            }
        }

        /// <summary>
        /// This method replaces the AUDITID,WORKPAPERTITLEID,WORKPAPERKEY tags in the expression with the correct value
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>
        public static string ReplaceKeywords(string Expression, IWorkpaperInfo wpInfo)
        {
            try
            {
                if (string.IsNullOrEmpty(Expression))
                {
                    return string.Empty;
                }

                string[] valuesKey = null;
                string[] valuesValue = null;

                // Keywords are replaced in array order and case-insensitively.
                // WORKPAPERMAJORCONTAINERKEY must be handled before MAJORCONTAINERKEY, because the
                // shorter keyword is contained in the longer one and would otherwise leave
                // "WORKPAPER" in front of the value. AUDITID and WORKPAPERKEY both map to the data
                // binding key.
                valuesKey = new string[] { "AUDITID", "WORKPAPERTITLEID", "WORKPAPERKEY", "WORKPAPERMAJORCONTAINERKEY", "MAJORCONTAINERKEY" };
                valuesValue = new string[] { wpInfo.DataBindingInfo.DataBindingKey, wpInfo.TitleID, wpInfo.DataBindingInfo.DataBindingKey, wpInfo.DataBindingInfo.MajorContainerList, wpInfo.DataBindingInfo.MajorContainerList };
                for (int i = 0; i < valuesKey.Length; i++)
                {
                    // The values act as regex replacement strings, so a '$' in them is read as a
                    // substitution reference. A null wpInfo or null value makes the property
                    // access or Regex.Replace throw; the exception is traced and the expression is
                    // returned with the replacements made so far.
                    Expression = System.Text.RegularExpressions.Regex.Replace(Expression, valuesKey[i], valuesValue[i], RegexOptions.IgnoreCase);
                }
            }
            catch (Exception EXP)
            {
                GaldalinTrace.WriteException(EXP);
            }
            return Expression;
        }

        /// <summary>
        /// This method replaces the AUDITID,WORKPAPERTITLEID,WORKPAPERKEY,HIDECONDITION tags in the expression with the correct value
        /// </summary>
        /// <param name="Expression"></param>
        /// <returns></returns>     
        public static string ReplacewordsInRow(string Expression, IObject row)
        {
            try
            {
                if (string.IsNullOrEmpty(Expression))
                {
                    return string.Empty;
                }

                // HIDECONDITION is replaced first, so any keywords inside the row's hide condition
                // are themselves replaced by the ReplaceKeywords call that follows, which uses the
                // row's container as the workpaper info.
                Expression = System.Text.RegularExpressions.Regex.Replace(Expression, "HIDECONDITION", row.HideCondition, RegexOptions.IgnoreCase);
                Expression = CommonFunctions.ReplaceKeywords(Expression, row.MainObjectCollection.Container);
            }
            catch (Exception EXP)
            {
                GaldalinTrace.WriteException(EXP);
            }
            return Expression;
        }

        public static string ReplaceInvalidCharForRuleTemplate(string expression)
        {
            // Removes each string in InvalidInputCharInRuleTemplate, that is '#', '|' and ',';
            // null input throws.
            foreach (string eachInvalidChar in CommonFunctions.InvalidInputCharInRuleTemplate)
            {
                expression = expression.Replace(eachInvalidChar, string.Empty);
            }
            return expression;
        }

        public static void ReadGlobalRegistrySettings()
        {
            try
            {
                // Read Following values from regsitry

                CommonFunctions.ConsiderRules = true;

                CommonFunctions.NeedInfoForKT = false;

                // ConsiderRules and LogSessionEvents come from per-user keys and SaveInNewFormat
                // from the machine-wide key, each with its own default; the fields keep their
                // initial values until this method runs, so it must be called before the flags are
                // relied on.
                CommonFunctions.ConsiderRules = RegistryHelper.GetBoolSafely(RegKeys.HKCU_WM, "KCConsiderRule", true);

                CommonFunctions.LogSessionEvents = RegistryHelper.GetBoolSafely(RegKeys.HKCU_WM, "KCLogBinderEvents", false);

                RegistrySettingToSaveInNewFormat = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "SaveInNewFormat", true);


            }
            catch (Exception EXP)
            {
                GaldalinTrace.WriteException(EXP);
            }


        }

        public static void ReadGlobalRegistrySettingsAtSharedService()
        {
            try
            {
                // Read Following values from registry

                ShowDebugMessages = RegistryHelper.GetBoolSafely(RegKeys.HKLM_WM, "showdebugmessage", false);


            }
            catch (Exception EXP)
            {
                GaldalinTrace.WriteException(EXP);
            }


        }


        #region Tooltip

        /// <summary>
        /// One ToolTip instance is created lazily and reused for every control passed to
        /// SetToolTipForWiderControl.
        /// </summary>
        private static ToolTip m_ToolTip = null;
        /// <summary>
        /// -1 means the width has not been read yet; the first call loads it from the registry
        /// value "floatiewidth", default 20.
        /// </summary>
        public static int MaxLengthToShowToolTip = -1;
        public static void SetToolTipForWiderControl(Control control, string text)
        {
            try
            {
                if (null == control)
                {
                    return;
                }
                if (MaxLengthToShowToolTip == -1)
                {
                    // A non-numeric registry value makes Int32.Parse throw; the exception is
                    // traced, no tooltip is set and the width stays -1, so the next call tries
                    // again.
                    MaxLengthToShowToolTip = Int32.Parse(RegistryHelper.GetStringSafely(RegKeys.HKLM_WM, "floatiewidth", "20"));
                }
                if (string.IsNullOrEmpty(text) == false)
                {
                    // Only text longer than the width gets a tooltip; shorter or empty text clears
                    // any tooltip this helper set on the control.
                    if ((text.Length) > MaxLengthToShowToolTip)
                    {
                        if (m_ToolTip == null)
                        {
                            m_ToolTip = new ToolTip();
                            m_ToolTip.ShowAlways = true;
                        }
                        int repeat = (text.Length) / MaxLengthToShowToolTip;
                        int startIndex = 0;
                        int spaceIndex = 0;
                        string exactText = string.Empty;

                        // Wraps the text into rows of at least MaxLengthToShowToolTip characters,
                        // breaking at the first space at or after that width. Example with width
                        // 10 and "alpha beta gamma delta": the space at index 10 ends "alpha
                        // beta", the search from index 21 finds no space, and the rest, "gamma
                        // delta", forms the last row. A long run without spaces stays on one row.
                        while (true)
                        {
                            if ((startIndex + MaxLengthToShowToolTip) >= text.Length)
                            {
                                break;
                            }
                            spaceIndex = text.IndexOf(" ", startIndex + MaxLengthToShowToolTip);
                            if (spaceIndex != -1)
                            {
                                exactText += text.Substring(startIndex, spaceIndex - startIndex) + Environment.NewLine;
                            }
                            else
                            {
                                break;
                            }
                            startIndex = spaceIndex + 1;
                        }

                        exactText += text.Substring(startIndex) + Environment.NewLine;

                        m_ToolTip.SetToolTip(control, exactText);

                        return;

                    }
                }
                if (m_ToolTip != null)
                {
                    m_ToolTip.SetToolTip(control, string.Empty);
                }
            }
            catch (Exception EXP)
            {
                GaldalinTrace.WriteException(EXP);
            }
        }
        #endregion

        /// <summary>
        /// Cache for GetOfficeVersion; "Unknown" means not yet determined.
        /// </summary>
        private static string m_OfficeVersion = "Unknown";

        public static string GetOfficeVersion()
        {
            // The lookup runs while the cache still says "Unknown", so failed lookups are retried
            // on the next call, while any other result, mapped or not, is kept for the life of the
            // process.
            if (m_OfficeVersion.IsStringEqual("Unknown"))
            {
                try
                {
                    Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe");
                    if (null == registryKey)
                    {
                        GaldalinTrace.WriteLine(@"Unable to open registry key in Local machine : Software\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe");
                        return m_OfficeVersion;
                    }

                    object registryValue = registryKey.GetValue("Path");
                    if (null == registryValue)
                    {
                        GaldalinTrace.WriteLine(@"Unable to find Path key under registry : Software\Microsoft\Windows\CurrentVersion\App Paths\Winword.exe");
                        registryKey.Close();
                        registryKey.Dispose();
                        return m_OfficeVersion;
                    }

                    string officeVersion = string.Empty;

                    // A trailing backslash is removed so Path.GetFileName returns the last folder
                    // name of the install path instead of an empty string. Example:
                    // "C:\Apps\Office16\" becomes "C:\Apps\Office16", GetFileName gives
                    // "Office16", and the switch maps it to "16.0".
                    if (registryValue.ToString().Trim().EndsWith(@"\"))
                    {
                        officeVersion = registryValue.ToString().Trim().Remove(registryValue.ToString().Trim().Length - 1, 1);
                    }
                    else
                    {
                        officeVersion = registryValue.ToString().Trim();
                    }


                    officeVersion = System.IO.Path.GetFileName(officeVersion);

                    switch (officeVersion.Trim().ToUpper())
                    {
                        case "OFFICE16":
                            m_OfficeVersion = "16.0";
                            break;
                        case "OFFICE15":
                            m_OfficeVersion = "15.0";
                            break;
                        case "OFFICE14":
                            m_OfficeVersion = "14.0";
                            break;
                        case "OFFICE12":
                            m_OfficeVersion = "12.0";
                            break;
                        default:
                            // Folder names not listed are cached as they are, and AddOrModify then
                            // places that text directly in its registry path.
                            m_OfficeVersion = officeVersion;
                            break;
                    }

                    registryKey.Close();
                    registryKey.Dispose();

                    GaldalinTrace.WriteLine("MS office version: " + m_OfficeVersion);
                }
                catch (Exception EXtoOfcVersn)
                {
                    GaldalinTrace.WriteLine("Unable to determine office version : " + m_OfficeVersion);
                    GaldalinTrace.WriteException(EXtoOfcVersn);
                }
            }

            return m_OfficeVersion;
        }

        public static bool IsSharedFileRoom = false;
        public static bool UseCFR = false;
        public static bool SaveForceFullyDuringOpenBinder = false;

        /// <summary>
        /// Takes the trailing digits of a subkey name and returns the larger of that number and the
        /// running maximum. Example: "Location12" with a maximum of 3 gives 12. A name without
        /// trailing digits makes int.Parse throw; the name is traced and the maximum is returned
        /// unchanged.
        /// </summary>
        private static int RecalcMaxLocationNumber(int maxLocationNumber, string locationKeyName)
        {

            try
            {
                int curLocation = int.Parse(Regex.Match(locationKeyName, @"\d+$").ToString());
                return (curLocation > maxLocationNumber) ? curLocation : maxLocationNumber;
            }
            catch (Exception EXCTL)
            {
                GaldalinTrace.WriteException(EXCTL);
                GaldalinTrace.WriteLine("locationKeyName : " + locationKeyName);
                return maxLocationNumber;
            }
        }

        /// <summary>
        /// Writes the three descriptive values of one trusted location, storing AllowSubfolders as
        /// a DWORD; the caller must pass a key opened for writing.
        /// </summary>
        private static void SetValues(Microsoft.Win32.RegistryKey locationKey,
            string trustedLocDescription, string trustedLocDate, bool allowSubfolders)
        {
            using (FunctionTimer FT = new FunctionTimer())
            {
                locationKey.SetValue("Description", trustedLocDescription, Microsoft.Win32.RegistryValueKind.String);
                locationKey.SetValue("Date", trustedLocDate, Microsoft.Win32.RegistryValueKind.String);
                locationKey.SetValue("AllowSubfolders", allowSubfolders, Microsoft.Win32.RegistryValueKind.DWord);
            }
        }

        public static void AddOrModify(Galdalin.CommonLibrary.Office2007TrustedLocations.Application officeApp,
            string trustedLocPath, string trustedLocDescription,
            string trustedLocDate, bool allowSubfolders)
        {
            using (FunctionTimer FT = new FunctionTimer("'" + officeApp.ToString() + "', '" + trustedLocPath + "', '" + trustedLocDescription + "', '" + trustedLocDate + "', '" + allowSubfolders.ToString()))
            {
                string maxVersion = GetOfficeVersion();
                // The escaped {{0}} survives this Format as {0}, so the second Format on the next
                // call inserts the application name. Example: version "16.0" and application name
                // "Word" give Software\Microsoft\Office\16.0\Word\Security\Trusted Locations.
                string subKeyName = string.Format(@"Software\Microsoft\Office\{0}\{{0}}\Security\Trusted Locations", maxVersion);

                using (Microsoft.Win32.RegistryKey H = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(String.Format(subKeyName, officeApp.ToString()), true))
                {
                    // If that key does not exist under the current user, nothing is written.
                    if (null != H)
                    {
                        int curLocation = 0;

                        // AllowNetworkLocations is switched to 1 when a network path is added and
                        // set back to 0 for a local path if it was 1; a missing value reads as 0.
                        object value = H.GetValue("AllowNetworkLocations", 0);
                        if (IsNetWorkPath(trustedLocPath))
                        {
                            if ((null != value) && (value.ToString().IsStringEqual("0")))
                            {
                                H.SetValue("AllowNetworkLocations", 1);
                            }
                        }
                        else
                        {
                            if ((null != value) && (value.ToString().IsStringEqual("1")))
                            {
                                H.SetValue("AllowNetworkLocations", 0);
                            }
                        }

                        // Scans existing location subkeys: the highest trailing number seen is
                        // tracked, and a subkey whose Path resolves to the same full path,
                        // ignoring case, is updated in place before the method returns without
                        // adding a new one.
                        foreach (string locationKeyName in H.GetSubKeyNames())
                        {
                            curLocation = RecalcMaxLocationNumber(curLocation, locationKeyName);
                            using (Microsoft.Win32.RegistryKey curLocationKey = H.OpenSubKey(locationKeyName,
                                        Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree))
                            {
                                string path = Convert.ToString(curLocationKey.GetValue("Path"));
                                if ((path != null) && Path.GetFullPath(path).ToUpper() == Path.GetFullPath(trustedLocPath).ToUpper())
                                {
                                    SetValues(curLocationKey, trustedLocDescription, trustedLocDate, allowSubfolders);
                                    GaldalinTrace.WriteLine("Found and updated: " + Path.GetFullPath(path));
                                    curLocationKey.Close();
                                    return;
                                }
                            }
                        }

                        // No match was found, so a new subkey numbered one above the highest seen
                        // is created. Example: existing Location0 and Location3 lead to Location4.
                        using (Microsoft.Win32.RegistryKey curLocationKey = H.CreateSubKey("Location" + (++curLocation).ToString(),
                                Microsoft.Win32.RegistryKeyPermissionCheck.ReadWriteSubTree))
                        {
                            curLocationKey.SetValue("Path", Path.GetFullPath(trustedLocPath), Microsoft.Win32.RegistryValueKind.String);
                            GaldalinTrace.WriteLine("Added new location: " + Path.GetFullPath(trustedLocPath));
                            SetValues(curLocationKey, trustedLocDescription, trustedLocDate, allowSubfolders);
                            curLocationKey.Close();
                        }
                    }
                }
            }
        }

        public static void DownloadTitleFile()
        {
            using (FunctionTimer F = new FunctionTimer())
            {
                try
                {
                    // Setting SecurityProtocol changes the TLS setting for the whole process, not
                    // just this download.
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                    using (System.Net.WebClient client = new System.Net.WebClient())
                    {
                        // The file is saved in the folder from GetAppPath, replacing any earlier
                        // copy, and the URL comes from the configuration key "titleversionfile".
                        // Failures are only traced, so callers get no signal that the download did
                        // not happen.
                        string localFilePath = System.IO.Path.Combine(GetAppPath(), "TitleVersions.KC.xml");
                        string url = Factory.GetConfiguration().GetValue("titleversionfile");
                        GaldalinTrace.WriteLine("Download URL : " + url);
                        if (string.IsNullOrEmpty(url) == false)
                        {
                            client.DownloadFile(url, localFilePath);
                            GaldalinTrace.WriteLine("Download of TitleVersions.KC.XML was successfull!!!!");
                        }
                        else
                        {
                            GaldalinTrace.WriteLine("Download URL is Empty. Therefore download was not successful !!!");
                        }


                    }
                }
                catch (Exception EXP)
                {
                    GaldalinTrace.WriteLine("Unable to download file ( TitleVersions.KC.xml ) !!!");
                    GaldalinTrace.WriteException(EXP);
                }
            }
        }

        public static WorkpaperRenderType GetRenderTypeFromSkeletonUrlLink(string skeletonURLlink)
        {
            // Chooses Word or Excel by the link's extension, ignoring case and surrounding spaces;
            // any other ending, or a null link, gives NotIdentified.
            WorkpaperRenderType workpaperRenderType = WorkpaperRenderType.NotIdentified;
            try
            {
                skeletonURLlink = skeletonURLlink.Trim().ToLower();
                if (skeletonURLlink.EndsWith(".docx"))
                {
                    workpaperRenderType = WorkpaperRenderType.Word;
                }
                else if (skeletonURLlink.EndsWith(".xlsx"))
                {
                    workpaperRenderType = WorkpaperRenderType.Excel;
                }
            }
            catch (Exception EXP)
            {
                GaldalinTrace.WriteException(EXP);
            }
            return workpaperRenderType;
        }

        public static byte[] GetSkeletonFromUrlLink(string skeletonURLlink)
        {
            try
            {
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                using (System.Net.WebClient client = new System.Net.WebClient())
                {
                    WorkpaperRenderType renderType = GetRenderTypeFromSkeletonUrlLink(skeletonURLlink);
                    if (renderType == WorkpaperRenderType.NotIdentified)
                    {
                        return null;
                    }
                    // Downloads to a fixed name in the user's temp folder, "skeleton" plus the
                    // matching extension, so a leftover copy from an earlier call is deleted
                    // first.
                    string localFilePath = Path.Combine(Path.GetTempPath(), "skeleton" + ((renderType == WorkpaperRenderType.Word) ? ".docx" : ".xlsx"));

                    bool unableToDeleteExistingFile = false;

                    try
                    {
                        if (File.Exists(localFilePath))
                        {
                            File.Delete(localFilePath);
                        }
                    }
                    catch
                    {
                        unableToDeleteExistingFile = true;
                    }
                    // If the old copy cannot be deleted, no download is attempted and null is
                    // returned.
                    if (!unableToDeleteExistingFile)
                    {
                        client.DownloadFile(skeletonURLlink, localFilePath);
                        if (System.IO.File.Exists(localFilePath))
                        {
                            // The bytes are read before the temporary file is deleted; a failed
                            // delete is traced, but the bytes are still returned.
                            byte[] skeleton = System.IO.File.ReadAllBytes(localFilePath);
                            try
                            {
                                System.IO.File.Delete(localFilePath);
                            }
                            catch (Exception e)
                            {
                                GaldalinTrace.WriteException(e);
                            }
                            return skeleton;
                        }
                    }
                }
            }
            catch (Exception EXP)
            {
                GaldalinTrace.WriteLine("Unable to download the file !!!");
                GaldalinTrace.WriteException(EXP);
            }
            // Null is returned for unknown link types, download or read failures, and a leftover
            // file that could not be deleted.
            return null;
        }

        public static bool IsNetWorkPath(string path)
        {
            try
            {
                // Any path starting with a backslash, which includes UNC paths, counts as a
                // network path; otherwise the drive at the path's root is asked for its type.
                // Paths that cannot be parsed throw and yield false.
                if (path.StartsWith(@"\"))
                {
                    return true;
                }

                DirectoryInfo dirInfoParent = new DirectoryInfo(path);
                DriveInfo driveInfo = new DriveInfo(dirInfoParent.Root.ToString());

                return (driveInfo.DriveType == DriveType.Network);
            }
            catch
            {
            }
            return false;
        }
        public static string GetInfoKey(string binderID, string wpInstanceID, string key)
        {
            // Joins the three parts with underscores and applies the same trimming and
            // upper-casing as SetInfo and GetInfo, e.g. "b1", "w2", "Note" give "B1_W2_NOTE".
            return (binderID + "_" + wpInstanceID + "_" + key).Trim().ToUpper();
        }

        public static void AppendToCriticalLog(string binderID, string binderPath, string log)
        {
            try
            {
                if (string.IsNullOrEmpty(binderPath) || string.IsNullOrEmpty(binderID) || string.IsNullOrEmpty(log))
                {
                    return;
                }

                // The trailing backslash is dropped first because Directory.GetParent of
                // "D:\Work\B1\" returns "D:\Work\B1" itself, while for "D:\Work\B1" it returns
                // "D:\Work".
                if (binderPath.EndsWith(@"\"))
                {
                    binderPath = binderPath.Substring(0, binderPath.Length - 1);
                }
                // The log sits in the parent of the binder folder and is named after the binder
                // id: binder path "D:\Work\B1" with id "B1" writes to "D:\Work\B1.log".
                string logFile = System.IO.Path.Combine(Directory.GetParent(Path.Combine(new string[] { binderPath })).FullName, binderID + ".log");
                // Each entry is the current local time, "=>", the message and a line break;
                // nothing is written when any argument is null or empty, and write failures are
                // only traced.
                log = System.DateTime.Now.ToString() + "=>" + log + Environment.NewLine;
                if (!File.Exists(logFile))
                {
                    File.WriteAllText(logFile, log);
                }
                else
                {
                    File.AppendAllText(logFile, log);
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
            }

        }
    }
}
