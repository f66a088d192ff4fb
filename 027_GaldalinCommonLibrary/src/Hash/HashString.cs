/*
 * Hashes a string to a 32-bit value via HashAlgorithmProvider, renders it in a chosen radix with
 * HashRenderer, then fits the text to a fixed width.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Galdalin.CommonLibrary.Hash
{
    /// <summary>
    /// Examples:
    ///  HashString.Compute(x, Base.Base10, 20): 20-digit base-10
    ///  HashString.Compute(x, Base.Base16, 16): 16-digit base-16 "hex",
    ///  HashString.Compute(x, Base.Base34, 13): 13-digit base-34
    ///  HashString.Compute(x, Base.Base36, 13): 13-digit base-36
    /// </summary>
    public class HashString
    {
        public static string Compute(string input, HashRenderer.Base @base, int length)
        {
            string result;
            try
            {
                result = Format(HashAlgorithmProvider.Compute(input), @base, length);
            }
            catch
            {
                // Any failure yields '#' repeated to the input's length instead of a hash; a null
                // input throws here.
                result = new string('#', input.Length);
            }
            return result;
        }

        public static IEnumerable<string> Format(uint hashValue, HashRenderer.Base @base,
            IEnumerable<int> lengths)
        {
            // Evaluated lazily: each width is formatted only as the sequence is enumerated.
            return lengths.Select(i => Format(hashValue, @base, i));
        }

        public static string Format(uint hashValue, HashRenderer.Base @base, int length)
        {
            string result;
            try
            {
                if (length < 1) throw new ArgumentOutOfRangeException("length", length, "cannot be zero");
                // Example: a render of "1F" at length 4 becomes "001F"; "12345" at length 3 keeps
                // the rightmost "345".
                var output = HashRenderer.RenderToBase(hashValue, @base).PadLeft(length, '0');
                result = output.Substring(output.Length - length, length);
            }
            catch
            {
                throw;
            }
            return result;
        }
    }
}
