/*
 * Converts boxed values and text into the built-in numeric types, with one group of four overloads
 * per target type (Int16, Int32, Int64, Single, Double, SByte, Byte, Decimal). The object
 * overloads send strings to the string overloads and everything else to System.Convert. The string
 * overloads without a provider supply CultureInfo.CurrentCulture. The string-plus-provider
 * overload does the parsing: it returns zero for null and otherwise parses with NumberStyles.Any,
 * throwing FormatException with the rejected text. ToDecimalWithUSFallback instead retries with
 * en-US and returns zero rather than throwing.
 */
using System;
using System.Globalization;
using System.IO.Ports;
using Galdalin.CommonLibrary.Tracing;

namespace Galdalin.CommonLibrary
{
    public static class GaldalinConvert
    {
        /// <summary>
        /// A null argument is not a string, so it takes the Convert.ToInt16 path, which returns 0
        /// for null. Convert rounds a boxed double to even, so 2.5 gives 2. Values outside
        /// -32768..32767 raise OverflowException there, not FormatException.
        /// </summary>
        public static Int16 ToInt16(object value)
        {
            try
            {
                // The type test comes first so text follows this class's rules (null gives zero,
                // NumberStyles.Any) instead of Convert's integer-only parsing, which rejects
                // thousands separators such as "1,000".
                if (value is string)
                    return ToInt16(value as string);
                else
                    return Convert.ToInt16(value);
            }
            catch
            {
                // The bare throw rethrows the original exception with its stack trace intact, so
                // callers see the same exception they would without the try block.
                throw;
            }
        }

        /// <summary>
        /// The result depends on the calling thread's culture: "1.000" gives 1 under en-US, where
        /// "." is the decimal point with zero fractional digits, but 1000 under a culture that uses
        /// "." to group thousands.
        /// </summary>
        public static Int16 ToInt16(string value)
        {
            try
            {
                return ToInt16(value, CultureInfo.CurrentCulture);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Same dispatch as the one-argument object overload, but the provider reaches both paths,
        /// so it also governs how Convert reads non-string values that consult a format provider.
        /// </summary>
        public static Int16 ToInt16(object value, IFormatProvider provider)
        {
            try
            {
                if (value is string)
                    return ToInt16(value as string, provider);
                else
                    return Convert.ToInt16(value, provider);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The other three Int16 overloads end here for text. Null returns 0, while an empty or
        /// whitespace-only string fails TryParse and throws.
        /// </summary>
        public static Int16 ToInt16(string value, IFormatProvider provider)
        {
            try
            {
                if (value == null)
                    return 0;
                else
                {
                    Int16 i16;
                    // TryParse reports out-of-range text as failure, so "40000" throws this
                    // FormatException rather than OverflowException. NumberStyles.Any also accepts
                    // signs, parentheses, currency symbols, exponents and a decimal point as long
                    // as the fractional digits are zero, so "(12)" gives -12.
                    if (!Int16.TryParse(value, NumberStyles.Any, provider, out i16))
                        throw new FormatException(string.Format("Input string was not in a correct format: {0}", value));
                    return i16;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Declared with this, so it can be called as x.ToInt32() on any object or boxed value
        /// type. Dispatch, null handling and errors match the Int16 overloads.
        /// </summary>
        public static Int32 ToInt32(this object value)
        {
            try
            {
                if (value is string)
                    return ToInt32(value as string);
                else
                    return Convert.ToInt32(value);
            }
            catch
            {
                throw;
            }
        }

        public static Int32 ToInt32(string value)
        {
            try
            {
                return ToInt32(value, CultureInfo.CurrentCulture);
            }
            catch
            {
                throw;
            }
        }

        public static Int32 ToInt32(object value, IFormatProvider provider)
        {
            try
            {
                if (value is string)
                    return ToInt32(value as string, provider);
                else
                    return Convert.ToInt32(value, provider);
            }
            catch
            {
                throw;
            }
        }

        public static Int32 ToInt32(string value, IFormatProvider provider)
        {
            try
            {
                // Null yields 0 without error, so the caller cannot tell a missing value from the
                // text "0".
                if (value == null)
                    return 0;
                else
                {
                    Int32 i32;
                    // Text just past the Int32 range, such as "2147483648", fails TryParse and
                    // throws the same FormatException as unreadable text.
                    if (!Int32.TryParse(value, NumberStyles.Any, provider, out i32))
                        throw new FormatException(string.Format("Input string was not in a correct format: {0}", value));
                    return i32;
                }
            }
            catch
            {
                throw;
            }
        }

        public static Int64 ToInt64(object value)
        {
            try
            {
                if (value is string)
                    return ToInt64(value as string);
                else
                    return Convert.ToInt64(value);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Uses the thread's current culture at call time, so the same text can parse differently
        /// on machines with different regional settings.
        /// </summary>
        public static Int64 ToInt64(string value)
        {
            try
            {
                return ToInt64(value, CultureInfo.CurrentCulture);
            }
            catch
            {
                throw;
            }
        }

        public static Int64 ToInt64(object value, IFormatProvider provider)
        {
            try
            {
                if (value is string)
                    return ToInt64(value as string, provider);
                else
                    return Convert.ToInt64(value, provider);
            }
            catch
            {
                throw;
            }
        }

        public static Int64 ToInt64(string value, IFormatProvider provider)
        {
            try
            {
                if (value == null)
                    return 0;
                else
                {
                    Int64 i64;
                    // Out-of-range text fails here too, and a fractional part like "7.5" is
                    // rejected because only zero fractional digits are allowed for integer types.
                    if (!Int64.TryParse(value, NumberStyles.Any, provider, out i64))
                        throw new FormatException(string.Format("Input string was not in a correct format: {0}", value));
                    return i64;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// On the non-string path, Convert turns a boxed double too large for Single into infinity
        /// instead of throwing.
        /// </summary>
        public static Single ToSingle(object value)
        {
            try
            {
                if (value is string)
                    return ToSingle(value as string);
                else
                    return Convert.ToSingle(value);
            }
            catch
            {
                throw;
            }
        }

        public static Single ToSingle(string value)
        {
            try
            {
                return ToSingle(value, CultureInfo.CurrentCulture);
            }
            catch
            {
                throw;
            }
        }

        public static Single ToSingle(object value, IFormatProvider provider)
        {
            try
            {
                if (value is string)
                    return ToSingle(value as string, provider);
                else
                    return Convert.ToSingle(value, provider);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Null returns 0.0F, matching the zero the integer overloads return.
        /// </summary>
        public static Single ToSingle(string value, IFormatProvider provider)
        {
            try
            {
                if (value == null)
                    return 0.0F;
                else
                {
                    Single sng;
                    // Fractional digits are kept here, unlike the integer overloads where "1.5"
                    // fails, and the text is stored as the nearest Single value.
                    if (!Single.TryParse(value, NumberStyles.Any, provider, out sng))
                        throw new FormatException(string.Format("Input string was not in a correct format: {0}", value));
                    return sng;
                }
            }
            catch
            {
                throw;
            }
        }

        public static Double ToDouble(object value)
        {
            try
            {
                if (value is string)
                    return ToDouble(value as string);
                else
                    return Convert.ToDouble(value);
            }
            catch
            {
                throw;
            }
        }

        public static Double ToDouble(this string value)
        {
            try
            {
                return ToDouble(value, CultureInfo.CurrentCulture);
            }
            catch
            {
                throw;
            }
        }

        public static Double ToDouble(object value, IFormatProvider provider)
        {
            try
            {
                if (value is string)
                    return ToDouble(value as string, provider);
                else
                    return Convert.ToDouble(value, provider);
            }
            catch
            {
                throw;
            }
        }

        public static Double ToDouble(string value, IFormatProvider provider)
        {
            try
            {
                if (value == null)
                    return 0.0;
                else
                {
                    Double dbl;
                    // NumberStyles.Any lets "1e3" parse as 1000.0 and "(2.5)" as -2.5 under a
                    // culture with "." as decimal point.
                    if (!Double.TryParse(value, NumberStyles.Any, provider, out dbl))
                        throw new FormatException(string.Format("Input string was not in a correct format: {0}", value));
                    return dbl;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// SByte covers -128..127, so a boxed int 200 raises OverflowException from Convert, while
        /// the text "200" raises FormatException from the parser below.
        /// </summary>
        public static SByte ToSByte(object value)
        {
            try
            {
                if (value is string)
                    return ToSByte(value as string);
                else
                    return Convert.ToSByte(value);
            }
            catch
            {
                throw;
            }
        }

        public static SByte ToSByte(string value)
        {
            try
            {
                return ToSByte(value, CultureInfo.CurrentCulture);
            }
            catch
            {
                throw;
            }
        }

        public static SByte ToSByte(object value, IFormatProvider provider)
        {
            try
            {
                if (value is string)
                    return ToSByte(value as string, provider);
                else
                    return Convert.ToSByte(value, provider);
            }
            catch
            {
                throw;
            }
        }

        public static SByte ToSByte(string value, IFormatProvider provider)
        {
            try
            {
                if (value == null)
                    return 0;
                else
                {
                    SByte sb;
                    // Failure covers both unreadable text and numbers outside -128..127.
                    if (!SByte.TryParse(value, NumberStyles.Any, provider, out sb))
                        throw new FormatException(string.Format("Input string was not in a correct format: {0}", value));
                    return sb;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Byte is unsigned 0..255. The non-string path goes through Convert, so a boxed -1 raises
        /// OverflowException.
        /// </summary>
        public static Byte ToByte(object value)
        {
            try
            {
                if (value is string)
                    return ToByte(value as string);
                else
                    return Convert.ToByte(value);
            }
            catch
            {
                throw;
            }
        }

        public static Byte ToByte(string value)
        {
            try
            {
                return ToByte(value, CultureInfo.CurrentCulture);
            }
            catch
            {
                throw;
            }
        }

        public static Byte ToByte(object value, IFormatProvider provider)
        {
            try
            {
                if (value is string)
                    return ToByte(value as string, provider);
                else
                    return Convert.ToByte(value, provider);
            }
            catch
            {
                throw;
            }
        }

        public static Byte ToByte(string value, IFormatProvider provider)
        {
            try
            {
                if (value == null)
                    return 0;
                else
                {
                    Byte b;
                    // Although NumberStyles.Any permits a sign, "-1" and "256" fall outside
                    // 0..255, fail TryParse and throw.
                    if (!Byte.TryParse(value, NumberStyles.Any, provider, out b))
                        throw new FormatException(string.Format("Input string was not in a correct format: {0}", value));
                    return b;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Boxed floating-point values become decimals through Convert; values beyond the Decimal
        /// range throw OverflowException.
        /// </summary>
        public static Decimal ToDecimal(object value)
        {
            try
            {
                if (value is string)
                    return ToDecimal(value as string);
                else
                    return Convert.ToDecimal(value);
            }
            catch
            {
                throw;
            }
        }

        public static Decimal ToDecimal(string value)
        {
            try
            {
                return ToDecimal(value, CultureInfo.CurrentCulture);
            }
            catch
            {
                throw;
            }
        }

        public static Decimal ToDecimal(object value, IFormatProvider provider)
        {
            try
            {
                if (value is string)
                    return ToDecimal(value as string, provider);
                else
                    return Convert.ToDecimal(value, provider);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Null returns 0m. Every other input either parses exactly or throws FormatException.
        /// </summary>
        public static Decimal ToDecimal(string value, IFormatProvider provider)
        {
            try
            {
                if (value == null)
                    return 0;
                else
                {
                    Decimal d;
                    // Decimal keeps the digits as written, so "0.1" becomes exactly 0.1m, and
                    // "(3.25)" becomes -3.25m.
                    if (!Decimal.TryParse(value, NumberStyles.Any, provider, out d))
                        throw new FormatException(string.Format("Input string was not in a correct format: {0}", value));
                    return d;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Unlike the other Decimal overloads, value must not be null, since Trim is called on it
        /// and throws NullReferenceException. Text that neither culture can read returns 0 instead
        /// of throwing.
        /// </summary>
        public static Decimal ToDecimalWithUSFallback(string value)
        {
            try
            {
                Decimal d;
                // The current culture is tried first; en-US is used only when it rejects the text.
                // Trimming repeats for each attempt.
                if (!Decimal.TryParse(value.Trim(), NumberStyles.Any, CultureInfo.CurrentCulture.NumberFormat, out d))
                    Decimal.TryParse(value.Trim(), NumberStyles.Any, CultureInfo.GetCultureInfo("en-US").NumberFormat, out d);
                // When the en-US attempt also fails, TryParse has set d to 0 and its result is not
                // checked, so "abc" returns 0m.
                return d;
            }
            catch
            {
                throw;
            }
        }
    }
}
