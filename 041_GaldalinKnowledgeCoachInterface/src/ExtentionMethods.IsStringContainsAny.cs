// String extension 119 (WrapperUserDataObjectModel) calls as x.IsStringContainsAny(new string[] { ... }),
// declared nowhere in the tree.
using System.Linq;

namespace Galdalin.KnowledgeCoach.Interface
{
    public static partial class ExtentionMethods
    {
        /// <summary>
        /// Contains any of the parts, ignoring case (IsStringContains of each).
        /// </summary>
        public static bool IsStringContainsAny(this string value, string[] parts)
        {
            return parts.Any(part => value.IsStringContains(part));
        }
    }
}
