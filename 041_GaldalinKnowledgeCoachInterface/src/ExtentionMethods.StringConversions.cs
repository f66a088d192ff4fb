// String extensions 150 (Clarity BaseExtension) calls as value.ConvertFloatieStringToList(), value.ContainsValue(array),
// value.ConvertStringValueToList() and value.TrimId(bool); each stands in the CommonFunctions method of the same
// name in the plain static form.
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public static partial class ExtentionMethods
    {
        public static string[] ConvertFloatieStringToList(this string floatieString)
        {
            return CommonFunctions.ConvertFloatieStringToList(floatieString);
        }

        public static bool ContainsValue(this string strData, string[] arrValue)
        {
            return CommonFunctions.ContainsValue(strData, arrValue);
        }

        public static List<string> ConvertStringValueToList(this string data)
        {
            return CommonFunctions.ConvertStringValueToList(data);
        }

        public static string TrimId(this string id, bool trimFromStart)
        {
            return CommonFunctions.TrimId(id, trimFromStart);
        }
    }
}
