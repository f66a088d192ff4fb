/*
 * Provides two extension helpers. One appends a backslash to a non-empty string that does not
 * already end with one. The other turns any object, including null, into printable text.
 */
using System;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary
{
    public static class StringUtils
    {
        public static string AddTrailingBackslash(this string strIn)
        {
            // Null or empty input returns string.Empty, not null, and is not traced.
            string l_strOut = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(strIn))
                {
                    l_strOut = strIn;
                    // LastIndexOf equals Length - 1 only when the final character is a backslash;
                    // for C:\Temp it gives 2, not 6, so one backslash is added.
                    if (strIn.LastIndexOf('\\') != (strIn.Length - 1))
                    {
                        l_strOut += "\\";
                    }
                }
            }
            catch (Exception e)
            {
                GaldalinTrace.WriteException(e);
                GaldalinTrace.WriteLine(FoundationCategory.GaldalinApplicationException,  strIn);
            }

            return l_strOut;
        }
    }

    public static class StringValue
    {
        public static string GetSafely(this object value)
        {
            if (value is string || value is bool || value is int)
                return value.ToString();

            // A null value yields the literal text (null) instead of throwing.
            return value == null ? "(null)" : value.ToString();
        }
    }
}
