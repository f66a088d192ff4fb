// The custom-property calls that the knowledge-coach services part (036) makes with the common library's CDPTypes:
// CDPTypes and PropertyTypes list the same value types in the same order (YesNo, Text, DateTime, NumberInteger,
// NumberDouble), so each maps onto the PropertyTypes member of its name.
using Galdalin.CommonLibrary;

namespace Galdalin.KnowledgeCoach.OpenXmlAPI
{
    public static partial class OpenXMLLibrary
    {
        public static object GetCustomProperty(string filePath, string propertyName, CDPTypes propertyType)
        {
            return GetCustomProperty(filePath, propertyName, (PropertyTypes)(int)propertyType);
        }

        public static void SetCustomProperty(string filePath, string propertyName, object propertyValue, CDPTypes propertyType)
        {
            SetCustomProperty(filePath, propertyName, propertyValue, (PropertyTypes)(int)propertyType);
        }
    }
}
