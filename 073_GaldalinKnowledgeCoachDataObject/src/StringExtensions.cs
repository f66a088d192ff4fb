// The string extension methods this part calls (ReplaceString, ReplaceKeywords, ReplaceAll), declared nowhere in
// the tree; the first two hand over to the CommonFunctions helpers of the same names.
using System.Text;
using Galdalin.KnowledgeCoach.Interface;

namespace Galdalin.KnowledgeCoach.DataObjects
{
    internal static class StringExtensions
    {
        public static string ReplaceString(this string text, string find, string replace)
        {
            return CommonFunctions.ReplaceString(text, find, replace);
        }

        public static string ReplaceKeywords(this string expression, IWorkpaperInfo wpInfo)
        {
            return CommonFunctions.ReplaceKeywords(expression, wpInfo);
        }

        /// <summary>Replaces each placeholder with the value that follows it: {find1, value1, find2, value2, ...}.</summary>
        public static string ReplaceAll(this string text, string[] findReplacePairs)
        {
            StringBuilder sb = new StringBuilder(text);
            for (int i = 0; i + 1 < findReplacePairs.Length; i += 2)
            {
                sb.Replace(findReplacePairs[i], findReplacePairs[i + 1] ?? string.Empty);
            }
            return sb.ToString();
        }
    }
}
