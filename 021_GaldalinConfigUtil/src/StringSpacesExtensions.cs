/*
 * Converts dotted IPv4 text to and from the space-padded form used by a three-digit-per-octet mask
 * box.
 */
using System;
using System.Linq;
using System.Text;


namespace GaldalinConfigUtil
{
    public static class StringSpacesExtensions
    {
        public static string InsertSpaces(string input)
        {
            const char oneDot = '.';
            string oneDotString = oneDot.ToString();
            var sb = new StringBuilder();
            var octets = input.Split(oneDot).Where(i => i != oneDotString).ToArray();
            var tmp = new StringBuilder();
            foreach (var oct in octets)
            {
                tmp.Clear();
                tmp.Append(oct);
                // "5" becomes "5  " to fill one mask group. The dots are dropped because the mask
                // supplies them, and the final Trim removes trailing padding.
                while (tmp.Length < 3)
                    tmp.Append(' ');
                sb.Append(tmp);
            }
            return sb.ToString().Trim();
        }



        public static string RemoveSpaces(string input)
        {
            const char oneSpace = ' ';
            string oneSpaceString = oneSpace.ToString();
            var sb = new StringBuilder();
            var dots = input.Split(oneSpace).Where(i => i != oneSpaceString && i != string.Empty);
            foreach (var dot in dots)
            {
                sb.Append(dot);
            }
            return sb.ToString().Trim();
        }
    }
}
