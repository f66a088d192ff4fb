// String extension the knowledge-coach services part (036) calls as x.GetIntSafely(0) on an attribute value,
// declared nowhere in the tree: CommonFunctions.GetIntSafely of the string.
namespace Galdalin.KnowledgeCoach.Interface
{
    public static partial class ExtentionMethods
    {
        /// <summary>The string as an int, or defaultValue when it is not one.</summary>
        public static int GetIntSafely(this string valueString, int defaultValue)
        {
            return CommonFunctions.GetIntSafely(valueString, defaultValue);
        }
    }
}
