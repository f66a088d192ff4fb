// CustomPropertyValue.ExtractCurrentProperty: named by 058's OpenXmlCdpAccessor, declared nowhere in the tree. Fills
// 027's CustomPropertyValue from an Open XML custom document property: its name, its DSO type (from the variant
// element it holds) and its text.
using DocumentFormat.OpenXml.CustomProperties;

namespace Galdalin.CommonLibrary.Office.OpenXml
{
    internal static class ExtensionFunctions_CustomPropertyValue
    {
        public static void ExtractCurrentProperty(this CustomPropertyValue value, CustomDocumentProperty property)
        {
            value.PropertyName = property.Name?.Value;
            value.PropertyValue = property.InnerText;
            value.Type = property.VTLPWSTR != null || property.VTLPSTR != null ? CustomDocPropertyType.dsoPropertyTypeString
                : property.VTInt32 != null ? CustomDocPropertyType.dsoPropertyTypeLong
                : property.VTFloat != null || property.VTDouble != null ? CustomDocPropertyType.dsoPropertyTypeDouble
                : property.VTBool != null ? CustomDocPropertyType.dsoPropertyTypeBool
                : property.VTFileTime != null ? CustomDocPropertyType.dsoPropertyTypeDate
                : CustomDocPropertyType.dsoPropertyTypeUnknown;
        }
    }
}
