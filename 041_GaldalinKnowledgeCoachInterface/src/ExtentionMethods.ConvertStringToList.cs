// String extension 120 (BaseExtension) calls as value.ConvertStringToList(); the method stands in
// CommonFunctions.ConvertStringToList(string) in the plain static form.
using System.Collections.Generic;

namespace Galdalin.KnowledgeCoach.Interface
{
    public static partial class ExtentionMethods
    {
        public static List<string> ConvertStringToList(this string data)
        {
            return CommonFunctions.ConvertStringToList(data);
        }
    }
}
